/*
 * Captures 16-bit stereo audio from the sound device named in the settings, turns each buffer into
 * a smoothed RMS level in dB, and plots it as a scrolling line chart. The chart also shows a level
 * label, a delta against a stored reference and an optional persistent reference line. initSound
 * opens the capture device. WaveIn_DataAvailable computes the level on the capture callback and
 * then uses Invoke to add points to the chart on the UI thread, or to the hidden pauseSignal
 * series while paused. btnPause_Click merges that buffer back in. A one-second timer reopens the
 * device when buffers stop and raises eventSoundInput when data starts or stops. Settings.Default
 * keeps window geometry, chart options, the stored level and the persistent line; Load reads them
 * and sets initDone so that saveWindow only writes after the window has been restored.
 */
using CosineKitty;
using LiteDB;
using NAudio.Wave;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SkyScanner;
using SkyScanner.Properties;

namespace SkyScanner
{
    public partial class NoiseMeasureForm : Form
    {
        /// <summary>
        /// Current capture device. It stays null when initSound finds no device with the configured
        /// name, and it is replaced each time the device is reopened.
        /// </summary>
        WaveInEvent waveIn;

        /// <summary>
        /// Incremented once per received buffer in WaveIn_DataAvailable.
        /// </summary>
        int sampleX = 0;

        // The "public" current noise level for all to see
        public double currentNoiseLevel = 0;
        /// <summary>
        /// Reference level for the Delta label. btnStore sets it, and Load restores it from the
        /// settings.
        /// </summary>
        private double storedNoise = 0;

        /// <summary>
        /// Smooths the per-buffer dB values; its order comes from the Average text box, with a
        /// minimum of 2.
        /// </summary>
        Filter filterNoise = new Filter();

        /// <summary>
        /// The dB/div index last applied by changeYScaleSignalGraph. When the combo box differs
        /// from it, the scroll bar is recentred on the current axis midpoint.
        /// </summary>
        int oldResolutionIndex;
        /// <summary>
        /// Stays false until Load has restored the geometry. Setting Location and Size in Load
        /// raises LocationChanged and SizeChanged, and without this flag those in-between states
        /// would overwrite the saved values.
        /// </summary>
        private bool initDone = false;


        public NoiseMeasureForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wheel down resets the zoom on both axes. Wheel up zooms X to half the current view
        /// width, centred on the cursor; for example, a view of 0 to 120 with the cursor at 60
        /// becomes 30 to 90. Any exception from the zoom is ignored.
        /// </summary>
        private void chartSignal_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Delta < 0)
                {
                    chartSignal.ChartAreas[0].AxisX.ScaleView.ZoomReset();
                    chartSignal.ChartAreas[0].AxisY.ScaleView.ZoomReset();
                }

