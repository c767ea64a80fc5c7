using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace SkyScanner.Tests
{
    /// <summary>
    /// The noise window as the main window creates it, fed by the sound stand-in
    /// </summary>
    public class NoiseMeasureFormTests
    {
        private static NoiseMeasureForm openNoiseForm(string wav)
        {
            Properties.Settings.Default.SoundDevice = "Microsoft Sound Mapper";
            Properties.Settings.Default.SampleRate = 48000;
            Properties.Settings.Default.SignalGraphAverage = 2;
            Properties.Settings.Default.LeftChannel = true;
            TestHelpers.UseWav(wav);
            NoiseMeasureForm form = new NoiseMeasureForm();
            form.initSound(true);
            form.Show();
            return form;
        }

        /// <summary>
        /// Parses a label's text with en-US rules. Text that does not parse gives NaN, so the Abs
        /// &lt; 0.1 checks stay false until a number shows.
        /// </summary>
        private static double shown(NoiseMeasureForm form, string label)
        {
            double value;
            return double.TryParse(TestHelpers.Field<Label>(form, label).Text, NumberStyles.Float, new CultureInfo("en-US"), out value) ? value : double.NaN;
        }

        [Fact]
        public void LiveLevelIsTheRmsOfTheChosenChannelInDecibelsOfFullScale()
        {
            // As the expected levels show, the left channel here gives Db(1000) and the right
            // Db(100).
            NoiseMeasureForm form = openNoiseForm(TestHelpers.WriteSineWav(1000, 100));
            try
            {
                double left = TestHelpers.Db(1000), right = TestHelpers.Db(100);
                Assert.True(TestHelpers.Pump(() => System.Math.Abs(shown(form, "lblNoise2") - left) < 0.1, 5000));
                Assert.InRange(form.currentNoiseLevel, left - 0.1, left + 0.1);

                // The channel setting changes while sound runs, and the level must follow to
                // Db(100) without another initSound.
                Properties.Settings.Default.LeftChannel = false;
                Assert.True(TestHelpers.Pump(() => System.Math.Abs(form.currentNoiseLevel - right) < 0.1, 5000));

                // Clear all data also drops the points gathered while paused
                TestHelpers.Click(form, "btnPause");
                // Pausing alone is expected to keep adding points to pauseSignal.
                Assert.True(TestHelpers.Pump(() => TestHelpers.Field<Series>(form, "pauseSignal").Points.Count > 0, 3000));
                TestHelpers.Click(form, "clearDataToolStripMenuItem");
                Assert.Empty(TestHelpers.Field<Series>(form, "pauseSignal").Points);

                // A DC offset is no noise
                TestHelpers.UseWav(TestHelpers.WriteSineWav(1000, 300, 3000));
                form.initSound(false);
                Assert.True(TestHelpers.Pump(() => System.Math.Abs(form.currentNoiseLevel - TestHelpers.Db(300)) < 0.1, 5000));

                // Pause and Run without a sound device
                Properties.Settings.Default.SoundDevice = "USB Audio CODEC";
                form.initSound(false);
                TestHelpers.Click(form, "btnPause");
                TestHelpers.Click(form, "btnPause");
            }
            finally
            {
                TestHelpers.CloseNoiseForm(form);
            }
        }

        [Fact]
        public void StoredLevelGivesTheDeltaAndThePersistentLineStoresTheLevelAtThePixel()
        {
            NoiseMeasureForm form = openNoiseForm(TestHelpers.WriteSineWav(3276.8, 3276.8));
            try
            {
                Assert.True(TestHelpers.Pump(() => System.Math.Abs(form.currentNoiseLevel - -20) < 0.1, 5000));
                TestHelpers.Click(form, "btnStore");
                // Store saves the current level, here -20, into the storedNoise setting.
                Assert.InRange(Properties.Settings.Default.storedNoise, -20.1, -19.9);

                // The sky gets 10 dB quieter
                TestHelpers.UseWav(TestHelpers.WriteSineWav(1036.2, 1036.2));
                form.initSound(false);
                // 3276.8 is a tenth of 32768, giving the -20 asserted above (20 · log10 0.1).
                // 1036.2 is about 3276.8 / √10, 10 dB lower at -30, so the delta is -30 − (−20) =
                // −10.
                Assert.True(TestHelpers.Pump(() => System.Math.Abs(shown(form, "lblDelta") - -10) < 0.1, 5000));

                Chart chart = TestHelpers.Field<Chart>(form, "chartSignal");
                Axis axisY = chart.ChartAreas[0].AxisY;
                // The menu item acts at the last mouse point, which is private, so reflection
                // places it at a third of the chart's height before the click.
                int pixel = chart.Height / 3;
                form.GetType().GetField("lastMousePoint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new Point(chart.Width / 2, pixel));
                TestHelpers.Click(form, "placePersistentLineToolStripMenuItem");
                // The expected level is the Y axis value at that pixel and must lie inside the
                // axis range; the setting and the one strip line's offset must both equal it.
                double level = axisY.PixelPositionToValue(pixel);
                Assert.InRange(level, axisY.Minimum, axisY.Maximum);
                Assert.Equal(level, Properties.Settings.Default.NoisePersistentLine);
                Assert.Equal(level, axisY.StripLines.Single().IntervalOffset);

                TestHelpers.Click(form, "clearPersistentLineToolStripMenuItem");
                // Clearing writes -9999 to both, and the strip line stays in the collection, as
                // Single shows.
                Assert.Equal(-9999, Properties.Settings.Default.NoisePersistentLine);
                Assert.Equal(-9999, axisY.StripLines.Single().IntervalOffset);
            }
            finally
            {
                TestHelpers.CloseNoiseForm(form);
            }
        }
    }
}
