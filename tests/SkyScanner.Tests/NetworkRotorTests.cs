/*
 * Tests three network rotor drivers against a loopback peer that the test plays itself: a UDP
 * socket for the PST and URC UDP rotors, and a TCP listener for the URC socket rotor. Each test
 * sets the rotor limits, opens the rotor, checks the first poll text it sends, answers with a
 * position and asserts that the rotor takes it. It then asks for an out-of-range target and
 * compares the exact command sent against the clamped value. Polls keep arriving while the test
 * waits, so loops discard them until the target command comes. The rotors opened for these checks
 * are closed in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SkyScanner.Tests
{
    /// <summary>
    /// The network rotors against a peer on 127.0.0.1, connected as the main window connects them
    /// </summary>
    public class NetworkRotorTests
    {
        /// <summary>
        /// Blocks for one datagram, up to the peer's ReceiveTimeout, and hands back the sender's
        /// endpoint so the test can answer it. A timeout surfaces as a SocketException that fails
        /// the test.
        /// </summary>
        private static string receive(UdpClient peer, out IPEndPoint from)
        {
            from = new IPEndPoint(IPAddress.Any, 0);
            return Encoding.UTF8.GetString(peer.Receive(ref from));
        }

        private static void send(UdpClient peer, string text, IPEndPoint to)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            peer.Send(data, data.Length, to);
        }

        [Fact]
        public void PstRotatorIsPolledAnswersOnTheNextPortAndGetsClampedTargets()
        {
            TestHelpers.SetRotorLimits();
            // Both port and port + 1 are used below: the peer binds port, and the rotor is given
            // port + 1 to receive on.
            int port = TestHelpers.FreePortPair();
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                peer.Client.ReceiveTimeout = 5000;
                RotorPST rotor = new RotorPST();
                Assert.True(rotor.initCommunication("127.0.0.1", port, port + 1));
                try
                {
                    IPEndPoint from;
                    Assert.Equal("<PST>AZ?</PST><PST>EL?</PST>", receive(peer, out from));
                    // The PST rotor is answered at port + 1, its receive port, not at the endpoint
                    // its poll came from.
                    IPEndPoint answerTo = new IPEndPoint(IPAddress.Loopback, port + 1);
                    send(peer, "AZ:123.4", answerTo);
                    send(peer, "EL:45.6", answerTo);
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 123.4, 45.6), 3000));

                    // 370 and -5 lie outside the limits, and the expected command carries 360.0
                    // and 0.0, so the targets must be clamped before sending.
                    rotor.sendPosition(370, -5, "Zone");
                    string command;
                    // Polls sent before the target are skipped; any datagram containing AZ? counts
                    // as a poll.
                    do
                    {
                        command = receive(peer, out from);
                    } while (command.Contains("AZ?"));
                    // The expected text includes the single space after the last closing tag.
                    Assert.Equal("<PST><AZIMUTH>360.0</AZIMUTH></PST><PST><ELEVATION>0.0</ELEVATION></PST> ", command);
                }
                finally
                {
                    rotor.Close();
                }
            }
        }

        [Fact]
        public void UrcUdpIsPolledAnswersToTheSenderAndGetsClampedTargets()
        {
            TestHelpers.SetRotorLimits();
            int port = TestHelpers.FreePortPair();
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                peer.Client.ReceiveTimeout = 5000;
                RotorURCUDP rotor = new RotorURCUDP();
                Assert.True(rotor.initCommunication("127.0.0.1", port, port + 1));
                try
                {
                    IPEndPoint from;
                    Assert.Equal("POLL", receive(peer, out from));
                    // URC UDP answers go back to the endpoint the poll came from, unlike PST.
                    send(peer, "AZ=299.7,EL=24.5", from);
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 299.7, 24.5), 3000));

                    // A comma-decimal culture still sends points
                    CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                    // In de-DE a double formats with a comma, so 0.0 in the expected command shows
                    // the rotor formats with points regardless of culture. The culture is restored
                    // right after the call, so only sendPosition runs under it.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    rotor.sendPosition(-10, 100, "Zone");
                    Thread.CurrentThread.CurrentCulture = culture;
                    string command;
                    do
                    {
                        command = receive(peer, out from);
                    } while (command == "POLL");
                    // -10 and 100 come out as AZ0.0 and EL90.0; the zone name follows SN, and the
                    // command ends in CR LF.
                    Assert.Equal("SNZone AZ0.0 EL90.0 UP0 UM0 DNUSB DMUSB MA4711 RR-0,123456\r\n", command);
                }
                finally
                {
                    rotor.Close();
                }
                // A receive port that is taken fails the connection instead of throwing
                using (UdpClient taken = new UdpClient { ExclusiveAddressUse = true })
                {
                    taken.Client.Bind(new IPEndPoint(IPAddress.Any, port + 1));
                    Assert.False(new RotorURCUDP().initCommunication("127.0.0.1", port, port + 1));
                }
            }
        }

        [Fact]
        public void UrcSocketConnectsIsPolledAndGetsClampedTargets()
        {
            TestHelpers.SetRotorLimits();
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            RotorURCSocket rotor = new RotorURCSocket();
            // The started listener queues the incoming connection, so the rotor can finish
            // connecting before AcceptTcpClient is called.
            Assert.True(rotor.initCommunication("127.0.0.1", port, 0));
            try
            {
                listener.Server.ReceiveTimeout = 5000;
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    peer.ReceiveTimeout = 5000;
                    StreamReader reader = new StreamReader(peer.GetStream());
                    StreamWriter writer = new StreamWriter(peer.GetStream());
                    // The rotor's messages end in a carriage return, which readTo drops; the first
                    // message must be the poll.
                    string line = readTo(reader, '\r');
                    Assert.Equal("{\"POLL\"}", line);
                    // The answer carries no terminator, and Flush is needed because StreamWriter
                    // buffers until then.
                    writer.Write("{\"AZ\":12.5,\"EL\":33.25}");
                    writer.Flush();
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 12.5, 33.25), 3000));

                    rotor.sendPosition(400, 100, "Zone");
                    do
                    {
                        line = readTo(reader, '\r');
                    } while (line == "{\"POLL\"}");
                    // 400 and 100 clamp to 360 and 90, sent with two decimals.
                    Assert.Equal("{\"GOTO\":[360.00,90.00]}", line);
                }
            }
            finally
            {
                rotor.Close();
                listener.Stop();
            }
        }

        /// <summary>
        /// Consumes characters up to and including end but returns them without it; at end of
        /// stream it returns what was read so far.
        /// </summary>
        private static string readTo(StreamReader reader, char end)
        {
            StringBuilder text = new StringBuilder();
            int c;
            while ((c = reader.Read()) >= 0 && c != end)
            {
                text.Append((char)c);
            }
            return text.ToString();
        }
    }
}