                if (e.Delta > 0)
                {
                    double xMin = chartSignal.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double xMax = chartSignal.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    double yMin = chartSignal.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                    double yMax = chartSignal.ChartAreas[0].AxisY.ScaleView.ViewMaximum;

                    double posXStart = chartSignal.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) - (xMax - xMin) / 4;
                    double posXFinish = chartSignal.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) + (xMax - xMin) / 4;
                    double posYStart = chartSignal.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);
                    double posYFinish = chartSignal.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);

                    chartSignal.ChartAreas[0].AxisX.ScaleView.Zoom(posXStart, posXFinish);
                }
            }
            catch {; }
        }


        /// <summary>
        /// Restores the window and then the chart settings. initChart runs before the resolution
        /// index is set, so the SelectedIndexChanged handler rescales a chart that already has its
        /// series. The scroll value is set after that, because the change handler may have
        /// recentred the scroll bar.
        /// </summary>
        private void NoiseMeasureForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (Settings.Default.NoiseMeasureMaximized)
                {
                    Location = Settings.Default.NoiseMeasureMainLocation;
                    WindowState = FormWindowState.Maximized;
                    Size = Settings.Default.NoiseMeasureMainSize;
                }
                else if (Settings.Default.NoiseMeasureMinimized)
                {
                    Location = Settings.Default.NoiseMeasureMainLocation;
                    WindowState = FormWindowState.Minimized;
                    Size = Settings.Default.NoiseMeasureMainSize;
                }
                else
                {
                    Location = Settings.Default.NoiseMeasureMainLocation;
                    Size = Settings.Default.NoiseMeasureMainSize;
                }

                // A window saved as minimised reopens in the normal state, so the form never
                // starts out as a taskbar icon.
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            }
            catch (Exception)
            {
            }

            // The wheel handler is hooked here in code, next to the other handlers that
            // InitializeComponent wires.
            chartSignal.MouseWheel += chartSignal_MouseWheel;


            storedNoise= Settings.Default.storedNoise;
            // Assigning the text raises TextChanged, which parses the value and rebuilds the chart
            // through initChart.
            tbSignalGraphTimespan.Text = Settings.Default.SignalGraphTimespan.ToString();
            filterNoise.order = Settings.Default.SignalGraphAverage;
            // This also raises TextChanged, which applies the minimum of 2 and sets the filter
            // order again.
            tbAverage.Text = Settings.Default.SignalGraphAverage.ToString();
            initChart();
            // The index changes from -1, so SelectedIndexChanged fires; it saves the index and
            // applies the matching axis scale.
            cbResolution.SelectedIndex = Settings.Default.SignalResolution;

           
            // Set after the index change, which may have moved the scroll bar to the axis
            // midpoint.
            vsbSignalScroll.Value = Settings.Default.SignalScroll;


            // Records the applied index, so the first data buffer does not recentre the scroll bar
            // a second time.
            oldResolutionIndex = cbResolution.SelectedIndex;

            initDone = true;


        }


        private void NoiseMeasureForm_LocationChanged(object sender, EventArgs e)
        {
            saveWindow();
        }

        private void NoiseMeasureForm_SizeChanged(object sender, EventArgs e)
        {
            saveWindow();

        }




        /// <summary>
        /// When the form is maximised or minimised, RestoreBounds is saved, so the stored size and
        /// location are those of the normal window; only the state flags record how it was left.
        /// </summary>
        private void saveWindow()
        {
            if (!initDone) return;

            if (WindowState == FormWindowState.Maximized)
            {
                Settings.Default.NoiseMeasureMainLocation = RestoreBounds.Location;
                Settings.Default.NoiseMeasureMainSize = RestoreBounds.Size;
                Settings.Default.NoiseMeasureMaximized = true;
                Settings.Default.NoiseMeasureMinimized = false;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.NoiseMeasureMainLocation = Location;
                Settings.Default.NoiseMeasureMainSize = Size;
                Settings.Default.NoiseMeasureMaximized = false;
                Settings.Default.NoiseMeasureMinimized = false;
            }
            else
            {
                Settings.Default.NoiseMeasureMainLocation = RestoreBounds.Location;
                Settings.Default.NoiseMeasureMainSize = RestoreBounds.Size;
                Settings.Default.NoiseMeasureMaximized = false;
                Settings.Default.NoiseMeasureMinimized = true;
            }

            // Runs on every move and resize event after initialisation.
            Settings.Default.Save();
        }


        private void NoiseMeasureForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user only hides the form and cancels the close, so capture and chart
            // data keep running while it is hidden; an exit or shutdown is not held up.
            if (e.CloseReason != CloseReason.UserClosing) return;
            Hide();
            e.Cancel = true;
        }


        /// <summary>
        /// A click on the form background copies an image of the whole form to the clipboard.
        /// </summary>
        private void NoiseMeasureForm_Click(object sender, EventArgs e)
        {
            // Copy form
            Bitmap bmp = new Bitmap(Width, Height);
            DrawToBitmap(bmp, new Rectangle(0, 0, Width, Height));
            Clipboard.SetImage(bmp);
        }



        #region Sound


        private void deinitSound()
        {
        }


        /// <summary>
        /// Optionally clears the plotted points and stops and disposes any previous capture. It
        /// then looks for the device whose product name equals the SoundDevice setting. If none
        /// matches, waveIn stays null and nothing is recorded. Errors while starting are swallowed,
        /// and the one-second timer tries again when no buffers arrive. Both paths return the
        /// configured device name.
        /// </summary>
        public string initSound( bool clearData)
        {
            if (clearData) { 
                // Clear data points
                seriesSignal.Points.Clear();
            
            }

            try
            {
                if (waveIn != null)
                {
                    waveIn.StopRecording();
                    // The handler is detached before Dispose, so the old device no longer delivers
                    // buffers to this form.
                    waveIn.DataAvailable -= WaveIn_DataAvailable;
                    waveIn.Dispose();
                    waveIn = null;
                }

            }
            catch { }
            // find device
            int deviceIndex = -2;
            // The search starts at -1, which NAudio treats as the default wave mapper device. -2
            // is used as the not-found marker because -1 is a valid device number.
            for (int device = -1; device < WaveIn.DeviceCount; device++)
            {
                if (WaveIn.GetCapabilities(device).ProductName == Settings.Default.SoundDevice)
                {
                    deviceIndex = device;
                    break;
                }
            }

            if (deviceIndex == -2) {
                return Settings.Default.SoundDevice;
            }

            // 500 ms buffers give two DataAvailable calls per second. Both maxPoints calculations
            // rely on this through BufferMilliseconds.
            waveIn = new WaveInEvent()
            {
                DeviceNumber = deviceIndex,
                WaveFormat = new WaveFormat(Settings.Default.SampleRate, 16, 2), // stereo, PCM, 16bit
                BufferMilliseconds = 500                                          // 0.5s collection
            };

            try
            {
                waveIn.DataAvailable += WaveIn_DataAvailable;
                waveIn.StartRecording();
            }
            catch { };


            return Settings.Default.SoundDevice;
        }

        /// <summary>
        /// Y scale spans 10 major grid intervals, topped at the scroll position plus 5 intervals
        /// </summary>
        /// <param name="chart"></param>
        private void changeYScaleSignalGraph(object chart)
        {
            // These collect the lowest and highest Y of the points, across every series, that lie
            // within the X axis limits.
            double maxAll = double.MinValue;
            double minAll = double.MaxValue;


            Chart currentChart = (Chart)chart;
           

            var xMin = currentChart.ChartAreas[0].AxisX.Minimum;
            var xMax = currentChart.ChartAreas[0].AxisX.Maximum;

            for (int s = 0; s < currentChart.Series.Count(); s++)
            {
                // Find all points in range
                foreach (var p in currentChart.Series[s].Points)
                {
                    if (p.XValue >= xMin && p.XValue <= xMax)
                    {
                        minAll = Math.Min(minAll, p.YValues[0]);
                        maxAll = Math.Max(maxAll, p.YValues[0]);
                    }
                }
            }



            // Midpoint of the axis before it changes. For example, the initial -45 to -60 gives
            // -52.5, which becomes -52 when it is cast for the scroll bar.
            double yOffset = (currentChart.ChartAreas[0].AxisY.Minimum + currentChart.ChartAreas[0].AxisY.Maximum)/2;

           
            double yStep = 10;
          

            // Each dB/div choice sets the major step, the scroll bar's LargeChange, the label
            // format and the minor grid. An index outside 0 to 5 keeps a step of 10 and leaves the
            // grid settings as they were.
            switch (cbResolution.SelectedIndex)
            {
                case 0: //10
                    yStep = 10;
                    vsbSignalScroll.LargeChange = 10;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 2;
                    break;

                case 1: //3
                    yStep = 3;
                    vsbSignalScroll.LargeChange = 10;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 1;
                    break;

                case 2: //2
                    yStep = 2;
                    vsbSignalScroll.LargeChange = 5;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 0.5;
                    break;
                case 3: // 1
                    yStep = 1;
                    vsbSignalScroll.LargeChange = 5;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 0.2;
                    break;

                case 4: // 0.5
                    yStep = 0.5;
                    vsbSignalScroll.LargeChange = 2;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.0#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 0.1;
                    break;

                case 5: // 0.1
                    yStep = 0.1;
                    vsbSignalScroll.LargeChange = 2;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "{#.0#} dB";
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.Interval = yStep;
                    chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = 0.02;
                    break;
            }


            // If grid interval has changed, start with the original mid point
            if (oldResolutionIndex != cbResolution.SelectedIndex)
            {
                oldResolutionIndex = cbResolution.SelectedIndex;
                try { 
                // Errors from setting the scroll bar, for example a midpoint outside its range,
                // are ignored.
                vsbSignalScroll.InvertedValue = (int)yOffset;
                }
                catch { }

            }

            // The centre is a whole number, so the axis moves in steps of 1 dB whatever the
            // resolution.
            int center = vsbSignalScroll.InvertedValue;
                

            // The top of the Y axis is the scroll centre plus 5 major steps, and the bottom is 10
            // steps lower. For example, centre -50 at 3 dB per division gives -35 to -65, and
            // at 0.1 dB per division -49.5 to -50.5.
            double yTmp = center + 5.0 * yStep;
  
            
            

            currentChart.ChartAreas[0].AxisY.Maximum = yTmp;
            currentChart.ChartAreas[0].AxisY.Minimum = currentChart.ChartAreas[0].AxisY.Maximum - 10.0 * yStep;
        }

        /// <summary>
        /// Replaced in initChart by the series the chart creates, so a reference taken before
        /// initChart no longer points at the plotted series.
        /// </summary>
        private Series seriesSignal = new Series();
        /// <summary>
        /// This series is never added to the chart. It holds the points received while paused until
        /// btnPause_Click merges them.
        /// </summary>
        private Series pauseSignal = new Series();

        /// <summary>
        /// Chart-client position where the context menu last opened; the persistent line is placed
        /// at its Y value.
        /// </summary>
        Point lastMousePoint = new Point(0, 0);

        /// <summary>
        /// A single strip-line object that addPersistentStripline reconfigures and re-adds each
        /// time.
        /// </summary>
        StripLine stripLinePersistent = new StripLine();

        /// <summary>
        /// Clearing the series discards all plotted points and markers. The new series is
        /// X-indexed, so points are spaced by their order and the HH:mm:ss string serves only as
        /// the axis label. Markers are drawn only for spans of 90 s or less, which is at most about
        /// 180 points.
        /// </summary>
        private void initChart()
        {
            chartSignal.Series.Clear();
            chartSignal.Annotations.Clear();



            seriesSignal.XValueType = ChartValueType.String;
            seriesSignal = chartSignal.Series.Add("Signal level");

            chartSignal.Titles[0].Text = "Signal Level";
            seriesSignal.ChartType = SeriesChartType.Line;

            chartSignal.Series[0].ToolTip = "Name #SERIESNAME : X - #VALX{F2} , Y - #VALY{F2}";


            seriesSignal.IsValueShownAsLabel = false;
            seriesSignal.IsXValueIndexed = true;
            seriesSignal.BorderWidth = 1;
            seriesSignal.Color = Color.Red;
            seriesSignal.LabelFormat = "F1";

            if (Settings.Default.SignalGraphTimespan<=90) { 
            seriesSignal.MarkerStyle = MarkerStyle.Circle;
            seriesSignal.MarkerColor = Color.Green;
            seriesSignal.MarkerSize = 5;
            seriesSignal.MarkerStep = 1;
            }

            chartSignal.ChartAreas["ChartArea1"].AxisX.TitleFont = new Font("Arial", 14);
            chartSignal.ChartAreas["ChartArea1"].AxisX.Title = "Time";
            chartSignal.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;


            chartSignal.ChartAreas["ChartArea1"].AxisX.ScaleView.SizeType = DateTimeIntervalType.Number;

            // X is indexed, so the interval counts points; at two points per second, 60 points
            // puts a label every 30 s.
            chartSignal.ChartAreas["ChartArea1"].AxisX.Interval = 60;

            chartSignal.ChartAreas["ChartArea1"].AxisY.TitleFont = new Font("Arial", 14);
            chartSignal.ChartAreas["ChartArea1"].AxisY.Title = "Level";
            chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Enabled = true;
            chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Enabled = true;
            chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.LineColor = Color.LightGray;
            chartSignal.ChartAreas["ChartArea1"].AxisY.MinorGrid.Interval = chartSignal.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval / 2;

            chartSignal.ChartAreas["ChartArea1"].BorderWidth = 0;
          
            // Starting range only; changeYScaleSignalGraph replaces it on the next buffer or
            // resolution change.
            chartSignal.ChartAreas["ChartArea1"].AxisY.Maximum = -45;
            chartSignal.ChartAreas["ChartArea1"].AxisY.Minimum = -60;


            // -9999 is the setting's marker for no persistent line.
            if (Settings.Default.NoisePersistentLine != -9999)
            {
                addPersistentStripline(Settings.Default.NoisePersistentLine);
            }
        }



        /// <summary>
        /// Runs on NAudio's capture thread. It computes the level here and hands the chart and
        /// label updates to the UI thread through Invoke.
        /// </summary>
        public void WaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            WaveBuffer buffer = new WaveBuffer(e.Buffer);

            // Active signal
            if (!soundDataActive)
            {

                SoundInputEventParams ep = new SoundInputEventParams();
                ep.name = Settings.Default.SoundDevice;
                ep.activeData = true;
                OnSoundInput(ep);

            }
            soundDataActive = true;
            lastSoundReceived = DateTime.Now;

            int bytesPerSample = waveIn.WaveFormat.BitsPerSample / 8;
            int channels = waveIn.WaveFormat.Channels;
            int samples = e.Buffer.Length / bytesPerSample / channels;

            var rawAudio = new short[samples];
            var secondChannelAudio = new short[samples];

            // Splits the interleaved frames into first-channel and second-channel arrays; the +2
            // offset assumes 16-bit samples.
            for (int offset = 0; offset < samples; offset++)
            {
                int sampleOffset = offset * bytesPerSample * channels;
                rawAudio[offset] = BitConverter.ToInt16(e.Buffer, sampleOffset);
                secondChannelAudio[offset] = BitConverter.ToInt16(e.Buffer, sampleOffset + 2);

            }


            // signal (raw)
            int channelData = (waveIn.WaveFormat.Channels == 2) ? 2 : 1;//if stereo take channel 1&2 if not mono 1

            int max = 0;
            int sum = 0;
            long squaredSum = 0;

            // Reads one channel from the interleaved shorts: even indexes for left, odd indexes
            // for right. For example, 48 kHz stereo at 500 ms gives 48000 shorts, of which 24000
            // belong to the chosen channel.
            for (int i = Settings.Default.LeftChannel ? 0 : 1; i < e.BytesRecorded / 2; i += channelData)
            {
                short sample = buffer.ShortBuffer[i];

                int abs;
                // Math.Abs throws OverflowException for short.MinValue, so that sample is mapped
                // to short.MaxValue instead.
                if (sample == short.MinValue) abs = short.MaxValue;
                else
                {
                    abs = Math.Abs(sample);
                }

                if (abs > max) max = sample;
                squaredSum += (long)sample * sample;
                sum += sample;
              
            }


            // n is the number of samples per channel, matching the count the loop visited.
            var n = e.BytesRecorded / (channelData * 2);
            double average = (double)sum / n;

            double level = (max - average) / 32768;
            if (average < 0) average = -average;

            double rms = (double)squaredSum / n;
            // The squared DC mean is subtracted from the mean square, so only the noise around the
            // mean is left, and its root is scaled to full scale (32768). For example, an RMS of
            // 328 with zero mean gives about 0.01, which the next step turns into -40 dB.
            rms = Math.Sqrt(rms - average * average) / 32768;

            // Anything below 1e-6 of full scale is pinned at -120 dB, which avoids taking the log
            // of a value at or near zero.
            if (rms < Math.Pow(10, -6)) rms = -120;
            else
            {
                rms = 20 * Math.Log10(rms);
            }

            // The public level read by other code is the filtered value, not the raw value for
            // this buffer.
            currentNoiseLevel = filterNoise.filter(rms);

           
            sampleX++;


            // Two buffers per second times the span in seconds; for example, a 60 s span keeps 120
            // points.
            int maxPoints = (1000 / waveIn.BufferMilliseconds) * Settings.Default.SignalGraphTimespan;


            // handle sound
            if (!IsHandleCreated) return;

            
            // Invoke blocks the capture thread until the UI thread has finished this update.
            Invoke(new MethodInvoker(() =>
            {
                DateTime now = DateTime.Now;
                string timeLabel = now.ToString("HH:mm:ss");
                


                if (!paused)
                {

                    // Trims the oldest points before adding, so the series holds at most maxPoints
                    // + 1 points.
                    while (seriesSignal.Points.Count > maxPoints)
                    {
                        seriesSignal.Points.RemoveAt(0);
                    }

                    DataPoint pRMS1 = new DataPoint();
                    // Stores the full local timestamp as "date=…"; chartSignal_MouseClick strips
                    // those five leading characters and parses the rest back.
                    pRMS1.CustomProperties = "date=" + DateTime.Now.ToString();

                    pRMS1.SetValueXY(timeLabel, currentNoiseLevel);
                    seriesSignal.Points.Add(pRMS1);
                } else //if paused
                {
                    DataPoint pRMS2 = new DataPoint();
                    pRMS2.SetValueXY(timeLabel, currentNoiseLevel);
                    pRMS2.CustomProperties = "date=" + DateTime.Now.ToString();
                    pauseSignal.Points.Add(pRMS2);
                    Console.WriteLine("Pause:: Adding X=" + timeLabel + ", Y=" + currentNoiseLevel.ToString("F2", new CultureInfo("en-US").NumberFormat));

                }


                // Rescaling on every buffer applies any scroll bar movement made since the last
                // one.
                changeYScaleSignalGraph(chartSignal);

                lblNoise2.Text = currentNoiseLevel.ToString("F2", new CultureInfo("en-US").NumberFormat);
                // Redrawn on every buffer, so the line's delta text follows the current level.
                addPersistentStripline(Settings.Default.NoisePersistentLine);
                lblDelta.Text = (currentNoiseLevel-storedNoise).ToString("F2", new CultureInfo("en-US").NumberFormat);

            }));
        }

        #endregion

        /// <summary>
        /// The current smoothed level becomes the reference for Delta and is saved, so it survives
        /// a restart.
        /// </summary>
        private void btnStore_Click(object sender, EventArgs e)
        {
            storedNoise = currentNoiseLevel;
            Settings.Default.storedNoise= storedNoise;
            Settings.Default.Save();

        }

        /// <summary>
        /// Saves the new index, then reapplies the axis scale and the strip line, whose width is
        /// set independently of the scale.
        /// </summary>
        private void cbResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.SignalResolution = cbResolution.SelectedIndex;
            Settings.Default.Save();

            double yOffset = 0;
            for (int i = 0; i < seriesSignal.Points.Count; i++)
            {
                yOffset += seriesSignal.Points[i].YValues[0];
            }
            yOffset /= seriesSignal.Points.Count;
            changeYScaleSignalGraph(chartSignal);


            addPersistentStripline(Settings.Default.NoisePersistentLine);

        }


        /// <summary>
        /// Each edit parses the text, and a non-integer shows a message box. Values below 5 are
        /// raised to 5 in the setting but not in the text box. initChart discards all plotted data.
        /// This handler does not call Save, so the value is written by the next Save elsewhere.
        /// </summary>
        private void tbSignalGraphTimespan_TextChanged(object sender, EventArgs e)
        {

            try
            {
                Settings.Default.SignalGraphTimespan= Convert.ToInt32(tbSignalGraphTimespan.Text);

                if (Settings.Default.SignalGraphTimespan < 5) Settings.Default.SignalGraphTimespan = 5;
                initChart();

            }
            catch (Exception)
            {
                MessageBox.Show("Error in \"Signal graph width\" value", "Error in data");
            }


        }

        /// <summary>
        /// The parsed value is raised to at least 2 before it becomes the filter order; invalid
        /// text shows a message box.
        /// </summary>
        private void tbAverage_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.SignalGraphAverage = Convert.ToInt32(tbAverage.Text);

                if (Settings.Default.SignalGraphAverage < 2) Settings.Default.SignalGraphAverage = 2;
                filterNoise.order= Settings.Default.SignalGraphAverage;

            }
            catch (Exception)
            {
                MessageBox.Show("Error in \"Average\" value", "Error in data");
            }
        }

        /// <summary>
        /// The scroll position is saved when the form is hidden, which includes the hide done in
        /// place of closing.
        /// </summary>
        private void NoiseMeasureForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                Settings.Default.SignalScroll = vsbSignalScroll.Value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Uses the Astronomy Engine library to compute azimuth and altitude in degrees for a body
        /// at a given moment, as seen from the observer in the settings. It uses the equator of
        /// date with aberration correction, and normal refraction for the horizon step.
        /// </summary>
        internal static void getBody(CosineKitty.Body body, DateTime when, out double az, out double el)
        {
            var observer = new CosineKitty.Observer(Settings.Default.ObserverLattitude, Settings.Default.ObserverLongitude, Settings.Default.ObserverAltitude);
            var at = new CosineKitty.AstroTime(when);

            var equ = CosineKitty.Astronomy.Equator(body, at, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.Corrected);
            var hor = CosineKitty.Astronomy.Horizon(at, observer, equ.ra, equ.dec, CosineKitty.Refraction.Normal);
            az = hor.azimuth;
            el = hor.altitude;
        }


        /// <summary>
        /// A left click on a point marks it with a star and labels it with its level, its time
        /// label, and the Moon and Sun azimuth/elevation at the point's stored timestamp. A left
        /// click on a label removes that mark, restoring the marker that the span rule in initChart
        /// would give.
        /// </summary>
        private void chartSignal_MouseClick(object sender, MouseEventArgs e)
        {

            HitTestResult hit = chartSignal.HitTest(e.X, e.Y);

            Console.WriteLine("X=" + e.X + ", Y=" + e.Y);
            if (e.Button == MouseButtons.Left)
            {
                if (hit.ChartElementType == ChartElementType.DataPoint)
                {
                    var point = (hit.Object as DataPoint);

                    if (point != null)
                    {
                        point.IsValueShownAsLabel = true;
                        point.MarkerStyle = MarkerStyle.Star4;
                        point.MarkerSize = 15;

                        double az;
                        double el;


                        // Moon
                        DateTime date = DateTime.Parse(point.CustomProperties.Remove(0, 5));
                        getBody(Body.Moon, date, out az, out el);
                        string azel = "Moon: " + az.ToString("F1", new CultureInfo("en-US")) + "/" + el.ToString("F1", new CultureInfo("en-US"));


                        // Sun
                        getBody(Body.Sun, date, out az, out el);
                        string azel2 = "Sun: " + az.ToString("F1", new CultureInfo("en-US")) + "/" + el.ToString("F1", new CultureInfo("en-US"));


                        // Labels
                        point.Label = point.YValues[0].ToString("F2", new CultureInfo("en-US").NumberFormat) + " dB\n" + point.AxisLabel + "\n" + azel + "\n" + azel2;


                    }
                }
                else if (hit.ChartElementType == ChartElementType.DataPointLabel)
                {

                    var point = (hit.Object as DataPoint);
                    if (point != null)
                    {
                        if (Settings.Default.SignalGraphTimespan <= 90) { 
                        point.MarkerStyle = MarkerStyle.Circle;
                        point.MarkerSize = 5;
                        } else point.MarkerStyle = MarkerStyle.None;
                        point.IsValueShownAsLabel = false;
                        point.Label = "";
                    }
                }
            }
        }




        /// <summary>
        /// The data point under the cursor when the context menu opened, or null if there was none.
        /// </summary>
        DataPoint ctxDataPoint = null;

        /// <summary>
        /// Converts the screen mouse position to chart coordinates and keeps it for placing the
        /// persistent line. Only the first item, "Place a marker", depends on a point being under
        /// the cursor.
        /// </summary>
        private void ctxMenu_Opening(object sender, CancelEventArgs e)
        {

            Point newPoint = chartSignal.PointToClient(new Point(MousePosition.X, MousePosition.Y));
            lastMousePoint.X = newPoint.X;
            lastMousePoint.Y = newPoint.Y;
            Console.WriteLine("X=" + lastMousePoint.X + ", Y=" + lastMousePoint.Y);
            ctxDataPoint = chartSignal.HitTest(newPoint.X, newPoint.Y).Object as DataPoint;
            ctxMenu.Items[0].Enabled = (ctxDataPoint != null);
        }

        /// <summary>
        /// Same star marker as a left click, but the label carries only the level and the time,
        /// without Sun or Moon positions.
        /// </summary>
        private void placeMarkerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ctxDataPoint != null)
            {

                ctxDataPoint.IsValueShownAsLabel = true;
                ctxDataPoint.MarkerStyle = MarkerStyle.Star4;
                ctxDataPoint.MarkerSize = 15;
                ctxDataPoint.Label = ctxDataPoint.YValues[0].ToString("F2", new CultureInfo("en-US").NumberFormat) + " dB\n" + ctxDataPoint.AxisLabel;
            }
        }

        /// <summary>
        /// Resets every plotted point to its default marker; points waiting in pauseSignal are not
        /// touched.
        /// </summary>
        private void clearMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var pp in seriesSignal.Points)
            {

                if (Settings.Default.SignalGraphTimespan <= 90)
                {
                    pp.MarkerStyle = MarkerStyle.Circle;
                    pp.MarkerSize = 5;
                }
                else pp.MarkerStyle = MarkerStyle.None;
                pp.IsValueShownAsLabel = false;
                pp.Label = "";
            }
        }

        /// <summary>
        /// Leaves the paused state, drops the buffered points and rebuilds the chart, which
        /// discards every plotted point.
        /// </summary>
        private void clearDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.paused = false;
            btnPause.Text = " Pause";
            pauseSignal.Points.Clear();
            initChart();
        }

        /// <summary>
        /// Clears all Y-axis strip lines first, so at most this one line is ever shown. With
        /// Interval 0 it is a single strip at the given value. The -9999 marker places it far below
        /// any range the axis can reach.
        /// </summary>
        private void addPersistentStripline(double value)
        {
            chartSignal.ChartAreas[0].AxisY.StripLines.Clear();
            stripLinePersistent.Interval = 0;

            stripLinePersistent.ToolTip = "Persistent line";


            // Thinner lines on shorter charts. For example, a height of 341 px gives 0.0974 and a
            // strip width of about 0.0026 dB. Above 350 px the value exceeds 0.1 and is reset to
            // 0, so the width is 0.1 dB.
            double yPixel = chartSignal.Height / 350.0 / 10.0;
            if (yPixel > 0.1) yPixel = 0;
            stripLinePersistent.StripWidth = 0.1-yPixel;
            stripLinePersistent.BackHatchStyle = ChartHatchStyle.DashedHorizontal;
            stripLinePersistent.IntervalOffset = value;

            // The text shows the line value and the current level's offset from it, always with a
            // sign; for example, "-50.0 dB/+2.3 dB".
            stripLinePersistent.Text = stripLinePersistent.IntervalOffset.ToString("F1", new CultureInfo("en-US").NumberFormat) + " dB/" + (currentNoiseLevel - value).ToString("+0.0;-0.0", new CultureInfo("en-US").NumberFormat) + " dB";

            stripLinePersistent.ForeColor = Color.DarkBlue;
            stripLinePersistent.BackColor = Color.DarkBlue;
            stripLinePersistent.TextLineAlignment = StringAlignment.Near;
            stripLinePersistent.TextAlignment = StringAlignment.Center;
            // A new font is created only when the size is not already 16, which avoids making one
            // on every buffer.
            if (stripLinePersistent.Font.Size != 16) stripLinePersistent.Font = new Font(stripLinePersistent.Font.Name, 16);


            chartSignal.ChartAreas[0].AxisY.StripLines.Add(stripLinePersistent);
        }



        /// <summary>
        /// Converts the Y pixel where the menu opened into a dB value and saves it as the
        /// persistent line.
        /// </summary>
        private void placePersistentLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double yvalue = chartSignal.ChartAreas[0].AxisY.PixelPositionToValue(lastMousePoint.Y);
            Settings.Default.NoisePersistentLine = yvalue;
            Settings.Default.Save();

            addPersistentStripline(Settings.Default.NoisePersistentLine);

        }

        /// <summary>
        /// Stores the -9999 marker; addPersistentStripline then draws the line outside the visible
        /// range.
        /// </summary>
        private void clearPersistentLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.NoisePersistentLine = -9999;
            Settings.Default.Save();
            addPersistentStripline(Settings.Default.NoisePersistentLine);
        }


        /// <summary>
        /// Updated on every buffer; the timer compares against it to detect that data has stopped.
        /// </summary>
        private DateTime lastSoundReceived = DateTime.MinValue;
        public event EventHandler<SoundInputEventParams> eventSoundInput;

        /// <summary>
        /// This is raised both from the capture thread (on the first buffer) and from the UI timer
        /// (on a timeout), so handlers may run on either thread.
        /// </summary>
        protected virtual void OnSoundInput(SoundInputEventParams e)
        {
            if (eventSoundInput != null) eventSoundInput(this, e);
        }

        /// <summary>
        /// Runs every second. After more than a second without data, it resets the timestamp, so
        /// retries are spaced a second apart, and reopens the device without clearing the chart. It
        /// reports inactive only on the change from active.
        /// </summary>
        private void timSoundTimeout_Tick(object sender, EventArgs e)
        {
            if ((DateTime.Now - lastSoundReceived) > TimeSpan.FromMilliseconds(1000))
            {

                lastSoundReceived = DateTime.Now;


                initSound( false);

                // Fire no data available
                if ( soundDataActive)
                {
                    SoundInputEventParams ep = new SoundInputEventParams();
                    ep.name = "";
                    ep.activeData = false;
                    OnSoundInput(ep);
                }

                soundDataActive = false;
            }
        }

        /// <summary>
        /// The tooltip for a data point shows the level and the time label of the first series'
        /// point at the hit index.
        /// </summary>
        private void chartSignal_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            switch (e.HitTestResult.ChartElementType)
            {
               case ChartElementType.Axis:
                    break;
                case ChartElementType.DataPoint:
                    // set text e.g. with YValue from the data point
                    e.Text = chartSignal.Series[0].Points[e.HitTestResult.PointIndex].YValues[0].ToString("F2", new CultureInfo("en-US").NumberFormat) + " dB\n" + chartSignal.Series[0].Points[e.HitTestResult.PointIndex].AxisLabel;




                    break;
                  
            }
        }

        /// <summary>
        /// While this is true, new levels go to pauseSignal instead of the plotted series.
        /// </summary>
        private bool paused = false;
        /// <summary>
        /// Tracks whether buffers are arriving, so the active and inactive events fire only on
        /// transitions.
        /// </summary>
        private bool soundDataActive = false;

        /// <summary>
        /// Resuming trims the oldest plotted points so that plotted plus buffered points fit
        /// maxPoints, then appends the buffered points in order, keeping their timestamps. For
        /// example, with a maximum of 120, 100 plotted and 40 buffered, 20 are removed and 40
        /// added, giving 120.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            paused = !paused;
            if (paused)
            {
                btnPause.Text = "Run"; 
               
            }
            else
            {
                btnPause.Text = "Pause";

                if (pauseSignal.Points.Count > 0)
                {
                    Console.WriteLine("Adding " + pauseSignal.Points.Count+" datapoints");
                }


                // Without a sound device there is no capture and nothing was buffered
                if (waveIn == null) return;

                // Remove old points
                int maxPoints = (1000 / waveIn.BufferMilliseconds) * Settings.Default.SignalGraphTimespan;

                // If the buffered points alone exceed the maximum, this loop empties the series,
                // and the next RemoveAt on the empty series throws; the catch ends the loop.
                try { 
                while ((seriesSignal.Points.Count + pauseSignal.Points.Count) > maxPoints)
                {
                    seriesSignal.Points.RemoveAt(0);
                }
                }
                catch { }
                while (pauseSignal.Points.Count > 0)
                {
                    // In that case this check keeps the series capped while appending, so it ends
                    // at maxPoints + 1. For example, 150 buffered points with a maximum of 120
                    // leave 121.
                    if (seriesSignal.Points.Count > maxPoints) seriesSignal.Points.RemoveAt(0);

                    int addedIndex = seriesSignal.Points.AddXY(pauseSignal.Points[0].AxisLabel, pauseSignal.Points[0].YValues[0]);
                    seriesSignal.Points[addedIndex].CustomProperties = pauseSignal.Points[0].CustomProperties;
                    pauseSignal.Points.RemoveAt(0);
                }

                

            }

        }
    }
}
