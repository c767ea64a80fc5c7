namespace SkyScanner
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.tvSettings = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.cbShowMoon = new System.Windows.Forms.CheckBox();
            this.cbShowSun = new System.Windows.Forms.CheckBox();
            this.cbSkipSun = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUseGrid = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbGrid = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbObserverAltitude = new System.Windows.Forms.TextBox();
            this.tbLongitude = new System.Windows.Forms.TextBox();
            this.tbLattitude = new System.Windows.Forms.TextBox();
            this.tbSkipSunDegrees = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbSignalGraphTimespan = new System.Windows.Forms.TextBox();
            this.tpRotor = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbParkEl = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbParkAz = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gbRotorLimits = new System.Windows.Forms.GroupBox();
            this.tbMaxElevation = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbMaxAzimuth = new System.Windows.Forms.TextBox();
            this.tbMinElevation = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tbMinAzimuth = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tbHysteresisTracking = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbRotorIPPort = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbRotorIP = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cbRotorBaudrate = new System.Windows.Forms.ComboBox();
            this.cbRotorCOMPort = new System.Windows.Forms.ComboBox();
            this.cbRotor = new System.Windows.Forms.ComboBox();
            this.btnSaveExit = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbWarnBeforeScan = new System.Windows.Forms.CheckBox();
            this.tvSettings.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpRotor.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbRotorLimits.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvSettings
            // 
            this.tvSettings.Controls.Add(this.tpGeneral);
            this.tvSettings.Controls.Add(this.tpRotor);
            this.tvSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvSettings.Location = new System.Drawing.Point(12, 12);
            this.tvSettings.Name = "tvSettings";
            this.tvSettings.SelectedIndex = 0;
            this.tvSettings.Size = new System.Drawing.Size(432, 280);
            this.tvSettings.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.cbWarnBeforeScan);
            this.tpGeneral.Controls.Add(this.cbShowMoon);
            this.tpGeneral.Controls.Add(this.cbShowSun);
            this.tpGeneral.Controls.Add(this.cbSkipSun);
            this.tpGeneral.Controls.Add(this.groupBox1);
            this.tpGeneral.Controls.Add(this.tbSkipSunDegrees);
            this.tpGeneral.Controls.Add(this.label7);
            this.tpGeneral.Controls.Add(this.tbSignalGraphTimespan);
            this.tpGeneral.Location = new System.Drawing.Point(4, 25);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(424, 251);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // cbShowMoon
            // 
            this.cbShowMoon.AutoSize = true;
            this.cbShowMoon.Location = new System.Drawing.Point(8, 203);
            this.cbShowMoon.Name = "cbShowMoon";
            this.cbShowMoon.Size = new System.Drawing.Size(96, 20);
            this.cbShowMoon.TabIndex = 18;
            this.cbShowMoon.Text = "Show moon";
            this.toolTip1.SetToolTip(this.cbShowMoon, "Enable to show blinking zone where moon currently is");
            this.cbShowMoon.UseVisualStyleBackColor = true;
            // 
            // cbShowSun
            // 
            this.cbShowSun.AutoSize = true;
            this.cbShowSun.Location = new System.Drawing.Point(8, 177);
            this.cbShowSun.Name = "cbShowSun";
            this.cbShowSun.Size = new System.Drawing.Size(83, 20);
            this.cbShowSun.TabIndex = 18;
            this.cbShowSun.Text = "Show sun";
            this.toolTip1.SetToolTip(this.cbShowSun, "Enable to show blinking zone where sun currently is");
            this.cbShowSun.UseVisualStyleBackColor = true;
            // 
            // cbSkipSun
            // 
            this.cbSkipSun.AutoSize = true;
            this.cbSkipSun.Location = new System.Drawing.Point(6, 131);
            this.cbSkipSun.Name = "cbSkipSun";
            this.cbSkipSun.Size = new System.Drawing.Size(277, 20);
            this.cbSkipSun.TabIndex = 1;
            this.cbSkipSun.Text = "Skip measurement if sun closer than (deg):";
            this.toolTip1.SetToolTip(this.cbSkipSun, "Enable this if zones too close to the sun should be skipped when scanning");
            this.cbSkipSun.UseVisualStyleBackColor = true;
            this.cbSkipSun.CheckedChanged += new System.EventHandler(this.cbSkipSun_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnUseGrid);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbGrid);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbObserverAltitude);
            this.groupBox1.Controls.Add(this.tbLongitude);
            this.groupBox1.Controls.Add(this.tbLattitude);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 119);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Observer";
            // 
            // btnUseGrid
            // 
            this.btnUseGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUseGrid.Location = new System.Drawing.Point(260, 56);
            this.btnUseGrid.Name = "btnUseGrid";
            this.btnUseGrid.Size = new System.Drawing.Size(85, 26);
            this.btnUseGrid.TabIndex = 15;
            this.btnUseGrid.Text = "Use grid";
            this.toolTip1.SetToolTip(this.btnUseGrid, "Press  this to convert grid to latitude/longitude");
            this.btnUseGrid.UseVisualStyleBackColor = true;
            this.btnUseGrid.Click += new System.EventHandler(this.btnUseGrid_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "Grid locator";
            // 
            // tbGrid
            // 
            this.tbGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbGrid.Location = new System.Drawing.Point(174, 58);
            this.tbGrid.Name = "tbGrid";
            this.tbGrid.Size = new System.Drawing.Size(80, 22);
            this.tbGrid.TabIndex = 14;
            this.tbGrid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbGrid, "The observer grid locator");
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(6, 90);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(163, 16);
            this.label10.TabIndex = 17;
            this.label10.Text = "Height above MSL (meter)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 16);
            this.label2.TabIndex = 18;
            this.label2.Text = "Longitude (- West/+ East)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 16);
            this.label1.TabIndex = 19;
            this.label1.Text = "Latitude (- South/+ North)";
            // 
            // tbObserverAltitude
            // 
            this.tbObserverAltitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbObserverAltitude.Location = new System.Drawing.Point(174, 82);
            this.tbObserverAltitude.Name = "tbObserverAltitude";
            this.tbObserverAltitude.Size = new System.Drawing.Size(80, 22);
            this.tbObserverAltitude.TabIndex = 16;
            this.tbObserverAltitude.Text = "0";
            this.tbObserverAltitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbObserverAltitude, "Observer height in meters above water");
            // 
            // tbLongitude
            // 
            this.tbLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLongitude.Location = new System.Drawing.Point(174, 34);
            this.tbLongitude.Name = "tbLongitude";
            this.tbLongitude.Size = new System.Drawing.Size(80, 22);
            this.tbLongitude.TabIndex = 13;
            this.tbLongitude.Text = "0";
            this.tbLongitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbLongitude, "Enter observer longitude in decimal degrees");
            // 
            // tbLattitude
            // 
            this.tbLattitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLattitude.Location = new System.Drawing.Point(174, 10);
            this.tbLattitude.Name = "tbLattitude";
            this.tbLattitude.Size = new System.Drawing.Size(80, 22);
            this.tbLattitude.TabIndex = 12;
            this.tbLattitude.Tag = "";
            this.tbLattitude.Text = "0";
            this.tbLattitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbLattitude, "Enter observer lattitude in decimal degrees");
            // 
            // tbSkipSunDegrees
            // 
            this.tbSkipSunDegrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSkipSunDegrees.Location = new System.Drawing.Point(292, 129);
            this.tbSkipSunDegrees.Name = "tbSkipSunDegrees";
            this.tbSkipSunDegrees.Size = new System.Drawing.Size(55, 22);
            this.tbSkipSunDegrees.TabIndex = 16;
            this.tbSkipSunDegrees.Text = "0";
            this.tbSkipSunDegrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbSkipSunDegrees, "If \"skip measurement\" is enabled, this is how close the measurement zone can be to the sun before it is skipped");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(5, 157);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(195, 16);
            this.label7.TabIndex = 17;
            this.label7.Text = "Width of signalgraph (seconds):";
            // 
            // tbSignalGraphTimespan
            // 
            this.tbSignalGraphTimespan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSignalGraphTimespan.Location = new System.Drawing.Point(267, 154);
            this.tbSignalGraphTimespan.Name = "tbSignalGraphTimespan";
            this.tbSignalGraphTimespan.Size = new System.Drawing.Size(80, 22);
            this.tbSignalGraphTimespan.TabIndex = 16;
            this.tbSignalGraphTimespan.Text = "0";
            this.tbSignalGraphTimespan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tpRotor
            // 
            this.tpRotor.Controls.Add(this.groupBox2);
            this.tpRotor.Controls.Add(this.gbRotorLimits);
            this.tpRotor.Controls.Add(this.tbHysteresisTracking);
            this.tpRotor.Controls.Add(this.label4);
            this.tpRotor.Controls.Add(this.tbRotorIPPort);
            this.tpRotor.Controls.Add(this.label16);
            this.tpRotor.Controls.Add(this.tbRotorIP);
            this.tpRotor.Controls.Add(this.label15);
            this.tpRotor.Controls.Add(this.label12);
            this.tpRotor.Controls.Add(this.label13);
            this.tpRotor.Controls.Add(this.label14);
            this.tpRotor.Controls.Add(this.cbRotorBaudrate);
            this.tpRotor.Controls.Add(this.cbRotorCOMPort);
            this.tpRotor.Controls.Add(this.cbRotor);
            this.tpRotor.Location = new System.Drawing.Point(4, 25);
            this.tpRotor.Name = "tpRotor";
            this.tpRotor.Padding = new System.Windows.Forms.Padding(3);
            this.tpRotor.Size = new System.Drawing.Size(424, 251);
            this.tpRotor.TabIndex = 2;
            this.tpRotor.Text = "Rotor";
            this.tpRotor.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbParkEl);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbParkAz);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(241, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(133, 84);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Park position";
            // 
            // tbParkEl
            // 
            this.tbParkEl.Location = new System.Drawing.Point(76, 49);
            this.tbParkEl.Name = "tbParkEl";
            this.tbParkEl.Size = new System.Drawing.Size(44, 22);
            this.tbParkEl.TabIndex = 18;
            this.toolTip1.SetToolTip(this.tbParkEl, "Elevation for park position");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 16);
            this.label6.TabIndex = 19;
            this.label6.Text = "El (deg):";
            // 
            // tbParkAz
            // 
            this.tbParkAz.Location = new System.Drawing.Point(76, 21);
            this.tbParkAz.Name = "tbParkAz";
            this.tbParkAz.Size = new System.Drawing.Size(44, 22);
            this.tbParkAz.TabIndex = 18;
            this.toolTip1.SetToolTip(this.tbParkAz, "Azimuth for park position");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 16);
            this.label5.TabIndex = 19;
            this.label5.Text = "Az (deg):";
            // 
            // gbRotorLimits
            // 
            this.gbRotorLimits.Controls.Add(this.tbMaxElevation);
            this.gbRotorLimits.Controls.Add(this.label25);
            this.gbRotorLimits.Controls.Add(this.tbMaxAzimuth);
            this.gbRotorLimits.Controls.Add(this.tbMinElevation);
            this.gbRotorLimits.Controls.Add(this.label23);
            this.gbRotorLimits.Controls.Add(this.label24);
            this.gbRotorLimits.Controls.Add(this.tbMinAzimuth);
            this.gbRotorLimits.Controls.Add(this.label22);
            this.gbRotorLimits.Location = new System.Drawing.Point(11, 157);
            this.gbRotorLimits.Name = "gbRotorLimits";
            this.gbRotorLimits.Size = new System.Drawing.Size(311, 88);
            this.gbRotorLimits.TabIndex = 24;
            this.gbRotorLimits.TabStop = false;
            this.gbRotorLimits.Text = "Rotor limits";
            // 
            // tbMaxElevation
            // 
            this.tbMaxElevation.Location = new System.Drawing.Point(257, 42);
            this.tbMaxElevation.Name = "tbMaxElevation";
            this.tbMaxElevation.Size = new System.Drawing.Size(48, 22);
            this.tbMaxElevation.TabIndex = 9;
            this.tbMaxElevation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbMaxElevation, "Maximum elevation that will be sent to controller");
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(151, 48);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(93, 16);
            this.label25.TabIndex = 6;
            this.label25.Text = "Max elevation:";
            // 
            // tbMaxAzimuth
            // 
            this.tbMaxAzimuth.Location = new System.Drawing.Point(90, 40);
            this.tbMaxAzimuth.Name = "tbMaxAzimuth";
            this.tbMaxAzimuth.Size = new System.Drawing.Size(48, 22);
            this.tbMaxAzimuth.TabIndex = 7;
            this.tbMaxAzimuth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbMaxAzimuth, "Maximum azimuth that will be sent to controller");
            // 
            // tbMinElevation
            // 
            this.tbMinElevation.Location = new System.Drawing.Point(257, 18);
            this.tbMinElevation.Name = "tbMinElevation";
            this.tbMinElevation.Size = new System.Drawing.Size(48, 22);
            this.tbMinElevation.TabIndex = 8;
            this.tbMinElevation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbMinElevation, "Minimum elevation that will be sent to controller");
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(4, 48);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(83, 16);
            this.label23.TabIndex = 6;
            this.label23.Text = "Max azimuth:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(155, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(89, 16);
            this.label24.TabIndex = 6;
            this.label24.Text = "Min elevation:";
            // 
            // tbMinAzimuth
            // 
            this.tbMinAzimuth.Location = new System.Drawing.Point(90, 16);
            this.tbMinAzimuth.Name = "tbMinAzimuth";
            this.tbMinAzimuth.Size = new System.Drawing.Size(48, 22);
            this.tbMinAzimuth.TabIndex = 6;
            this.tbMinAzimuth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbMinAzimuth, "Minimum azimuth that will be sent to controller");
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(4, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(79, 16);
            this.label22.TabIndex = 6;
            this.label22.Text = "Min azimuth:";
            // 
            // tbHysteresisTracking
            // 
            this.tbHysteresisTracking.Location = new System.Drawing.Point(177, 127);
            this.tbHysteresisTracking.Name = "tbHysteresisTracking";
            this.tbHysteresisTracking.Size = new System.Drawing.Size(44, 22);
            this.tbHysteresisTracking.TabIndex = 18;
            this.tbHysteresisTracking.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbHysteresisTracking, "Number of degrees antennas can be off position before new command is sent to rotor");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Hysteresis, track (deg):";
            // 
            // tbRotorIPPort
            // 
            this.tbRotorIPPort.Enabled = false;
            this.tbRotorIPPort.Location = new System.Drawing.Point(278, 99);
            this.tbRotorIPPort.Name = "tbRotorIPPort";
            this.tbRotorIPPort.Size = new System.Drawing.Size(44, 22);
            this.tbRotorIPPort.TabIndex = 18;
            this.toolTip1.SetToolTip(this.tbRotorIPPort, "Enter port number of controller");
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(238, 103);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 16);
            this.label16.TabIndex = 19;
            this.label16.Text = "Port:";
            // 
            // tbRotorIP
            // 
            this.tbRotorIP.Enabled = false;
            this.tbRotorIP.Location = new System.Drawing.Point(101, 99);
            this.tbRotorIP.Name = "tbRotorIP";
            this.tbRotorIP.Size = new System.Drawing.Size(120, 22);
            this.tbRotorIP.TabIndex = 16;
            this.toolTip1.SetToolTip(this.tbRotorIP, "Enter IP address of controller");
            this.tbRotorIP.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRotorIP_KeyUp);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 103);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(75, 16);
            this.label15.TabIndex = 20;
            this.label15.Text = "IP address:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 77);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 16);
            this.label12.TabIndex = 21;
            this.label12.Text = "Baudrate:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 47);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(66, 16);
            this.label13.TabIndex = 22;
            this.label13.Text = "COM port:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 17);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 16);
            this.label14.TabIndex = 23;
            this.label14.Text = "Rotor:";
            // 
            // cbRotorBaudrate
            // 
            this.cbRotorBaudrate.Enabled = false;
            this.cbRotorBaudrate.FormattingEnabled = true;
            this.cbRotorBaudrate.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbRotorBaudrate.Location = new System.Drawing.Point(101, 69);
            this.cbRotorBaudrate.Name = "cbRotorBaudrate";
            this.cbRotorBaudrate.Size = new System.Drawing.Size(121, 24);
            this.cbRotorBaudrate.TabIndex = 15;
            this.toolTip1.SetToolTip(this.cbRotorBaudrate, "Select baudrate for controller");
            // 
            // cbRotorCOMPort
            // 
            this.cbRotorCOMPort.Enabled = false;
            this.cbRotorCOMPort.FormattingEnabled = true;
            this.cbRotorCOMPort.Location = new System.Drawing.Point(101, 39);
            this.cbRotorCOMPort.Name = "cbRotorCOMPort";
            this.cbRotorCOMPort.Size = new System.Drawing.Size(121, 24);
            this.cbRotorCOMPort.TabIndex = 14;
            this.toolTip1.SetToolTip(this.cbRotorCOMPort, "Select comport for controller");
            this.cbRotorCOMPort.SelectedIndexChanged += new System.EventHandler(this.cbRotorCOMPort_SelectedIndexChanged);
            // 
            // cbRotor
            // 
            this.cbRotor.FormattingEnabled = true;
            this.cbRotor.Items.AddRange(new object[] {
            "None",
            "URC Socket",
            "URC UDP",
            "Yaesu GS-232A",
            "Yaesu GS-232B",
            "PstRotator (UDP)",
            "ZZ9ROT"});
            this.cbRotor.Location = new System.Drawing.Point(101, 9);
            this.cbRotor.Name = "cbRotor";
            this.cbRotor.Size = new System.Drawing.Size(121, 24);
            this.cbRotor.TabIndex = 13;
            this.toolTip1.SetToolTip(this.cbRotor, "Select type of rotor controller you are using");
            this.cbRotor.SelectedIndexChanged += new System.EventHandler(this.cbRotor_SelectedIndexChanged);
            // 
            // btnSaveExit
            // 
            this.btnSaveExit.Location = new System.Drawing.Point(12, 310);
            this.btnSaveExit.Name = "btnSaveExit";
            this.btnSaveExit.Size = new System.Drawing.Size(90, 23);
            this.btnSaveExit.TabIndex = 1;
            this.btnSaveExit.Text = "Save and exit";
            this.btnSaveExit.UseVisualStyleBackColor = true;
            this.btnSaveExit.Click += new System.EventHandler(this.btnSaveExit_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(350, 310);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // cbWarnBeforeScan
            // 
            this.cbWarnBeforeScan.AutoSize = true;
            this.cbWarnBeforeScan.Location = new System.Drawing.Point(8, 225);
            this.cbWarnBeforeScan.Name = "cbWarnBeforeScan";
            this.cbWarnBeforeScan.Size = new System.Drawing.Size(199, 20);
            this.cbWarnBeforeScan.TabIndex = 18;
            this.cbWarnBeforeScan.Text = "Warning when starting a scan";
            this.toolTip1.SetToolTip(this.cbWarnBeforeScan, "If enabled, a warning will be shown before every scan is started");
            this.cbWarnBeforeScan.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnSaveExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(456, 345);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSaveExit);
            this.Controls.Add(this.tvSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.tvSettings.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpRotor.ResumeLayout(false);
            this.tpRotor.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbRotorLimits.ResumeLayout(false);
            this.gbRotorLimits.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tvSettings;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.Button btnSaveExit;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TabPage tpRotor;
        private System.Windows.Forms.TextBox tbRotorIPPort;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbRotorIP;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbRotorBaudrate;
        private System.Windows.Forms.ComboBox cbRotorCOMPort;
        private System.Windows.Forms.ComboBox cbRotor;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUseGrid;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbGrid;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbObserverAltitude;
        private System.Windows.Forms.TextBox tbLongitude;
        private System.Windows.Forms.TextBox tbLattitude;
        private System.Windows.Forms.CheckBox cbSkipSun;
        private System.Windows.Forms.TextBox tbSkipSunDegrees;
        private System.Windows.Forms.GroupBox gbRotorLimits;
        private System.Windows.Forms.TextBox tbMaxElevation;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbMaxAzimuth;
        private System.Windows.Forms.TextBox tbMinElevation;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tbMinAzimuth;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox tbHysteresisTracking;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbParkEl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbParkAz;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbSignalGraphTimespan;
        private System.Windows.Forms.CheckBox cbShowSun;
        private System.Windows.Forms.CheckBox cbShowMoon;
        private System.Windows.Forms.CheckBox cbWarnBeforeScan;
    }
}
