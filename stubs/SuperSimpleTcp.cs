// Stand-in for the SuperSimpleTcp package, which is not served here: a TCP client that connects
// within a time limit, sends text and raises events for connection, disconnection and the data
// it receives. Only the members that RotorURCSocket calls.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SuperSimpleTcp
{
    public class ConnectionEventArgs : EventArgs
    {
        public string IpPort { get; set; }
    }

    public class DataReceivedEventArgs : EventArgs
    {
        public string IpPort { get; set; }
        public ArraySegment<byte> Data { get; set; }
    }

    public class DataSentEventArgs : EventArgs
    {
        public string IpPort { get; set; }
        public long BytesSent { get; set; }
    }

    public class SimpleTcpClientEvents
    {
        public event EventHandler<ConnectionEventArgs> Connected;
        public event EventHandler<ConnectionEventArgs> Disconnected;
        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public event EventHandler<DataSentEventArgs> DataSent;

        internal void raiseConnected(object sender, string ipPort) { Connected?.Invoke(sender, new ConnectionEventArgs { IpPort = ipPort }); }
        internal void raiseDisconnected(object sender, string ipPort) { Disconnected?.Invoke(sender, new ConnectionEventArgs { IpPort = ipPort }); }
        internal void raiseDataReceived(object sender, string ipPort, ArraySegment<byte> data) { DataReceived?.Invoke(sender, new DataReceivedEventArgs { IpPort = ipPort, Data = data }); }
        internal void raiseDataSent(object sender, string ipPort, long bytes) { DataSent?.Invoke(sender, new DataSentEventArgs { IpPort = ipPort, BytesSent = bytes }); }
    }

    public class SimpleTcpKeepaliveSettings
    {
        public bool EnableTcpKeepAlives { get; set; }
    }

    public class SimpleTcpClientSettings
    {
        public bool MutuallyAuthenticate { get; set; }
        public bool AcceptInvalidCertificates { get; set; }
        public int ConnectTimeoutMs { get; set; } = 5000;
    }

    public class SimpleTcpClient : IDisposable
    {
        public SimpleTcpClientEvents Events { get; } = new SimpleTcpClientEvents();
        public SimpleTcpKeepaliveSettings Keepalive { get; } = new SimpleTcpKeepaliveSettings();
        public SimpleTcpClientSettings Settings { get; } = new SimpleTcpClientSettings();
        public bool IsConnected { get; private set; }

        private readonly string ip;
        private readonly int port;
        private readonly object sync = new object();
        private TcpClient client;
        private NetworkStream stream;

        public SimpleTcpClient(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        private string ipPort { get { return ip + ":" + port; } }

        /// <summary>
        /// Connects, or throws when no connection is made within ConnectTimeoutMs
        /// </summary>
        public void Connect()
        {
            TcpClient tcp = new TcpClient();
            IAsyncResult ar = tcp.BeginConnect(ip, port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(Settings.ConnectTimeoutMs))
            {
                tcp.Close();
                throw new TimeoutException("Timeout connecting to " + ipPort);
            }
            try
            {
                tcp.EndConnect(ar);
            }
            catch (Exception)
            {
                tcp.Close();
                throw;
            }
            // Only switches keep-alive on or off; the real SuperSimpleTcp keep-alive settings also
            // carry interval, time and retry count, which this stub neither has nor applies.
            tcp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, Keepalive.EnableTcpKeepAlives);
            lock (sync)
            {
                client = tcp;
                stream = tcp.GetStream();
                IsConnected = true;
            }
            Thread reader = new Thread(() => receive(tcp, stream));
            reader.IsBackground = true;
            reader.Start();
            Events.raiseConnected(this, ipPort);
        }

        public void Disconnect()
        {
            TcpClient tcp;
            lock (sync)
            {
                tcp = client;
                client = null;
                stream = null;
                if (!IsConnected)
                {
                    return;
                }
                IsConnected = false;
            }
            tcp.Close();
            Events.raiseDisconnected(this, ipPort);
        }

        public void Send(string data)
        {
            NetworkStream s = stream;
            if (s == null)
            {
                throw new IOException("Not connected");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            s.Write(bytes, 0, bytes.Length);
            Events.raiseDataSent(this, ipPort, bytes.Length);
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void receive(TcpClient tcp, NetworkStream s)
        {
            byte[] buffer = new byte[65536];
            try
            {
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[n];
                    Array.Copy(buffer, data, n);
                    Events.raiseDataReceived(this, ipPort, new ArraySegment<byte>(data));
                }
            }
            catch (Exception)
            {
            }
            // The peer closed the connection: disconnect unless another connection took over
            if (client == tcp)
            {
                Disconnect();
            }
        }
    }
}
