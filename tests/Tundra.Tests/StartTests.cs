using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tundra.Tests
{
    // T1: the start, through the main menu and its splash.
    public class StartTests
    {
        [Fact]
        public void SplashBuildsTheDatabaseAndTheMenuOpens()
        {
            Device.Settings(true);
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
            Assert.Equal(13, Device.Scalar("SELECT count(*) FROM statuscodes"));
            Assert.Equal(1, Device.Scalar("SELECT count(*) FROM srvcodes WHERE code = '04' AND cod = 1"));
            Assert.Equal(2, Device.Scalar("SELECT count(*) FROM boxtypes"));
            Assert.Equal(3, Device.Scalar("SELECT count(*) FROM customer"));
            Assert.Equal(0, Device.Scalar("SELECT count(*) FROM stop"));
        }

        [Fact]
        public void WorkButtonsWaitForTheCommission()
        {
            Device.Settings(false);
            Device.NewDatabase();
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
