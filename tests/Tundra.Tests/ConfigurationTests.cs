using System.IO;
using System.Windows.Forms;
using NorleRio;
using Xunit;

namespace Tundra.Tests
{
    // The configuration screen and the commission.
    public class ConfigurationTests
    {
        /// <summary>
        /// Sets only the four fields the form checks here and presses OK; all other fields keep the
        /// values the form loaded.
        /// </summary>
        static void Fill(frmDriver f, string contract, string loop, string country, string currency)
        {
            Ui.Get<MyTextBox>(f, "txtContract").Text = contract;
            Ui.Get<MyTextBox>(f, "txtLoopId").Text = loop;
            Ui.Get<MyTextBox>(f, "txtCountry").Text = country;
            Ui.Get<MyTextBox>(f, "txtCurrency").Text = currency;
            Ui.Click(f, "btnOK");
        }

        [Fact]
        public void EachBadFieldIsRefusedAndGoodOnesAreSaved()
        {
            Device.Settings(false);
            Ui.Drive(new frmDriver(),
                Ui.On<frmDriver>(f => Fill(f, "T", "B02", "US", "USD")),
                Ui.Message("Invalid Location"),
                Ui.On<frmDriver>(f => Fill(f, "TOR02", "B2", "US", "USD")),
                Ui.Message("Invalid Loop ID"),
                Ui.On<frmDriver>(f => Fill(f, "TOR02", "B02", "U", "USD")),
                Ui.Message("Invalid Country Code"),
                Ui.On<frmDriver>(f => Fill(f, "TOR02", "B02", "US", "XYZ")),
                Ui.Message("Invalid Currency"),
                Ui.On<frmDriver>(f =>
                {
                    Ui.Get<MyTextBox>(f, "txtRetention").Text = "30";
                    Ui.Get<ComboBox>(f, "cboPostal").SelectedIndex = (int)Global.PostalRegions.NUM5;
                    Ui.Get<ComboBox>(f, "cboLanguage").SelectedIndex = (int)Global.LanguageCodes.FRENCH_CANADA;
                    Fill(f, "TOR02", "B02", "US", "USD");
                }));

            // A freshly built settings object must show the values the final OK saved.
            MyAppSettings saved = new MyAppSettings(null);
            Assert.Equal("TOR02", saved.Contract);
            Assert.Equal("B02", saved.LoopId);
            Assert.Equal("US", saved.CountryCode);
            Assert.Equal("USD", saved.Currency);
            Assert.Equal(30, saved.Retention);
            Assert.Equal(Global.PostalRegions.NUM5, saved.PostalRegion);
            Assert.Equal(Global.LanguageCodes.FRENCH_CANADA, saved.LanguageCode);
            Assert.Equal("fr", Global.Languages[saved.LanguageCode]);
            // A code outside the enum, here -1, is expected to fall back to "en".
            Assert.Equal("en", Global.Languages[(Global.LanguageCodes)(-1)]);
            using (frmDriver again = new frmDriver())
            {
                // A new form is expected to take the saved FRENCH_CANADA language, so its Cancel
                // button reads Annuler.
                Assert.Equal("Annuler", Ui.Get<Button>(again, "btnCancel").Text);
            }
            // Restores the English TOR01 settings so later tests do not inherit French text or
            // TOR02.
            Device.Settings(false);
        }

        [Fact]
        public void SettingsWithMarkupCharactersReadBackAndACopySaves()
        {
            Device.Settings(false);
            string url = MyAppSettings.Default.URL;
            // The ampersand and angle brackets check that Save escapes markup and that the value
            // reads back unchanged.
            MyAppSettings.Default.URL = "http://127.0.0.1/tpd/?a=1&b=<2>";
            MyAppSettings.Default.Save();

            MyAppSettings copy = new MyAppSettings();
            string read = copy.URL;
            copy.Save();
            // The old URL is put back before the assert, so a failing assert does not leave the
            // odd URL saved.
            MyAppSettings.Default.URL = url;
            MyAppSettings.Default.Save();

            Assert.Equal("http://127.0.0.1/tpd/?a=1&b=<2>", read);
        }

        [Fact]
        public void UnlockTakesTheSupervisorPasswordOnly()
        {
            // Commissioned settings are expected to open the form with its fields locked until the
            // supervisor password is given.
            Device.Settings(true);
            bool lockedAfterWrongWord = false, openAfterPassword = false;
            Ui.Drive(new frmDriver(),
                Ui.On<frmDriver>(f => Ui.Click(f, "btnUnlock")),
                Ui.On<frmPassword>(f =>
                {
                    f.txtPassword.Text = "secret";
                    f.DialogResult = DialogResult.OK;
                }),
                Ui.On<frmDriver>(f =>
                {
                    // Values are captured inside the steps and asserted after Drive returns.
                    lockedAfterWrongWord = !Ui.Get<MyTextBox>(f, "txtContract").Enabled;
                    Ui.Click(f, "btnUnlock");
                }),
                Ui.On<frmPassword>(f =>
                {
                    f.txtPassword.Text = "global";
                    f.DialogResult = DialogResult.OK;
                }),
                Ui.On<frmDriver>(f =>
                {
                    openAfterPassword = Ui.Get<MyTextBox>(f, "txtContract").Enabled;
                    Ui.Click(f, "btnCancel");
                }));

            Assert.True(lockedAfterWrongWord);
            Assert.True(openAfterPassword);
        }

        [Fact]
        public void CommissionGivesTheKeyAndTheNextStartOpensTheMenu()
        {
            Device.Settings(false);
            Device.NewDatabase();
            using (Server server = new Server())
            {
                // The server scores this file as 9 * 1000000000 = 9000000000, which the test
                // expects to be newer than the program's own version, so the update step should
                // fetch it.
                File.WriteAllText(server.Folder + "/updates/TPD_9.0.0.0.cab", "newer program");
                string shownId = null;
                Ui.Drive(new frmMain(),
                    Device.SplashOk(),
                    Ui.On<frmMain>(f => Ui.Click(f, "btnConfiguration")),
                    Ui.On<frmDriver>(f =>
                    {
                        Ui.Click(f, "btnCommission");
                        shownId = Ui.Get<Label>(f, "lblCommissionID").Text;
                        Ui.Click(f, "btnOK");
                    }),
                    Ui.On<frmMain>(f => f.Close()));

                Assert.True(MyAppSettings.Default.Commissioned);
                // The label is expected to show only the first six characters of the key, followed
                // by ***.
                Assert.Equal(MyAppSettings.Default.TODKey.Substring(0, 6) + "***", shownId);
                Assert.Contains(MyAppSettings.Default.TODKey, File.ReadAllText(server.Folder + "/data/keys.txt"));
                // Commissioning is expected to download the newer cab into rcv/TPD.cab; the file
                // is then deleted so the second start sees no pending update.
                Assert.Equal("newer program", File.ReadAllText(Device.AppFolder + "/rcv/TPD.cab"));
                File.Delete(Device.AppFolder + "/rcv/TPD.cab");

                bool onRoad = false;
                // The second start uses the saved Commissioned flag and is expected to enable the
                // On Road button.
                Ui.Drive(new frmMain(),
                    Device.SplashOk(),
                    Ui.On<frmMain>(f =>
                    {
                        onRoad = Ui.Get<Button>(f, "btnOnRoad").Enabled;
                        f.Close();
                    }));
                Assert.True(onRoad);
            }
        }
    }
}
