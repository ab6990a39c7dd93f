using System;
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

            Win32SetSystemTime(ref systemTime);
        }

        public static SystemTime GetSystemTime()
        {
            var systemTime = new SystemTime();
            Win32GetSystemTime(ref systemTime);
            return (systemTime);
        }

        public static DateTime GetCurrentSystemDateFormatted()
        {
            string tempDate = GetSystemTime().Year.ToString() + "/" + GetSystemTime().Month.ToString() + "/" + GetSystemTime().Day.ToString();
            return Convert.ToDateTime(tempDate);
        }

        public static DateTime GetCurrentSystemTimeFormatted()
        {
            string tempTime = GetSystemTime().Hour.ToString() + ":" + GetSystemTime().Minute.ToString() + ":" + GetSystemTime().Second.ToString();
            return Convert.ToDateTime(tempTime);
        }

        public static DateTime GetCurrentSystemDateAndTimeFormatted()
        {
            string temp = GetSystemTime().Year.ToString() + "/" + GetSystemTime().Month.ToString() + "/" + GetSystemTime().Day.ToString() + " " + GetSystemTime().Hour.ToString() + ":" + GetSystemTime().Minute.ToString() + ":" + GetSystemTime().Second.ToString();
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
            SetSystemTime(ref st);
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
        }
    }
}
