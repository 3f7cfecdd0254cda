using System;
using System.Runtime.InteropServices;

namespace OpenNETCF.Net
{
    /// <summary>
    /// A collection of destination names and guids
    /// </summary>
    // 
    // ASSUMPTIONS:
    //   - 256 character descriptions are null terminated
    public class DestinationInfo
    {
        public Guid Guid;
        public string Description;
        private object syncRoot = new object();
        internal static int NativeSize = 272;

        public DestinationInfo() { }

        public DestinationInfo(IntPtr baseAddr)
        {
            lock (syncRoot)
            {
                Guid = new Guid(Marshal2.ReadByteArray(baseAddr, 0, 16));
                // the description is null terminated;
                // the terminator is not included in the composed string
                Description = Marshal2.PtrToStringUni(baseAddr, 16, 256);
                int termP = Description.IndexOf('\0');

                if (termP > -1)
                    Description = Description.Substring(0, termP);
            }
        }
    }
}
