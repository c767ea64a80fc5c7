/*
 * Tests the two serial rotor drivers against a pseudo-terminal that the test opens through libc
 * and answers as the rotor controller. PseudoTerminal opens the master side and publishes the
 * slave's device path for the rotor to open. Its thread polls the master, records every byte the
 * rotor writes, and passes the text gathered since the last reply to the Answer callback. Each
 * test swaps Answer while the rotor runs to change the replies, then checks the reported position
 * and the exact command text written for an out-of-range target.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace SkyScanner.Tests
{
    /// <summary>
    /// A pseudo-terminal in raw mode: the rotor opens its device, the test answers as the controller
    /// </summary>
    sealed class PseudoTerminal : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int poll(byte[] fds, uint count, int timeout);

        /// <summary>
        /// These are the Linux values; O_NOCTTY keeps the terminal from becoming the test process's
        /// controlling terminal.
        /// </summary>
        const int O_RDWR = 2, O_NOCTTY = 0x100;
        private readonly int master, slave;
        /// <summary>
        /// Everything the rotor has written; the reader thread and Received both touch it, so both
        /// lock it.
        /// </summary>
        private readonly StringBuilder received = new StringBuilder();
        private readonly Thread reader;
        private volatile bool disposed;

        public string DevicePath { get; }

        /// <summary>
        /// Gets what the rotor wrote since the last answer and returns the answer to write back, or null
        /// </summary>
        public Func<string, string> Answer = text => null;

        public PseudoTerminal()
        {
            // posix_openpt, grantpt and unlockpt must run in this order before the slave can be
            // opened; ptsname then gives the slave's path.
            master = posix_openpt(O_RDWR | O_NOCTTY);
            grantpt(master);
            unlockpt(master);
            DevicePath = Marshal.PtrToStringAnsi(ptsname(master));
            // The slave is opened only so raw mode can be set on it. Raw mode turns off line
            // buffering, echo and newline translation, so each side reads the other's bytes as
            // written.
            slave = open(DevicePath, O_RDWR | O_NOCTTY);
            // A buffer larger than struct termios, passed through as opaque bytes.
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            // Action 0 is TCSANOW, so the change applies at once.
            tcsetattr(slave, 0, termios);
            reader = new Thread(readDevice);
            reader.IsBackground = true;
            reader.Start();
        }

        public string Received
        {
            get { lock (received) { return received.ToString(); } }
        }

        private void readDevice()
        {
            byte[] buffer = new byte[1024];
            StringBuilder pending = new StringBuilder();
            // pollfd: the master's descriptor, waiting for input (POLLIN)
            byte[] pollfd = new byte[8];
            // Bytes 0 to 3 take the descriptor and byte 4 the low byte of events, where POLLIN (1)
            // sits on a little-endian machine.
            BitConverter.GetBytes(master).CopyTo(pollfd, 0);
            pollfd[4] = 1;
            while (!disposed)
            {
                // The 100 ms limit lets the loop notice disposed within about a tenth of a second,
                // so the Join in Dispose returns.
                if (poll(pollfd, 1, 100) <= 0)
                {
                    continue;
                }
                int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                // End of file or an error ends the thread, and nothing is answered after that.
                if (n <= 0)
                {
                    return;
                }
                string text = Encoding.ASCII.GetString(buffer, 0, n);
                lock (received)
                {
                    received.Append(text);
                }
                // pending gathers text across reads, since a command can arrive in pieces. It is
                // cleared only when Answer replies, so a null answer lets the next read extend it.
                pending.Append(text);
                string answer = Answer(pending.ToString());
                if (answer != null)
                {
                    pending.Clear();
                    byte[] bytes = Encoding.ASCII.GetBytes(answer);
                    write(master, bytes, (IntPtr)bytes.Length);
                }
            }
        }

        public void Dispose()
        {
            // The flag is set and the thread joined before the descriptors close, so read never
            // runs on a closed descriptor.
            disposed = true;
            reader.Join();
            close(slave);
            close(master);
        }
    }

    public class SerialRotorTests
    {
        [Fact]
        public void Oe5jflPollsInTenthsWithTheElevationOffsetAndSendsClampedTargets()
        {
            TestHelpers.SetRotorLimits();
            using (PseudoTerminal device = new PseudoTerminal())
            {
                // 1234 and 1145 must give 123.4 and 24.5: replies are tenths of a degree, and
                // 114.5 − 90 = 24.5 shows an elevation offset of 90.
                device.Answer = text => text.EndsWith("?o") ? "1234" : (text.EndsWith("?p") ? "1145" : null);
                RotorOE5JFL rotor = new RotorOE5JFL();
                Assert.True(rotor.initCommunication(device.DevicePath, 9600));
                try
                {
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 123.4, 24.5), 5000));

                    // An azimuth reply that does not parse leaves the azimuth, and the elevation
                    // reply after it is read as elevation only
                    device.Answer = text => text.EndsWith("?o") ? "ERR!" : (text.EndsWith("?p") ? "1245" : null);
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 123.4, 34.5), 5000));

                    rotor.sendPosition(400, 95, "Zone");
                    // 360.0 and 90.0 are the clamped targets in tenths, 3600 and 0900. On failure,
                    // the message shows everything the rotor wrote.
                    Assert.True(TestHelpers.Pump(() => device.Received.Contains("!d0010!e3600!f0900"), 3000), device.Received);
                }
                finally
                {
                    rotor.Close();
                }
            }
        }

        [Fact]
        public void Gs232DecodesBothReplyFormatsAndSendsClampedWholeDegrees()
        {
            TestHelpers.SetRotorLimits();
            using (PseudoTerminal device = new PseudoTerminal())
            {
                // The lambda captures reply, so assigning it later changes the next answer without
                // replacing Answer.
                string reply = "+0123+0045\r\n";
                // Only text ending in C2 and a carriage return, the rotor's poll, gets a reply.
                device.Answer = text => text.EndsWith("C2\r") ? reply : null;
                RotorGS232 rotor = new RotorGS232();
                Assert.True(rotor.initCommunication(device.DevicePath, 9600));
                try
                {
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 123, 45), 5000));
                    // The second reply format, labelled with AZ= and EL= and padded with spaces,
                    // must decode to 200 and 30.
                    reply = "AZ=200  EL=030\r\n";
                    Assert.True(TestHelpers.Pump(() => TestHelpers.HasPosition(rotor, 200, 30), 5000));

                    // 370.4 clamps to 360 and 45.6 rounds to 46, each sent as three digits: W360
                    // 046.
                    rotor.sendPosition(370.4, 45.6, "Zone");
                    Assert.True(TestHelpers.Pump(() => device.Received.Contains("W360 046\r"), 3000), device.Received);
                }
                finally
                {
                    rotor.Close();
                }
            }
        }
    }
}
