/*
 * Loads the stored application settings into a two-tab dialog, checks the user's edits, and writes
 * them back. SettingsForm_Load copies each value from Properties.Settings.Default into its
 * control, formatting decimals with the en-US culture so they show a '.' separator.
 * btnSaveExit_Click parses the controls with that same culture before assigning them back, so
 * values can go round trip unchanged. The change handlers run while the dialog is open: they keep
 * the COM port list current, enable the serial or network fields that suit the chosen rotor type,
 * and keep the last valid IP address typed. The dialog result is OK only after Save() has
 * succeeded; Exit returns Cancel and stores nothing.
 */
using System;
using NAudio.Wave;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;


namespace SkyScanner
{
    public partial class SettingsForm : Form
    {

        private WaveInEvent waveIn;
        /// <summary>
        /// Set while the COM port list is being rebuilt, so that the selection changes made during
        /// the rebuild do not trigger another refresh.
        /// </summary>
        private bool comportUpdating = false;
        /// <summary>
        /// Holds the last rotor IP address that passed ValidateIPv4. It starts as the stored value
        /// and is what gets saved, not the raw text box contents.
        /// </summary>
        string rotorIPAddr = "";

        public SettingsForm()
        {
            // This only creates and lays out the controls. They are filled from settings later, in
            // SettingsForm_Load.
            InitializeComponent();
        }


        /*********************************************************************************************************/
        private void populateConnectionList(ComboBox cbox)
        {
            // Rebuilds the COM port combo box from the serial ports found on the system and adds a
            // final "Refresh list" entry. It then selects the stored port if it is listed, or
            // otherwise the first entry. The shown code calls it only with cbRotorCOMPort.
            List<String> ports = new List<string>();

            cbox.Items.Clear();
            String[] p = System.IO.Ports.SerialPort.GetPortNames();  // Get a list of the system ports.
            ports.AddRange(p);

            // With no ports found, the list holds only "Refresh list". Setting SelectedIndex = 0
            // below would then select that entry and fire the change handler. The flag makes that
            // handler return early instead of refreshing again without end.
            if (ports.Count > 0) comportUpdating = false;
            else comportUpdating = true;

            // Populate the ports listbox.
            cbox.Items.AddRange(ports.ToArray());

            // Always add a <refresh> item to the list.
            cbox.Items.Add("Refresh list");

            int pos = 0;

            // FindString returns the index of the first item that starts with the stored text, or
            // -1 if no item does.
            pos = cbox.FindString(Properties.Settings.Default.rotorCOMPort);
            if (pos != -1)      // Select stored COM port if it is in the list
            {
                // The handler is detached while the stored port is selected, so choosing it does
                // not run cbRotorCOMPort_SelectedIndexChanged.
                cbRotorCOMPort.SelectedIndexChanged -= new System.EventHandler(cbRotorCOMPort_SelectedIndexChanged);
                cbox.SelectedIndex = pos;
                cbRotorCOMPort.SelectedIndexChanged += new System.EventHandler(cbRotorCOMPort_SelectedIndexChanged);
            }
            else cbox.SelectedIndex = 0;        // Select first COM port if stored COM port is not in the list

            // The flag is cleared after the selection has been made, so a later pick of "Refresh
            // list" by the user rebuilds the list again.
            comportUpdating = false;
        }
        /// <summary>
        /// Copies every stored setting into its control. The order matters: the COM port list is
        /// filled before the rotor type is chosen, and the type is chosen before the switch below
        /// reads cbRotor.SelectedItem.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            double lat, lon;
            int pos;

            // Tab to show
            tvSettings.SelectedIndex = Properties.Settings.Default.tabViewSettings;

            // General tab -------------------------------------
            lat = Properties.Settings.Default.ObserverLattitude;
            lon = Properties.Settings.Default.ObserverLongitude;

