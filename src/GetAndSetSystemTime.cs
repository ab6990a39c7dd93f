using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalleDor
{
    public class GetAndSetSystemTime
    {
        public struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        }

        public static void Win32GetSystemTime(ref SystemTime sysTime) => Kernel32.GetSystemTime(ref sysTime);

        public static bool Win32SetSystemTime(ref SystemTime sysTime) => Kernel32.SetSystemTime(ref sysTime);

        public struct SYSTEMTIME
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }

        public static bool SetSystemTime(ref SYSTEMTIME st) => Kernel32.SetSystemTime(ref st);

        public static void SetSystemTime(SystemTime st)
        {
            SystemTime systemTime = new SystemTime
            {
                Year = st.Year,
                Month = st.Month,
                Day = st.Day,
                Hour = st.Hour,
                Minute = st.Minute,
                Second = st.Second
            };

            if (!Win32SetSystemTime(ref systemTime))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public static SystemTime GetSystemTime()
        {
            var systemTime = new SystemTime();
            Win32GetSystemTime(ref systemTime);
            return (systemTime);
        }

        public static DateTime GetCurrentSystemDateFormatted()
        {
            var now = GetSystemTime();
            string tempDate = now.Year.ToString() + "/" + now.Month.ToString() + "/" + now.Day.ToString();
            return Convert.ToDateTime(tempDate);
        }

        public static DateTime GetCurrentSystemTimeFormatted()
        {
            var now = GetSystemTime();
            string tempTime = now.Hour.ToString() + ":" + now.Minute.ToString() + ":" + now.Second.ToString();
            return Convert.ToDateTime(tempTime);
        }

        public static DateTime GetCurrentSystemDateAndTimeFormatted()
        {
            var now = GetSystemTime();
            string temp = now.Year.ToString() + "/" + now.Month.ToString() + "/" + now.Day.ToString() + " " + now.Hour.ToString() + ":" + now.Minute.ToString() + ":" + now.Second.ToString();
            return Convert.ToDateTime(temp);
        }

        public static int UnixTimeStamp()
        {
            try
            {
                DateTime utcTime = DateTime.UtcNow;
                var newDateTime = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, utcTime.Second);
                TimeSpan span = (newDateTime - new DateTime(1970, 1, 1));
                return (int)span.TotalSeconds;
            }
            catch
            {
                return -1;
            }
        }

        public static void SetSystemTime(DateTime time)
        {
            var utcTime = time.ToUniversalTime();
            var st = new SYSTEMTIME
            {
                wYear = (short)utcTime.Year,
                wMonth = (short)utcTime.Month,
                wDay = (short)utcTime.Day,
                wHour = (short)utcTime.Hour,
                wMinute = (short)utcTime.Minute,
                wSecond = (short)utcTime.Second,
                wMilliseconds = (short)utcTime.Millisecond
            };
            if (!SetSystemTime(ref st))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public static void ExecuteShiftTime(TimeSpan offset)
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.FileName = "ShiftTime.exe";
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "runas";
            process.StartInfo.Arguments = offset.TotalMilliseconds.ToString();
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                process.Dispose();
            }
        }
    }
}
