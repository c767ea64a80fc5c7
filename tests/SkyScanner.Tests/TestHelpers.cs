using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;

namespace SkyScanner.Tests
{
    static class TestHelpers
    {
        /// <summary>
        /// Lets the forms run (timers, Invoke from other threads) until the condition holds
        /// </summary>
        public static bool Pump(Func<bool> until, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// One second of a 1 kHz sine, 48 kHz 16-bit stereo, with the given RMS on each channel
        /// and DC offset on both
        /// </summary>
        public static string WriteSineWav(double leftRms, double rightRms, double offset = 0)
        {
            string path = Path.Combine(Path.GetTempPath(), "skyscanner-" + Guid.NewGuid() + ".wav");
            byte[] data = new byte[48000 * 4];
            for (int i = 0; i < 48000; i++)
            {
                double s = Math.Sqrt(2) * Math.Sin(2 * Math.PI * 1000 * i / 48000.0);
                BitConverter.GetBytes((short)Math.Round(leftRms * s + offset)).CopyTo(data, i * 4);
                BitConverter.GetBytes((short)Math.Round(rightRms * s + offset)).CopyTo(data, i * 4 + 2);
            }
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(48000, 16, 2)))
            {
                writer.Write(data, 0, data.Length);
            }
            return path;
        }

        public static double Db(double rms)
        {
            return 20 * Math.Log10(rms / 32768);
        }

        /// <summary>
        /// Plays the WAV file through the sound stand-in, as SKYSCANNER_WAV does for the program
        /// </summary>
        public static void UseWav(string path)
        {
            Environment.SetEnvironmentVariable("SKYSCANNER_WAV", path);
        }

        /// <summary>
        /// Ends the sound input and closes the noise window
        /// </summary>
        public static void CloseNoiseForm(NoiseMeasureForm form)
        {
            UseWav(null);
            form.initSound(false);
            Pump(() => false, 700);
            form.Dispose();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string name)
        {
            object control = Field<object>(owner, name);
            if (control is ToolStripItem)
            {
                ((ToolStripItem)control).PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }
        }

        /// <summary>
        /// Types the text into the text box, as the user does
        /// </summary>
        public static void Type(object owner, string name, string text)
        {
            TextBox textBox = Field<TextBox>(owner, name);
            textBox.Text = text;
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(textBox, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        /// <summary>
        /// Uses the dialog of this type once a menu item has shown it
        /// </summary>
        public static void OnDialog<T>(Action<T> use) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
                if (dialog != null)
                {
                    timer.Dispose();
                    use(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// A local port whose next port is free too
        /// </summary>
        public static int FreePortPair()
        {
            while (true)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                try
                {
                    new UdpClient(new IPEndPoint(IPAddress.Any, port)).Close();
                    new UdpClient(new IPEndPoint(IPAddress.Any, port + 1)).Close();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        /// <summary>
        /// The rotor reports this position and counts as active
        /// </summary>
        public static bool HasPosition(rotorInterface rotor, double azimuth, double elevation)
        {
            double az = 0, el = 0;
            rotor.getCurrentPosition(ref az, ref el);
            return az == azimuth && el == elevation && rotor.isRotorActive();
        }

        public static void SetRotorLimits()
        {
            Properties.Settings.Default.MinRotorAzimuth = 0;
            Properties.Settings.Default.MaxRotorAzimuth = 360;
            Properties.Settings.Default.MinRotorElevation = 0;
            Properties.Settings.Default.MaxRotorElevation = 90;
            Properties.Settings.Default.HysteresisTracking = 1;
        }
    }
}
