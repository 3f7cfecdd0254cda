using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using NorleRio;

namespace Tundra.Tests
{
    // The handheld as the tests find it: its folders, a fresh database made by the program's own
    // splash from the shipped reference data, settings of a commissioned device, and the scanner
    // file the scanner stand-in reads.
    internal static class Device
    {
        public const string AppFolder = "/application/tpd";
        public static readonly string ScannerFile = Path.Combine(Path.GetTempPath(), "tundra-tests-scanner.txt");

        static Device()
        {
            File.WriteAllText(ScannerFile, "");
            Environment.SetEnvironmentVariable("TPD_SCANNER_FILE", ScannerFile);
            // the handheld's screen shows each form full-screen, as the start command's does; the
            // window manager ends with the tests
            System.Diagnostics.Process wm = System.Diagnostics.Process.Start("matchbox-window-manager", "-use_titlebar no");
            AppDomain.CurrentDomain.DomainUnload += delegate { if (!wm.HasExited) wm.Kill(); };
            System.Threading.Thread.Sleep(500);
        }

        public static string RepoFile(string relative)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, relative)))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, relative);
        }

        // A new database, the reference data in the inbox, and the settings of a commissioned
        // device on loop A01 of location TOR01; then the splash, as at the program's start.
        public static void Start()
        {
            Settings(true);
            NewDatabase();
            Ui.Drive(new frmSplash(),
                SplashOk());
        }

        // The splash's Ok, once the splash has made the tables and imported the inbox.
        public static Ui.Step SplashOk()
        {
            return Ui.On<frmSplash>(f => Ui.Get<System.Windows.Forms.Button>(f, "btnOk").Enabled, f => Ui.Click(f, "btnOk"));
        }

        public static void NewDatabase()
        {
            FieldInfo conn = typeof(DbFunc).GetField("connDb", BindingFlags.NonPublic | BindingFlags.Static);
            IDisposable open = (IDisposable)conn.GetValue(null);
            if (open != null)
            {
                open.Dispose();
                conn.SetValue(null, null);
            }
            File.Delete("/program files/tundra/tpd.sdf");
            Directory.CreateDirectory(AppFolder + "/inbox");
            Directory.CreateDirectory(AppFolder + "/rcv");
            foreach (string file in Directory.GetFiles(AppFolder + "/rcv"))
            {
                File.Delete(file);
            }
            File.Copy(RepoFile("002_Tundra/inbox/reference.txt"), AppFolder + "/inbox/reference.txt", true);
        }

        public static void Settings(bool commissioned)
        {
            MyAppSettings s = MyAppSettings.Default;
            s.Contract = "TOR01";
            s.LoopId = "A01";
            s.CountryCode = "CA";
            s.Currency = "CAD";
            s.PostalRegion = Global.PostalRegions.OPTIONAL;
            s.LanguageCode = Global.LanguageCodes.ENGLISH;
            s.ProvRequired = false;
            s.Retention = 0;
            s.GPRSEnabled = false;
            s.Commissioned = commissioned;
            s.LastCheckForUpdate = DateTime.Today;
            s.Save();
        }

        // Appends a barcode read to the scanner stand-in's file.
        public static void Scan(string barcode)
        {
            File.AppendAllText(ScannerFile, barcode + "\n");
        }

        // The statements take their values as name/value pairs ("@stopkey", 12, ...), as Global's do.
        public static int Scalar(string sql, params object[] nameValues)
        {
            return Convert.ToInt32(Global.ExecuteScalar(sql, nameValues));
        }

        public static void Sql(string sql, params object[] nameValues)
        {
            Global.ExecuteNonQuery(sql, nameValues);
        }

        public static string Text(string sql, params object[] nameValues)
        {
            object value = Global.ExecuteScalar(sql, nameValues);
            return value == null || value is DBNull ? null : ((string)value).TrimEnd();
        }
    }

    // The carrier's services stand-in, run as its own program on a free port of this machine.
    internal sealed class Server : IDisposable
    {
        readonly System.Diagnostics.Process process;
        public readonly string Folder;
        public readonly int Port;

        public Server()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Folder = Path.Combine(Path.GetTempPath(), "tundra-tests-server-" + Port);
            Directory.CreateDirectory(Folder + "/updates");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TPDServer.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", exe + " " + Port + " " + Folder + "/data " + Folder + "/updates");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            process = System.Diagnostics.Process.Start(psi);
            process.StandardOutput.ReadLine();    // listening
            MyAppSettings.Default.URL = Url("tpd");
            MyAppSettings.Default.TODurl = Url("tod");
            MyAppSettings.Default.Save();
        }

        // Commissions this device with the services, through the program's TOD client.
        public void Commission()
        {
            WebTODReference.TODService tod = new WebTODReference.TODService();
            tod.Url = Url("tod");
            WebTODReference.CommissionRequest req = new WebTODReference.CommissionRequest();
            req.appAbbr = "TPD";
            req.locCode = MyAppSettings.Default.Contract;
            req.serialNum = Global.GetRegDeviceID();
            MyAppSettings.Default.TODKey = tod.Commission(req).key;
            MyAppSettings.Default.Save();
        }

        public string Url(string service)
        {
            return "http://127.0.0.1:" + Port + "/" + service + "/";
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }
}
