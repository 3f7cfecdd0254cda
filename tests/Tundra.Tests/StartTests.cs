/*
 * Checks startup: the splash builds a new database and imports the inbox, the main menu enables
 * work buttons according to the settings, and a cab arriving in rcv shows the update notice. The
 * NewDatabase tests call Device.Settings and Device.NewDatabase rather than Device.Start, so the
 * splash does the setup itself.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tundra.Tests
{
    // The start, through the main menu and its splash.
    public class StartTests
    {
        [Fact]
        public void SplashBuildsTheDatabaseAndTheMenuOpens()
        {
            Device.Settings(true);
            // A new database, so the splash must create and seed the tables that the asserts
            // count.
            Device.NewDatabase();
            bool workEnabled = false;
            Ui.Drive(new frmMain(),
                Device.SplashOk(),
                Ui.On<frmMain>(f =>
                {
                    workEnabled = Ui.Get<Button>(f, "btnOnRoad").Enabled && Ui.Get<Button>(f, "btnBuildingScan").Enabled;
                    f.Close();
                }));

            Assert.True(workEnabled);
            // The counts seeded by the splash: 13 status codes, service code 04 marked COD, 2 box
            // types, 3 customers and no stops.
            Assert.Equal(13, Device.Scalar("SELECT count(*) FROM statuscodes"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM srvcodes WHERE code = '04' AND cod = 1"));
            Assert.Equal(2, Device.Scalar("SELECT count(*) FROM boxtypes"));
            Assert.Equal(3, Device.Scalar("SELECT count(*) FROM customer"));
            Assert.Equal(0, Device.Scalar("SELECT count(*) FROM stop"));
        }

        [Fact]
        public void ImportedCustomersAreCutToTheirColumns()
        {
            Device.Settings(true);
            Device.NewDatabase();
            // A single C record whose fields are longer than the customer columns.
            File.WriteAllText(Device.AppFolder + "/inbox/long.txt",
                "C,1,LONG ROAD DEPOT,1234 THE LONGEST ROAD IN ALL OF TORONTO,NORTH YORK TORONTO ONTARIO CANADA,ONT,M5V 1K4 X,\n");
            Ui.Drive(new frmSplash(), Device.SplashOk());
            // Deleted at once so later splash runs don't import it again.
            File.Delete(Device.AppFolder + "/inbox/long.txt");

            // Address and city are cut to 30 characters, the province ONT to 2 as ON, and "M5V 1K4
            // X" to 6 as "M5V 1K".
            Assert.Equal("1234 THE LONGEST ROAD IN ALL O", Device.Text("SELECT address FROM customer WHERE name = 'LONG ROAD DEPOT'"));
            Assert.Equal("NORTH YORK TORONTO ONTARIO CAN", Device.Text("SELECT city FROM customer WHERE name = 'LONG ROAD DEPOT'"));
            Assert.Equal("ON", Device.Text("SELECT prov FROM customer WHERE name = 'LONG ROAD DEPOT'"));
            Assert.Equal("M5V 1K", Device.Text("SELECT postal FROM customer WHERE name = 'LONG ROAD DEPOT'"));
        }

        [Fact]
        public void WorkButtonsWaitForTheCommission()
        {
            // With false, the On Road button stays disabled while Configuration stays enabled.
            Device.Settings(false);
            Device.NewDatabase();
            // Starting values are the opposite of the expected ones, so the asserts show that the
            // reads happened.
            bool onRoad = true, configuration = false;
            Ui.Drive(new frmMain(),
                Device.SplashOk(),
                Ui.On<frmMain>(f =>
                {
                    onRoad = Ui.Get<Button>(f, "btnOnRoad").Enabled;
                    configuration = Ui.Get<Button>(f, "btnConfiguration").Enabled;
                    f.Close();
                }));

            Assert.False(onRoad);
            Assert.True(configuration);
        }

        [Fact]
        public void ArrivingUpdateShowsTheNotice()
        {
            Device.Start();
            bool before = true, after = false;
            Ui.Drive(new frmMain(),
                Device.SplashOk(),
                Ui.On<frmMain>(f =>
                {
                    before = Ui.Get<TextBox>(f, "lblUpdateAvailable").Visible;
                    // The notice is hidden until TPD.cab exists in rcv and a timer tick runs; the
                    // file is deleted afterwards so that other tests start without it.
                    File.WriteAllText(Device.AppFolder + "/rcv/TPD.cab", "cab");
                    Ui.Raise(f, "tmrMain_Tick");
                    after = Ui.Get<TextBox>(f, "lblUpdateAvailable").Visible;
                    File.Delete(Device.AppFolder + "/rcv/TPD.cab");
                    f.Close();
                }));

            Assert.False(before);
            Assert.True(after);
        }
    }
}
