/*
 * Drives the forms for bulk scanning, manifests, the route and the customer list against a started
 * device, then checks the database rows and list contents they leave. Stops are seeded through
 * Global.UpdateStopRecord with seq reset to -1 for each new stop. Steps with a guard wait until
 * the form's list shows the expected state before acting.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Tundra.Tests
{
    // Building scan, manifests and route, customer list.
    public class ScanAndRouteTests
    {
        /// <summary>
        /// Both tracking numbers carry valid check digits.
        /// </summary>
        const string Good1 = "1Z999AA10123456784";
        const string Good2 = "1Z12345E6605272234";

        /// <summary>
        /// Used as a guard, so a step runs only once a scan has been added to the list.
        /// </summary>
        static int Lines(frmBulkScan f)
        {
            return Ui.Get<ListBox>(f, "lstTracking").Items.Count;
        }

        [Fact]
        public void ScansOfAStatusBecomeScanRows()
        {
            Device.Start();
            Ui.Drive(new frmBulkScan(),
                Ui.On<frmBulkScan>(f =>
                {
                    Ui.Get<ComboBox>(f, "cboScanType").SelectedIndex = 1;    // LOA
                    Ui.Get<TextBox>(f, "txtLoop").Text = "";
                    // With the loop cleared, this scan is refused with "Please Enter Loop ID".
                    Device.Scan(Good1);
                }),
                Ui.Message("Please Enter Loop ID"),
                Ui.On<frmBulkScan>(f =>
                {
                    Ui.Get<TextBox>(f, "txtLoop").Text = "B07";
                    // Once this scan is listed, the next step scans Good2 with its last digit
                    // changed to 5, which fails the check digit and asks for a rescan.
                    Device.Scan(Good1);
                }),
                Ui.On<frmBulkScan>(f => Lines(f) == 1, f => Device.Scan(Good2.Substring(0, 17) + "5")),
                Ui.Message("Please Re-Scan BarCode"),
                Ui.On<frmBulkScan>(f => Device.Scan(Good2)),
                Ui.On<frmBulkScan>(f => Lines(f) == 2, f => Ui.Click(f, "btnDone")));

            // Both LOA scans are stored with loop B07 and a future date set.
            Assert.Equal(2, Device.Scalar("SELECT count(*) FROM scan WHERE status = 'LOA' AND loopid = 'B07' AND futuredate IS NOT NULL"));
            // Good2 is stored once; the failed rescan adds no row.
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM scan WHERE trackno = @trackno", "@trackno", Good2));
        }

        [Fact]
        public void OneManifestADayListedWithItsCounts()
        {
            Device.Start();
            DateTime today = DateTime.Today;
            bool insert = false;
            int seq = -1;
            Global.UpdateStopRecord(today, ref insert, ref seq, "ACME HARDWARE", "12 MAIN ST", "TORONTO", "ON", "", "D");
            // Reset so the second call creates a new stop rather than updating the first.
            seq = -1;
            Global.UpdateStopRecord(today, ref insert, ref seq, "ACORN BAKERY", "450 KING ST W", "TORONTO", "ON", "", "P");
            string[] listed = null;
            // Today is tried twice: the first yes creates the manifest, and the second is refused
            // with "Manifest already exists". Tomorrow is then created through btnNew after the
            // future-date warning is answered Yes.
            Ui.Drive(new frmManifest(),
                Ui.On<frmManifest>(f => Ui.Click(f, "btnToday")),
                Ui.Message("Create new manifest for TODAY", DialogResult.Yes),
                Ui.On<frmManifest>(f => Ui.Click(f, "btnToday")),
                Ui.Message("Create new manifest for TODAY", DialogResult.Yes),
                Ui.Message("Manifest already exists"),
                Ui.On<frmManifest>(f =>
                {
                    Ui.Get<DateTimePicker>(f, "dateTimePicker").Value = today.AddDays(1);
                    Ui.Click(f, "btnNew");
                }),
                Ui.Message("1 day(s) in the future", DialogResult.Yes),
                Ui.On<frmManifest>(f =>
                {
                    Ui.Select(f, "listView", 0);
                    // Activating the first manifest opens its route form; the step after it only
                    // exits.
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmRoute>(f => Ui.Click(f, "btnExit")),
                Ui.On<frmManifest>(f =>
                {
                    ListView list = Ui.Get<ListView>(f, "listView");
                    listed = new string[list.Items.Count];
                    for (int i = 0; i < listed.Length; i++)
                    {
                        ListViewItem item = list.Items[i];
                        // Joins the date with the pickup and delivery counts from the first two
                        // subitems.
                        listed[i] = item.Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text;
                    }
                    Ui.Click(f, "btnExit");
                }));

            // Today lists 1 pickup and 1 delivery from the seeded stops, and tomorrow lists 0 and
            // 0.
            Assert.Equal(new string[] { Global.DateToString(today) + " 1 1", Global.DateToString(today.AddDays(1)) + " 0 0" }, listed);
        }

        static string[] Stops(frmRoute f)
        {
            ListView list = Ui.Get<ListView>(f, "listView1");
            string[] stops = new string[list.Items.Count];
            for (int i = 0; i < stops.Length; i++)
            {
                // Trimmed because the item text may carry padding.
                stops[i] = list.Items[i].Text.Trim();
            }
            return stops;
        }

        [Fact]
        public void RouteStopsMoveUpAndDown()
        {
            Device.Start();
            DateTime today = DateTime.Today;
            foreach (string name in new string[] { "FIRST", "SECOND", "THIRD" })
            {
                // Reset on each pass so that each name becomes a new stop numbered 1 to 3.
                bool insert = false;
                int seq = -1;
                Global.UpdateStopRecord(today, ref insert, ref seq, name, "1 MAIN ST", "TORONTO", "ON", "", "D");
            }
            string[] start = null, up = null, down = null;
            frmRoute route = new frmRoute();
            route.maniDate = today;
            Ui.Drive(route,
                Ui.On<frmRoute>(f =>
                {
                    start = Stops(f);
                    Ui.Select(f, "listView1", 2);
                    // Moving the third stop up swaps it with the second, and the numbers follow
                    // position.
                    Ui.Raise(f, "btnShiftUp_Click");
                    up = Stops(f);
                    Ui.Select(f, "listView1", 0);
                    // Moving the first stop down swaps it with THIRD, which is now second.
                    Ui.Raise(f, "btnShiftDown_Click");
                    down = Stops(f);
                    Ui.Click(f, "btnExit");
                }));

            Assert.Equal(new string[] { "001 FIRST", "002 SECOND", "003 THIRD" }, start);
            Assert.Equal(new string[] { "001 FIRST", "002 THIRD", "003 SECOND" }, up);
            Assert.Equal(new string[] { "001 THIRD", "002 FIRST", "003 SECOND" }, down);
        }

        [Fact]
        public void OldManifestsGoAfterTheRetentionDays()
        {
            Device.Start();
            DateTime old = DateTime.Today.AddDays(-10);
            Device.Sql("INSERT INTO manifests (manidate, pickups, delivery) VALUES (@manidate, 0, 1)", "@manidate", old);
            bool insert = false;
            int seq = -1;
            int stopkey = Global.UpdateStopRecord(old, ref insert, ref seq, "OLD STOP", "1 MAIN ST", "TORONTO", "ON", "", "D");
            Global.AddNewPackage(stopkey, false, Good1, "999AA1", 0, 0, 0);
            // At 11 days' retention, a 10-day-old manifest is kept.
            MyAppSettings.Default.Retention = 11;
            // Only constructing the form is needed for the purge to run; the asserts run before it
            // is shown, and using disposes it.
            using (new frmManifest())
            {
                Assert.Equal(1, Device.Scalar("SELECT count(*) FROM manifests"));
            }
            // At 5 days, the manifest goes, together with its stop and package.
            MyAppSettings.Default.Retention = 5;
            using (new frmManifest())
            {
                Assert.Equal(0, Device.Scalar("SELECT count(*) FROM manifests"));
                Assert.Equal(0, Device.Scalar("SELECT count(*) FROM stop"));
                Assert.Equal(0, Device.Scalar("SELECT count(*) FROM packages"));
            }
        }

        [Fact]
        public void CustomerSearchByNameStartFillsTheStop()
        {
            Device.Start();
            string[] found = null;
            string address = null;
            frmPickup pickup = new frmPickup();
            pickup.maniDate = DateTime.Today;
            pickup.dailySeqno = -1;
            Ui.Drive(pickup,
                Ui.On<frmPickup>(f =>
                {
                    // "AC" matches ACME HARDWARE and ACORN BAKERY among the three customers of a
                    // started device.
                    Ui.Get<TextBox>(f, "txtName").Text = "AC";
                    Ui.Click(f, "btnSearch");
                }),
                Ui.On<frmCustList>(f =>
                {
                    ListView list = Ui.Get<ListView>(f, "listView");
                    found = new string[] { list.Items[0].Text.Trim(), list.Items[1].Text.Trim() };
                    // Checked after indexing two items, so fewer than two would throw before this
                    // assert.
                    Assert.Equal(2, list.Items.Count);
                    Ui.Select(f, "listView", 1);
                    // Picking the second item, ACORN BAKERY, fills the pickup form with its
                    // address.
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmPickup>(f =>
                {
                    address = Ui.Get<TextBox>(f, "txtAddr").Text;
                    Ui.Click(f, "btnExit");
                }));

            Assert.Equal(new string[] { "ACME HARDWARE", "ACORN BAKERY" }, found);
            Assert.Equal("450 KING ST W", address);
        }
    }
}
