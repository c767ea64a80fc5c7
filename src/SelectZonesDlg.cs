using System;
using System.Drawing;
using System.Windows.Forms;

namespace SkyScanner
{
    /// <summary>
    /// Dialog for selecting zones (i.e. zones scanned by antenna)
    /// </summary>
    public partial class SelectZonesDlg : Form
    {
        #region Public

        /// <summary>
        /// Function for responding to a click event
        /// </summary>
        public event EventHandler<SelectZoneEventParams> eventZoneSelected;
        #endregion
        #region Protected

        /// <summary>
        /// Event that a zone has been selected or deselected.
        /// Tell receiver in which zone and if we selected or deselected the zone.
        /// </summary>
        /// <param name="e">Parameters</param>
        protected virtual void OnSelectZone(SelectZoneEventParams e)
        {
            this.eventZoneSelected?.Invoke(this, e);
        }

        #endregion
        #region Constructors

        public SelectZonesDlg()
        {
            InitializeComponent();
        }

        #endregion
        #region Eventhandlers

        // this happens when the dialogue is about to close
        private void SelectZonesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save the zone settings
            Properties.Settings.Default.AzZoneStart = (double)nudAzStart.Value;
            Properties.Settings.Default.AzZoneEnd = (double)nudAzEnd.Value;
            Properties.Settings.Default.ElZoneStart = (double)nudElStart.Value;
            Properties.Settings.Default.ElZoneEnd = (double)nudElEnd.Value;
            Properties.Settings.Default.AnimateZones = cbAnimation.Checked;
            Properties.Settings.Default.Save();
            // and just hide the form instead of closing it, unless the program exits or the
            // system shuts down
            if (e.CloseReason != CloseReason.UserClosing) return;
            Hide();
            e.Cancel = true; // this cancels the close event.
        }

        /// <summary>
        /// Window bounds are restored before initDone is set, so the LocationChanged and
        /// SizeChanged events fired by restoring do not overwrite the saved values.
        /// </summary>
        private void SelectZonesDlg_Load(object sender, EventArgs e)
        {
            try
            {

                // restore form size and position
                if (Properties.Settings.Default.SelectZonesMaximized)
                {
                    // The location and size are assigned around the WindowState change so the
                    // saved normal bounds become the restore bounds when the window is maximized.
                    Location = Properties.Settings.Default.SelectZonesMainLocation;
                    WindowState = FormWindowState.Maximized;
                    Size = Properties.Settings.Default.SelectZonesMainSize;
                }
                else if (Properties.Settings.Default.SelectZonesMinimized)
                {
                    Location = Properties.Settings.Default.SelectZonesMainLocation;
                    WindowState = FormWindowState.Minimized;
                    Size = Properties.Settings.Default.SelectZonesMainSize;
                }
                else
                {
                    Location = Properties.Settings.Default.SelectZonesMainLocation;
                    Size = Properties.Settings.Default.SelectZonesMainSize;
                }

                // if a user manually minimizes an application, the app is stored as minimized,
                // so at next startup, it will also be launched as minimized. Bad idea, so we store it
                // as normal window.  We could also record this choice but I don't see any big need to
                // force the app as minimized at subsequent startups
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
            }
            catch (Exception)
            {
            }

            rbFinishElevation.Checked = Properties.Settings.Default.ZoneElevationFirst;
            // Both radio buttons are set explicitly so one is checked even before the group shows
            // any selection.
            rbFinishAzimuth.Checked = !rbFinishElevation.Checked;
            // Setting NumericUpDown.Value outside 0..360 azimuth or 0..90 elevation throws, so
            // stored values must stay within the designer limits.
            nudAzStart.Value = (decimal)Properties.Settings.Default.AzZoneStart;
            nudAzEnd.Value = (decimal)Properties.Settings.Default.AzZoneEnd;
            nudElStart.Value = (decimal)Properties.Settings.Default.ElZoneStart;
            nudElEnd.Value = (decimal)Properties.Settings.Default.ElZoneEnd;
            cbAnimation.Checked = Properties.Settings.Default.AnimateZones;
            initDone = true;    // Init is done here. Here window is resized and settings are loaded
        }

        /// <summary>
        /// Window has been moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectZonesDlg_LocationChanged(object sender, EventArgs e)
        {
            saveWindow();
        }

