/*
 * Wraps the Windows CE process functions. The wrapper lists running processes from a toolhelp
 * snapshot, starts a program, and ends a process by handle or by the id taken from the snapshot.
 * GetProcesses passes one reused byte buffer to Process32First and Process32Next and turns each
 * filled buffer into a PROCESSENTRY32. That entry then becomes a Process object holding the name,
 * id, thread count and base address. Kill opens the process again from the stored id before it
 * terminates it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace NorleRio
{
	public class Process 
	{
		#region Constants

		const uint SH_CURPROC = 0x00000002;
		const uint SYS_HANDLE_BASE = 64;

		// Dwflags param of CreateToolhelp32Snapshot
		const uint TH32CS_SNAPPROCESS = 0x00000002;

		const int PROCESS_TERMINATE =         (0x0001);  
		const int INVALID_HANDLE_VALUE = -1;
		#endregion 

		#region Variables

		private string processName;
		/// <summary>
		/// Filled by GetProcesses with the process id from the snapshot entry, not with an open
		/// handle. Kill passes this value to OpenProcess as the process id.
		/// </summary>
		private IntPtr handle;
		/// <summary>
		/// Filled by GetProcesses from the entry's module id field.
		/// </summary>
		private uint procId;
		private int threadCount;
		private int baseAddress;

		#endregion

		#region DLL Imports

        [DllImportAttribute("toolhelp.dll", EntryPoint = "CreateToolhelp32Snapshot")]
        public static extern IntPtr CreateToolhelp32Snapshot(uint flags, uint processid);

        [DllImportAttribute("toolhelp.dll", EntryPoint = "CloseToolhelp32Snapshot")]
        public static extern int CloseToolhelp32Snapshot(IntPtr handle);

        [DllImportAttribute("toolhelp.dll", EntryPoint = "Process32First")]
        public static extern int Process32First(IntPtr handle, byte[] pe);

        [DllImportAttribute("toolhelp.dll", EntryPoint = "Process32Next")]
        public static extern int Process32Next(IntPtr handle, byte[] pe);        

        [DllImport("coredll.dll")]
		static extern IntPtr OpenProcess(int flags, bool fInherit, int PID); 

        [DllImport("coredll.dll")]
        static extern bool TerminateProcess(IntPtr hProcess, uint ExitCode);

		[DllImport("coredll.dll")]
		extern static bool CloseHandle(IntPtr handle);

		#region Process Module Imports

		public class ProcessInfo
		{ 
			public int hProcess, hThread, ProcessID, ThreadID;
		}

		[DllImport("Coredll.dll", SetLastError=true)]
		extern static int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes, 
            IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, 
            IntPtr lpszCurrentDir, IntPtr si, ProcessInfo pi);  

		#endregion

		#endregion

		#region Constructors

		public Process()
		{
			//Do Nothing
		}

		private Process(IntPtr id, uint moduleId, string procname, int threadcount, int baseaddress)
		{
			handle		= id;
			procId			= moduleId;
			processName		= procname;
			threadCount	= threadcount;
			baseAddress	= baseaddress;
		}

		#endregion
		
		#region Private Structures

		/// <summary>
		/// Reads a process snapshot entry from a raw byte buffer at fixed field offsets. The
		/// offsets here, the 564-byte size and the ToByteArray layout must stay in step with each
		/// other.
		/// </summary>
		private class PROCESSENTRY32  
		{ 
			#region Constants

			const int SizeOffset=0; 
			const int UsageOffset=4; 
			const int ProcessIDOffset=8; 
			const int DefaultHeapIDOffset=12; 
			const int ModuleIDOffset=16; 
			const int ThreadsOffset=20; 
			const int ParentProcessIDOffset=24; 
			const int PriClassBaseOffset=28; 
			const int dwFlagsOffset=32; 
			const int ExeFileOffset=36; 
			const int MemoryBaseOffset=556; 
			const int AccessKeyOffset=560; 
			const int Size=564; 

			const int MAX_PATH=260; 

			#endregion

			#region Private Variables

			public uint dwSize; 
			public uint cntUsage; 
			public uint th32ProcessID; 
			public uint th32DefaultHeapID; 
			public uint th32ModuleID; 
			public uint cntThreads; 
			public uint th32ParentProcessID; 
			public long pcPriClassBase; 
			public uint dwFlags; 
			public string szExeFile; 
			public uint th32MemoryBase; 
			public uint th32AccessKey; 

			#endregion

			public PROCESSENTRY32() { }

			public PROCESSENTRY32(byte[] aData)
			{ 
				dwSize=GetUInt(aData, SizeOffset); 
				cntUsage=GetUInt(aData, UsageOffset); 
				th32ProcessID=GetUInt(aData, ProcessIDOffset); 
				th32DefaultHeapID=GetUInt(aData, DefaultHeapIDOffset); 
				th32ModuleID=GetUInt(aData, ModuleIDOffset); 
				cntThreads=GetUInt(aData, ThreadsOffset); 
				th32ParentProcessID=GetUInt(aData, ParentProcessIDOffset); 
				pcPriClassBase=GetUInt(aData, PriClassBaseOffset); 
				dwFlags=GetUInt(aData, dwFlagsOffset); 
				// Decodes MAX_PATH bytes from the name field as UTF-16 text, which gives half as
				// many characters.
				szExeFile=GetString(aData, ExeFileOffset, MAX_PATH); 
				th32MemoryBase=GetUInt(aData, MemoryBaseOffset); 
				th32AccessKey=GetUInt(aData, AccessKeyOffset); 
			} 

			#region Data access functions

			private static uint GetUInt(byte[] aData, int Offset) 
			{ 
				return BitConverter.ToUInt32(aData, Offset); 
			} 

			private static void SetUInt(byte[] aData, int Offset, int Value) 
			{ 
				byte[] b; 
				b=BitConverter.GetBytes(Value); 
				Buffer.BlockCopy(b, 0, aData, Offset, b.Length); 
			} 

			private static ushort GetUShort(byte[] aData, int Offset) 
			{ 
				return BitConverter.ToUInt16(aData, Offset); 
			} 

			private static void SetUShort(byte[] aData, int Offset, int Value) 
			{ 
				byte[] b; 
				b=BitConverter.GetBytes((short)Value); 
				Buffer.BlockCopy(b, 0, aData, Offset, b.Length); 
			} 

			private static string GetString(byte[] aData, int Offset, int Length) 
			{ 
				string val = System.Text.Encoding.Unicode.GetString(aData, Offset, Length); 
				return val; 
			} 

			private static void SetString(byte[] aData, int Offset, string Value) 
			{ 
				byte[] Data; 
				Data=System.Text.Encoding.ASCII.GetBytes(Value); 
				Buffer.BlockCopy(Data, 0, aData, Offset, Data.Length); 
			} 

			#endregion

			#region Memory manipulation

			/// <summary>
			/// Returns a zeroed 564-byte buffer with its own size written in the first field.
			/// Process32First reads that size from the buffer, so the field must be set before the
			/// first call.
			/// </summary>
			public byte[] ToByteArray() 
			{ 
				byte[] aData = new byte [Size]; 
				SetUInt(aData, SizeOffset, Size); 
				return aData; 
			}

			#endregion

			#region Properties

			public string Name
			{
				// Keeps the characters before the first NUL. The decoded text must contain a NUL,
				// because IndexOf returns -1 otherwise and Substring then throws.
				get{ return szExeFile.Substring(0,szExeFile.IndexOf('\0')); } 
			}

			public uint ModuleId
			{
				get { return th32ModuleID; }
			}

			public ulong PID
			{
				get	{ return th32ProcessID; }
			}

			public ulong BaseAddress 
			{
				get { return th32MemoryBase; }
			}

			public ulong ThreadCount
			{
				get { return cntThreads; }
			}

			#endregion
		} 
		#endregion	

		#region Public Structures

		[StructLayout(LayoutKind.Explicit)]
		private struct DataStruct
		{   
			[FieldOffset(0), MarshalAs(UnmanagedType.U4, SizeConst=4)]
			public int Handle;
		}

		#endregion

		#region Processess Class

		/// <summary>
		/// Starts a program without waiting for it. It returns false when the native call returns 0
		/// and true otherwise. Both handles the call returns are closed at once, so the caller gets
		/// no handle to the new process.
		/// </summary>
		public static bool CreateProcess(string ExeName, string CmdLine)
		{
			ProcessInfo pi = new ProcessInfo();

			// Create process, not suspended
			if (CreateProcess(ExeName, CmdLine, IntPtr.Zero, 
				IntPtr.Zero, 0, 0, 
				IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,pi) == 0 )
			{
				return false;
			}

			// Don't need this handle so close it;
			CloseHandle( (IntPtr) pi.hThread );
			CloseHandle( (IntPtr) pi.hProcess);

			return true;
		}

        /// <summary>
        /// Ends the process behind an already open handle with exit code 0; the result of the call
        /// is ignored.
        /// </summary>
        public static void Terminate(IntPtr handle)
        {
            TerminateProcess(handle, 0);
        }

		public static Process[] GetProcesses()
		{
			ArrayList plist = new ArrayList();

            // The second argument, 0, is passed for the process id because a process snapshot
            // covers all processes.
            IntPtr hSnap = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);

            if ((int)hSnap > 0)
            {
                try
                {
                    PROCESSENTRY32 pe32;
                    PROCESSENTRY32 pe32Local = new PROCESSENTRY32();
                    // One buffer serves every call: each call overwrites it with the next entry,
                    // and the size field in its first four bytes stays in place.
                    byte[] buffer = pe32Local.ToByteArray();
                    int res = Process32First(hSnap, buffer);

                    // The loop stops as soon as a call returns anything other than 1, which
                    // happens once no entries are left.
                    while (res == 1)
                    {
                        pe32 = new PROCESSENTRY32(buffer);

                        Process proc = new Process(new IntPtr((int)pe32.PID),
                            pe32.ModuleId,
                            pe32.Name,
                            (int)pe32.ThreadCount,
                            (int)pe32.BaseAddress);

                        plist.Add(proc);

                        res = Process32Next(hSnap, buffer);
                    } 
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as a plain Exception with only the message, prefixed
                    // by "Exception: ".
                    throw new Exception("Exception: " + ex.Message);
                }
                finally
                {
                    CloseToolhelp32Snapshot(hSnap);
                }

                // The order matches the snapshot order. If the snapshot cannot be created, an
                // exception is thrown instead of an empty array being returned.
                return (Process[])plist.ToArray(typeof(Process));
            }
            else
                throw new Exception("Unable to create snapshot");
		}

		#endregion

		#region Properties

		#region Process

		public int BaseAddress
		{
			get { return baseAddress; }
		}

		public int ThreadCount
		{
			get { return threadCount; }
		}

		public IntPtr Handle
		{
			get { return handle; }
		}

		public uint ProcId
		{
			get { return procId; }
		}

		public string ProcessName
		{
			get { return processName; }
		}

		public override string ToString()
		{
			return this.processName;
		}		

		#endregion

		#endregion	

		#region Methods

		public void Kill()
		{
            // Uses the snapshot's process id to open the process with terminate access only.
            IntPtr hProc = OpenProcess(PROCESS_TERMINATE, false, (int)this.handle);
			
			if (hProc != IntPtr.Zero)
			{
				TerminateProcess(hProc, 0);
				CloseHandle(hProc);
			}
		}

		#endregion
	}
}
