namespace SkyScanner
{
    partial class SkyScannerForm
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keepoutAreasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectZonesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseMeasurementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslRotor = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslSound = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslScan = new System.Windows.Forms.ToolStripStatusLabel();
            this.pbSkyMap = new System.Windows.Forms.PictureBox();
            this.timStatus = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSkyMap)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.scanToolStripMenuItem,
            this.windowToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.keepoutAreasToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // keepoutAreasToolStripMenuItem
            // 
            this.keepoutAreasToolStripMenuItem.Name = "keepoutAreasToolStripMenuItem";
            this.keepoutAreasToolStripMenuItem.Text = "Keep-out areas...";
            this.keepoutAreasToolStripMenuItem.Click += new System.EventHandler(this.keepoutAreasToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectZonesToolStripMenuItem,
            this.startScanToolStripMenuItem,
            this.stopScanToolStripMenuItem,
            this.parkToolStripMenuItem});
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            this.scanToolStripMenuItem.Text = "Scan";
            // 
            // selectZonesToolStripMenuItem
            // 
            this.selectZonesToolStripMenuItem.Name = "selectZonesToolStripMenuItem";
            this.selectZonesToolStripMenuItem.Text = "Select zones...";
            this.selectZonesToolStripMenuItem.Click += new System.EventHandler(this.selectZonesToolStripMenuItem_Click);
            // 
            // startScanToolStripMenuItem
            // 
            this.startScanToolStripMenuItem.Name = "startScanToolStripMenuItem";
            this.startScanToolStripMenuItem.Text = "Start scan";
            this.startScanToolStripMenuItem.Click += new System.EventHandler(this.startScanToolStripMenuItem_Click);
            // 
            // stopScanToolStripMenuItem
            // 
            this.stopScanToolStripMenuItem.Name = "stopScanToolStripMenuItem";
            this.stopScanToolStripMenuItem.Text = "Stop scan";
            this.stopScanToolStripMenuItem.Click += new System.EventHandler(this.stopScanToolStripMenuItem_Click);
            // 
            // parkToolStripMenuItem
            // 
            this.parkToolStripMenuItem.Name = "parkToolStripMenuItem";
            this.parkToolStripMenuItem.Text = "Park";
            this.parkToolStripMenuItem.Click += new System.EventHandler(this.parkToolStripMenuItem_Click);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noiseMeasurementToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Text = "Window";
            // 
            // noiseMeasurementToolStripMenuItem
            // 
            this.noiseMeasurementToolStripMenuItem.Name = "noiseMeasurementToolStripMenuItem";
            this.noiseMeasurementToolStripMenuItem.Text = "Noise measurement";
            this.noiseMeasurementToolStripMenuItem.Click += new System.EventHandler(this.noiseMeasurementToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslRotor,
            this.tsslPosition,
            this.tsslSound,
            this.tsslScan});
            this.statusStrip1.Location = new System.Drawing.Point(0, 458);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(800, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // tsslRotor
            // 
            this.tsslRotor.Name = "tsslRotor";
            this.tsslRotor.Text = "Rotor";
            // 
            // tsslPosition
            // 
            this.tsslPosition.Name = "tsslPosition";
            this.tsslPosition.Text = "Az/El";
            // 
            // tsslSound
            // 
            this.tsslSound.Name = "tsslSound";
            this.tsslSound.Text = "No sound data";
            // 
            // tsslScan
            // 
            this.tsslScan.Name = "tsslScan";
            this.tsslScan.Spring = true;
            this.tsslScan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbSkyMap
            // 
            this.pbSkyMap.BackColor = System.Drawing.Color.White;
            this.pbSkyMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSkyMap.Location = new System.Drawing.Point(0, 24);
            this.pbSkyMap.Name = "pbSkyMap";
            this.pbSkyMap.Size = new System.Drawing.Size(800, 434);
            this.pbSkyMap.TabIndex = 2;
            this.pbSkyMap.TabStop = false;
            this.pbSkyMap.Paint += new System.Windows.Forms.PaintEventHandler(this.pbSkyMap_Paint);
            this.pbSkyMap.Resize += new System.EventHandler(this.pbSkyMap_Resize);
            // 
            // timStatus
            // 
            this.timStatus.Enabled = true;
            this.timStatus.Interval = 1000;
            this.timStatus.Tick += new System.EventHandler(this.timStatus_Tick);
            // 
            // SkyScannerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.pbSkyMap);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SkyScannerForm";
            this.Text = "SkyScanner";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SkyScannerForm_FormClosing);
            this.Load += new System.EventHandler(this.SkyScannerForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSkyMap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keepoutAreasToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectZonesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startScanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopScanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noiseMeasurementToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslRotor;
        private System.Windows.Forms.ToolStripStatusLabel tsslPosition;
        private System.Windows.Forms.ToolStripStatusLabel tsslSound;
        private System.Windows.Forms.ToolStripStatusLabel tsslScan;
        private System.Windows.Forms.PictureBox pbSkyMap;
        private System.Windows.Forms.Timer timStatus;
    }
}
