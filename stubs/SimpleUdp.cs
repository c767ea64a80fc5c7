// Stand-in for the SimpleUdp package, which is not served here: a UDP endpoint bound to a local
// port that sends text datagrams from that port and raises an event for each datagram received.
// Only the members that the rotor classes call.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SimpleUdp
{
    public class Datagram
    {
        public string Ip { get; set; }
        public int Port { get; set; }
        public byte[] Data { get; set; }
    }

    public class EndpointMetadata
    {
        public string Ip { get; set; }
        public int Port { get; set; }
    }

    public class UdpEndpoint : IDisposable
    {
        public event EventHandler<Datagram> DatagramReceived;
        public event EventHandler<EndpointMetadata> EndpointDetected;

        private readonly UdpClient udp;
        private readonly HashSet<string> knownEndpoints = new HashSet<string>();
        private Thread receiver;
        private volatile bool running;

        /// <summary>
        /// Binds the endpoint to the port; an empty ip means any local address
        /// </summary>
        public UdpEndpoint(string ip, int port)
        {
            IPAddress address = string.IsNullOrEmpty(ip) ? IPAddress.Any : IPAddress.Parse(ip);
            udp = new UdpClient(new IPEndPoint(address, port));
        }

        public void Start()
        {
            running = true;
            receiver = new Thread(receive);
            receiver.IsBackground = true;
            receiver.Start();
        }

        public void Stop()
        {
            running = false;
            udp.Close();
        }

        public void Send(string ip, int port, string text, int ttl)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            udp.Ttl = (short)ttl;
            udp.Send(data, data.Length, ip, port);
        }

        public void Dispose()
        {
            Stop();
        }

        private void receive()
        {
            while (running)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = udp.Receive(ref remote);
                }
                catch (Exception)
                {
                    // A closed socket ends the loop; anything else (e.g. an ICMP reset) is skipped
                    continue;
                }
                string ip = remote.Address.ToString();
                if (knownEndpoints.Add(ip + ":" + remote.Port))
                {
                    EndpointDetected?.Invoke(this, new EndpointMetadata { Ip = ip, Port = remote.Port });
                }
                DatagramReceived?.Invoke(this, new Datagram { Ip = ip, Port = remote.Port, Data = data });
            }
        }
    }
}
