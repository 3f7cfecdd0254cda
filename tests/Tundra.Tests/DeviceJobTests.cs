/*
 * Drives the device's forms from end to end: communication with a test server, printing a manifest
 * report to a stubbed serial printer, the on-screen keypad opened by a double tap, and leaving
 * from the main menu. DaysWork seeds scan, stop and package rows through the same Global calls the
 * forms use. Send walks from the splash through the main menu into the communication form and
 * hands back the status text it showed. Each test lists its Ui steps in the order the forms and
 * message boxes are expected to appear. All tests but the numeric keypad one begin with
 * Device.Start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorleRio;
using Xunit;
using Process = System.Diagnostics.Process;

namespace Tundra.Tests
{
    // Communication, print, the keypad and exit.
    public class DeviceJobTests
    {
        // A day's work: two building scans, a completed pickup, a signed delivery.
        static void DaysWork()
        {
            // Taken once so that both stops fall on the same manifest date.
            DateTime today = DateTime.Today;
            foreach (string trackno in new string[] { "1Z999AA10123456784", "1Z12345E6605272234" })
            {
                // Both scans carry status ARR; after a successful send the test expects the scan
                // table to be empty and one BuildingScan file on the server.
                Device.Sql("INSERT INTO scan (contractid, loopid, status, scantime, trackno) VALUES ('TOR01', 'A01', 'ARR', @scantime, @trackno)",
                    "@scantime", DateTime.Now, "@trackno", trackno);
            }
            // With insert false and seq -1, UpdateStopRecord creates a new stop and writes the
            // day's next sequence number back into seq.
            bool insert = false;
            int seq = -1;
            int pickup = Global.UpdateStopRecord(today, ref insert, ref seq, "ACORN BAKERY", "450 KING ST W", "TORONTO", "ON", "M5V1K4", "P");
            Global.AddNewPackage(pickup, true, "1Z999AA10123456784", "999AA1", 0, 0, 0);
            // Reset because the previous call left seq at the pickup's number, and reusing it
            // would update the pickup instead of creating the delivery, as RuleTests shows when it
            // renames a stop this way.
            seq = -1;
            int delivery = Global.UpdateStopRecord(today, ref insert, ref seq, "ZED SHOP", "5 KING ST", "TORONTO", "ON", "", "D");
            // The 45.5 due here is the amount the print test expects as the COD total.
            Global.AddNewPackage(delivery, false, "1Z1234560412345679", "123456", 45.5, 0, 0);
            Device.Sql("UPDATE packages SET status = 'DEL', amtcol = 45.5 WHERE stopkey = @stopkey", "@stopkey", delivery);
            // Without a WHERE clause this completes both stops, and the JOE SMITH signature must
            // then appear in the FinalDelivery file.
            Device.Sql("UPDATE stop SET status = 'C', completed = stopcreated, sigconfirm = 'JOE SMITH'");
        }

        /// <summary>
        /// Builds 4 + messages.Length steps: splash, the main menu's Communication button, the
        /// communication form, the caller's expected message boxes, and closing the main form. With
        /// two messages the array has length 6, the messages sit at 3 and 4, and the close is at 5.
        /// The result is null if the communication step never runs.
        /// </summary>
        static string Send(bool loadCustomers, params Ui.Step[] messages)
        {
            string status = null;
            Ui.Step[] steps = new Ui.Step[4 + messages.Length];
            steps[0] = Device.SplashOk();
            steps[1] = Ui.On<frmMain>(f => Ui.Click(f, "btnCommunication"));
            steps[2] = Ui.On<frmComm>(f =>
            {
                // Sets whether the send also loads the customer list.
                Ui.Get<CheckBox>(f, "chkForCustomers").Checked = loadCustomers;
                Ui.Click(f, "btnSend");
                // Read after btnSend returns and before btnDone closes the form.
                status = Ui.Get<TextBox>(f, "txtStatus").Text;
                Ui.Click(f, "btnDone");
            });
            // Placed after the communication step, so these match message boxes raised by the
            // send.
            messages.CopyTo(steps, 3);
            steps[3 + messages.Length] = Ui.On<frmMain>(f => f.Close());
            Ui.Drive(new frmMain(), steps);
            return status;
        }

        [Fact]
        public void CommunicationSendsTheWorkAndLoadsTheCustomers()
        {
            Device.Start();
            using (Server server = new Server())
            {
                // Commissioned before the work is seeded and sent, so the send has a server to
                // talk to.
                server.Commission();
                DaysWork();

                string status = Send(true);

                Assert.EndsWith("Success!", status);
                // An empty scan table shows that the scans were sent and removed.
                Assert.Equal(0, Device.Scalar("SELECT count(*) FROM scan"));
                // Every stop must be flagged as sent and must have received a non-zero stopid.
                Assert.Equal(0, Device.Scalar("SELECT count(*) FROM stop WHERE sent = 0 OR stopid IS NULL OR stopid = 0"));
                Assert.Single(Directory.GetFiles(server.Folder + "/data/BuildingScan"));
                Assert.Contains("JOE SMITH", File.ReadAllText(Directory.GetFiles(server.Folder + "/data/FinalDelivery")[0]));
                Assert.Single(Directory.GetFiles(server.Folder + "/data/FinalPickup"));
                // The count drops from the three customers a started device holds to the two that
                // were loaded.
                Assert.Equal(2, Device.Scalar("SELECT count(*) FROM customer"));
                Assert.Equal(1, Device.Scalar("SELECT count(*) FROM customer WHERE name = 'ZED SHOP'"));
            }
        }

        [Fact]
        public void CommunicationRefusesOrReportsTheFailure()
        {
            Device.Start();
            // The reference file and the status codes are both removed, and Send then expects the
            // "Status codes missing" message.
            File.Delete(Device.AppFolder + "/inbox/reference.txt");
            Device.Sql("DELETE FROM statuscodes");
            Send(false, Ui.Message("Status codes missing"));

            // Restarted between cases so that the previous case's deletions don't mask the next
            // refusal.
            Device.Start();
            MyAppSettings.Default.Contract = "";
            Send(false, Ui.Message("Contract Id has not been properly setup"));

            Device.Start();
            string status;
            using (Server server = new Server())
            {
                // The server is commissioned and then disposed before Send, so the device is set
                // up but nothing answers. The status starts with Connecting and ends with Send
                // Failed!.
                server.Commission();
            }
            status = Send(false);
            Assert.StartsWith("Connecting", status);
            Assert.EndsWith("Send Failed!", status);
        }

        [Fact]
        public void ReportForAManifestDateReachesThePrinter()
        {
            Device.Start();
            DaysWork();
            // A manifest for today with one pickup and one delivery, which makes it the first item
            // in the print form's list.
            Device.Sql("INSERT INTO manifests (manidate, pickups, delivery) VALUES (@manidate, 1, 1)", "@manidate", DateTime.Today);
            string output = Path.Combine(Path.GetTempPath(), "tundra-tests-printer.txt");
            // Removed so that a file left by an earlier run can't satisfy the asserts.
            File.Delete(output);
            string port = Path.Combine(Environment.CurrentDirectory, "COM4");
            // in a process group of its own, so that the stand-in and its socat end together
            Process printer = Process.Start("setsid", "sh " + Device.RepoFile("stubs/printer/printer.sh") + " " + port + " " + output);
            try
            {
                // Polls for up to 100 × 50 ms = 5 s for the stub to create the port file.
                for (int i = 0; i < 100 && !File.Exists(port); i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Ui.Drive(new frmPrint(), Ui.On<frmPrint>(f =>
                {
                    Ui.Select(f, "listView", 0);
                    Ui.Click(f, "btnPrint");
                    Ui.Click(f, "btnExit");
                }));
                // Gives the printed bytes half a second to reach the output file before the stub
                // is killed.
                System.Threading.Thread.Sleep(500);
            }
            finally
            {
                // "-- -pid" signals the whole process group that setsid created, then both waits
                // let the processes end before the file is read.
                Process.Start("kill", "-- -" + printer.Id).WaitForExit();
                printer.WaitForExit();
            }

            string report = File.ReadAllText(output);
            Assert.Contains("Driver Delivery Report", report);
            // The first stop is numbered "1)" and lists name, address, city and postal code,
            // separated by " : ".
            Assert.Contains("1) ACORN BAKERY : 450 KING ST W : TORONTO : M5V1K4", report);
            Assert.Contains("Z0412345679 : 123456 : 45.50 :  : DEL", report);
            // The total is printed with two decimals, so 45.5 appears as 45.50.
            Assert.Contains("TOTAL COD AMOUNT.... 45.50", report);
            // Counts both stops that DaysWork created.
            Assert.Contains("Total Stops - 2", report);
        }

        /// <summary>
        /// Converts a point relative to the control into screen coordinates and clicks there
        /// through xdotool with an 80 ms delay between clicks; a times of 2 gives the double tap.
        /// It waits for xdotool to exit.
        /// </summary>
        static void Tap(Control control, Point at, int times)
        {
            Point p = control.PointToScreen(at);
            Process.Start("xdotool", "mousemove " + p.X + " " + p.Y + " click --repeat " + times + " --delay 80 1").WaitForExit();
        }

        /// <summary>
        /// Taps the centre of the first key whose Text equals text and returns. If no key matches,
        /// it does nothing. For bounds (10, 20, 40, 30) the tap lands at (30, 35).
        /// </summary>
        static void Key(frmKeyPad keypad, string text)
        {
            SIPControl sip = Ui.Get<SIPControl>(keypad, "sipImage");
            foreach (ButtonRow row in sip.Rows)
            {
                foreach (KeyButton key in row.Buttons)
                {
                    if (key.Text == text)
                    {
                        Rectangle r = key.Bounds;
                        Tap(sip, new Point(r.X + r.Width / 2, r.Y + r.Height / 2), 1);
                        return;
                    }
                }
            }
        }

        [Fact]
        public void DoubleTapOpensTheKeypadThatEditsTheField()
        {
            Device.Start();
            string caption = null, shown = null, name = null;
            frmPickup pickup = new frmPickup();
            pickup.maniDate = DateTime.Today;
            pickup.dailySeqno = -1;
            Ui.Drive(pickup,
                Ui.On<frmPickup>(f =>
                {
                    TextBox field = Ui.Get<TextBox>(f, "txtName");
                    // ACMF is set so that a backspace followed by E gives ACME.
                    field.Text = "ACMF";
                    Tap(field, new Point(20, 10), 2);
                }),
                Ui.On<frmKeyPad>(f =>
                {
                    // The keypad's caption is expected to be NAME, the field it edits.
                    caption = f.Text;
                    shown = f.txtEntry.Text;
                    // Removes the last letter. The next steps wait until the entry reads ACM, then
                    // ACME, before pressing E and then OK.
                    Key(f, "Bksp");
                }),
                Ui.On<frmKeyPad>(f => f.txtEntry.Text == "ACM", f => Key(f, "E")),
                Ui.On<frmKeyPad>(f => f.txtEntry.Text == "ACME", f => Ui.Click(f, "btnOk")),
                Ui.On<frmPickup>(f =>
                {
                    // Read after the keypad closes, to show that its OK wrote the entry back into
                    // the field.
                    name = Ui.Get<TextBox>(f, "txtName").Text;
                    Ui.Click(f, "btnExit");
                }));

            Assert.Equal("NAME", caption);
            Assert.Equal("ACMF", shown);
            Assert.Equal("ACME", name);
        }

        [Fact]
        public void NumericKeypadShowsNoLetterRows()
        {
            int rows = 0;
            frmKeyPad keypad = new frmKeyPad();
            // Set before the form is driven, so the keypad builds its rows for numeric entry.
            keypad.entryType = Keypop.EntryType.NUMERIC;
            Ui.Drive(keypad, Ui.On<frmKeyPad>(f =>
            {
                rows = Ui.Get<SIPControl>(f, "sipImage").Rows.Count;
                Ui.Click(f, "btnCancel");
            }));

            // Three rows are expected for numeric entry.
            Assert.Equal(3, rows);
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            Device.Start();
            bool closed = false;
            Ui.DriveToExit(new frmMain(),
                Device.SplashOk(),
                Ui.On<frmMain>(f =>
                {
                    Ui.Click(f, "btnExit");
                    // Read straight after the click, so btnExit must have disposed the form by the
                    // time it returns.
                    closed = f.IsDisposed;
                }));

            Assert.True(closed);
        }
    }
}
