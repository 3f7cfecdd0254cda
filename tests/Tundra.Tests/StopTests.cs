/*
 * These tests drive the pickup and delivery screens with Ui.Drive against the device set up by
 * Device.Start, then read the stop and packages tables through Device.Text and Device.Scalar to
 * check what the screens stored. Each step waits until its screen is on top. Many steps also wait
 * until the list shows a given number of rows, so a scan is never sent before the row from the
 * previous scan appears. The delivery test then opens the route screen to check the stop's line in
 * the day's route.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio;
using Xunit;

namespace Tundra.Tests
{
    // Pickup and delivery stops.
    public class StopTests
    {
        const string Cod = "1Z1234560412345679";     // service 04: COD
        /// <summary>
        /// Plain is delivered and Extra is voided in the delivery test, and the asserts look for
        /// these exact strings.
        /// </summary>
        const string Plain = "1Z1234560176543215";
        const string Extra = "1Z1234560155555555";
        const string Exchange = "1Z1234560811111111";    // service 08: exchange
        const string PackCollect = "1Z1234560722222223"; // service 07: pack and collect

        /// <summary>
        /// Only the name and postal code change between tests; two tests pass an empty postal code.
        /// </summary>
        static void Customer(Form f, string name, string postal)
        {
            Ui.Get<TextBox>(f, "txtName").Text = name;
            Ui.Get<TextBox>(f, "txtAddr").Text = "5 KING ST";
            Ui.Get<TextBox>(f, "txtCity").Text = "TORONTO";
            Ui.Get<TextBox>(f, "txtProv").Text = "ON";
            Ui.Get<TextBox>(f, "txtPostal").Text = postal;
        }

        /// <summary>
        /// This row count is used as a readiness check, so a step runs only after the row from the
        /// previous scan is in the list.
        /// </summary>
        static int Packages(Form f)
        {
            return Ui.Get<ListView>(f, "listView").Items.Count;
        }

        /// <summary>
        /// The delivery test sets the same two fields on its own screen before driving it.
        /// </summary>
        static frmPickup NewPickup()
        {
            frmPickup pickup = new frmPickup();
            pickup.maniDate = DateTime.Today;
            pickup.dailySeqno = -1;
            return pickup;
        }

        [Fact]
        public void PickupWithTwoPackagesIsCompleted()
        {
            Device.Start();
            // The first label scan adds a package directly. The second scan brings up the account
            // screen, and the account typed there is stored with that package.
            Ui.Drive(NewPickup(),
                Ui.On<frmPickup>(f =>
                {
                    Customer(f, "ACORN BAKERY", "M5V1K4");
                    Ui.Click(f, "btnPackage");
                }),
                Ui.On<frmStopUpdate>(f => Device.Scan("1Z999AA10123456784")),
                Ui.On<frmStopUpdate>(f => Packages(f) == 1, f => Device.Scan("ABC123456")),
                Ui.On<frmAccount>(f =>
                {
                    f.txtAccount.Text = "XYZ123";
                    Ui.Click(f, "btnOk");
                }),
                Ui.On<frmStopUpdate>(f => Packages(f) == 2, f => Ui.Click(f, "btnDone")),
                Ui.Message("Complete this stop?", DialogResult.Yes));

            Assert.Equal("C", Device.Text("SELECT status FROM stop WHERE custname = 'ACORN BAKERY'"));
            // pkgs counts both packages, one per scan, whichever account each was put under.
            Assert.Equal(2, Device.Scalar("SELECT pkgs FROM stop"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE status = 'PU' AND account = '999AA1'"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE status = 'PU' AND account = 'XYZ123'"));
        }

        [Fact]
        public void ExceptionCodeAloneCompletesThePickup()
        {
            Device.Start();
            Ui.Drive(NewPickup(),
                Ui.On<frmPickup>(f =>
                {
                    Customer(f, "NORTH DEPOT", "");
                    // This pickup gets an exception code and no packages, and it still has to end
                    // completed.
                    Ui.Click(f, "btnExcp");
                }),
                Ui.On<frmStatusCodes>(f =>
                {
                    // Row 0 is expected to record NPU, so this test depends on the order of the
                    // status code list.
                    Ui.Select(f, "listView", 0);
                    Ui.Click(f, "btnOK");
                }),
                Ui.Message("Complete this pickup?", DialogResult.Yes));

            Assert.Equal("NPU", Device.Text("SELECT puexcode FROM stop WHERE custname = 'NORTH DEPOT'"));
            Assert.Equal("C", Device.Text("SELECT status FROM stop"));
            // No package rows may be written for a pickup closed by an exception code.
            Assert.Equal(0, Device.Scalar("SELECT count(*) FROM packages"));
        }

        [Fact]
        public void ASavedSignatureDrawsOnAPadNotYetShown()
        {
            // Each stroke is a Point array. The pad is never shown, and the test passes if
            // DrawSignature does not throw.
            System.Collections.ArrayList lines = new System.Collections.ArrayList();
            lines.Add(new Point[] { new Point(20, 80), new Point(60, 30) });
            using (SignatureControl pad = new SignatureControl())
            {
                pad.DrawSignature(SignatureData.GetBytes(200, 100, lines));
            }
        }

        [Fact]
        public void SignedDeliveryWithCodIsCompleted()
        {
            Device.Start();
            frmDeliveryStop stop = new frmDeliveryStop();
            stop.maniDate = DateTime.Today;
            stop.dailySeqno = -1;
            Ui.Drive(stop,
                Ui.On<frmDeliveryStop>(f =>
                {
                    Customer(f, "ZED SHOP", "");
                    Ui.Click(f, "btnPackage");
                }),
                Ui.On<frmDeliveryList>(f => Device.Scan(Cod)),
                Ui.On<frmCODAmt>(f =>
                {
                    // This amount comes back as amtdue and amtcol 45.5 in the database, and as the
                    // prefilled collected amount on the edit screen.
                    Ui.Get<TextBox>(f, "txtCODAmt").Text = "45.50";
                    Ui.Click(f, "btnOk");
                }),
                Ui.On<frmDeliveryList>(f => Packages(f) == 1, f => Device.Scan(Plain)),
                Ui.On<frmDeliveryList>(f => Packages(f) == 2, f => Device.Scan(Extra)),
                Ui.On<frmDeliveryList>(f => Packages(f) == 3, f => Device.Scan(Exchange)),
                Ui.On<frmDeliveryList>(f => Packages(f) == 4, f => Device.Scan(PackCollect)),
                Ui.On<frmDeliveryList>(f => Packages(f) == 5, f =>
                {
                    // Row 2 is Extra, the third label scanned. Voiding it drops the list to 4
                    // rows, which the next step waits for, and 4 is also the stored pkgs count.
                    Ui.Select(f, "listView", 2);
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmDelPkgEdit>(f => Ui.Click(f, "btnVoid")),
                Ui.On<frmDeliveryList>(f => Packages(f) == 4, f => Ui.Click(f, "btnStop")),
                Ui.On<frmStopSummary>(f =>
                {
                    SignatureControl pad = Ui.Get<SignatureControl>(f, "sigPad");
                    // The stroke is added straight to the pad's Lines, and this is what makes the
                    // stored points column non-null.
                    pad.Lines.Add(new Point[] { new Point(20, 80), new Point(60, 30), new Point(100, 70) });
                    Ui.Get<TextBox>(f, "txtSigner").Text = "JOE SMITH";
                    Ui.Get<CheckBox>(f, "chkResi").Checked = true;
                    Ui.Click(f, "btnDone");
                }),
                Ui.On<frmStopUpdate>(f =>
                {
                    // After the void the rows are Cod, Plain, Exchange and PackCollect, so row 0
                    // opens the COD package.
                    Ui.Select(f, "listView", 0);
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmStopEdit>(f =>
                {
                    Assert.Equal("45.50", f.txtCollected.Text);
                    Ui.Get<CheckBox>(f, "chkCash").Checked = true;
                    Ui.Click(f, "btnDone");
                }),
                Ui.On<frmStopUpdate>(f =>
                {
                    // Row 2 is the exchange package. The return label scanned for it must be
                    // stored as returnlbl.
                    Ui.Select(f, "listView", 2);
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmExPac>(f => Device.Scan("1Z999AA10123456784")),
                Ui.On<frmExPac>(f => f.txtReturnLbl.Text.Length == 18, f => Ui.Click(f, "btnDone")),
                Ui.On<frmStopUpdate>(f =>
                {
                    // Row 3 is the pack and collect package. The first box code is rejected with a
                    // message, the screen stays open, and a second code is accepted.
                    Ui.Select(f, "listView", 3);
                    Ui.Raise(f, "listView_ItemActivate");
                }),
                Ui.On<frmExPac>(f =>
                {
                    f.txtReturnLbl.Text = "PC9999999";
                    Ui.Click(f, "btnDone");
                }),
                Ui.Message("Invalid Box Type"),
                Ui.On<frmExPac>(f =>
                {
                    f.txtReturnLbl.Text = "PC0000001";
                    Ui.Click(f, "btnDone");
                }),
                Ui.On<frmStopUpdate>(f => Ui.Click(f, "btnDone")),
                Ui.Message("Complete this stop?", DialogResult.Yes));

            Assert.Equal("C", Device.Text("SELECT status FROM stop WHERE custname = 'ZED SHOP'"));
            Assert.Equal("JOE SMITH", Device.Text("SELECT sigconfirm FROM stop"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM stop WHERE residential = 1 AND points IS NOT NULL AND pkgs = 4"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE trackno = @trackno AND status = 'DEL' AND amtdue = 45.5 AND amtcol = 45.5", "@trackno", Cod));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE trackno = @trackno AND status = 'DEL'", "@trackno", Plain));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE trackno = @trackno AND status = 'VOI'", "@trackno", Extra));
            // Only the exchange package gets the scanned return label, and it is also flagged
            // expac.
            Assert.Equal("1Z999AA10123456784", Device.Text("SELECT returnlbl FROM packages WHERE trackno = @trackno AND expac = 1", "@trackno", Exchange));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM packages WHERE trackno = @trackno AND expac = 1 AND status = 'DEL'", "@trackno", PackCollect));

            // The route line is read inside the step, because Drive disposes the route screen when
            // it returns.
            string routeLine = null;
            frmRoute route = new frmRoute();
            route.maniDate = DateTime.Today;
            Ui.Drive(route, Ui.On<frmRoute>(f =>
            {
                routeLine = Ui.Get<ListView>(f, "listView1").Items[0].Text;
                Ui.Click(f, "btnExit");
            }));
            Assert.Equal("*001 ZED SHOP", routeLine);
        }
    }
}
