/*
 * Main window that builds the grid of sky zones, tracks which zones are selected, keep-out or
 * measured, and draws them with the antenna position. The Select zones dialog raises events that
 * mark zones and append them to scanList. Start scan copies that list and runs thScan on a
 * background thread, which points the rotor at each zone in turn, waits for it to stop and settle,
 * then stores a NoiseMeasurement taken from noiseForm. scanRunning is the stop flag shared by the
 * menu, form closing and the scan thread, and scanStatus carries progress to the one-second status
 * timer, which also toggles blink and repaints. connectRotor replaces the rotor whenever the
 * settings are accepted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CosineKitty;

namespace SkyScanner
{
    /// <summary>
    /// Main window: the sky map of the zones, the rotor and the scan
    /// </summary>
    public partial class SkyScannerForm : Form
    {
        /// <summary>
        /// One zone of the sky grid, by its centre
        /// </summary>
        public class ZoneInfo
        {
            /// <summary>
            /// Centre of the zone in degrees, as computed in makeZones.
            /// </summary>
            public double Azimuth { get; set; }
            public double Elevation { get; set; }
            public bool Selected { get; set; }
            public NoiseMeasurement NoiseMeasurement { get; set; }
        }

        /// <summary>
        /// Kept sorted with zoneOrdering; findZone's BinarySearch relies on that order, so a zone
        /// added later needs a new sort.
        /// </summary>
        internal List<ZoneInfo> zones = new List<ZoneInfo>();
        // Selected zones in the order they were selected, which is the order they are scanned in
        internal List<ZoneInfo> scanList = new List<ZoneInfo>();
        internal List<KeepOutZone> keepOutZones = new List<KeepOutZone>();
        /// <summary>
        /// Starts as RotorNone so that Close, status and paint calls work before any rotor is
        /// connected.
        /// </summary>
        internal rotorInterface rotor = new RotorNone();
        internal NoiseMeasureForm noiseForm;
        internal SelectZonesDlg selectZonesDlg;

        private readonly ZoneInfoOrderingClass zoneOrdering = new ZoneInfoOrderingClass();
        private readonly CultureInfo us = new CultureInfo("en-US");
        /// <summary>
        /// Volatile because it is written on the UI thread and read in the scan thread's wait
        /// loops.
        /// </summary>
        private volatile bool scanRunning = false;
        internal string scanStatus = "";
        /// <summary>
        /// The Sun and Moon zones are filled only while this is true, so they flash with the status
        /// timer.
        /// </summary>
        private bool blink = false;

        public SkyScannerForm()
        {
            InitializeComponent();
        }

        private void SkyScannerForm_Load(object sender, EventArgs e)
        {
            Text = "SkyScanner " + Util.getVersion();
            Icon = Properties.Resources.Geodesic_dome_structure;

            makeZones();

            noiseForm = new NoiseMeasureForm();
            noiseForm.eventSoundInput += noiseForm_eventSoundInput;
            noiseForm.initSound(true);
            noiseForm.Show();

            readKeepOutAreas();
            connectRotor();
        }

        private void SkyScannerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the flag makes the scan thread leave its wait loops; it is a background
            // thread, so it does not keep the process alive.
            scanRunning = false;
            rotor.Close();
            // Hiding the noise window saves its settings
            noiseForm.Hide();
        }

        #region Zones

        /// <summary>
        /// Zones cover azimuth 0..360 and elevation 0..90, centres at Resolution / 2 + k * Resolution
        /// </summary>
        private void makeZones()
        {
            // With a resolution of 10 this gives 36 columns and 9 rows, 324 zones with centres 5,
            // 15 … 355 in azimuth and 5 … 85 in elevation. A resolution that does not divide 360
            // or 90 lets the last column or row extend past the edge.
            double resolution = Properties.Settings.Default.Resolution;
            for (int az = 0; az * resolution < 360; az++)
            {
                for (int el = 0; el * resolution < 90; el++)
                {
                    zones.Add(new ZoneInfo { Azimuth = resolution / 2 + az * resolution, Elevation = resolution / 2 + el * resolution });
                }
            }
            zones.Sort(zoneOrdering);
        }

        /// <summary>
        /// The zone that holds the position, or null outside the grid
        /// </summary>
        internal ZoneInfo findZone(double azimuth, double elevation)
        {
            double resolution = Properties.Settings.Default.Resolution;
            // Snaps the position to the centre of its cell with the same arithmetic as makeZones,
            // so the values match exactly. Example, resolution 10: azimuth 123.4 and elevation 47
            // give 125 and 45; elevation 90 or a negative value gives a centre outside the grid,
            // so BinarySearch returns a negative index.
            ZoneInfo key = new ZoneInfo
            {
                Azimuth = resolution / 2 + Math.Floor(azimuth / resolution) * resolution,
                Elevation = resolution / 2 + Math.Floor(elevation / resolution) * resolution
            };
            int index = zones.BinarySearch(key, zoneOrdering);
            return index >= 0 ? zones[index] : null;
        }

        private void selectZonesDlg_eventZoneSelected(object sender, SelectZoneEventParams e)
        {
            // Clears every selection and the scan order but keeps the measurements.
            if (e.AllZones)
            {
                foreach (ZoneInfo zone in zones)
                {
                    zone.Selected = false;
                }
                scanList.Clear();
            }
            else
            {
                // The sweep can step past the edge of the grid
                ZoneInfo zone = findZone(e.Azimuth, e.Elevation);
                if (zone == null)
                {
                    return;
                }
                zone.Selected = e.Selected;
                // Drops the zone's result so that it is drawn as unmeasured again.
                if (e.Measurement)
                {
                    zone.NoiseMeasurement = null;
                }
                // The Contains check keeps each zone once in scanList, at the place where it was
                // first selected.
                if (!e.Selected)
                {
                    scanList.Remove(zone);
                }
                else if (!scanList.Contains(zone))
                {
                    scanList.Add(zone);
                }
            }

            // Refresh paints at once and the pause lets a sweep over many zones be seen step by
            // step; both run on the thread that raised the event.
            if (e.Animate)
            {
                pbSkyMap.Refresh();
                Thread.Sleep(50);
            }
            else
            {
                pbSkyMap.Invalidate();
            }
        }

        /// <summary>
        /// Each line is "az1,az2 ; el1,el2" as KeepoutAreasForm writes it
        /// </summary>
        internal void readKeepOutAreas()
        {
            keepOutZones.Clear();
            // Null when the setting was never saved.
            if (Properties.Settings.Default.KeepoutAreas == null)
            {
                return;
            }
            foreach (string line in Properties.Settings.Default.KeepoutAreas)
            {
                string[] split = line.Split(';');
                string[] az = split[0].Split(',');
                // A line without exactly one ';', a missing comma or a value that is not a number
                // makes a Parse or an index throw, and the catch skips only that line. Example:
                // "100,200 ; 0,30" gives azimuth 100 to 200 and elevation 0 to 30.
                string[] el = split.Length == 2 ? split[1].Split(',') : new string[0];
                try
                {
                    keepOutZones.Add(new KeepOutZone
                    {
                        azBegin = double.Parse(az[0], us),
                        azEnd = double.Parse(az[1], us),
                        elBegin = double.Parse(el[0], us),
                        elEnd = double.Parse(el[1], us)
                    });
                }
                catch (Exception)
                {
                    Console.WriteLine("Could not read keep-out area [" + line + "]");
                }
            }
        }

        internal bool isKeepOut(ZoneInfo zone)
        {
            // Bounds are inclusive and are tested against the zone centre only, so a zone partly
            // inside an area is not keep-out.
            return keepOutZones.Any(k => zone.Azimuth >= k.azBegin && zone.Azimuth <= k.azEnd && zone.Elevation >= k.elBegin && zone.Elevation <= k.elEnd);
        }

        #endregion

        #region Rotor

        /// <summary>
        /// Closes the rotor in use and connects the one the settings name
        /// </summary>
        internal void connectRotor()
        {
            // The old rotor is closed first so that its port or socket is released before the new
            // one opens.
            rotor.Close();
            string ip = Properties.Settings.Default.rotorIPAddr;
            int port = Properties.Settings.Default.rotorIPPort;
            switch (Properties.Settings.Default.rotorType)
            {
                case "PstRotator (UDP)":
                    rotor = new RotorPST();
                    rotor.initCommunication(ip, port, port + 1);
                    break;
                case "URC UDP":
                    rotor = new RotorURCUDP();
                    rotor.initCommunication(ip, port, port + 1);
                    break;
                case "URC Socket":
                    rotor = new RotorURCSocket();
                    rotor.initCommunication(ip, port, 0);
                    break;
                case "ZZ9ROT":
                    rotor = new RotorOE5JFL();
                    rotor.initCommunication(Properties.Settings.Default.rotorCOMPort, Properties.Settings.Default.rotorBaudrate);
                    break;
                case "Yaesu GS-232A":
                case "Yaesu GS-232B":
                    rotor = new RotorGS232();
                    rotor.initCommunication(Properties.Settings.Default.rotorCOMPort, Properties.Settings.Default.rotorBaudrate);
                    break;
                // Any type name not listed falls back to RotorNone.
                default:
                    rotor = new RotorNone();
                    break;
            }
        }

        private void parkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rotor.sendPosition(Properties.Settings.Default.ParkAz, Properties.Settings.Default.ParkEl, "Park");
        }

        #endregion

        #region Scan

        private void startScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (scanRunning)
            {
                return;
            }
            if (scanList.Count == 0)
            {
                MessageBox.Show("No zones are selected", "Scan");
                return;
            }
            // The scan waits for the stopped flags, which come from position replies, so it is
            // refused while no reply has arrived recently.
            if (!rotor.isRotorActive())
            {
                MessageBox.Show("The rotor is not active", "Scan");
                return;
            }
            if (Properties.Settings.Default.WarnBeforeScan &&
                MessageBox.Show("Start a scan of " + scanList.Count + " zones?", "Scan", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            scanRunning = true;
            // A copy, so that selections changed during the scan do not alter the running list.
            List<ZoneInfo> list = new List<ZoneInfo>(scanList);
            Thread threadScan = new Thread(() => thScan(list));
            threadScan.IsBackground = true;
            threadScan.Start();
        }

        private void stopScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scanRunning = false;
        }

        /// <summary>
        /// Great-circle angle in degrees between two az/el positions
        /// </summary>
        private static double angleBetween(double az1, double el1, double az2, double el2)
        {
            // Spherical law of cosines; the clamp keeps rounding from pushing the value outside
            // Acos's domain. Example: az 0 el 0 against az 90 el 0 gives cos 0, that is 90
            // degrees.
            double cos = Math.Sin(Util.DegreesToRadians(el1)) * Math.Sin(Util.DegreesToRadians(el2))
                + Math.Cos(Util.DegreesToRadians(el1)) * Math.Cos(Util.DegreesToRadians(el2)) * Math.Cos(Util.DegreesToRadians(az1 - az2));
            return Util.RadiansToDegrees(Math.Acos(Math.Max(-1, Math.Min(1, cos))));
        }

        /// <summary>
        /// Sleeps in short steps so that Stop scan ends the scan at once
        /// </summary>
        private bool scanWait(int milliseconds)
        {
            // Waits in 50 ms steps, e.g. 1000 ms is 20 steps, so Stop scan ends a wait within 50
            // ms; the result is false when stopped.
            for (int waited = 0; waited < milliseconds && scanRunning; waited += 50)
            {
                Thread.Sleep(50);
            }
            return scanRunning;
        }

        private void thScan(List<ZoneInfo> list)
        {
            int count = 0;
            foreach (ZoneInfo zone in list)
            {
                count++;
                double sunAz, sunEl;
                // Recomputed for each zone, as the Sun moves during a long scan.
                NoiseMeasureForm.getBody(Body.Sun, DateTime.Now, out sunAz, out sunEl);
                if (isKeepOut(zone) || (Properties.Settings.Default.SkipSun && angleBetween(zone.Azimuth, zone.Elevation, sunAz, sunEl) < Properties.Settings.Default.SkipSunDegrees))
                {
                    Console.WriteLine("Skipping zone Az=" + zone.Azimuth.ToString("F1", us) + ", El=" + zone.Elevation.ToString("F1", us));
                    continue;
                }
                scanStatus = "Scanning zone " + count + " of " + list.Count;
                rotor.sendPosition(zone.Azimuth, zone.Elevation, "Zone_" + zone.Azimuth.ToString("F1", us) + "_" + zone.Elevation.ToString("F1", us));

                // Not every rotor clears the stopped flags when it is sent a position: look after one poll
                if (!scanWait(1000))
                {
                    break;
                }
                // Checks every 100 ms until both flags are true; apart from that, only Stop scan
                // ends this loop.
                while (scanRunning && !(rotor.AzRotorStopped && rotor.ElRotorStopped))
                {
                    Thread.Sleep(100);
                }
                // Let the noise average fill with readings from the new position only
                if (!scanWait(Properties.Settings.Default.SignalGraphAverage * 500))
                {
                    break;
                }

                double az = 0, el = 0;
                // The position the rotor reports is stored with the result rather than the zone
                // centre.
                rotor.getCurrentPosition(ref az, ref el);
                NoiseMeasureForm.getBody(Body.Sun, DateTime.Now, out sunAz, out sunEl);
                zone.NoiseMeasurement = new NoiseMeasurement(noiseForm.currentNoiseLevel, az, el, sunAz, sunEl);
                // The scan thread may not touch controls, so the repaint is posted to the UI
                // thread, and only while the window handle exists.
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(pbSkyMap.Invalidate));
                }
            }
            // scanRunning is still true only when the loop ended without Stop scan or form
            // closing.
            scanStatus = scanRunning ? "Scan done" : "Scan stopped";
            scanRunning = false;
        }

        #endregion

        #region Sky map

        private Rectangle mapRectangle()
        {
            // Leaves 40 pixels left and 15 right, 10 top and 25 bottom for the axis labels; Max(1)
            // keeps the size positive in a tiny box.
            return new Rectangle(40, 10, Math.Max(1, pbSkyMap.Width - 55), Math.Max(1, pbSkyMap.Height - 35));
        }

        private RectangleF zoneRectangle(Rectangle map, double azimuth, double elevation)
        {
            double resolution = Properties.Settings.Default.Resolution;
            // Linear mapping with elevation 0 at the bottom. Example: map 720 by 180, resolution
            // 10, zone at 125/45 gives x = left + 240, y = bottom − 100 and a box of 20 by 20.
            float x = map.Left + (float)((azimuth - resolution / 2) * map.Width / 360.0);
            float y = map.Bottom - (float)((elevation + resolution / 2) * map.Height / 90.0);
            return new RectangleF(x, y, (float)(resolution * map.Width / 360.0), (float)(resolution * map.Height / 90.0));
        }

        /// <summary>
        /// The zone where the Sun or the Moon is now
        /// </summary>
        private ZoneInfo bodyZone(Body body)
        {
            double az, el;
            NoiseMeasureForm.getBody(body, DateTime.Now, out az, out el);
            return findZone(az, el);
        }

        private void pbSkyMap_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle map = mapRectangle();
            List<ZoneInfo> measured = zones.Where(z => z.NoiseMeasurement != null).ToList();
            // The colour scale spans the lowest and highest result currently on the map, so a new
            // extreme recolours every measured zone.
            double minNoise = measured.Count > 0 ? measured.Min(z => z.NoiseMeasurement.noise) : 0;
            double maxNoise = measured.Count > 0 ? measured.Max(z => z.NoiseMeasurement.noise) : 0;
            // Sun and Moon positions are computed only on the ticks when they are shown.
            ZoneInfo sunZone = blink && Properties.Settings.Default.ShowZoneSun ? bodyZone(Body.Sun) : null;
            ZoneInfo moonZone = blink && Properties.Settings.Default.ShowZoneMoon ? bodyZone(Body.Moon) : null;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            // The clip keeps cells past the edge and the antenna mark inside the map frame.
            g.SetClip(map);
            using (Brush keepOut = new HatchBrush(HatchStyle.BackwardDiagonal, Color.DimGray, Color.Transparent))
            using (Pen selected = new Pen(Color.LimeGreen, 3))
            {
                foreach (ZoneInfo zone in zones)
                {
                    RectangleF box = zoneRectangle(map, zone.Azimuth, zone.Elevation);
                    if (zone.NoiseMeasurement != null)
                    {
                        // Blue for the lowest level measured, red for the highest
                        int level = (int)Util.MAP(zone.NoiseMeasurement.noise, minNoise, maxNoise, 0, 255);
                        using (Brush brush = new SolidBrush(Color.FromArgb(level, 40, 255 - level)))
                        {
                            g.FillRectangle(brush, box);
                        }
                        g.DrawString(zone.NoiseMeasurement.noise.ToString("F1", us), Font, Brushes.White, new PointF(box.X + box.Width / 2, box.Y + box.Height / 2), center);
                    }
                    // Drawing order puts the hatch, Sun and Moon over the noise colour, and the
                    // grid line and selection frame last so they stay visible.
                    if (isKeepOut(zone))
                    {
                        g.FillRectangle(keepOut, box);
                    }
                    if (zone == sunZone)
                    {
                        g.FillRectangle(Brushes.Gold, box);
                    }
                    if (zone == moonZone)
                    {
                        g.FillRectangle(Brushes.Silver, box);
                    }
                    g.DrawRectangle(Pens.LightGray, box.X, box.Y, box.Width, box.Height);
                    if (zone.Selected)
                    {
                        g.DrawRectangle(selected, box.X + 2, box.Y + 2, box.Width - 4, box.Height - 4);
                    }
                }
            }

            // The antenna
            double az = 0, el = 0;
            rotor.getCurrentPosition(ref az, ref el);
            // Same linear mapping as zoneRectangle, at the reported rotor position rather than a
            // zone centre.
            float x = map.Left + (float)(az * map.Width / 360.0), y = map.Bottom - (float)(el * map.Height / 90.0);
            using (Pen antenna = new Pen(Color.Black, 2))
            {
                g.DrawEllipse(antenna, x - 7, y - 7, 14, 14);
                g.DrawLine(antenna, x - 11, y, x + 11, y);
                g.DrawLine(antenna, x, y - 11, x, y + 11);
            }
            g.ResetClip();

            g.DrawRectangle(Pens.Black, map);
            // Axis labels every 30 degrees of azimuth and 15 degrees of elevation, drawn after
            // ResetClip because they lie outside the map.
            for (int a = 0; a <= 360; a += 30)
            {
                g.DrawString(a.ToString(), Font, Brushes.Black, new RectangleF(map.Left + a * map.Width / 360f - 20, map.Bottom + 2, 40, 18), center);
            }
            for (int h = 0; h <= 90; h += 15)
            {
                g.DrawString(h.ToString(), Font, Brushes.Black, new RectangleF(0, map.Bottom - h * map.Height / 90f - 9, 36, 18), center);
            }
        }

        private void pbSkyMap_Resize(object sender, EventArgs e)
        {
            // The map scales with the box size, so every resize needs a full repaint.
            pbSkyMap.Invalidate();
        }

        #endregion

        private void timStatus_Tick(object sender, EventArgs e)
        {
            double az = 0, el = 0, setAz = 0, setEl = 0;
            rotor.getCurrentPosition(ref az, ref el);
            rotor.getSetPosition(ref setAz, ref setEl);
            tsslRotor.Text = Properties.Settings.Default.rotorType + (rotor.isRotorActive() ? ": active" : ": not active");
            // 4711 marks that no position was set
            tsslPosition.Text = "Az/El " + az.ToString("F1", us) + "/" + el.ToString("F1", us)
                + (setAz != 4711 && setEl != 4711 ? ", set " + setAz.ToString("F1", us) + "/" + setEl.ToString("F1", us) : "");
            tsslScan.Text = scanStatus;
            // Flips once per tick, so the Sun and Moon fills are on one second and off the next.
            blink = !blink;
            pbSkyMap.Invalidate();
        }

        private void noiseForm_eventSoundInput(object sender, SoundInputEventParams e)
        {
            // Raised on the sound thread
            if (!IsHandleCreated)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                // Runs on the UI thread through BeginInvoke, where the label may be changed.
                tsslSound.Text = e.activeData ? "Sound input: " + e.name : "No sound data";
            }));
        }

        #region Menu

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SettingsForm settingsForm = new SettingsForm())
            {
                // Only OK reconnects the rotor and repaints.
                if (settingsForm.ShowDialog(this) == DialogResult.OK)
                {
                    connectRotor();
                    pbSkyMap.Invalidate();
                }
            }
        }

        private void keepoutAreasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (KeepoutAreasForm keepoutAreasForm = new KeepoutAreasForm())
            {
                if (keepoutAreasForm.ShowDialog(this) == DialogResult.OK)
                {
                    readKeepOutAreas();
                    pbSkyMap.Invalidate();
                }
            }
        }

        private void selectZonesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Created once and reused, so the zone handler is attached only once.
            if (selectZonesDlg == null)
            {
                selectZonesDlg = new SelectZonesDlg();
                selectZonesDlg.eventZoneSelected += selectZonesDlg_eventZoneSelected;
            }
            selectZonesDlg.Show();
            selectZonesDlg.BringToFront();
        }

        private void noiseMeasurementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            noiseForm.Show();
            noiseForm.BringToFront();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, which stops the scan and closes the rotor.
            Close();
        }

        #endregion
    }
}
