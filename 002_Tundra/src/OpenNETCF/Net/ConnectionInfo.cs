namespace OpenNETCF.Net
{
	using System;
    using System.Runtime.InteropServices;

	/// <summary>
	/// ConnectionInfo structure
	/// </summary>
    internal struct ConnectionInfo
    {
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint cbSize;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint dwParams;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint dwFlags;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint dwPriority;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public int bExclusive;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public int bDisabled;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public Guid guidDestNet;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public IntPtr hWnd;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint uMsg;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint lParam;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint ulMaxCost;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint ulMinRcvBw;
		/// <summary>
		/// Auto declaration for this value
		/// </summary>
        public uint ulMaxConnLatency;
    }

	/// <summary>
	/// Connection mode variables
	/// </summary>
    public enum ConnectionMode
    {
		/// <summary>
		/// Connection mode Synchronous
		/// </summary>
		Synchronous = 0,
		/// <summary>
		/// Connection mode Asynchronous
		/// </summary>
		Asynchronous = 1,
    }

	/// <summary>
	/// ConnectionPriority enum
	/// </summary>
    public enum ConnectionPriority
    {
		/// <summary>
		/// ConnectionPriority enum Voice variable
		/// </summary>
        Voice = 131072,
		/// <summary>
		/// ConnectionPriority enum UserInteractive variable
		/// </summary>
        UserInteractive = 32768,
		/// <summary>
		/// ConnectionPriority enum UserBackground variable
		/// </summary>
        UserBackground = 8192,
		/// <summary>
		/// ConnectionPriority enum UserIdle variable
		/// </summary>
        UserIdle = 2048,
		/// <summary>
		/// ConnectionPriority enum HighPriorityBackground variable
		/// </summary>
        HighPriorityBackground = 512,
		/// <summary>
		/// ConnectionPriority enum IdleBackground variable
		/// </summary>
        IdleBackground = 128,
		/// <summary>
		/// ConnectionPriority enum ExternalInteractive variable
		/// </summary>
        ExternalInteractive = 32,
		/// <summary>
		/// ConnectionPriority enum LowBackground variable
		/// </summary>
        LowBackground = 8,
		/// <summary>
		/// ConnectionPriority enum Cached variable
		/// </summary>
        Cached = 2,
    }

}