            // "F6" with the en-US culture gives text such as "59.123456". This matches what
            // btnSaveExit_Click parses.
            tbLattitude.Text = lat.ToString("F6", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbLongitude.Text = lon.ToString("F6", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbObserverAltitude.Text = Properties.Settings.Default.ObserverAltitude.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            try
            {
                // If the stored position cannot be turned into a locator, the grid box is left as
                // it is and loading continues.
                tbGrid.Text = Util.latLonToGridSquare(lat, lon);
            }
            catch { }

            tbSkipSunDegrees.Text = Properties.Settings.Default.SkipSunDegrees.ToString();
            cbSkipSun.Checked = Properties.Settings.Default.SkipSun;
            // Setting Checked raises CheckedChanged only when the value changes. This line keeps
            // the degree box in step even when the box stays unchecked.
            tbSkipSunDegrees.Enabled = cbSkipSun.Checked;

            tbSignalGraphTimespan.Text = Properties.Settings.Default.SignalGraphTimespan.ToString();
            cbShowMoon.Checked = Properties.Settings.Default.ShowZoneMoon;
            cbShowSun.Checked = Properties.Settings.Default.ShowZoneSun;
            cbWarnBeforeScan.Checked = Properties.Settings.Default.WarnBeforeScan;

            // Rotor tab -------------------------------------
            // Populate COM port
            populateConnectionList(cbRotorCOMPort);

            // Select rotor type to use
            pos = cbRotor.FindString(Properties.Settings.Default.rotorType);
            // Setting SelectedIndex also runs cbRotor_SelectedIndexChanged. The switch below then
            // applies the same enable states again.
            if (pos != -1) cbRotor.SelectedIndex = pos;
            else cbRotor.SelectedIndex = 0;

            // Select baudrate to use
            pos = cbRotorBaudrate.FindString(Properties.Settings.Default.rotorBaudrate.ToString());
            if (pos != -1) cbRotorBaudrate.SelectedIndex = pos;
            else cbRotorBaudrate.SelectedIndex = 0;

            tbRotorIP.Text = Properties.Settings.Default.rotorIPAddr;
            // Starts the saved IP address at the stored value. An unchanged text box is therefore
            // saved as it was.
            rotorIPAddr = tbRotorIP.Text;
            tbRotorIPPort.Text = Properties.Settings.Default.rotorIPPort.ToString();

            // Enable/Disable COMport, baudrate and IP address for controllers that need them
            switch (cbRotor.SelectedItem.ToString())
            {
                case "Yaesu GS-232A":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "Yaesu GS-232B":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "None":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "URC Socket":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "URC UDP":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "PstRotator (UDP)":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "ZZ9ROT":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;
            }


            // The rotor limits, hysteresis and park position use "F1", so a stored 360 shows as
            // "360.0".
            tbMinAzimuth.Text = Properties.Settings.Default.MinRotorAzimuth.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbMaxAzimuth.Text = Properties.Settings.Default.MaxRotorAzimuth.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbMinElevation.Text = Properties.Settings.Default.MinRotorElevation.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbMaxElevation.Text = Properties.Settings.Default.MaxRotorElevation.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbHysteresisTracking.Text = Properties.Settings.Default.HysteresisTracking.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbParkAz.Text = Properties.Settings.Default.ParkAz.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);
            tbParkEl.Text = Properties.Settings.Default.ParkEl.ToString("F1", new System.Globalization.CultureInfo("en-US").NumberFormat);

        }
        /*********************************************************************************************************/
        public bool ValidateIPv4(string ipString)
        {
            if (String.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            byte tempForParsing;

            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }


        /****************************************************************************************/

        private void btnExit_Click(object sender, EventArgs e)
        {
            // btnExit also has DialogResult.Cancel set in the designer and is the form's
            // CancelButton, so Escape gives the same result.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /****************************************************************************************/

        private void btnSaveExit_Click(object sender, EventArgs e)
        {
            // Each group is parsed and assigned in turn, and the first failure shows a message and
            // returns. Values assigned before that point stay in Properties.Settings.Default in
            // memory, but Save() is not reached, so nothing is written.
            try
            {
                // Current tab
                Properties.Settings.Default.tabViewSettings = tvSettings.SelectedIndex;

                // General -----------------------------------------------------
                try
                {
                    // Latitude, longitude and height are parsed once before being stored, so a bad
                    // value in any of them jumps to the error message before any is assigned.
                    Convert.ToDouble(tbLattitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Convert.ToDouble(tbLongitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Convert.ToDouble(tbObserverAltitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);

                    Properties.Settings.Default.ObserverLattitude = Convert.ToDouble(tbLattitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.ObserverLongitude = Convert.ToDouble(tbLongitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.ObserverAltitude = Convert.ToDouble(tbObserverAltitude.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error in Observer lattitude, longitude or height", "Error in data");
                    return;
                }

                try
                {
                    // Convert.ToInt32 accepts whole numbers only, so "5.5" or an empty box gives
                    // the error message.
                    Properties.Settings.Default.SkipSunDegrees = Convert.ToInt32(tbSkipSunDegrees.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error in \"skip measurement if sun closer than\" value", "Error in data");
                    return;
                }

                Properties.Settings.Default.SkipSun = cbSkipSun.Checked;

                try
                {
                    Properties.Settings.Default.SignalGraphTimespan = Convert.ToInt32(tbSignalGraphTimespan.Text);
                    // Any parsed width below 5 seconds is raised to 5. For example, "2" is stored
                    // as 5.
                    if (Properties.Settings.Default.SignalGraphTimespan < 5) Properties.Settings.Default.SignalGraphTimespan = 5;
                }
                catch (Exception)
                {
                    MessageBox.Show("Error in \"Signal graph width\" value", "Error in data");
                    return;
                }
                Properties.Settings.Default.ShowZoneMoon = cbShowMoon.Checked;
                Properties.Settings.Default.ShowZoneSun = cbShowSun.Checked;
                Properties.Settings.Default.WarnBeforeScan = cbWarnBeforeScan.Checked;


            // Rotor ---------------------------------------
            Properties.Settings.Default.rotorType = cbRotor.SelectedItem.ToString();

                // An empty string is stored when no port is selected.
                if (cbRotorCOMPort.SelectedItem != null) Properties.Settings.Default.rotorCOMPort = cbRotorCOMPort.SelectedItem.ToString();
                else Properties.Settings.Default.rotorCOMPort = string.Empty;

                
                try
                {
                    Properties.Settings.Default.rotorBaudrate = Convert.ToInt32(cbRotorBaudrate.SelectedItem.ToString());
                    // Uses the last valid address kept by tbRotorIP_KeyUp, not the current text. A
                    // half-typed "192.168." therefore saves the previous valid address.
                    Properties.Settings.Default.rotorIPAddr = rotorIPAddr;
                    Properties.Settings.Default.rotorIPPort = Convert.ToInt32(tbRotorIPPort.Text);

                    Properties.Settings.Default.HysteresisTracking = Convert.ToDouble(tbHysteresisTracking.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.ParkAz = Convert.ToDouble(tbParkAz.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.ParkEl = Convert.ToDouble(tbParkEl.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);


                    Properties.Settings.Default.MinRotorAzimuth = Convert.ToDouble(tbMinAzimuth.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.MaxRotorAzimuth = Convert.ToDouble(tbMaxAzimuth.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.MinRotorElevation = Convert.ToDouble(tbMinElevation.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);
                    Properties.Settings.Default.MaxRotorElevation = Convert.ToDouble(tbMaxElevation.Text, new System.Globalization.CultureInfo("en-US").NumberFormat);

                    // Check that rotor limits are sane
                    if (Properties.Settings.Default.MinRotorAzimuth > Properties.Settings.Default.MaxRotorAzimuth)
                    {
                        MessageBox.Show("Minimum azimuth setting for rotor is higher than maximum azimuth", "Error in data");
                        return;
                    }
                    if (Properties.Settings.Default.MinRotorElevation > Properties.Settings.Default.MaxRotorElevation)
                    {
                        MessageBox.Show("Minimum elevation setting for rotor is higher than maximum elevation", "Error in data");
                        return;
                    }
                }
                catch (Exception)
                {
                    // Covers any parse failure in the baud rate, port, hysteresis, park or limit
                    // fields, including an empty box.
                    MessageBox.Show("Error in values!", "Error in data");
                    return;
                }


                Properties.Settings.Default.Save();
            }
            catch
            {
                // Catches anything not caught by the inner blocks, including a failure inside
                // Save() itself.
                MessageBox.Show("Error in values", "Error saving settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // OK is set only when every value parsed and Save() completed.
            DialogResult = DialogResult.OK;
            this.Close();
        }
        /****************************************************************************************/
        private void cbRotorCOMPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early while populateConnectionList is rebuilding the list, so its own
            // selection changes do not start another refresh.
            if (comportUpdating == true) return;

            // Choosing the "Refresh list" entry rebuilds the list. Selecting a real port does
            // nothing here.
            if (cbRotorCOMPort.SelectedItem.ToString() == "Refresh list") populateConnectionList(cbRotorCOMPort);
        }
        /****************************************************************************************/
        private void cbRotor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enable/Disable COMport, baudrate and IP address for controllers that need them
            switch (cbRotor.SelectedItem.ToString())
            {
                // Uses the same mapping as the switch in SettingsForm_Load. An item not listed
                // here leaves the enable states as they were.
                case "None":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "URC Socket":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "URC UDP":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "Yaesu GS-232A":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "Yaesu GS-232B":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;

                case "PstRotator (UDP)":
                    cbRotorBaudrate.Enabled = false;
                    cbRotorCOMPort.Enabled = false;
                    tbRotorIP.Enabled = true;
                    tbRotorIPPort.Enabled = true;
                    break;

                case "ZZ9ROT":
                    cbRotorBaudrate.Enabled = true;
                    cbRotorCOMPort.Enabled = true;
                    tbRotorIP.Enabled = false;
                    tbRotorIPPort.Enabled = false;
                    break;
            }
        }
        /****************************************************************************************/
        private void tbRotorIP_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after every key release, but only a complete, valid IPv4 string replaces
            // rotorIPAddr.
            if (ValidateIPv4(tbRotorIP.Text) == true)
            {
                rotorIPAddr = tbRotorIP.Text;
            }
        }

        /****************************************************************************************/
        private void btnUseGrid_Click(object sender, EventArgs e)
        {
            // gridSquareToLatLon fills lat and lon through ref. If it throws, neither text box
            // changes and no message is shown.
            double lat = 0, lon = 0;

            // locator
            try
            {
                Util.gridSquareToLatLon(tbGrid.Text, ref lat, ref lon);
                // The same "F6" en-US format as in loading, so Save and exit parses the converted
                // values.
                tbLattitude.Text = lat.ToString("F6", new System.Globalization.CultureInfo("en-US").NumberFormat);
                tbLongitude.Text = lon.ToString("F6", new System.Globalization.CultureInfo("en-US").NumberFormat);
            }
            catch (Exception) { }
        }
        /****************************************************************************************/
        private void cbSkipSun_CheckedChanged(object sender, EventArgs e)
        {
            // The degree value can be edited only while sun skipping is checked.
            tbSkipSunDegrees.Enabled = cbSkipSun.Checked;
        }

    }
}
