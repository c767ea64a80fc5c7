/*
 * Drives the main window and its dialogs through menu items, buttons and private fields, the way a
 * user would, and checks the saved settings, the zone state and the traffic to a rotor.
 * openMainWindow writes the shared static settings and then builds and shows the form, selectZones
 * fills in and applies the Select zones dialog, and close shuts the window together with its noise
 * window's sound input. The rotor tests bind a UDP peer on the first port of a free pair, which
 * receives the form's rotor commands and queries; the scan test's peer sends its answers to the
 * next port up. Settings are one shared static object, so each test rewrites what it depends on,
 * and the assembly attribute in UtilTests stops tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SkyScanner.Tests
{
    /// <summary>
    /// The main window as Program creates it
    /// </summary>
    public class SkyScannerFormTests
    {
        private static SkyScannerForm openMainWindow(string rotorType, int port, params string[] keepoutAreas)
        {
            // A resolution of 10 gives 10-degree zones whose centres lie at 5, 15, 25 and so on,
            // which is why the tests address zones such as findZone(5, 5).
            Properties.Settings.Default.Resolution = 10;
            Properties.Settings.Default.rotorType = rotorType;
            Properties.Settings.Default.rotorIPAddr = "127.0.0.1";
            Properties.Settings.Default.rotorIPPort = port;
            // A fresh collection replaces areas left by earlier tests or saved settings, so only
            // the areas passed in apply.
            Properties.Settings.Default.KeepoutAreas = new StringCollection();
            Properties.Settings.Default.KeepoutAreas.AddRange(keepoutAreas);
            Properties.Settings.Default.SoundDevice = "Microsoft Sound Mapper";
            Properties.Settings.Default.SignalGraphAverage = 2;
            Properties.Settings.Default.LeftChannel = true;
            // The question before a scan, Sun skipping and zone animation start turned off; the
            // scan test turns SkipSun back on after opening the window.
            Properties.Settings.Default.WarnBeforeScan = false;
            Properties.Settings.Default.SkipSun = false;
            Properties.Settings.Default.AnimateZones = false;
            // Rotor limits span azimuth 0 to 360 and elevation 0 to 90, so every zone used below
            // lies within them.
            TestHelpers.SetRotorLimits();
            SkyScannerForm form = new SkyScannerForm();
            form.Show();
            return form;
        }

        private static void close(SkyScannerForm form)
        {
            form.Close();
            // The noise window is ended separately by TestHelpers.CloseNoiseForm, which stops its
            // sound input, pumps messages for 700 ms and disposes it.
            TestHelpers.CloseNoiseForm(form.noiseForm);
        }

        /// <summary>
        /// Selects zones with the Select zones dialog, as the user does
        /// </summary>
        private static SelectZonesDlg selectZones(SkyScannerForm form, int azStart, int azEnd, int elStart, int elEnd)
        {
            // Elevation-first makes the dialog sweep row by row, turning back at each row end:
            // 5/5, 15/5, 25/5, then 25/15, 15/15, 5/15.
            Properties.Settings.Default.ZoneElevationFirst = true;
            // The menu item shows form.selectZonesDlg, which stays reachable through that field
            // after this method returns, so callers can press more of its buttons.
            TestHelpers.Click(form, "selectZonesToolStripMenuItem");
            TestHelpers.Field<NumericUpDown>(form.selectZonesDlg, "nudAzStart").Value = azStart;
            TestHelpers.Field<NumericUpDown>(form.selectZonesDlg, "nudAzEnd").Value = azEnd;
            TestHelpers.Field<NumericUpDown>(form.selectZonesDlg, "nudElStart").Value = elStart;
            TestHelpers.Field<NumericUpDown>(form.selectZonesDlg, "nudElEnd").Value = elEnd;
            TestHelpers.Click(form.selectZonesDlg, "btnSelect");
            return form.selectZonesDlg;
        }

        private static string[] positions(IEnumerable<SkyScannerForm.ZoneInfo> zones)
        {
            // Formats each zone as "azimuth/elevation", e.g. the zone at 15, 5 gives "15/5", so
            // positions and their order compare as plain strings.
            return zones.Select(z => z.Azimuth + "/" + z.Elevation).ToArray();
        }

        [Fact]
        public void SelectZonesSweepsInOrderDeselectsAllAndClearsMeasurementsOfItsRange()
        {
            TestHelpers.UseWav(null);
            SkyScannerForm form = openMainWindow("None", 0);
            try
            {
                // Azimuth 0 to 30 and elevation 0 to 20 covers the six zones with centres at
                // azimuth 5, 15 and 25 and elevation 5 and 15.
                SelectZonesDlg dialog = selectZones(form, 0, 30, 0, 20);
                string[] sweep = { "5/5", "15/5", "25/5", "25/15", "15/15", "5/15" };
                Assert.Equal(sweep, positions(form.scanList));
                // The Selected flags are compared as sorted sets, since form.zones need not be in
                // sweep order.
                Assert.Equal(sweep.OrderBy(p => p), positions(form.zones.Where(z => z.Selected)).OrderBy(p => p));

                // One measurement inside the dialog's range and one at azimuth 35 outside it show
                // that clearing touches only the range.
                form.findZone(5, 5).NoiseMeasurement = new NoiseMeasurement(-20, 5, 5, 0, 0);
                form.findZone(35, 5).NoiseMeasurement = new NoiseMeasurement(-20, 35, 5, 0, 0);
                // Clear measurements, past its Yes/No question
                dialog.GetType().GetMethod("loopZones", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(dialog, new object[] { EventArgs.Empty, false, true });
                // Only the zone inside the range 0 to 30 lost its measurement; the one at 35/5
                // kept it.
                Assert.Null(form.findZone(5, 5).NoiseMeasurement);
                Assert.NotNull(form.findZone(35, 5).NoiseMeasurement);

                // Selecting again gives Deselect all six zones to clear.
                selectZones(form, 0, 30, 0, 20);
                // Deselect all empties the scan list and clears every zone's Selected flag.
                TestHelpers.Click(dialog, "btnDeselectAll");
                Assert.Empty(form.scanList);
                Assert.DoesNotContain(form.zones, z => z.Selected);

                // Azimuth-first sweeps columns, likewise within the range
                TestHelpers.Field<RadioButton>(dialog, "rbFinishAzimuth").Checked = true;
                // Azimuth-first sweeps column by column and turns back at each column end: up at
                // azimuth 5, down at 15, up again at 25.
                TestHelpers.Click(dialog, "btnSelect");
                Assert.Equal(new[] { "5/5", "5/15", "15/15", "15/5", "25/5", "25/15" }, positions(form.scanList));
            }
            finally
            {
                // Runs even when an assertion fails, so no window or sound input carries over into
                // the next test.
                close(form);
            }
        }

        [Fact]
        public void KeepoutAreaHoldsTheZonesWhoseCentreLiesWithinBothRanges()
        {
            TestHelpers.UseWav(null);
            // Area strings hold "azimuth begin, azimuth end ; elevation begin, elevation end", and
            // the padding spaces are accepted; this one spans azimuth 5.0 to 14.9 and elevation
            // 0.0 to 5.0.
            SkyScannerForm form = openMainWindow("None", 0, "  5.0, 14.9 ;  0.0,  5.0");
            try
            {
                // Centre 5/5 lies on the azimuth start and on the elevation end, so both bounds
                // count as inside; 15 exceeds 14.9 and elevation 15 exceeds 5.0, so the next two
                // zones are outside.
                Assert.True(form.isKeepOut(form.findZone(5, 5)));
                Assert.False(form.isKeepOut(form.findZone(15, 5)));
                Assert.False(form.isKeepOut(form.findZone(5, 15)));
            }
            finally
            {
                close(form);
            }
        }

        [Fact]
        public void ClosingTheMainWindowSavesTheNoiseWindowsAverageAndScrollPosition()
        {
            TestHelpers.UseWav(null);
            // Starting from a different value shows that the saved -53 can only come from the
            // noise window.
            Properties.Settings.Default.SignalScroll = -50;
            SkyScannerForm form = openMainWindow("None", 0);
            try
            {
                // Type sets the text and then raises key-up with Enter, as typing and confirming
                // in the box does.
                TestHelpers.Type(form.noiseForm, "tbAverage", "7");
                TestHelpers.Field<ScrollBar>(form.noiseForm, "vsbSignalScroll").Value = -53;
                // The main window's own Close is what must save; close in finally then disposes
                // the noise window.
                form.Close();
                // Reload reads the persisted values back, so the assertions see what was saved
                // rather than what is in memory.
                Properties.Settings.Default.Reload();
                Assert.Equal(7, Properties.Settings.Default.SignalGraphAverage);
                Assert.Equal(-53, Properties.Settings.Default.SignalScroll);
            }
            finally
            {
                close(form);
            }
        }

        [Fact]
        public void SettingsTakesTheGridLocatorAndTheMainWindowConnectsTheSavedRotor()
        {
            TestHelpers.UseWav(null);
            int port = TestHelpers.FreePortPair();
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                // A query that never arrives fails the test after 5 s instead of blocking it for
                // good.
                peer.Client.ReceiveTimeout = 5000;
                SkyScannerForm form = openMainWindow("None", 0);
                Properties.Settings.Default.rotorIPAddr = "";
                DialogResult result = DialogResult.None;
                try
                {
                    // OnDialog polls every 100 ms for a visible SettingsForm and runs this handler
                    // on it, so it must be armed before the menu click that shows the dialog;
                    // result is read only after the click returns.
                    TestHelpers.OnDialog<SettingsForm>(dialog =>
                    {
                        // Use grid turns the locator into coordinates: JO59jw gives the centre of
                        // its subsquare, 59.9375 N and 10.7917 E.
                        TestHelpers.Type(dialog, "tbGrid", "JO59jw");
                        TestHelpers.Click(dialog, "btnUseGrid");
                        TestHelpers.Field<ComboBox>(dialog, "cbRotor").SelectedItem = "PstRotator (UDP)";
                        TestHelpers.Type(dialog, "tbRotorIP", "127.0.0.1");
                        TestHelpers.Type(dialog, "tbRotorIPPort", port.ToString());
                        TestHelpers.Click(dialog, "btnSaveExit");
                        result = dialog.DialogResult;
                    });
                    TestHelpers.Click(form, "settingsToolStripMenuItem");
                    Assert.Equal(DialogResult.OK, result);
                    Properties.Settings.Default.Reload();
                    Assert.Equal(59.9375, Properties.Settings.Default.ObserverLattitude, 4);
                    Assert.Equal(10.7917, Properties.Settings.Default.ObserverLongitude, 4);
                    Assert.Equal("PstRotator (UDP)", Properties.Settings.Default.rotorType);
                    Assert.Equal("127.0.0.1", Properties.Settings.Default.rotorIPAddr);
                    Assert.Equal(port, Properties.Settings.Default.rotorIPPort);
                    // Saving the dialog replaced the window's rotor with one of the selected type,
                    // pointed at the peer's port.
                    Assert.IsType<RotorPST>(form.rotor);
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    // The new rotor's azimuth and elevation query reaches the peer as one
                    // datagram.
                    Assert.Equal("<PST>AZ?</PST><PST>EL?</PST>", Encoding.UTF8.GetString(peer.Receive(ref from)));
                }
                finally
                {
                    close(form);
                }
            }
        }

        [Fact]
        public void KeepoutAreasAddedModifiedAndDeletedInTheDialogAreSavedAndKeptOut()
        {
            TestHelpers.UseWav(null);
            SkyScannerForm form = openMainWindow("None", 0);
            try
            {
                TestHelpers.OnDialog<KeepoutAreasForm>(dialog =>
                {
                    ListBox areas = TestHelpers.Field<ListBox>(dialog, "lbAreas");
                    Action<string, string, string, string> enter = (azBegin, azEnd, elBegin, elEnd) =>
                    {
                        TestHelpers.Type(dialog, "tbBeginningAz", azBegin);
                        TestHelpers.Type(dialog, "tbEndingAz", azEnd);
                        TestHelpers.Type(dialog, "tbBeginningEl", elBegin);
                        TestHelpers.Type(dialog, "tbEndingEl", elEnd);
                    };
                    enter("10", "20", "0", "10");
                    TestHelpers.Click(dialog, "btnAdd");
                    enter("100", "120", "20", "40");
                    TestHelpers.Click(dialog, "btnAdd");
                    areas.SelectedIndex = 1;
                    enter("30", "50", "0", "20");
                    TestHelpers.Click(dialog, "btnModify");
                    areas.SelectedIndex = 0;
                    TestHelpers.Click(dialog, "btnDelete");
                    TestHelpers.Click(dialog, "btnSaveExit");
                });
                TestHelpers.Click(form, "keepoutAreasToolStripMenuItem");
                Properties.Settings.Default.Reload();
                Assert.Equal(new[] { " 30.0, 50.0 ;   0.0, 20.0" }, Properties.Settings.Default.KeepoutAreas.Cast<string>());
                Assert.True(form.isKeepOut(form.findZone(45, 15)));
                Assert.False(form.isKeepOut(form.findZone(15, 5)));
            }
            finally
            {
                close(form);
            }
        }

        [Fact]
        public void ScanMeasuresEachSelectedZoneAtTheRotorPositionAndSkipsKeepoutAreasAndTheSun()
        {
            int port = TestHelpers.FreePortPair();
            // Filled by the peer thread and read by the test, so both sides lock it.
            List<string> commanded = new List<string>();
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                // A PstRotator that reaches each commanded position at once
                string az = "0.0", el = "0.0";
                // Position commands are recorded and become the reported position; any other
                // datagram counts as a query and is answered with "AZ:" and "EL:" replies to port
                // + 1.
                Thread rotorPeer = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                            string text = Encoding.UTF8.GetString(peer.Receive(ref from));
                            // The captured groups keep the text as sent, e.g. "305.0", and are
                            // echoed back unchanged in later answers.
                            Match target = Regex.Match(text, "<AZIMUTH>(.*)</AZIMUTH>.*<ELEVATION>(.*)</ELEVATION>");
                            if (target.Success)
                            {
                                az = target.Groups[1].Value;
                                el = target.Groups[2].Value;
                                lock (commanded)
                                {
                                    commanded.Add(az + "/" + el);
                                }
                            }
                            else
                            {
                                IPEndPoint answerTo = new IPEndPoint(IPAddress.Loopback, port + 1);
                                foreach (string answer in new[] { "AZ:" + az, "EL:" + el })
                                {
                                    byte[] data = Encoding.UTF8.GetBytes(answer);
                                    peer.Send(data, data.Length, answerTo);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
                // A background thread does not keep the test process alive if it is still blocked
                // in Receive.
                rotorPeer.IsBackground = true;
                rotorPeer.Start();

                // An observer for whom the Sun stands well above the horizon now
                Properties.Settings.Default.ObserverLattitude = 0;
                // An elevation of -90 fails the loop condition, so the loop body runs at least
                // once.
                double sunAz = 0, sunEl = -90;
                // At the equator, each step moves the observer 15 degrees east until the Sun's
                // current elevation lies between 20 and 60 degrees.
                for (int longitude = -180; sunEl < 20 || sunEl > 60; longitude += 15)
                {
                    Properties.Settings.Default.ObserverLongitude = longitude;
                    NoiseMeasureForm.getBody(CosineKitty.Body.Sun, DateTime.Now, out sunAz, out sunEl);
                }

                // An RMS of 3276.8 is a tenth of full scale, so Db gives 20 * log10(0.1) = -20 dB,
                // which the measurements are checked against.
                TestHelpers.UseWav(TestHelpers.WriteSineWav(3276.8, 3276.8));
                // All three test azimuths are taken from the Sun's zone, modulo 360: e.g. a Sun
                // azimuth of 123.4 gives sunZone 125, measured 305, keptOut 325 and alsoMeasured
                // 345.
                double sunZone = 5 + Math.Floor(sunAz / 10) * 10, measured = (sunZone + 180) % 360, keptOut = (measured + 20) % 360, alsoMeasured = (measured + 40) % 360;
                // The kept-out area spans 10 degrees around keptOut at elevation 0 to 10, e.g.
                // "320,335 ; 0,10" for keptOut 325.
                SkyScannerForm form = openMainWindow("PstRotator (UDP)", port, (int)keptOut - 5 + "," + ((int)keptOut + 5) + " ; 0,10");
                Properties.Settings.Default.SkipSun = true;
                Properties.Settings.Default.SkipSunDegrees = 10;
                try
                {
                    // The rotor counts as active once the peer has answered its queries.
                    Assert.True(TestHelpers.Pump(() => form.rotor.isRotorActive(), 5000));
                    // The Sun's zone centre in elevation, e.g. an elevation of 37.2 gives 35.
                    double sunZoneEl = 5 + Math.Floor(sunEl / 10) * 10;
                    // A range whose start and end are both the zone's lower edge picks that one
                    // zone; later calls add to the scan list instead of replacing it.
                    selectZones(form, (int)sunZone - 5, (int)sunZone - 5, (int)sunZoneEl - 5, (int)sunZoneEl - 5);
                    foreach (double azimuth in new[] { measured, keptOut, alsoMeasured })
                    {
                        selectZones(form, (int)azimuth - 5, (int)azimuth - 5, 0, 0);
                    }
                    // The list holds four zones: the Sun's, measured, keptOut and alsoMeasured.
                    Assert.Equal(4, form.scanList.Count);

                    TestHelpers.Click(form, "startScanToolStripMenuItem");
                    Assert.True(TestHelpers.Pump(() => form.scanStatus == "Scan done", 30000));

                    foreach (double azimuth in new[] { measured, alsoMeasured })
                    {
                        NoiseMeasurement measurement = form.findZone(azimuth, 5).NoiseMeasurement;
                        // Each measured zone read the WAV's -20 dB, within ±0.1.
                        Assert.InRange(measurement.noise, -20.1, -19.9);
                        // The recorded antenna position is the one the peer reported, which equals
                        // the commanded zone centre.
                        Assert.Equal(azimuth, measurement.azAntenna);
                        Assert.Equal(5, measurement.elAntenna);
                    }
                    Assert.Null(form.findZone(keptOut, 5).NoiseMeasurement);
                    Assert.Null(form.findZone(sunZone, sunZoneEl).NoiseMeasurement);
                    lock (commanded)
                    {
                        // Only two positions were commanded, in selection order, written with one
                        // decimal as in "305.0/5.0"; the Sun and kept-out zones were never sent to
                        // the rotor.
                        Assert.Equal(new[] { measured.ToString("F1", CultureInfo.InvariantCulture) + "/5.0", alsoMeasured.ToString("F1", CultureInfo.InvariantCulture) + "/5.0" }, commanded);
                    }
                }
                finally
                {
                    close(form);
                }
            }
        }
    }
}
