// Stand-in for OpenNETCF's Marshal2 (the device's marshalling helpers), as DestinationInfo
// calls it: plain copies with System.Runtime.InteropServices.Marshal.
using System;
using System.Runtime.InteropServices;

namespace OpenNETCF
{
    public static class Marshal2
    {
        public static byte[] ReadByteArray(IntPtr ptr, int offset, int length)
        {
            byte[] data = new byte[length];
            Marshal.Copy(new IntPtr(ptr.ToInt64() + offset), data, 0, length);
            return data;
        }

        public static string PtrToStringUni(IntPtr ptr, int offset, int charCount)
        {
            return Marshal.PtrToStringUni(new IntPtr(ptr.ToInt64() + offset), charCount);
        }
    }
}
