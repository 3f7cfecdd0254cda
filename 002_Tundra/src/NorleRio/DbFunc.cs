/*
 * Wraps one static SQL Server Compact connection on a Windows CE device, plus a few native device
 * queries. CreateDatabase has to run first: it stores the connection string that CreateConnection,
 * DoSQL, ProcessSQL, ImportDelim, CreateTable and TableExists all reuse through the shared connDb,
 * which is reopened whenever it is null or closed. ImportDelim replaces a table's rows with the
 * lines of a delimited text file named after the table and shows progress on a ProgressBar.
 * SqlStmt handles commands and readers for callers: Execute opens a reader, the fetch methods read
 * the current row, and Close or the next Execute releases it. Most methods swallow errors or show
 * them in a message box, while ImportDelim lets them propagate.
 */
using System;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;

namespace NorleRio
{
    public class DbFunc
    {
        #region Platform API support
        
        /// <summary>
        /// Action codes passed to SystemParametersInfo by GetPlatform and GetOEMInfo to request the
        /// platform type and OEM info strings.
        /// </summary>
        internal const int SPI_GETPLATFORMTYPE = 257;
        internal const int SPI_GETOEMINFO = 258;

        /// <summary>
        /// The callers pass a 128-space string as pvParam and read back the text up to the first
        /// NUL character; a zero return is treated as failure.
        /// </summary>
        [DllImport("coredll.dll")]
        internal static extern int SystemParametersInfo(int uiAction, int uiParam, string pvParam, int fWinIni);

        /// <summary>
        /// Used only by GetDeviceID, which passes the application data bytes and a 20-byte output
        /// buffer.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern private int GetDeviceUniqueID([In, Out] byte[] appdata, int cbApplictionData,
                                                    int dwDeviceIDVersion, [In, Out] byte[] deviceIDOuput, out uint pcbDeviceIDOutput);

