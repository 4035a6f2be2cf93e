/*
 * Runs NetworkTime.GetNetworkTime against a one-shot UDP responder on the loopback NTP port. It
 * checks the request's first byte, the parsing of the transmit timestamp into local time and the
 * use of IPv6 endpoints. It also checks that a server that never answers ends in a
 * SocketException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace StoreDemo.Tests
{
    public class NetworkTimeTests
    {
        [Fact]
        public async Task The_transmit_timestamp_of_the_reply_is_given_as_local_time()
        {
            DateTime sent = new DateTime(2026, 12, 13, 10, 20, 30, DateTimeKind.Utc);
            // Whole seconds since the NTP epoch, the integer part of the timestamp.
            uint seconds = (uint)(sent - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

            // An NTP responder on the loopback: one reply, transmit time = sent + 0.5 s.
            using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
            {
                Task<byte[]> responder = Task.Run(() =>
                {
                    IPEndPoint client = null;
                    byte[] request = server.Receive(ref client);
                    byte[] reply = new byte[48];
                    // 0x1C sets leap indicator 0, version 3 and mode 4, a server reply.
                    reply[0] = 0x1C;
                    byte[] whole = BitConverter.GetBytes(seconds);
                    // The timestamp is big-endian; reversing assumes a little-endian host, where
                    // BitConverter writes the low byte first.
                    Array.Reverse(whole);
                    Array.Copy(whole, 0, reply, 40, 4);
                    // The high bit of the fraction at bytes 44 to 47 is half a second, hence the
                    // expected 500 ms.
                    reply[44] = 0x80;
                    server.Send(reply, reply.Length, client);
                    return request;
                });

                DateTime local = NetworkTime.GetNetworkTime("127.0.0.1");

                // The request: client mode, version 3.
                Assert.Equal(0x1B, (await responder)[0]);
                DateTime expected = sent.AddMilliseconds(500);
                Assert.Equal(expected + TimeZone.CurrentTimeZone.GetUtcOffset(expected), local);
            }
        }

        [Fact]
        public async Task An_IPv6_server_is_asked_and_a_silent_server_gives_an_error()
        {
            using (var server = new UdpClient(new IPEndPoint(IPAddress.IPv6Loopback, 123)))
            {
                Task<byte[]> responder = Task.Run(() =>
                {
                    IPEndPoint client = null;
                    byte[] request = server.Receive(ref client);
                    server.Send(new byte[48], 48, client);
                    return request;
                });
                NetworkTime.GetNetworkTime(new IPEndPoint(IPAddress.IPv6Loopback, 123));
                Assert.Equal(0x1B, (await responder)[0]);
            }

            // Nobody answers on this port: the request times out instead of waiting for ever.
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Task<DateTime> asking = Task.Run(() => NetworkTime.GetNetworkTime((IPEndPoint)silent.Client.LocalEndPoint));
                // Casting to IAsyncResult gives a handle that can be waited on with a limit, so a
                // hang fails the test instead of blocking it.
                Assert.True(((IAsyncResult)asking).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20)), "still waiting");
                // Task.Run wraps the failure in an AggregateException, so the socket error is its
                // inner exception.
                Assert.IsType<SocketException>(asking.Exception.InnerException);
            }
        }
    }
}
