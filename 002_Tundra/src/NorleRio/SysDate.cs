/*
 * Sets the device's local clock from a DateTime or from a string in a given format. The nested
 * SYSTEMTIME struct lays out eight ushort fields in sequence so that it can be passed by reference
 * to SetLocalTime in coredll.dll. A caller fills the struct with FromDateTime and then passes it
 * to SetLocalTime. ToDateTime turns the struct back into a DateTime.
 */
using System;
using System.Runtime.InteropServices;

namespace NorleRio
{
    class SysDate
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;

            public void FromDateTime(DateTime time)
            {
                wYear = (ushort)time.Year;
                wMonth = (ushort)time.Month;
                // The DayOfWeek enum value is stored as a number, with Sunday as 0.
                wDayOfWeek = (ushort)time.DayOfWeek;
                wDay = (ushort)time.Day;
                wHour = (ushort)time.Hour;
                wMinute = (ushort)time.Minute;
                wSecond = (ushort)time.Second;
                wMilliseconds = (ushort)time.Millisecond;
            }

            public void FromDateTime(string tmdt, string format)
            {
                System.Globalization.CultureInfo enUS = new System.Globalization.CultureInfo("en-US");
                // Parses with en-US culture, so month and day names in the format must be English.
                // If the text does not match the format exactly, a FormatException is thrown and
                // the fields are left unchanged.
                DateTime dt = DateTime.ParseExact(tmdt, format, enUS);
                FromDateTime(dt);
            }

            public DateTime ToDateTime()
            {
                // wDayOfWeek is ignored here, because the day of the week follows from the date.
                return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
            }

            public static DateTime ToDateTime(SYSTEMTIME time)
            {
                return time.ToDateTime();
            }
        }

        [DllImport("coredll.dll")]
        public static extern bool SetLocalTime(ref SYSTEMTIME Time);        
    }
}