        [DllImport("coredll.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    
        /// <summary>
        /// Values for ShowWindow's nCmdShow argument.
        /// </summary>
        public const int SW_SHOWNORMAL = 1;
        public const int SW_MINIMIZE = 6;
        public const int SW_RESTORE = 13;

        [DllImport("coredll.dll")]
        public static extern bool ShowWindow(int hwnd, int nCmdShow);
        #endregion

        /// <summary>
        /// Results of GetPlatform.
        /// </summary>
        public enum Platform {PocketPC2000, PocketPC2002, PocketPC2003, Unknown};

        /// <summary>
        /// Combines the CE major version with the platform type string: on CE 3, "PocketPC" gives
        /// PocketPC2002 and any other string gives PocketPC2000; on CE 4, only "PocketPC" gives
        /// PocketPC2003; every other version gives Unknown.
        /// </summary>
        public static Platform GetPlatform()
        {
            string platString = "".PadRight(128);
            string platType = "";
            OperatingSystem OS = Environment.OSVersion;
            
            // Use Windows platform call to Get PlatformType
            int result = SystemParametersInfo(SPI_GETPLATFORMTYPE, platString.Length, platString, 0);
            // When the call fails, platType stays empty, so CE 3 falls through to PocketPC2000 and
            // CE 4 to Unknown.
            if (result != 0)
            {
                // Get the actually string from OEMInformation
                platType = platString.Substring(0,platString.IndexOf('\0'));
            }

            // OSVerion.Platform always returns WinCE unless we're on the desktop
            if (OS.Version.Major == 3)
            {  // CE 3.0
                
                if (platType == "PocketPC")
                {
                    return Platform.PocketPC2002;
                } else
                {
                    return Platform.PocketPC2000;
                }
            } else if (OS.Version.Major == 4)
            {   // CE 4.x
                if (platType == "PocketPC")
                {
                    return Platform.PocketPC2003;
                } else
                {
                    return Platform.Unknown;
                }
            } else
            {   // Probabaly 5.x ...                    
                return Platform.Unknown;
            }
        }

        /// <summary>
        /// Uses the same buffer approach as GetPlatform and returns the OEM string upper-cased, or
        /// an empty string when the call fails.
        /// </summary>
        public static string GetOEMInfo()
        {
            
            string oemBuffer = "".PadRight(128);
            string oemInfo = "";
            int result = SystemParametersInfo(SPI_GETOEMINFO, oemBuffer.Length, oemBuffer, 0);
            if (result != 0)
            {
                // Get the actually string from OEMInformation
                oemInfo = oemBuffer.Substring(0,oemBuffer.IndexOf('\0')).ToUpper();
            }
            return oemInfo;
        }

        /// <summary>
        /// Each char is cast to a byte, which keeps only its low 8 bits, so "AB" becomes {65, 66}.
        /// The returned array is always 20 bytes long, and pcbDeviceIDOutput is not read after the
        /// call.
        /// </summary>
        public static byte[] GetDeviceID(string AppString)
        {
            // convert app string to a byte array
            byte[] strAppData = new byte[AppString.Length];
            for(int i = 0; i< AppString.Length ; i ++)
            {
                strAppData[i] = (byte) AppString[i];
            }

            // size of app string
            int appDataSize = strAppData.Length;
            byte[] deviceId = new byte[20];

            uint pcbDeviceIDOutput = 20;
            GetDeviceUniqueID(strAppData, appDataSize, 1, deviceId, out pcbDeviceIDOutput);
            return deviceId;
        }

        /// <summary>
        /// State shared by every caller in the process: CreateDatabase sets dbPath and connStr, and
        /// CreateConnection replaces connDb.
        /// </summary>
        private static SqlCeConnection connDb;
        private static string connStr;
        private static string dbPath;

        /// <summary>
        /// Stays null until CreateDatabase has run.
        /// </summary>
        public static string ConnectString
        {
            get {return connStr;}
        }

        /// <summary>
        /// Records path and password for all later connections and creates the database file only
        /// when none exists at path; an existing file is left as it is.
        /// </summary>
        public static void CreateDatabase(string path, string password)
        {
            dbPath  = path;
            // For example, path \data.sdf with password pw gives Data Source = '\data.sdf';
            // Password = pw.
            connStr = "Data Source = '" + path + "'; Password = " + password;
            
            if (!File.Exists(path))
            {
                using(SqlCeEngine engDb = new SqlCeEngine(connStr))
                {
                    engDb.CreateDatabase();
                }
            }
        }
        
        // Create connection if required, or again once a failed statement has closed it
        // return reference to the shared connection in any case
        public static SqlCeConnection CreateConnection()
        {
            // A connection that is open, or in any other state that is not Closed, is returned
            // unchanged.
            if (connDb == null || connDb.State == System.Data.ConnectionState.Closed)
            {
                connDb = new SqlCeConnection(connStr);
                connDb.Open();
            }
            return connDb;
        }

        /// <summary>
        /// Runs one statement on the shared connection and returns nothing, so a failed statement,
        /// or a missing connection string, leaves the caller with no signal.
        /// </summary>
        public static void DoSQL(String sqlString)
        {
            try
            {
                CreateConnection();
                using(SqlCeCommand cmd = connDb.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    cmd.ExecuteNonQuery();
                }
            } catch
            {
                // ignore exceptions
            }

        }

        /// <summary>
        /// Treats each line of the file as one statement. Every semicolon is removed from the line,
        /// including any inside string literals, then trailing whitespace is trimmed and blank
        /// lines are skipped; for example, "INSERT INTO t VALUES ('a;b');  " runs as "INSERT INTO t
        /// VALUES ('ab')". Returns true whenever the file exists, even when statements fail,
        /// because DoSQL swallows their errors.
        /// </summary>
        public static bool ProcessSQL(string fileName)
        {
            bool value = false;
            if (File.Exists(fileName))
            {
                value = true;
                
                StreamReader sr = new StreamReader(fileName);
               
                String line;
                while(true)
                {
                    try
                    {
                        line = sr.ReadLine();
                    }
                    catch 
                    {
                        // A read error ends the loop the same way as the end of the file.
                        line = null;
                    }
                    if (line == null) {break;}
                    line=line.Replace(";","");
                    line=line.TrimEnd();
                    if (line.Length > 0) {DoSQL(line);}
                }
                sr.Close();
            }
            return value;
        }


        /// <summary>
        /// Column kinds for ImportDelim. DbDateTime has no case in the import switch, so columns of
        /// that type add no value.
        /// </summary>
        public enum DTypes  {DbString, DbInt, DbDouble, DbDate, DbTime, DbDateTime};

        /// <summary>
        /// colName, colNumber, maxLengths and dTypes are parallel arrays with one entry per output
        /// column. The file \tableName.txt in the root folder is read; if it is missing, nothing
        /// happens, not even the DELETE. Otherwise every existing row is deleted and one row is
        /// inserted per qualifying line, and the file is deleted afterwards only when no exception
        /// escaped.
        /// </summary>
        public static void ImportDelim(ProgressBar pb, string delimiter, string tableName, 
            string[] colName, int[] colNumber, int[] maxLengths, DTypes[] dTypes)
        {
            DateTime dt;
            DateTime dtDate;
            TimeSpan tsTime;
            SqlCeCommand cmd = null;
            // This culture is used only by the MM/dd/yyyy date parse below.
            CultureInfo provider = new CultureInfo("en-US");
            string fileName = "\\" + tableName + ".txt";
            
            if (File.Exists(fileName))
            {
                try
                {
                    CreateConnection();
                    cmd = connDb.CreateCommand();
                    
                    // maxColNo is the highest field index any column reads. A line is imported
                    // only when it has more fields than that, so colNumber {0, 3} needs at least 4
                    // fields and shorter lines are skipped.
                    int maxColNo = 0;
                    for (int i=0; i<colNumber.Length; i++)
                    {
                        if (colNumber[i] > maxColNo) {maxColNo = colNumber[i];}
                    }                    

                    // issue delete to empty table
                    cmd.CommandText = "DELETE FROM " + tableName;
                    cmd.ExecuteNonQuery();
                    SqlHelper Sh = new SqlHelper();
                    
                    // convert file
                    Delim d = new Delim();
                    if (d.Open(fileName, delimiter))
                    {
                        // Progress is measured in bytes of the file, with the position cast to
                        // int.
                        pb.Maximum = (int)d.FileSize;
                        pb.Minimum = 0;
                        pb.Value   = 0;
                        pb.Update();
                        string[] words;
                        while (d.ReadWords(out words))
                        {
                            if (maxColNo < words.Length)
                            {
                                pb.Value = (int)d.FilePosition;
                                pb.Update();
                                
                                Sh.Clear();                                
                                // Reset for each line, so a date or time from the previous line
                                // never leaks into this one.
                                tsTime = TimeSpan.FromTicks(0);
                                dtDate = DateTime.FromOADate(0.0);
                                for (int i=0; i<colName.Length; i++)
                                {
                                    switch (dTypes[i])
                                    {
                                        case DTypes.DbString :
                                            // Strings longer than maxLengths[i] are cut, so a
                                            // maximum of 5 turns "ABCDEFG" into "ABCDE".
                                            string strValue = words[colNumber[i]];
                                            if (strValue.Length > maxLengths[i]) {strValue = strValue.Substring(0, maxLengths[i]);}
                                            Sh.Add(colName[i], strValue);
                                            break;
                                        case DTypes.DbInt :
                                            int iValue;
                                            try
                                            {
                                            // Unparsable numbers become 0, and 0.0 in the double
                                            // case below.
                                            iValue = Convert.ToInt32(words[colNumber[i]].Trim());
                                            } catch {iValue = 0;}
                                            Sh.Add(colName[i], iValue);
                                            break;
                                        case DTypes.DbDouble :
                                            double dValue;
                                            try
                                            {
                                                dValue = Convert.ToDouble(words[colNumber[i]]);
                                            } catch {dValue = 0.0;}
                                            Sh.Add(colName[i], dValue);
                                            break;
                                        // A DbDate column with an empty name only stores its date
                                        // in dtDate for a later DbTime column. A named one is
                                        // written with the last parsed time added. Column order
                                        // therefore matters: an unnamed date followed by a time of
                                        // 14:30 writes that date at 14:30.
                                        case DTypes.DbDate :
                                            try
                                            {
                                                dt = DateTime.ParseExact(words[colNumber[i]], "MM/dd/yyyy", provider);
                                            }   catch  {dt = DateTime.Today;}
                                            if (colName[i].Length > 0)
                                            {                                                
                                                Sh.Add(colName[i], dt.Add(tsTime));
                                            } else 
                                            {
                                                dtDate = dt;
                                            }
                                            break;
                                        case DTypes.DbTime :
                                            try
                                            {
                                                tsTime = TimeSpan.Parse(words[colNumber[i]]);
                                            }   catch  {tsTime = TimeSpan.FromTicks(0);}
                                            if (colName[i].Length > 0)
                                            {                                                
                                                Sh.Add(colName[i], dtDate.Add(tsTime));
                                            }
                                            break;
                                    }
                                }
                                
                                // Built from the values Sh collected for this line only, since Sh
                                // is cleared at the start of each line.
                                string insertCmd = Sh.BuildCmd(tableName, true);
                                cmd.CommandText = insertCmd;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        
                        // hack for route table, which requires status fields to be set
                        if (tableName.ToLower() == "route")
                        {
                            // Affects every row in route; because the table was emptied first,
                            // those are exactly the rows just imported.
                            cmd.CommandText = "UPDATE route SET status = '*', complete = 0, sent = 0";
                            cmd.ExecuteNonQuery();
                        }
                        
                    }
                } finally {if (cmd != null) {cmd.Dispose();} }
                File.Delete(fileName);
            }
        }


        // Create table if it doesn't already exist
        public static void CreateTable(string tableName, string sqlString)
        {
            // sqlString runs only when information_schema has no table with this name; any error,
            // from the lookup or the create, is shown in a message box.
            try
            {
                CreateConnection();
                using(SqlCeCommand cmd = connDb.CreateCommand())
                {
                    cmd.CommandText = "SELECT table_name FROM information_schema.tables WHERE table_name = @tableName";
                    cmd.Parameters.Add(new SqlCeParameter("@tableName", (object)tableName ?? DBNull.Value));
                    using(SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        if (!rdr.Read()) 
                        {
                            // Clears the lookup parameter, so the create statement runs without
                            // it.
                            cmd.Parameters.Clear();
                            cmd.CommandText = sqlString;
                            cmd.ExecuteNonQuery();
                        }
                        rdr.Close();
                    }
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        // returns true if table exists
        public static bool TableExists(string tableName)
        {
            // Returns false both when the table is missing and when the lookup itself fails.
            bool value = false;
            try
            {
                CreateConnection();
                using(SqlCeCommand cmd = connDb.CreateCommand())
                {
                    cmd.CommandText = "SELECT table_name FROM information_schema.tables WHERE table_name = @tableName";
                    cmd.Parameters.Add(new SqlCeParameter("@tableName", (object)tableName ?? DBNull.Value));
                    using(SqlCeDataReader rdr = cmd.ExecuteReader())
                    {
                        value = rdr.Read();
                        rdr.Close();
                    }
                }
            } catch
            {
                // ignore exceptions
            }
            return value;
        }
    }

    // class used to hide SqlCeCommand/SqlCeReader from calling aplication
    public class SqlStmt
    {
        /// <summary>
        /// cmd is kept across Execute calls and only its text changes. ExecuteNonQuery and
        /// ExecuteScalar replace it and leave it null.
        /// </summary>
        private SqlCeCommand cmd;
        private SqlCeDataReader rdr;
        /// <summary>
        /// Needs a successful Execute first; after a failure rdr is null.
        /// </summary>
        public bool Read()
        {
            return rdr.Read();
        }
        public SqlCeDataReader reader {get {return rdr;}}
        /// <summary>
        /// NULL gives an empty string and trailing spaces are trimmed; fetchFull below keeps them.
        /// The column has to hold a string.
        /// </summary>
        public string fetch(string colName)
        {
            string value = "";
            int ordinal = rdr.GetOrdinal(colName);
            if (!rdr.IsDBNull(ordinal)) {value = rdr.GetString(ordinal).TrimEnd();}
            return value;
        }
        public string fetchFull(string colName)
        {
            string value = "";
            int ordinal = rdr.GetOrdinal(colName);
            if (!rdr.IsDBNull(ordinal)) {value = rdr.GetString(ordinal);}
            return value;
        }
        /// <summary>
        /// Copies up to len bytes, starting at offset 0 of the field, into buffer at index start,
        /// and returns the count copied, or 0 for NULL.
        /// </summary>
        public long fetchBinary(string colName, byte[] buffer, int start, int len)
        {
            int ordinal = rdr.GetOrdinal(colName);
            if (!rdr.IsDBNull(ordinal)) { 
                return rdr.GetBytes(ordinal, 0, buffer, start, len);
            } else {
                return 0;
            }
        }
        public bool IsDBNull(string colName)
        {
            return rdr.IsDBNull(rdr.GetOrdinal(colName));
        }
        /// <summary>
        /// NULL returns the fixed DateTime built below rather than throwing.
        /// </summary>
        public System.DateTime fetchDateTime(string colName)
        {
            if (rdr.IsDBNull(rdr.GetOrdinal(colName)))
            {
                return new DateTime(1980, 1, 1);
            } else
            {
                return rdr.GetDateTime(rdr.GetOrdinal(colName));
            }
        }
        /// <summary>
        /// Unlike fetch, NULL is not mapped here or in fetchInt; the reader's typed getter is
        /// called directly.
        /// </summary>
        public double fetchDouble(string colName)
        {
            return rdr.GetDouble(rdr.GetOrdinal(colName));
        }
        public int fetchInt(string colName)
        {
            return rdr.GetInt32(rdr.GetOrdinal(colName));
        }
        /// <summary>
        /// NULL reads as false.
        /// </summary>
        public bool fetchBool(string colName)
        {
            if (rdr.IsDBNull(rdr.GetOrdinal(colName))) {return false;}
            return rdr.GetBoolean(rdr.GetOrdinal(colName));
        }
            

        /// <summary>
        /// The previous reader is closed before the command is reused. On failure the command is
        /// disposed and the shared connection is closed, so DbFunc.CreateConnection opens a new one
        /// on the next call, and rdr stays null.
        /// </summary>
        public void Execute(string selectStr)
        {
            
            SqlCeConnection conn = null;
            if (rdr != null)
            {
                rdr.Close();
                rdr = null;
            }

            try
            {
                conn = DbFunc.CreateConnection();
                if (cmd == null) 
                {
                    cmd = new SqlCeCommand(selectStr, conn);
                } else
                {
                    cmd.CommandText = selectStr;
                }
                rdr = cmd.ExecuteReader();
            }   catch(Exception e)
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Returns the number of affected rows, or 0 after an error has been shown. Because cmd is
        /// disposed and nulled, a following Execute creates a new command.
        /// </summary>
        public int ExecuteNonQuery(string cmdStr)
        {
            int rowCount = 0;
            
            try
            {
                SqlCeConnection conn = DbFunc.CreateConnection();
                cmd = new SqlCeCommand(cmdStr, conn);
                rowCount = cmd.ExecuteNonQuery();
            } catch(Exception e)
            {
                MessageBox.Show(e.Message);
            } finally
            {
                if (cmd != null) {cmd.Dispose();}
                cmd = null;
            }
            return rowCount;
        }

        /// <summary>
        /// The result is cast to int, so a query such as SELECT COUNT(*) works, while a NULL or
        /// non-int result throws inside the try and gives 0 after a message box.
        /// </summary>
        public int ExecuteScalar(string cmdStr)
        {
            int value = 0;
            try
            {
                SqlCeConnection conn = DbFunc.CreateConnection();
                cmd = new SqlCeCommand(cmdStr, conn);
                value = (int)cmd.ExecuteScalar();
            } catch(Exception e)
            {
                MessageBox.Show(e.Message);
            } finally
            {
                if (cmd != null) {cmd.Dispose();}
                cmd = null;
            }
            return value;
        }

        /// <summary>
        /// Releases only the reader and command; the shared connection stays open for other users.
        /// </summary>
        public void Close()
        {
            if (rdr != null)
            {
                rdr.Close();
                rdr = null;
            }
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
        }
    }
}
