/*
 * Runs the main menu. On load it quits if Global.RestoreRunningInstance returns true, shows the
 * splash, puts a newly delivered updater in place, and hands off to the updater and exits when a
 * cab waits in the receive folder. Otherwise it sets the certificate policy and creates the shared
 * web service clients in Global. Each button opens its screen as a modal dialog, disposes it and
 * calls Global.FormBringToFront so the menu is on top again. A one-minute timer shows a red notice
 * when TPD.cab arrives.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;


namespace Tundra
{
    public partial class frmMain : Form
    {

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. The instance check comes first so a second copy does no setup. The
        /// updater swap comes before the cab check so Process.Start launches the newest
        /// TundraUpdate.exe.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // another instance is already running
            if (Global.RestoreRunningInstance())
            {
                // Application.Exit does not end this handler, so the return is needed to skip the
                // rest of the setup.
                Application.Exit();
                return;
            }

            // ShowDialog blocks until the splash closes, so the update checks below run only after
            // it.
            frmSplash splash = new frmSplash();
            splash.ShowDialog();
            splash.Dispose();
            splash = null;

            string autoupdateFN = string.Format("{0}\\TundraUpdate.exe", Global.ApplicationPath());
            string autoupdateTmpFN = string.Format("{0}\\TundraUpdate.new", Global.ApplicationPath());
            // check for a newly delivered TundraUpdate.new
            if (System.IO.File.Exists(autoupdateTmpFN))
            {  
                // wait until rest of file is fully unpacked
                System.Threading.Thread.Sleep(2000);

                // Delete and Move sit in separate try blocks so a failed delete still lets the
                // move be tried. If the old exe is still there, File.Move throws, the error is
                // swallowed and the old updater stays.
                try
                {
                    // remove old TundraUpdate.exe
                    System.IO.File.Delete(autoupdateFN);
                }
                catch { }

                try
                {
                    // rename TundraUpdate.new to TundraUpdate.exe
                    System.IO.File.Move(autoupdateTmpFN, autoupdateFN);
                }
                catch { }
            }
  
            // Does the rcv directory have a .cab ?
            string[] fileNames = System.IO.Directory.GetFiles("\\application\\tpd\\rcv\\", "*.cab");
            // Any .cab file starts the update, not only the TPD.cab the timer looks for. The
            // updater is started with no arguments.
            if (fileNames.Length>0)
            {
                //we need to initiate an update
                // start the update process
                System.Diagnostics.Process.Start(autoupdateFN,"");

                //close this application
                Application.Exit();
                // The return skips the web service and language setup, because the app is exiting.
                return;
            }
            // The policy applies to the whole process and is set before the clients exist. Every
            // HTTPS call they make is checked by TrustAllCertificatePolicy.CheckValidationResult.
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            Global.webService = new myService();

            // Only the TOD client gets its Url from settings here; the other client's Url is not
            // set in this file.
            Global.webTODService = new myTODService();
            Global.webTODService.Url = MyAppSettings.Default.TODurl;

            // Translation to English/French
            Global.LangTrans[] langMap = {
                       new Global.LangTrans(this.btnOnRoad, "SUR LA ROUTE"),
                       new Global.LangTrans(this.btnCustomer, "CLIENT"),
                       new Global.LangTrans(this.btnBuildingScan, "SCAN GLOBAL"),
                       new Global.LangTrans(this.lblMenu, "MENU PRINCIPAL"),
                       new Global.LangTrans(this.btnExit, "SORTIE") };
            // Global.TransDialog receives each control paired with its French text. Communication
            // and Configuration have no entry, so their text never changes.
            Global.TransDialog(langMap);

            // Until Commissioned is true, only Configuration and Exit work; Utilities is hidden by
            // the designer. The settings screen must be completed before the route, communication,
            // customer or bulk scan screens can open.
            btnOnRoad.Enabled = MyAppSettings.Default.Commissioned;
            btnCommunication.Enabled = MyAppSettings.Default.Commissioned;
            btnCustomer.Enabled = MyAppSettings.Default.Commissioned;
            btnBuildingScan.Enabled = MyAppSettings.Default.Commissioned;
            Global.FormBringToFront(this);

        }

        private void menuQuit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void menuComm_Click(object sender, System.EventArgs e)
        {
        
        
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void btnConfiguration_Click(object sender, System.EventArgs e)
        {
            // display form
            Tundra.frmDriver frmdriver = new Tundra.frmDriver();
            frmdriver.ShowDialog();
            frmdriver.Dispose();
            frmdriver = null;
            Global.FormBringToFront(this);

        }


        private void btnCommunication_Click(object sender, System.EventArgs e)
        {
            // display form
            Tundra.frmComm frmcomm = new Tundra.frmComm();
            frmcomm.ShowDialog();
            frmcomm.Dispose();
            frmcomm = null;
            Global.FormBringToFront(this);
        }

      

        private void btnBuildingScan_Click(object sender, System.EventArgs e)
        {
            // Route and bulk scan both need Global.CheckContract to pass. On failure the alarm
            // sounds before the blocking message box.
            if (Global.CheckContract())
            {
                frmBulkScan frmbulkscan= new frmBulkScan();
                frmbulkscan.ShowDialog();
                frmbulkscan.Dispose();
                frmbulkscan = null;
            }
            else
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show("Invalid contract/loop id. Check settings.", Global.GetLang("Error", "Erreur"));
            }
            Global.FormBringToFront(this);
        }

        private void btnCustomer_Click(object sender, System.EventArgs e)
        {
            frmCustList frmCust= new frmCustList();
            frmCust.ShowDialog();
            frmCust.Dispose();
            frmCust = null;
            Global.FormBringToFront(this);
        }

        private void btnUtilities_Click(object sender, System.EventArgs e)
        {
            // Button2 makes No the default, so pressing Enter by accident deletes nothing.
            if (DialogResult.Yes == MessageBox.Show(
                        Global.GetLang("Delete all customers more than 180 days old?", "Supprimer clients non desservies depuis 180 jours?"),
                        Global.GetLang("Customer Maintenance", "Mise a jour des clients"), MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question,
                                       MessageBoxDefaultButton.Button2))
            {
                NorleRio.SqlStmt sqlStmt = new NorleRio.SqlStmt();
                System.DateTime now = System.DateTime.Now;
                // The cutoff is the current date minus 180 days, formatted yyyy-MM-dd inside a {d
                // '...'} date escape. The time of day is dropped, so only customers created before
                // that calendar day are removed.
                now = now.AddDays(-180);
                int n = sqlStmt.ExecuteNonQuery("DELETE FROM customer WHERE createdate < {d '" + now.ToString("yyyy-MM-dd") + "'}");
                sqlStmt.Close();
                // The prompt text itself is the custom numeric format, with ###0 standing in for
                // the count. For example, 12 rows give "Deleted 12 old customers".
                MessageBox.Show(n.ToString(Global.GetLang("Deleted ###0 old customers", "Effacer ###0 d'anciens clients")));
            }
        }

        private void btnOnRoad_Click(object sender, System.EventArgs e)
        {
            if (Global.CheckContract())
            {
                frmManifest frmmanifest = new frmManifest();
                frmmanifest.ShowDialog();
                frmmanifest.Dispose();
                frmmanifest = null;
            }
            else
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show("Invalid contract/loop id. Check settings.", Global.GetLang("Error", "Erreur"));
            }
            Global.FormBringToFront(this);
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
             
            frmPrint frmprint = new Tundra.frmPrint();
            frmprint.ShowDialog();
            frmprint.Dispose();
            frmprint = null;
            Global.FormBringToFront(this);
        }

     

        private void frmMain_Closed(object sender, System.EventArgs e)
        {
        

        }

      

        /// <summary>
        /// The timer is stopped while the check runs and restarted in finally, so an exception
        /// still leaves the one-minute polling going. Once the notice is shown, nothing here hides
        /// it again.
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // check if an update is available in the \application\tpd\rcv directory, and inform user
            tmrMain.Enabled = false;
            try
            {

                // This resolves to \application\tpd\rcv\TPD.cab. Only this file name raises the
                // notice, while load acts on any cab.
                if (System.IO.File.Exists(string.Format("{0}TPD.cab", "\\application\\tpd\\rcv\\")))
                {
                    lblUpdateAvailable.Visible = true;
                    lblUpdateAvailable.Text = Tundra.Properties.Resources.msgUpdateReady + " ";

                    

                    // GPRSEnabled picks which restart message is added after the update-ready
                    // text.
                    if (MyAppSettings.Default.GPRSEnabled)
                    {
                        lblUpdateAvailable.Text += Tundra.Properties.Resources.msgRestartApplicationGPRS;
                    }
                    else
                    {
                        lblUpdateAvailable.Text += Tundra.Properties.Resources.msgRestartApplication;
                    }
                }
            }
            finally {
                tmrMain.Enabled = true;
            }
        }

        private void lblUpdateAvailable_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The notice is a read-only style TextBox so its text can wrap over several lines.
            // Marking every key as handled stops the driver from typing into it.
            e.Handled = true;
        }
    }
}
