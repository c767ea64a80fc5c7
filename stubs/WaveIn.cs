// Stand-in for NAudio's WaveIn and WaveInEvent (a sound card through winmm.dll, Windows only).
// Its one input plays the 16-bit PCM WAV file named by the environment variable SKYSCANNER_WAV,
// looping, at the real pace. With no file named there is no input device.
// Only the members that NoiseMeasureForm calls.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace NAudio.Wave
{
    public struct WaveInCapabilities
    {
        public string ProductName { get; set; }
    }

    public class WaveIn
    {
        internal static string fileName
        {
            get { return Environment.GetEnvironmentVariable("SKYSCANNER_WAV"); }
        }

        public static int DeviceCount
        {
            get { return string.IsNullOrEmpty(fileName) ? 0 : 1; }
        }

        /// <summary>
        /// Device -1 is the default input, which Windows calls "Microsoft Sound Mapper"
        /// </summary>
        public static WaveInCapabilities GetCapabilities(int devNumber)
        {
            // A device number at or past DeviceCount gives an empty ProductName here, unlike
            // NAudio, which throws an MmException for a device that does not exist.
            if (devNumber >= DeviceCount)
            {
                return new WaveInCapabilities { ProductName = "" };
            }
            return new WaveInCapabilities { ProductName = devNumber == -1 ? "Microsoft Sound Mapper" : "WAV file " + Path.GetFileName(fileName) };
        }
    }

    public class WaveInEvent : IDisposable
    {
        public int DeviceNumber { get; set; }
        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);
        public int BufferMilliseconds { get; set; } = 100;
        public event EventHandler<WaveInEventArgs> DataAvailable;

        private volatile bool recording;

        public void StartRecording()
        {
            // A device number past DeviceCount throws InvalidOperationException here, where
            // NAudio's waveInOpen fails with an MmException.
            if (DeviceNumber >= WaveIn.DeviceCount)
            {
                throw new InvalidOperationException("No input device " + DeviceNumber);
            }
            WaveFileReader reader = new WaveFileReader(WaveIn.fileName);
            WaveFormat format = reader.WaveFormat;
            if (format.Encoding != WaveFormatEncoding.Pcm || format.BitsPerSample != 16
                || format.SampleRate != WaveFormat.SampleRate || format.Channels != WaveFormat.Channels)
            {
                Console.WriteLine("WAV file " + WaveIn.fileName + " is " + format + ", but " + WaveFormat + " was asked for: no sound data");
                reader.Dispose();
                return;
            }
            recording = true;
            Thread thread = new Thread(() => play(reader));
            thread.IsBackground = true;
            thread.Start();
        }

        public void StopRecording()
        {
            recording = false;
        }

        public void Dispose()
        {
            StopRecording();
        }

        /// <summary>
        /// Delivers BufferMilliseconds of audio each BufferMilliseconds, from the start again at the end
        /// </summary>
        private void play(WaveFileReader reader)
        {
            int bufferBytes = WaveFormat.AverageBytesPerSecond * BufferMilliseconds / 1000;
            bufferBytes -= bufferBytes % WaveFormat.BlockAlign;
            Stopwatch clock = Stopwatch.StartNew();
            long due = 0;
            using (reader)
            {
                while (recording)
                {
                    byte[] buffer = new byte[bufferBytes];
                    int filled = 0;
                    while (filled < bufferBytes)
                    {
                        int n = reader.Read(buffer, filled, bufferBytes - filled);
                        if (n <= 0)
                        {
                            if (reader.Position == 0)
                            {
                                break;
                            }
                            reader.Position = 0;
                        }
                        filled += Math.Max(n, 0);
                    }
                    due += BufferMilliseconds;
                    int wait = (int)(due - clock.ElapsedMilliseconds);
                    if (wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                    if (recording)
                    {
                        DataAvailable?.Invoke(this, new WaveInEventArgs(buffer, filled));
                    }
                }
            }
        }
    }
}