        /// <summary>
        /// Window has been resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectZonesDlg_SizeChanged(object sender, EventArgs e)
        {
            saveWindow();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Save size and position of window for later restore
        /// </summary>
        private void saveWindow()
        {
            if (!initDone)
            {
                return;
            }

            // save window size and location
            if (WindowState == FormWindowState.Maximized)
            {
                // Use RestoreBounds if the window is maximized.
                Properties.Settings.Default.SelectZonesMainLocation = RestoreBounds.Location;
                Properties.Settings.Default.SelectZonesMainSize = RestoreBounds.Size;
                Properties.Settings.Default.SelectZonesMaximized = true;
                Properties.Settings.Default.SelectZonesMinimized = false;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.SelectZonesMainLocation = Location;
                Properties.Settings.Default.SelectZonesMainSize = Size;
                Properties.Settings.Default.SelectZonesMaximized = false;
                Properties.Settings.Default.SelectZonesMinimized = false;
            }
            else
            {
                Properties.Settings.Default.SelectZonesMainLocation = RestoreBounds.Location;
                Properties.Settings.Default.SelectZonesMainSize = RestoreBounds.Size;
                Properties.Settings.Default.SelectZonesMaximized = false;
                Properties.Settings.Default.SelectZonesMinimized = true;
            }

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Loop start-end azimuth and elevation and for each zone select or deselect the zone.
        /// 
        /// There is a global option if the first search direction should be zone elevation or zone azimuth.
        /// </summary>
        /// <param name="selected">Select or deselect zones</param>
        /// <param name="measurement">True if we shall remove measurements from the zones</param>
        private void loopZones(EventArgs e, bool selected, bool measurement)
        {
            // check parameters. Start shall not be larger than end,
            // otherwise start is set to end
            if (nudAzStart.Value > nudAzEnd.Value)
            {
                nudAzStart.Value = nudAzEnd.Value;
            }

            if (nudElStart.Value > nudElEnd.Value)
            {
                nudElStart.Value = nudElEnd.Value;
            }

            // Values shifted with half the resolution to shift station from zone corner to zone center
            double az0 = (double)nudAzStart.Value + Properties.Settings.Default.Resolution / 2;
            double el0 = (double)nudElStart.Value + Properties.Settings.Default.Resolution / 2;
            double az2 = (double)nudAzEnd.Value;
            double el2 = (double)nudElEnd.Value;

            // Only one branch runs; the two radio buttons share the handler and settings flag, so
            // exactly one is expected to be checked.
            if (rbFinishElevation.Checked)
            {
                // azimuth search, finish azimuth loop until elevation shall be switched.
                double az = az0;
                double el = el0;
                bool reverse = false;
                bool complete = false;
                bool bounceAzimuth = false;

                // Select the start node
                while (el < el2 + Properties.Settings.Default.Resolution)
                {
                    // Select zones and animate based on checkbox and event subscriber
                    SelectZoneEventParams par = new SelectZoneEventParams();
                    // The first zone of each row is reported before the inner loop moves, because
                    // the inner loop only reports positions after it steps.
                    par.Azimuth = az;
                    par.Elevation = el;
                    par.Selected = selected;
                    par.Measurement = measurement;
                    par.Animate = cbAnimation.Checked;
                    OnSelectZone(par);

                    // azimuth search: first go upwards then bounce around. Start over
                    // with a modulus equal to number of zones to move each iteration.
                    while (complete == false)
                    {
                        if (!bounceAzimuth)
                        {
                            // Azimuth stops advancing once it is within half a resolution of the
                            // end. With start 0, end 30 and resolution 10 the points are 5, 15 and
                            // 25; at 25 the test 25 >= 25 stops the row, so 35 is never reported.
                            if (az >= az2 - Properties.Settings.Default.Resolution / 2)
                            {
                                reverse = true;
                            }
                            else
                            {
                                reverse = false;
                                az += Properties.Settings.Default.Resolution;

                                // Select zones and animate based on checkbox and event subscriber
                                SelectZoneEventParams par1 = new SelectZoneEventParams();
                                par1.Azimuth = az;
                                par1.Elevation = el;
                                par1.Selected = selected;
                                par1.Measurement = measurement;
                                par1.Animate = cbAnimation.Checked;
                                OnSelectZone(par1);
                            }
                        }
                        else
                        {
                            // On a reversed pass the row runs back down to the shifted start az0,
                            // so alternate rows cover the same azimuth span in opposite
                            // directions, like a boustrophedon sweep.
                            if (az <= az0)
                            {
                                reverse = true;
                            }
                            else
                            {
                                reverse = false;
                                az -= Properties.Settings.Default.Resolution;
                                // Select zones and animate based on checkbox and event subscriber
                                SelectZoneEventParams par1 = new SelectZoneEventParams();
                                par1.Azimuth = az;
                                par1.Elevation = el;
                                par1.Selected = selected;
                                par1.Measurement = measurement;
                                par1.Animate = cbAnimation.Checked;
                                OnSelectZone(par1);
                            }
                        }

                        if (reverse == true)
                        {
                            complete = true;
                            // Flipping the direction here makes the next elevation row start at
                            // the azimuth where this row ended instead of jumping back, keeping
                            // the antenna path continuous.
                            bounceAzimuth = !bounceAzimuth;
                            reverse = false;
                        }
                    }

                    // The reset lets the inner loop run again for the next row; without it only
                    // the first row would be swept.
                    complete = false;

                    // Step elevation up after a full azimuth search with a modulus equal to number of zones
                    el += Properties.Settings.Default.Resolution;

                    // The rows stop by the same rule as the azimuth row: a centre half a
                    // resolution past the end lies beyond the chosen range.
                    if (el >= el2 + Properties.Settings.Default.Resolution / 2)
                    {
                        break;
                    }
                }
            }
            else if (rbFinishAzimuth.Checked)
            {
                double az = az0;
                double el = el0;
                bool reverse = false;
                bool complete = false;
                bool bounceElevation = false;

                while (az < az2 + Properties.Settings.Default.Resolution)
                {
                    // Select zones and animate based on checkbox and event subscriber
                    SelectZoneEventParams par = new SelectZoneEventParams();
                    par.Azimuth = az;
                    par.Elevation = el;
                    par.Selected = selected;
                    par.Measurement = measurement;
                    par.Animate = cbAnimation.Checked;
                    OnSelectZone(par);

                    // elevation search: first go upwards then bounce around. Start over
                    // with a modulus equal to number of zones to move each iteration.
                    while (complete == false)
                    {
                        if (!bounceElevation)
                        {
                            // Elevation stops advancing once it is within half a resolution of
                            // the end, as the azimuth row does. With start 0, end 30 and
                            // resolution 10 this column reports 5, 15 and 25.
                            if (el >= el2 - Properties.Settings.Default.Resolution / 2)
                            {
                                reverse = true;
                            }
                            else
                            {
                                reverse = false;
                                el += Properties.Settings.Default.Resolution;

                                // Select zones and animate based on checkbox and event subscriber
                                SelectZoneEventParams par1 = new SelectZoneEventParams();
                                par1.Azimuth = az;
                                par1.Elevation = el;
                                par1.Selected = selected;
                                par1.Measurement = measurement;
                                par1.Animate = cbAnimation.Checked;
                                OnSelectZone(par1);
                            }
                        }
                        else
                        {
                            if (el <= el0)
                            {
                                reverse = true;
                            }
                            else
                            {
                                reverse = false;
                                el -= Properties.Settings.Default.Resolution;

                                // Select zones and animate based on checkbox and event subscriber
                                SelectZoneEventParams par1 = new SelectZoneEventParams();
                                par1.Azimuth = az;
                                par1.Elevation = el;
                                par1.Selected = selected;
                                par1.Measurement = measurement;
                                par1.Animate = cbAnimation.Checked;
                                OnSelectZone(par1);
                            }
                        }

                        if (reverse == true)
                        {
                            complete = true;
                            bounceElevation = !bounceElevation;
                            reverse = false;
                        }
                    }

                    complete = false;

                    // Step azimuth up after a full elevation search with a modulus equal to number of zones
                    az += Properties.Settings.Default.Resolution;

                    // This break uses az > az2, while the loop condition uses az2 plus one
                    // resolution, so the column with the last centre beyond az2 is skipped. The
                    // elevation-first branch breaks half a resolution past el2.
                    if (az > az2)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Select zones, button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            loopZones(e, true, false);
        }

        /// <summary>
        /// Deselect zones, button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeselect_Click(object sender, EventArgs e)
        {
            loopZones(e, false, false);
        }

        /// <summary>
        /// Button for deselecting all zones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            // Only AllZones is set; the other fields keep their defaults, so a subscriber is
            // expected to check AllZones first.
            SelectZoneEventParams par = new SelectZoneEventParams();
            par.AllZones = true;
            OnSelectZone(par);
        }

        /// <summary>
        /// finish elevation or azimuth has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbFinishElevation_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.ZoneElevationFirst = rbFinishElevation.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Button for clearing any measurements for the selected zones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearMeasurements_Click(object sender, EventArgs e)
        {
            var res = MessageBox.Show("Are you sure you want to clear any measurements for the selected zones?", 
                "WARNING!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // Measurements are cleared only after explicit confirmation, since the sweep cannot be
            // undone from this dialog.
            if (res == DialogResult.Yes)
            {
                loopZones(e, false, true);
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// False until Load has restored everything; saveWindow does nothing while it is false.
        /// </summary>
        private bool initDone = false;  // Only save settings after done init
        #endregion
    }

    /// <summary>
    /// Events params
    /// </summary>
    public class SelectZoneEventParams : EventArgs
    {
        public double Azimuth { get; set; }
        public double Elevation { get; set; }
        public bool Selected { get; set; }
        public bool AllZones { get; set; }
        public bool Animate { get; set; }
        public bool Measurement { get; set; }

        /// <summary>
        /// For AllZones only a fixed text is returned; otherwise angles are formatted to two
        /// decimals.
        /// </summary>
        public override string ToString()
        {
            if (AllZones)
            {
                return "All zones selected";
            }
            else
            {
                return "Az=" + Azimuth.ToString("F2") + ", El=" + Elevation.ToString("F2") + ", Selected=" + Selected.ToString();
            }
        }
    }
}
