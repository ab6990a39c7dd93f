using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;

namespace ZalleDor
{
    public static class NTP
    {
        /// <summary>
        /// The server the clock sync menu asks (Settings.xml "NTPServer").
        /// </summary>
        public static string Server = "time.windows.com";

        public static DateTime GetNetworkTime(string ntpServer = "time.windows.com")
        {
            var ntpData = new byte[48];
            ntpData[0] = 0x1B;

            // Get time from server
            var addresses = Dns.GetHostEntry(ntpServer).AddressList;
            var address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            var ipEndPoint = new IPEndPoint(address, 123);
            using (Socket socket = new Socket(ipEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(ipEndPoint);
                socket.ReceiveTimeout = 3000;
                socket.Send(ntpData);
                socket.Receive(ntpData);
                socket.Close();
            }
            ulong intPart = BitConverter.ToUInt32(ntpData, 40); // NTP server sent data in Big Endian or MSB format
            ulong fractPart = BitConverter.ToUInt32(ntpData, 44);
            intPart = SwapEndianness(intPart); // Converted to Little Endian
            fractPart = SwapEndianness(fractPart);
            var milliseconds = (intPart * 1000) + ((fractPart) * 1000 / 0x100000000L);
            var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);
            return networkDateTime.ToLocalTime();
        }

        static uint SwapEndianness(ulong x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                          ((x & 0x0000ff00) << 8) +
                          ((x & 0x00ff0000) >> 8) +
                          ((x & 0xff000000) >> 24));
        }
    }
}
