// Stand-in for kernel32.dll's GetSystemTime and SetSystemTime (Windows only), which GetAndSetSystemTime calls.
// GetSystemTime reads this machine's UTC clock. SetSystemTime never changes the clock: it keeps the requested
// time in LastSetRequest and writes it to the error output.
using System;

namespace ZalleDor
{
    public static class Kernel32
    {
        public static DateTime? LastSetRequest;

        public static void GetSystemTime(ref GetAndSetSystemTime.SystemTime st)
        {
            DateTime now = DateTime.UtcNow;
            st = new GetAndSetSystemTime.SystemTime
            {
                Year = (ushort)now.Year,
                Month = (ushort)now.Month,
                DayOfWeek = (ushort)now.DayOfWeek,
                Day = (ushort)now.Day,
                Hour = (ushort)now.Hour,
                Minute = (ushort)now.Minute,
                Second = (ushort)now.Second,
                Millisecond = (ushort)now.Millisecond
            };
        }

        public static bool SetSystemTime(ref GetAndSetSystemTime.SystemTime st)
        {
            return Record(new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, st.Millisecond, DateTimeKind.Utc));
        }

        public static bool SetSystemTime(ref GetAndSetSystemTime.SYSTEMTIME st)
        {
            return Record(new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond, st.wMilliseconds, DateTimeKind.Utc));
        }

        private static bool Record(DateTime utc)
        {
            LastSetRequest = utc;
            Console.Error.WriteLine("kernel32 stand-in: SetSystemTime " + utc.ToString("yyyy-MM-dd HH:mm:ss.fff") + " UTC requested; the clock is left as it is");
            return true;
        }
    }
}
