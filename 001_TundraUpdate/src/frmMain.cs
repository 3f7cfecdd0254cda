/*
 * Runs once after the form shows and applies pending .cab packages for the program in this folder.
 * It then starts that program and exits. The folder picks the program's exe and cab name, plus the
 * window title it waits on. The main cab is installed first. Any other .cab files in rcv follow,
 * while a second timer fills the progress bar by time alone.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace TundraUpdate
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            lblCopyright.Text = "Copyright © 2011 DALSALOR Inc v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            
            // Work starts from the timer rather than from Load, so the form can paint before the
            // long blocking steps.
            tmrMain.Enabled = true;
        }

        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // Turned off at once, so the update runs only on the first tick.
            tmrMain.Enabled = false;

            string AppName = "";
            string AppCap = "";


            if (Process.ApplicationPath().ToUpper() == "\\APPLICATION\\TSL" || Process.ApplicationPath().ToUpper() == "\\IPSM\\TSL" )
            {
                AppName = "TSL";
                AppCap = "TSL";
            }
            else if (Process.ApplicationPath().ToUpper() == "\\APPLICATION\\TPD" || Process.ApplicationPath().ToUpper() == "\\IPSM\\TPD" )
            {
                AppName = "TPD";
                AppCap = "TPD";
            }

          
            else if (Process.ApplicationPath().ToUpper() == "\\APPLICATION\\TPDR" || Process.ApplicationPath().ToUpper() == "\\IPSM\\TPDR" )
            {
                AppName = "TPDR";
                AppCap = "RETAIL";
            }

            else if (Process.ApplicationPath().ToUpper() == "\\APPLICATION\\TFF" || Process.ApplicationPath().ToUpper() == "\\IPSM\\TFF" )
            {
                AppName = "TFF";
                AppCap = "TFF";
            }


             // If no folder matched, AppName stays empty and this path ends in "\rcv\.cab". For
             // "\application\tpdr" it is "...\tpdr\rcv\TPDR.cab", and the title waited on ends in
             // "RETAIL".
             string controlUpd = String.Format("{0}\\rcv\\{1}.cab", Process.ApplicationPath(), AppName) ;
 
             bool Failed = false;

            if (File.Exists(controlUpd))
            {
               lblApplying.Text = "Installing .cab file";
                tmrUpdate.Enabled = true;
            
                // Blocks until the app's window closes, then about 2 s more, so the files are not
                // in use during the install.
                Process.FindWindow(String.Format("DALSALOR {0}", AppCap), true);
                Application.DoEvents();
               
               Process.CreateProcess("\\windows\\wceload.exe", String.Format("\"{0}\" /noui", controlUpd), true);

                // if it still exists, it failed
              if (File.Exists(controlUpd))
                {
                   Failed = true;
                  lblApplying.Text = "Install failed!";
                  // Renaming to .bad keeps the failed cab out of the *.cab pass below and out of
                  // later runs. Errors from the delete or the move are ignored.
                  String failedUpd = Path.ChangeExtension(controlUpd, ".bad");
     
                  try
                   {
                      File.Delete(failedUpd);
                  }
       
                   catch { }
       
                   try
                   {
                       File.Move(controlUpd, failedUpd);
                   }
       
                  catch { }
              }
 
           }
           else
           {
               lblApplying.Text = ".cab file not found";
           }
 
          Application.DoEvents();
 
          string rcvFolder = String.Format("{0}\\rcv", Process.ApplicationPath());
          // A missing rcv folder gives an empty list, so nothing more is installed.
          string[] cabFiles = Directory.Exists(rcvFolder) ? Directory.GetFiles(rcvFolder, "*.cab") : new string[0];
 
           foreach (string cab in cabFiles)
          {
               lblApplying.Text = String.Format("Installing {0}", Path.GetFileName(cab));
               Application.DoEvents();
               Process.CreateProcess("\\windows\\wceload.exe", String.Format("\"{0}\" /noui", cab), true);
 
              // A cab that is still there is deleted whatever the install did, so it is not
              // retried.
              if (File.Exists(cab))
               {
                   try
                  {
                       File.Delete(cab);
                   }
                   catch { }
               }
           }
 
 
           if (Failed)
           {
              // Holds for about 5 s while pumping messages, so "Install failed!" stays visible
              // before the app starts.
              int waitTo = Environment.TickCount + 5000;
              while (Environment.TickCount < waitTo)
              {
                  System.Threading.Thread.Sleep(100);
                  Application.DoEvents();
              }
           }
 
 
           string actualExe = String.Format("{0}\\{1}.exe", Process.ApplicationPath(), AppName);
 
          if (File.Exists(actualExe))
          {
              System.Diagnostics.Process.Start(actualExe, "");
           }
 
           Application.Exit();


        }

        /// <summary>
        /// Adds 10 per tick until 100, which is about 10 s at the 1000 ms interval, and then stops.
        /// It follows the clock, not the install.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            if (prgBar.Value < 100)
            {
                prgBar.Value += 10;
                Application.DoEvents();
            }
            else
            {
                tmrUpdate.Enabled = false;
            }
        }
    }
}
