/*
 * State and helpers shared by the driver program's screens: the web service clients, the
 * language of the captions, key filters, device information, the update check, and the data rules
 * for customers, stops and packages (check digits, postal codes, package counts, stop numbering).
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorleRio;

namespace Tundra
{
    internal class Global
    {
        /// <summary>
        /// webService and webTODService start out null. CheckForUpdate calls both inside its try,
        /// so if either is unassigned the call only ends in its catch.
        /// </summary>
        public static myService webService;
        public static myTODService webTODService;
        public static PhoneRadio phoneRadio = new PhoneRadio();

        /// <summary>
        /// The language choice is kept in MyAppSettings.Default.LanguageCode. The caption helpers
        /// below test only for FRENCH_CANADA, so any other value shows English.
        /// </summary>
        public enum LanguageCodes { ENGLISH, FRENCH_CANADA };
        /// <summary>
        /// A single shared instance, indexed by a LanguageCodes value, e.g.
        /// Languages[LanguageCodes.FRENCH_CANADA] gives "fr".
        /// </summary>
        public static LanguageNames Languages = new LanguageNames();

        // The language sent to the services: French for FRENCH_CANADA, else English, as GetLang.
        public class LanguageNames
        {
            public string this[LanguageCodes code]
            {
                get { return code == LanguageCodes.FRENCH_CANADA ? "fr" : "en"; }
            }
        }

        // in the order of frmDriver's list
        public enum PostalRegions { CANADA, NUM4, NUM5, OPTIONAL };
        /// <summary>
        /// ISO 4217 codes: Canadian and US dollars, Mexican peso, euro and pound sterling.
        /// </summary>
        public static string[] CurrencyTypes = { "CAD", "USD", "MXN", "EUR", "GBP" };
        /// <summary>
        /// In PlayAlarm, SUCCESS plays one sound, while ERROR and FAIL both play the critical
        /// sound.
        /// </summary>
        public enum SoundTypes { SUCCESS, ERROR, FAIL };

        /// <summary>
        /// PlaySound from coredll, the Windows CE system library; the PlaySoundFlags values are
        /// passed as an int.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int PlaySound(string szSound, IntPtr hMod, int flags);

        /// <summary>
        /// Synthesizes a key press or release: bVk is the virtual-key code, and dwFlags marks a key
        /// up.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        #region Screen helpers

        /// <summary>
        /// Pairs a control with the French text that TransDialog puts into its Text; the English
        /// text is whatever the control already shows.
        /// </summary>
        public class LangTrans
        {
            public Control control;
            public string french;

            public LangTrans(Control control, string french)
            {
                this.control = control;
                this.french = french;
            }
        }

        public static void TransDialog(LangTrans[] map)
        {
            // Only French changes anything; in English each control keeps the caption set by its
            // form's designer code.
            if (MyAppSettings.Default.LanguageCode == LanguageCodes.FRENCH_CANADA)
            {
                foreach (LangTrans lt in map)
                {
                    lt.control.Text = lt.french;
                }
            }
        }

        public static string GetLang(string english, string french)
        {
            return MyAppSettings.Default.LanguageCode == LanguageCodes.FRENCH_CANADA ? french : english;
        }

        /// <summary>
        /// day is a DayOfWeek number, 0 for Sunday through 6 for Saturday; any value outside that
        /// range throws IndexOutOfRangeException from the arrays.
        /// </summary>
        public static string GetDayOfWeek(int day)
        {
            string[] english = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
            string[] french = { "Dimanche", "Lundi", "Mardi", "Mercredi", "Jeudi", "Vendredi", "Samedi" };
            return GetLang(english[day], french[day]);
        }

        public static string DateToString(DateTime date)
        {
            // Returns three letters of the day name, a space, then the date as yyyy-MM-dd. For
            // example, a Wednesday starts with "Wed " in English and "Mer " in French.
            return GetDayOfWeek((int)date.DayOfWeek).Substring(0, 3) + " " + date.ToString("yyyy-MM-dd");
        }

        public static void FormBringToFront(Form form)
        {
            form.BringToFront();
            // Activate gives the form the input focus as well as raising it.
            form.Activate();
        }

        // Brings forward the main menu of a copy of the program that already runs.
        public static bool RestoreRunningInstance()
        {
            // Looks for another top-level window whose caption matches this program's first open
            // form.
            if (Application.OpenForms.Count == 0)
            {
                return false;
            }
            Form ours = Application.OpenForms[0];
            IntPtr hwnd = DbFunc.FindWindow(null, ours.Text);
            // FindWindow returns a single match. When that match is this program's own window, no
            // other copy is restored.
            if (hwnd == IntPtr.Zero || hwnd == ours.Handle)
            {
                return false;
            }
            // SW_RESTORE brings a minimized window back to its normal size and position.
            DbFunc.ShowWindow(hwnd.ToInt32(), DbFunc.SW_RESTORE);
            return true;
        }

        public static void PlayAlarm(SoundTypes sound)
        {
            string file = sound == SoundTypes.SUCCESS ? "\\windows\\Default.wav" : "\\windows\\Critical.wav";
            // SND_FILENAME makes the string a file path, SND_ASYNC returns while the sound plays,
            // and SND_NODEFAULT stays silent if the file is missing instead of playing the system
            // default.
            PlaySound(file, IntPtr.Zero, (int)(PlaySoundFlags.SND_FILENAME | PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_NODEFAULT));
        }

        public static Bitmap LoadImage(string imageName)
        {
            // A name with no embedded resource gives a null stream, and the Bitmap constructor
            // then throws.
            return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Tundra.Images." + imageName));
        }

        #endregion

        #region Key filters

        public static void AlphaNumOnly(KeyPressEventArgs e)
        {
            // Each filter sets Handled to swallow a key. Control characters such as backspace
            // always pass, so the field can still be edited; this filter also accepts a space.
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ' || char.IsControl(e.KeyChar));
        }

        public static void AlphaOnly(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsLetter(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        public static void NumOnly(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        public static void FloatOnly(KeyPressEventArgs e)
        {
            // Only digits and '.' are accepted, so no minus sign can be typed.
            e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '.' || char.IsControl(e.KeyChar));
        }

        public static void PostalEntry(KeyPressEventArgs e)
        {
            // The key filter rejects a space, so a postal code is typed as one run of letters and
            // digits; CheckPostal's Canadian rule needs exactly six characters.
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        public static void TextBoxToUpper(TextBox textBox)
        {
            // Assigning Text moves the caret to the start, so its position is saved first and put
            // back afterwards.
            int caret = textBox.SelectionStart;
            textBox.Text = textBox.Text.ToUpper();
            textBox.SelectionStart = caret;
        }

        #endregion

        #region Device and program

        public static string ApplicationPath()
        {
            // Switching to '/' for GetDirectoryName and back to '\\' splits the path the same way
            // whether the runtime's separator is '\\' or '/'. The result always uses '\\'.
            return Path.GetDirectoryName(BaseAppSettings.ExePath().Replace('\\', '/')).Replace('/', '\\');
        }

        // the device's serial number
        public static string GetRegDeviceID()
        {
            byte[] id = DbFunc.GetDeviceID("TPD");
            // Uses only the first eight bytes of the id, written as 16 hex digits with
            // BitConverter's dashes removed; an id shorter than eight bytes throws.
            return BitConverter.ToString(id, 0, 8).Replace("-", "");
        }

        public static long GetVersionInfo()
        {
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return v.Major * 1000000000L + v.Minor * 1000000L + v.Build * 1000L + v.Revision;
        }

        public static bool CheckContract()
        {
            // Both values are measured after trimming: the contract needs at least two characters
            // and the loop id exactly three.
            return MyAppSettings.Default.Contract.Trim().Length >= 2 && MyAppSettings.Default.LoopId.Trim().Length == 3;
        }

        // Asks the TOD service for a newer program once a day, or now when forced; an offered cab
        // goes to the receive folder, where the main menu's timer finds it.
        public static void CheckForUpdate(bool force)
        {
            // LastCheckForUpdate is compared by date only, so after a check at any time today, the
            // next unforced call waits until tomorrow.
            if (!force && MyAppSettings.Default.LastCheckForUpdate.Date == DateTime.Today)
            {
                return;
            }
            try
            {
                WebTODReference.UpdateRequest req = new WebTODReference.UpdateRequest();
                req.key = MyAppSettings.Default.TODKey;
                req.appAbbr = "TPD";
                req.version = GetVersionInfo();
                req.serialNum = GetRegDeviceID();
                // webService is asked to raise the GPRS connection before the TOD service is
                // called.
                webService.RaiseGPRSConnection();
                WebTODReference.UpdateResponse resp = webTODService.Update(req);
                // A cab is written only when the answer is a success with non-empty bytes; it
                // overwrites any TPD.cab already waiting.
                if (resp.success && resp.cab != null && resp.cab.Length > 0)
                {
                    File.WriteAllBytes("\\application\\tpd\\rcv\\TPD.cab", resp.cab);
                }
                // Reached after any answer, with or without a cab, so the day counts as checked.
                MyAppSettings.Default.LastCheckForUpdate = DateTime.Now;
                MyAppSettings.Default.Save();
            }
            catch
            {
                // no answer: try again at the next communication
            }
        }

        #endregion

        #region Data

        internal static SqlCeCommand NewCommand(string sql, params object[] nameValues)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, DbFunc.CreateConnection());
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                cmd.Parameters.Add(new SqlCeParameter((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value));
            }
            return cmd;
        }

        internal static int ExecuteNonQuery(string sql, params object[] nameValues)
        {
            using (SqlCeCommand cmd = NewCommand(sql, nameValues))
            {
                // Returns the number of rows changed; UpdateCustomer uses it to choose between its
                // update and its insert.
                return cmd.ExecuteNonQuery();
            }
        }

        internal static object ExecuteScalar(string sql, params object[] nameValues)
        {
            using (SqlCeCommand cmd = NewCommand(sql, nameValues))
            {
                // Gives the first column of the first row, or null when no row comes back.
                return cmd.ExecuteScalar();
            }
        }

        // Returns true when the postal code is wrong for the region set in the configuration.
        public static bool CheckPostal(TextBox txtPostal)
        {
            // The check runs on a trimmed, uppercased copy; the text box itself isn't changed.
            string postal = txtPostal.Text.Trim().ToUpper();
            bool valid;
            switch (MyAppSettings.Default.PostalRegion)
            {
                // Canada needs six characters that alternate letter and digit: "H2X1Y4" passes,
                // while "H2X 1Y4" fails on its length.
                case PostalRegions.CANADA:
                    valid = postal.Length == 6;
                    for (int i = 0; valid && i < 6; i++)
                    {
                        valid = i % 2 == 0 ? char.IsLetter(postal[i]) : char.IsDigit(postal[i]);
                    }
                    break;
                case PostalRegions.NUM4:
                case PostalRegions.NUM5:
                    // NUM4 needs exactly four digits and NUM5 exactly five; an empty code fails
                    // both.
                    valid = postal.Length == (MyAppSettings.Default.PostalRegion == PostalRegions.NUM4 ? 4 : 5);
                    foreach (char c in postal)
                    {
                        valid = valid && char.IsDigit(c);
                    }
                    break;
                default:
                    // OPTIONAL, and any other region, accepts anything up to six characters,
                    // including an empty code.
                    valid = postal.Length <= 6;
                    break;
            }
            // On failure the user hears the error sound, sees a message and is put back in the
            // field before the caller gets true.
            if (!valid)
            {
                PlayAlarm(SoundTypes.ERROR);
                MessageBox.Show(GetLang("Invalid postal code", "Code postal invalide"), GetLang("Error", "Erreur"));
                txtPostal.Focus();
            }
            return !valid;
        }

        // Adds the stop's customer to the customer table; false when the stop can't be saved.
        public static bool UpdateCustomer(string name, string address, string city, string prov, string postal)
        {
            // An empty name stops the save, and so does an empty province when ProvRequired is
            // set; either case plays the error sound and shows a message.
            if (name.Trim().Length == 0)
            {
                PlayAlarm(SoundTypes.ERROR);
                MessageBox.Show(GetLang("Customer name required", "Nom du client requis"), GetLang("Error", "Erreur"));
                return false;
            }
            if (prov.Trim().Length == 0 && MyAppSettings.Default.ProvRequired)
            {
                PlayAlarm(SoundTypes.ERROR);
                MessageBox.Show(GetLang("Province/State required", "Province requise"), GetLang("Error", "Erreur"));
                return false;
            }

            // The city and province become DefCity and DefProvince; the settings are saved only
            // when either one differs.
            if (MyAppSettings.Default.DefCity != city || MyAppSettings.Default.DefProvince != prov)
            {
                MyAppSettings.Default.DefCity = city;
                MyAppSettings.Default.DefProvince = prov;
                MyAppSettings.Default.Save();
            }

            // A customer is matched by name and address together. A match only gets a new
            // createdate and keeps its stored city, province and postal code; with zero matches, a
            // new row is inserted with the postal code uppercased.
            if (ExecuteNonQuery("UPDATE customer SET createdate = @now WHERE name = @name AND address = @address",
                "@now", DateTime.Now, "@name", name, "@address", address) == 0)
            {
                ExecuteNonQuery("INSERT INTO customer (name, address, city, prov, postal, createdate) VALUES (@name, @address, @city, @prov, @postal, @now)",
                    "@name", name, "@address", address, "@city", city, "@prov", prov, "@postal", postal.ToUpper(), "@now", DateTime.Now);
            }
            return true;
        }

        public static int UpdateStopRecord(DateTime maniDate, ref bool insertFlag, ref int dailySeqno, string name, string address,
            string city, string prov, string postal, string stopType)
        {
            // -1 means no stop id, which the full overload stores as null.
            return UpdateStopRecord(maniDate, ref insertFlag, ref dailySeqno, name, address, city, prov, postal, stopType, -1);
        }

        // Adds a stop to the manifest's day, or updates the customer fields of the day's stop
        // dailySeqno; returns the stop's stopkey.
        public static int UpdateStopRecord(DateTime maniDate, ref bool insertFlag, ref int dailySeqno, string name, string address,
            string city, string prov, string postal, string stopType, long stopId)
        {
            DateTime day = maniDate.Date;
            // A new stop is added when no sequence is known yet (negative) or the caller asks for
            // an insert. Otherwise dailySeqno names the day's stop to update.
            if (dailySeqno < 0 || insertFlag)
            {
                object last = ExecuteScalar("SELECT max(dailyseq) FROM stop WHERE schdate = @day", "@day", day);
                // Numbering restarts each day. If stops 1 to 4 exist on that schdate, the new stop
                // gets 5; on an empty day, max gives DBNull and the new stop gets 1.
                int seq = (last == null || last == DBNull.Value) ? 1 : Convert.ToInt32(last) + 1;
                // stopkey comes from a counter in the settings; the counter is advanced and saved
                // before the insert runs.
                int stopkey = MyAppSettings.Default.StopKey;
                MyAppSettings.Default.StopKey = stopkey + 1;
                MyAppSettings.Default.Save();

                DateTime now = DateTime.Now;
                // The stop starts with pkgs 0 and sent 0. A negative stopId is passed as null,
                // which NewCommand sends as DBNull.
                ExecuteNonQuery("INSERT INTO stop (stopcreated, stopupdated, stopid, contractid, loopid, stoptype, schdate, dailyseq, " +
                    "custname, address, city, prov, postal, pkgs, stopkey, sent) VALUES (@now, @now, @stopid, @contract, @loop, @type, " +
                    "@day, @seq, @name, @address, @city, @prov, @postal, 0, @stopkey, 0)",
                    "@now", now, "@stopid", stopId >= 0 ? (object)(int)stopId : null, "@contract", MyAppSettings.Default.Contract,
                    "@loop", MyAppSettings.Default.LoopId, "@type", stopType, "@day", day, "@seq", seq, "@name", name,
                    "@address", address, "@city", city, "@prov", prov, "@postal", postal, "@stopkey", stopkey);
                // dailySeqno and insertFlag are ref parameters, so after an insert the caller
                // holds the new sequence, and its next call updates this stop.
                dailySeqno = seq;
                insertFlag = false;
                return stopkey;
            }

            // Only the customer fields change; the type, package count and stopkey stay as they
            // are.
            ExecuteNonQuery("UPDATE stop SET custname = @name, address = @address, city = @city, prov = @prov, postal = @postal " +
                "WHERE schdate = @day AND dailyseq = @seq",
                "@name", name, "@address", address, "@city", city, "@prov", prov, "@postal", postal, "@day", day, "@seq", dailySeqno);
            // Reads the stopkey back by day and sequence. If there is no such stop, ExecuteScalar
            // gives null, which Convert.ToInt32 turns into 0.
            return Convert.ToInt32(ExecuteScalar("SELECT stopkey FROM stop WHERE schdate = @day AND dailyseq = @seq",
                "@day", day, "@seq", dailySeqno));
        }

        public static void AddNewPackage(int stopkey, bool pickup, string trackno, string account, double amtdue,
            double declaredval, double amtcol)
        {
            DateTime now = DateTime.Now;
            // Pickup packages start as PU and all others as DES, with cheque 1, empty remarks and
            // sent 0.
            ExecuteNonQuery("INSERT INTO packages (stopkey, status, trackno, account, amtdue, declaredval, amtcol, pkgcreatetime, " +
                "pkgupdatetime, cheque, remarks, sent) VALUES (@stopkey, @status, @trackno, @account, @amtdue, @declaredval, @amtcol, " +
                "@now, @now, 1, '', 0)",
                "@stopkey", stopkey, "@status", pickup ? "PU" : "DES", "@trackno", trackno, "@account", account,
                "@amtdue", amtdue, "@declaredval", declaredval, "@amtcol", amtcol, "@now", now);
            // Uses the same timestamp as the package row, so the stop's stopupdated matches the
            // package's pkgcreatetime.
            AddToPkgs(stopkey, 1, now);
        }

        /// <summary>
        /// delta can be negative to lower the count; a stopkey with no stop row changes nothing.
        /// </summary>
        public static void AddToPkgs(int stopkey, int delta, DateTime when)
        {
            ExecuteNonQuery("UPDATE stop SET pkgs = pkgs + @delta, stopupdated = @when WHERE stopkey = @stopkey",
                "@delta", delta, "@when", when, "@stopkey", stopkey);
        }

        public static int GetPackageCount(SqlStmt stmt, int stopkey, bool activeOnly)
        {
            return GetPackageCount(stmt, stopkey, activeOnly, null);
        }

        // Counts with a command of its own, so a read going on in stmt is left as it is.
        public static int GetPackageCount(SqlStmt stmt, int stopkey, bool activeOnly, string trackno)
        {
            // Counts every package of the stop, or, with activeOnly, only those whose status isn't
            // VOI.
            string sql = "SELECT count(*) FROM packages WHERE stopkey = @stopkey";
            if (activeOnly)
            {
                sql += " AND status <> 'VOI'";
            }
            if (trackno == null)
            {
                return Convert.ToInt32(ExecuteScalar(sql, "@stopkey", stopkey));
            }
            // With a trackno, only rows carrying exactly that tracking number are counted.
            return Convert.ToInt32(ExecuteScalar(sql + " AND trackno = @trackno", "@stopkey", stopkey, "@trackno", trackno));
        }

        // The marker in the package lists: C (COD) with $ once collected, X (exchange), P (pack
        // and collect).
        public static string GetStopStatus(SqlStmt stmt)
        {
            // stmt must be positioned on a row that has trackno, amtdue and amtcol columns.
            string trackno = stmt.fetch("trackno");
            // The service code is the two characters at indexes 8 and 9 of an 18-character number;
            // any other length looks up an empty code.
            string service = trackno.Length == 18 ? trackno.Substring(8, 2) : "";
            // COD wins over the other markers, and a positive amount due counts as COD whatever
            // the service. For example, amtdue 25 with amtcol 25 gives "C$", and with amtcol 0
            // gives "C".
            if (IsCODCode(service) || stmt.fetchDouble("amtdue") > 0)
            {
                return stmt.fetchDouble("amtcol") > 0 ? "C$" : "C";
            }
            if (IsExCode(service))
            {
                return "X";
            }
            if (IsPacCode(service))
            {
                return "P";
            }
            return "";
        }

        private static bool ServiceFlag(string serviceCode, string flags)
        {
            // flags is pasted into the SQL text and holds only the fixed conditions of the methods
            // below; the code goes in as a parameter. Returns true when at least one srvcodes row
            // matches.
            return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM srvcodes WHERE code = @code AND (" + flags + ")", "@code", serviceCode)) > 0;
        }

        public static bool IsCODCode(string serviceCode)
        {
            return ServiceFlag(serviceCode, "cod = 1 OR wcod = 1");
        }

        public static bool IsExCode(string serviceCode)
        {
            return ServiceFlag(serviceCode, "ex = 1");
        }

        public static bool IsPacCode(string serviceCode)
        {
            return ServiceFlag(serviceCode, "pac = 1");
        }

        public static bool IsSRCode(string serviceCode)
        {
            return ServiceFlag(serviceCode, "sigreq = 1");
        }

        public static bool IsASRCode(string serviceCode)
        {
            return ServiceFlag(serviceCode, "asigreq = 1");
        }

        public static bool ValidBoxType(string code)
        {
            // A box code is valid when boxtypes has at least one row with it.
            return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM boxtypes WHERE boxcode = @code", "@code", code)) > 0;
        }

        // The check digit of a 1Z number: over the 15 characters after 1Z, letters count as
        // (letter - 'A' + 2) mod 10, the even positions twice; the digit brings the sum to a
        // multiple of ten.
        private static bool CheckDigitOk(string trackno)
        {
            int sum = 0;
            // Indexes 2 to 16 are summed, and the odd indexes 3, 5 ... 15 are doubled. For
            // example, a 'C' at index 3 counts (2+2)%10 = 4, doubled to 8.
            for (int i = 2; i < 17; i++)
            {
                char c = trackno[i];
                int value = char.IsDigit(c) ? c - '0' : (c - 'A' + 2) % 10;
                sum += (i % 2 == 1) ? value * 2 : value;
            }
            // A sum of 47 needs check digit 3; a sum of 50 needs 0, which the outer % 10 gives
            // instead of 10.
            return trackno[17] - '0' == (10 - sum % 10) % 10;
        }

        /// <summary>
        /// Only 0-9 and A-Z pass, so lowercase or accented letters fail; callers uppercase first.
        /// An empty string gives false.
        /// </summary>
        private static bool LettersAndDigits(string s)
        {
            foreach (char c in s)
            {
                if (!((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z')))
                {
                    return false;
                }
            }
            return s.Length > 0;
        }

        public static bool UPSCheckSum(string trackno)
        {
            trackno = trackno.Trim().ToUpper();
            if (!LettersAndDigits(trackno))
            {
                return false;
            }
            // Only an 18-character number starting with 1Z is tested against its check digit; any
            // other string of letters and digits passes.
            return !(trackno.Length == 18 && trackno.StartsWith("1Z")) || CheckDigitOk(trackno);
        }

        public static bool DALSALORCheckSum(string label)
        {
            label = label.Trim().ToUpper();
            // Unlike UPSCheckSum, the label must be an 18-character 1Z number with a correct check
            // digit.
            return label.Length == 18 && label.StartsWith("1Z") && LettersAndDigits(label) && CheckDigitOk(label);
        }

        // A date in the inbox text files: yyyy-MM-dd HH:mm:ss or yyyy-MM-dd.
        public static DateTime ParseTimeDate(string text)
        {
            DateTime value;
            if (DateTime.TryParseExact(text.Trim(), new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                return value;
            }
            // Text in neither format gives the current time instead of an error.
            return DateTime.Now;
        }

        public static string MaxLength(string text, int length)
        {
            // A negative length leaves the text whole; ("ABCDEF", 4) gives "ABCD".
            return (length >= 0 && text.Length > length) ? text.Substring(0, length) : text;
        }

        // Removes the manifests older than the retention days, with their stops and packages.
        public static void CleanUp()
        {
            int days = MyAppSettings.Default.Retention;
            // A retention of zero or less keeps everything.
            if (days <= 0)
            {
                return;
            }
            // With retention 7, rows dated from seven days ago through today are kept, and
            // anything earlier is removed.
            DateTime cutoff = DateTime.Today.AddDays(-days);
            // Packages are deleted first because their subquery finds them through the stop rows,
            // which the next statement deletes.
            ExecuteNonQuery("DELETE FROM packages WHERE stopkey IN (SELECT stopkey FROM stop WHERE schdate < @cutoff)", "@cutoff", cutoff);
            ExecuteNonQuery("DELETE FROM stop WHERE schdate < @cutoff", "@cutoff", cutoff);
            ExecuteNonQuery("DELETE FROM manifests WHERE manidate < @cutoff", "@cutoff", cutoff);
        }

        #endregion
    }
}
