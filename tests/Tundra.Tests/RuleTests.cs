/*
 * Checks the Global rules directly: check digits, postal codes by region, customer validation,
 * stop numbering, package counts, a failing query and culture-independent SQL amounts. Calls that
 * can raise a message box run inside steps over a bare Form, so the Ui.Message step that follows
 * each refusal must match it. Settings that a test changes are set back afterwards so that they
 * don't carry into other tests.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tundra.Tests
{
    // The rules the jobs rest on: check digits, postal codes, customers, stop numbering and
    // package counts.
    public class RuleTests
    {
        [Fact]
        public void TrackingNumbersAndReturnLabelsCarryTheirCheckDigit()
        {
            // Lowercase input is accepted, while changing the check digit from 4 to 5 fails it.
            Assert.True(Global.UPSCheckSum("1Z999AA10123456784"));
            Assert.True(Global.UPSCheckSum("1z12345e6605272234"));
            Assert.False(Global.UPSCheckSum("1Z999AA10123456785"));
            // A nine-character alphanumeric passes this check, but an empty string or one with a
            // hyphen doesn't.
            Assert.True(Global.UPSCheckSum("ABC123456"));
            Assert.False(Global.UPSCheckSum(""));
            Assert.False(Global.UPSCheckSum("ABC-123"));

            // The second check accepts the same 1Z number, but unlike UPSCheckSum it rejects the
            // nine-character form.
            Assert.True(Global.DALSALORCheckSum("1Z999AA10123456784"));
            Assert.False(Global.DALSALORCheckSum("1Z999AA10123456785"));
            Assert.False(Global.DALSALORCheckSum("ABC123456"));
        }

        [Fact]
        public void PostalCodesFollowTheRegion()
        {
            // refused[i] holds CheckPostal's result, where true means refused; each true case is
            // followed by an "Invalid postal code" message step.
            bool[] refused = new bool[8];
            // Each step sets the region first, then checks a fresh TextBox, so only region and
            // text decide the result.
            Func<Global.PostalRegions, string, int, Ui.Step> check = (region, postal, i) => Ui.On<Form>(f =>
            {
                MyAppSettings.Default.PostalRegion = region;
                TextBox box = new TextBox();
                box.Text = postal;
                refused[i] = Global.CheckPostal(box);
            });
            Ui.Drive(new Form(),
                check(Global.PostalRegions.CANADA, "m5v1k4", 0),
                check(Global.PostalRegions.CANADA, "12345", 1),
                Ui.Message("Invalid postal code"),
                check(Global.PostalRegions.NUM4, "1234", 2),
                check(Global.PostalRegions.NUM4, "12345", 3),
                Ui.Message("Invalid postal code"),
                check(Global.PostalRegions.NUM5, "12345", 4),
                check(Global.PostalRegions.NUM5, "1234A", 5),
                Ui.Message("Invalid postal code"),
                check(Global.PostalRegions.OPTIONAL, "", 6),
                check(Global.PostalRegions.OPTIONAL, "1234567", 7),
                Ui.Message("Invalid postal code"),
                Ui.On<Form>(f => f.Close()));
            // Set back so the last region tested doesn't leak into other tests.
            MyAppSettings.Default.PostalRegion = Global.PostalRegions.OPTIONAL;

            // Canada accepts m5v1k4 and refuses 12345. NUM4 accepts 1234 and refuses 12345. NUM5
            // accepts 12345 and refuses 1234A. OPTIONAL accepts "" and refuses 1234567.
            Assert.Equal(new bool[] { false, true, false, true, false, true, false, true }, refused);
        }

        [Fact]
        public void StopsNeedANameAndProvinceAndKeepOneCustomerRecord()
        {
            Device.Start();
            bool[] saved = new bool[4];
            // A name of only a space is refused with "Customer name required", and once
            // ProvRequired is on, an empty province is refused with "Province/State required".
            Ui.Drive(new Form(),
                Ui.On<Form>(f => saved[0] = Global.UpdateCustomer(" ", "5 KING ST", "TORONTO", "ON", "")),
                Ui.Message("Customer name required"),
                Ui.On<Form>(f =>
                {
                    MyAppSettings.Default.ProvRequired = true;
                    saved[1] = Global.UpdateCustomer("ZED SHOP", "5 KING ST", "TORONTO", "", "");
                }),
                Ui.Message("Province/State required"),
                Ui.On<Form>(f =>
                {
                    // Saving the same customer twice succeeds both times yet leaves one record,
                    // and the city saved becomes the default city.
                    saved[2] = Global.UpdateCustomer("ZED SHOP", "5 KING ST", "OTTAWA", "ON", "K1A0B1");
                    saved[3] = Global.UpdateCustomer("ZED SHOP", "5 KING ST", "OTTAWA", "ON", "K1A0B1");
                    f.Close();
                }));
            // Set back so later tests don't need a province.
            MyAppSettings.Default.ProvRequired = false;

            Assert.Equal(new bool[] { false, false, true, true }, saved);
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM customer WHERE name = 'ZED SHOP'"));
            Assert.Equal("OTTAWA", MyAppSettings.Default.DefCity);
        }

        [Fact]
        public void StopsAreNumberedByDayAndKeepTheirKey()
        {
            Device.Start();
            DateTime today = DateTime.Today;
            // Read before any stop exists; the keys handed out below count up from it one at a
            // time.
            int firstKey = MyAppSettings.Default.StopKey;
            bool insert = false;
            int seq1 = -1, seq2 = -1, seqOther = -1;
            int key1 = Global.UpdateStopRecord(today, ref insert, ref seq1, "FIRST", "1 MAIN ST", "TORONTO", "ON", "", "D");
            int key2 = Global.UpdateStopRecord(today, ref insert, ref seq2, "SECOND", "2 MAIN ST", "TORONTO", "ON", "", "P");
            // A different day starts its own sequence, so this stop gets 1 again.
            int keyOther = Global.UpdateStopRecord(today.AddDays(1), ref insert, ref seqOther, "OTHER DAY", "3 MAIN ST", "TORONTO", "ON", "", "D");
            // Passing seq1, now 1, with insert false updates that stop: it returns key1 and
            // renames the row without using a new key.
            int again = Global.UpdateStopRecord(today, ref insert, ref seq1, "FIRST RENAMED", "1 MAIN ST", "TORONTO", "ON", "", "D");
            bool newOne = true;
            int seqNew = 1;
            // With insert true and seq 1, a new stop is created anyway. It gets the day's next
            // number, 3, and key firstKey + 3, and insert comes back false.
            int key3 = Global.UpdateStopRecord(today, ref newOne, ref seqNew, "THIRD", "4 MAIN ST", "TORONTO", "ON", "", "D");

            Assert.Equal(new int[] { 1, 2, 1, 3 }, new int[] { seq1, seq2, seqOther, seqNew });
            Assert.Equal(new int[] { firstKey, firstKey + 1, firstKey + 2, firstKey, firstKey + 3 }, new int[] { key1, key2, keyOther, again, key3 });
            Assert.False(newOne);
            Assert.Equal("FIRST RENAMED", Device.Text("SELECT custname FROM stop WHERE stopkey = @stopkey", "@stopkey", key1));
            // The three stops of today, and not the renamed duplicate or the other day's stop, are
            // stored unsent under the device's contract TOR01.
            Assert.Equal(3, Device.Scalar("SELECT count(*) FROM stop WHERE schdate = @schdate AND contractid = 'TOR01' AND sent = 0", "@schdate", today));
        }

        [Fact]
        public void PackageCountsLeaveOutVoidPackages()
        {
            Device.Start();
            bool insert = false;
            int seq = -1;
            int stopkey = Global.UpdateStopRecord(DateTime.Today, ref insert, ref seq, "ZED SHOP", "5 KING ST", "TORONTO", "ON", "", "D");
            Global.AddNewPackage(stopkey, false, "1Z1234560412345679", "123456", 45.5, 0, 0);
            Global.AddNewPackage(stopkey, false, "1Z1234560176543215", "123456", 0, 0, 0);
            Device.Sql("UPDATE packages SET status = 'VOI' WHERE trackno = '1Z1234560176543215'");
            // After this call with -1 the stop's pkgs column reads 1, as the last assert checks.
            Global.AddToPkgs(stopkey, -1, DateTime.Now);

            NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
            // false counts both packages, and true leaves out the voided one. With a tracking
            // number, only that package counts, so the voided one gives 0.
            Assert.Equal(2, Global.GetPackageCount(stmt, stopkey, false));
            Assert.Equal(1, Global.GetPackageCount(stmt, stopkey, true));
            Assert.Equal(0, Global.GetPackageCount(stmt, stopkey, true, "1Z1234560176543215"));
            Assert.Equal(1, Global.GetPackageCount(stmt, stopkey, true, "1Z1234560412345679"));
            // Closed here, after all four counts have shared the one statement.
            stmt.Close();
            Assert.Equal(1, Device.Scalar("SELECT pkgs FROM stop WHERE stopkey = @stopkey", "@stopkey", stopkey));
        }

        [Fact]
        public void AFailedQueryLeavesTheDatabaseOpen()
        {
            Device.Start();
            // The failed query shows a message naming the table; the customer count read
            // afterwards shows the database still answers.
            Ui.Drive(new Form(),
                Ui.On<Form>(f => new NorleRio.SqlStmt().Execute("SELECT * FROM nosuchtable")),
                Ui.Message("nosuchtable"),
                Ui.On<Form>(f => f.Close()));

            Assert.Equal(3, Device.Scalar("SELECT count(*) FROM customer"));
        }

        [Fact]
        public void AmountsAreWrittenWithADecimalPointInAFrenchCulture()
        {
            Device.Start();
            CultureInfo device = Thread.CurrentThread.CurrentCulture;
            // fr-CA writes decimals with a comma, so a culture-formatted 45.5 would be "45,5".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-CA");
            try
            {
                NorleRio.SqlHelper sh = new NorleRio.SqlHelper();
                sh.Add("trackno", "1Z1234560412345679");
                sh.Add("amtdue", 45.5);
                Device.Sql(sh.BuildInsert("INSERT INTO packages"));
            }
            finally
            {
                // Restored in finally, so a failing insert doesn't leave the thread in fr-CA.
                Thread.CurrentThread.CurrentCulture = device;
            }

            // The row is found by the amount 45.5, which shows the insert wrote it with a decimal
            // point.
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE amtdue = 45.5"));
        }
    }
}
