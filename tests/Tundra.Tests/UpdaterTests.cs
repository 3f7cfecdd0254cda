/*
 * These tests start TundraUpdate.exe under mono as a separate process, from the fixed folder
 * /application/tpd. They place CAB files made with gcab in its rcv folder and check the files it
 * leaves behind. Install copies the updater and its libraries, puts a stub wceload in /windows,
 * moves any installed TPD.exe aside and empties rcv. Dispose moves TPD.exe back after each test.
 * Test parallelization is turned off for the whole test assembly, since every test uses the same
 * absolute folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tundra.Tests
{
    // The updater as the driver program starts it, from \application\tpd.
    public class UpdaterTests : IDisposable
    {
        const string AppFolder = "/application/tpd";
        const string Rcv = AppFolder + "/rcv";

        static void Run(string file, string args, string workDir)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = workDir;
            // MONO_IOMAP=all lets Mono resolve Windows-style paths, with backslashes and any
            // letter case, on this file system.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000), file + " did not end");
            }
        }

        static void Install()
        {
            Directory.CreateDirectory(Rcv);
            Directory.CreateDirectory("/windows");
            // The updater and its libraries are taken from the folder of the TundraUpdate assembly
            // that the tests reference.
            string bin = Path.GetDirectoryName(typeof(TundraUpdate.frmMain).Assembly.Location);
            foreach (string pattern in new string[] { "TundraUpdate.exe", "System.*.dll", "lib*.so" })
            {
                foreach (string file in Directory.GetFiles(bin, pattern))
                {
                    File.Copy(file, Path.Combine(AppFolder, Path.GetFileName(file)), true);
                }
            }
            File.Copy(Device.RepoFile("stubs/wceload/wceload.exe"), "/windows/wceload.exe", true);
            // an installed driver program would be started at the end: it waits aside
            if (File.Exists(AppFolder + "/TPD.exe"))
            {
                File.Move(AppFolder + "/TPD.exe", AppFolder + "/TPD.exe.aside");
            }
            // Leftover files are removed so that each test sees only the files it puts in rcv.
            foreach (string old in Directory.GetFiles(Rcv))
            {
                File.Delete(old);
            }
        }

        /// <summary>
        /// xUnit calls Dispose after each test, so a TPD.exe moved aside by Install is back in
        /// place before the next test.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(AppFolder + "/TPD.exe.aside"))
            {
                File.Move(AppFolder + "/TPD.exe.aside", AppFolder + "/TPD.exe");
            }
        }

        [Fact]
        public void InstallsTheCabsInTheReceiveFolder()
        {
            Install();
            string work = Path.Combine(Path.GetTempPath(), "u1-cab");
            Directory.CreateDirectory(work);
            File.WriteAllText(Path.Combine(work, "u1-new.txt"), "new program file");
            File.WriteAllText(Path.Combine(work, "u1-other.txt"), "from another cab");
            // The old copies are deleted first, so the asserts can only pass if the updater
            // installed the files fresh.
            File.Delete(Path.Combine(AppFolder, "u1-new.txt"));
            File.Delete(Path.Combine(AppFolder, "u1-other.txt"));
            // gcab runs in the work folder, so each cabinet stores the bare file name without a
            // folder path.
            Run("gcab", "-c " + Rcv + "/TPD.cab u1-new.txt", work);
            Run("gcab", "-c " + Rcv + "/Extra.cab u1-other.txt", work);

            Run("mono", AppFolder + "/TundraUpdate.exe", AppFolder);

            Assert.Equal("new program file", File.ReadAllText(Path.Combine(AppFolder, "u1-new.txt")));
            Assert.Equal("from another cab", File.ReadAllText(Path.Combine(AppFolder, "u1-other.txt")));
            // Each installed cabinet has to be removed from rcv.
            Assert.Empty(Directory.GetFiles(Rcv));
        }

        [Fact]
        public void StartsTheProgramWhenNoUpdateWasEverReceived()
        {
            Install();
            // With no rcv folder at all, the updater should go straight to starting the program.
            Directory.Delete(Rcv);
            string started = Path.Combine(Path.GetTempPath(), "u1-started");
            File.Delete(started);
            File.WriteAllText(AppFolder + "/TPD.exe", "#!/bin/sh\ntouch " + started + "\n");
            Run("chmod", "+x " + AppFolder + "/TPD.exe", AppFolder);

            Run("mono", AppFolder + "/TundraUpdate.exe", AppFolder);
            // The script is removed here because Dispose moves TPD.exe.aside back onto this path,
            // and that move fails if the file is still there.
            File.Delete(AppFolder + "/TPD.exe");
            // The started program can run after the updater exits, so the loop waits up to 50
            // times 100 ms, or 5 seconds, for the marker.
            for (int i = 0; i < 50 && !File.Exists(started); i++)
            {
                System.Threading.Thread.Sleep(100);
            }

            Assert.True(File.Exists(started));
        }

        [Fact]
        public void KeepsADamagedCabAsBad()
        {
            Install();
            // The file has a .cab name but its content is not a cabinet.
            File.WriteAllText(Rcv + "/TPD.cab", "not a cabinet");

            Run("mono", AppFolder + "/TundraUpdate.exe", AppFolder);

            Assert.False(File.Exists(Rcv + "/TPD.cab"));
            // The damaged file keeps its content and is renamed from .cab to .bad.
            Assert.Equal("not a cabinet", File.ReadAllText(Rcv + "/TPD.bad"));
        }
    }
}
