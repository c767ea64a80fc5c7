// Stand-in for System.IO.Ports.SerialPort under Mono, whose SerialPort never raises DataReceived
// and cannot open a pseudo-terminal. It opens the device as a file and raises DataReceived from a
// reader thread as bytes arrive. It shadows the framework's type (warning CS0436, expected).
// Only the members that RotorOE5JFL, RotorGS232 and SettingsForm call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort : IDisposable
    {
        public string PortName { get; set; } = "";
        /// <summary>
        /// BaudRate, DtrEnable, Handshake and WriteTimeout are stored but never applied to the
        /// device, unlike the framework's SerialPort, which sets them on the open port.
        /// </summary>
        public int BaudRate { get; set; } = 9600;
        public bool DtrEnable { get; set; }
        public Handshake Handshake { get; set; }
        public int WriteTimeout { get; set; }
        public int ReadBufferSize { get; set; } = 4096;
        public event SerialDataReceivedEventHandler DataReceived;

        private FileStream input, output;
        private readonly Queue<byte> received = new Queue<byte>();

        /// <summary>
        /// The USB serial adapters and pseudo-terminals present
        /// </summary>
        public static string[] GetPortNames()
        {
            List<string> ports = new List<string>();
            ports.AddRange(Directory.GetFiles("/dev", "ttyUSB*"));
            ports.AddRange(Directory.GetFiles("/dev", "ttyACM*"));
            if (Directory.Exists("/dev/pts"))
            {
                ports.AddRange(Directory.GetFiles("/dev/pts").Where(p => Path.GetFileName(p).All(char.IsDigit)));
            }
            return ports.ToArray();
        }

        public bool IsOpen
        {
            get { return input != null; }
        }

        public void Open()
        {
            try
            {
                output = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                input = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            }
            catch (Exception exc)
            {
                output?.Dispose();
                output = null;
                throw new IOException("Could not open " + PortName + ": " + exc.Message, exc);
            }
            FileStream stream = input;
            Thread reader = new Thread(() => read(stream));
            reader.IsBackground = true;
            reader.Start();
        }

        public void Write(string text)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed");
            }
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }

        public int BytesToRead
        {
            get { lock (received) { return received.Count; } }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                // With nothing queued this returns 0 at once, unlike the framework's Read, which
                // blocks until a byte arrives or ReadTimeout passes.
                int n = Math.Min(count, received.Count);
                for (int i = 0; i < n; i++)
                {
                    buffer[offset + i] = received.Dequeue();
                }
                return n;
            }
        }

        public void Close()
        {
            foreach (FileStream stream in new[] { input, output })
            {
                try
                {
                    stream?.Dispose();
                }
                catch (IOException)
                {
                    // The device is gone already
                }
            }
            input = null;
            output = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void read(FileStream stream)
        {
            byte[] buffer = new byte[ReadBufferSize];
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (received)
                    {
                        for (int i = 0; i < n; i++)
                        {
                            received.Enqueue(buffer[i]);
                        }
                    }
                    DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
                }
            }
            catch (Exception)
            {
                // The port was closed, or the device went away
            }
        }
    }
}
