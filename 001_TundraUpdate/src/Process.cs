/*
 * Launches and waits on native processes, watches top-level windows and finds the folder this
 * program was started from, by calling the platform's coredll exports directly. CreateProcess
 * fills a ProcessInfo, waits on its process handle, reads the exit code and closes both handles.
 * FindWindow can block while a window with a given title stays open. ApplicationPath turns the
 * assembly's code base into a plain folder path in lower case.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TundraUpdate
{
    class Process
    {
        [DllImport("Coredll.dll", SetLastError = true)]
        private static extern int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpszCurrentDir, IntPtr si, [In, Out] ProcessInfo pi);

        [DllImport("coredll.dll", SetLastError = true)]
        static extern int WaitForSingleObject(IntPtr Handle, int Wait);

        [DllImport("CoreDll.dll")]
        static extern int CloseHandle(IntPtr hProcess);

        [DllImport("CoreDll.dll")]
        static extern int GetLastError();

        [DllImport("CoreDll.dll")]
        static extern int GetExitCodeProcess(IntPtr hProcess, out int exitcode);

        [DllImport("coredll.dll")]
        public extern static int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Returns the window handle, or 0 if none was found. When wait is true, the loop ends only
        /// once the window is gone, so the result is then 0. Each poll pumps messages and sleeps 50
        /// ms so the form keeps painting. Both paths then pause about 2 seconds more.
        /// </summary>
        public static int FindWindow(string windowName, bool wait)
        {
            int hw = FindWindow(null, windowName);
            while (wait && hw != 0)
            {
                Application.DoEvents();
                Thread.Sleep(50);
                hw = FindWindow(null, windowName);
            }

            int waitM = Environment.TickCount + 2000;
            while (Environment.TickCount < waitM)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return hw;
        }

        /// <summary>
        /// Returns true only if the process started and, when waited on, exited with code 0. When
        /// wait is false, ExitCode stays 0, so any successful launch counts as success.
        /// </summary>
        public static bool CreateProcess(string ExeName, string CmdLine, bool wait)
        {
            ProcessInfo pi = new ProcessInfo();
            if (CreateProcess(ExeName, CmdLine, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, pi) == 0)
            {
                return false;
            }

            int ExitCode = 0;
            if (wait)
            {
                // -1 waits with no timeout, so a child that never exits blocks this thread for
                // good.
                WaitForSingleObject((IntPtr)pi.hProcess, -1);

                if (GetExitCodeProcess((IntPtr)pi.hProcess, out ExitCode) == 0)
                {
                    CloseHandle((IntPtr)pi.hThread);
                    CloseHandle((IntPtr)pi.hProcess);
                    return false;
                }
            }

            CloseHandle((IntPtr)pi.hThread);
            CloseHandle((IntPtr)pi.hProcess);
            if (ExitCode != 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Its sequential layout and [In, Out] marshalling let the native call fill in the handles
        /// and ids. Handles are kept as int and cast to IntPtr where they are used.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ProcessInfo
        {
            public int hProcess;
            public int hThread;
            public int ProcessID;
            public int ThreadID;
        }

        public static string ApplicationPath()
        {
            string s = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.ToLower();
            // Mono takes a program started by its device path (\application\tpd\tpd.exe) as relative to the current folder
            s = s.IndexOf('\\') >= 0 ? s.Substring(s.IndexOf('\\')) : new Uri(s).LocalPath;
            return System.IO.Path.GetDirectoryName(s.Replace('\\', '/')).Replace('/', '\\');

        }
    }
}
