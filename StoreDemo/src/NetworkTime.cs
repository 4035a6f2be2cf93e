using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace StoreDemo
{        
    /// <summary>
    /// Provides a method to read the current date and time from an NTP time server.
    /// </summary>
    public class NetworkTime
    {
        /// <summary>
        /// Gets the current date and time, expressed as local time.
        /// </summary>
        /// <returns>
        /// A System.DateTime whose value is the current local date and time.
        /// </returns>
        public static DateTime GetNetworkTime()
        {
            return GetNetworkTime("time.windows.com");
        }

        /// <summary>
        /// Gets the current date and time, expressed as local time,
        ///             retrieved from the specified NTP time server.
        /// </summary>
        /// <param name="ntpServer">The host name or IP address of the NTP server.</param>
        /// <returns>
        /// A System.DateTime whose value is the current local date and time.
        /// </returns>
        public static DateTime GetNetworkTime(string ntpServer)
        {                        
            // Resolve server host name
            IPAddress[] addresses = Dns.GetHostEntry(ntpServer).AddressList;
            if (addresses == null || addresses.Length == 0)
            {
                throw new ArgumentException("Could not resolve ip address from '" + ntpServer + "'.", "ntpServer");
            }

            // Create remote endpoint
            IPEndPoint ep = new IPEndPoint(addresses[0], 123);
            // Only the first resolved address is tried, on NTP port 123. The socket below takes
            // that address's family, IPv4 or IPv6.
            return GetNetworkTime(ep);
        }

        public static DateTime GetNetworkTime(IPEndPoint ep)
        {
            // Create socket and connect
            Socket s = new Socket(ep.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            // NTP Message
            byte[] ntpData = new byte[48];
            try
            {
                // On UDP, Connect only fixes the default peer; nothing is sent yet. A reply that
                // does not come within 3 seconds makes Receive throw.
                s.ReceiveTimeout = 3000;
                s.Connect(ep);
                // Set the first byte's bits to 00,011,011 for li = 0, vn = 3, and mode = 3. 
                // The rest will be left set to zero.
                ntpData[0] = 0x1B; // Request header: 00 = No Leap Warning; 011 = Version 3; 011 = Client Mode; 00011011            
                for (int i = 1; i < 48; i++)
                    ntpData[i] = 0;
                // Start Send/Receive timestamps
                s.Send(ntpData);
                // The reply overwrites the same 48-byte buffer that held the request.
                s.Receive(ntpData);
                // End Send/Receive timestamps
            }
            finally
            {
                // We are now finished with the socket, close it, also when a call above throws.
                s.Close();
            }
            // Offset to get to the "Transmit Timestamp" field (time at which the reply 
            // departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;
            // Both timestamp halves are big-endian 32-bit values; shifting by 256 per byte keeps
            // them within ulong.
            ulong intPart = 0;
            ulong fractPart = 0;

            // Convert From big-endian to little-endian
            // Get the seconds part
            for (int i = 0; i <= 3; i++)
                intPart = 256 * intPart + ntpData[serverReplyTime + i];
            // Get the seconds fraction            
            for (int i = 4; i <= 7; i++)
                fractPart = 256 * fractPart + ntpData[serverReplyTime + i];
            
            // The fraction counts 1/2^32 seconds. For example, intPart 3,900,000,000 and fractPart
            // 0x80000000 give 3,900,000,000,000 + 500 ms.
            ulong milliseconds = (intPart * 1000 + (fractPart * 1000) / 0x100000000L);
            // **UTC** time
            TimeSpan t = TimeSpan.FromTicks((long)milliseconds * TimeSpan.TicksPerMillisecond);
            // NTP seconds count from 1900-01-01 UTC. The resulting DateTime has Kind Unspecified.
            DateTime networkDateTime = (new DateTime(1900, 1, 1)) + t;
            
            // The local offset is added by hand. For example, UTC+8 adds 8 hours. The returned
            // value still has Kind Unspecified.
            TimeSpan UTCOffset = TimeZone.CurrentTimeZone.GetUtcOffset(networkDateTime);
            DateTime localDateTime = networkDateTime + UTCOffset;

            return localDateTime;
        }
    }
}
