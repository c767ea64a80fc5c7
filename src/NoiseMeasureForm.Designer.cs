namespace SkyScanner
{
    partial class NoiseMeasureForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoiseMeasureForm));
            this.spcRightLower = new System.Windows.Forms.SplitContainer();
            this.tbAverage = new System.Windows.Forms.TextBox();
            this.tbSignalGraphTimespan = new System.Windows.Forms.TextBox();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStore = new System.Windows.Forms.Button();
            this.lblDelta = new System.Windows.Forms.Label();
            this.lblNoise2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.chartSignal = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.placeMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.placePersistentLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPersistentLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.clearDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.timSoundTimeout = new System.Windows.Forms.Timer(this.components);
            this.vsbSignalScroll = new InvertedScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.spcRightLower)).BeginInit();
            this.spcRightLower.Panel1.SuspendLayout();
            this.spcRightLower.Panel2.SuspendLayout();
            this.spcRightLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSignal)).BeginInit();
            this.ctxMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcRightLower
            // 
            this.spcRightLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcRightLower.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spcRightLower.IsSplitterFixed = true;
            this.spcRightLower.Location = new System.Drawing.Point(0, 0);
            this.spcRightLower.Name = "spcRightLower";
            // 
            // spcRightLower.Panel1
            // 
            this.spcRightLower.Panel1.BackColor = System.Drawing.Color.White;
            this.spcRightLower.Panel1.Controls.Add(this.tbAverage);
            this.spcRightLower.Panel1.Controls.Add(this.tbSignalGraphTimespan);
            this.spcRightLower.Panel1.Controls.Add(this.vsbSignalScroll);
            this.spcRightLower.Panel1.Controls.Add(this.btnPause);
            this.spcRightLower.Panel1.Controls.Add(this.btnStore);
            this.spcRightLower.Panel1.Controls.Add(this.lblDelta);
            this.spcRightLower.Panel1.Controls.Add(this.lblNoise2);
            this.spcRightLower.Panel1.Controls.Add(this.label17);
            this.spcRightLower.Panel1.Controls.Add(this.label2);
            this.spcRightLower.Panel1.Controls.Add(this.label1);
            this.spcRightLower.Panel1.Controls.Add(this.label15);
            this.spcRightLower.Panel1.Controls.Add(this.label14);
            this.spcRightLower.Panel1.Controls.Add(this.cbResolution);
            this.spcRightLower.Panel1MinSize = 100;
            // 
            // spcRightLower.Panel2
            // 
            this.spcRightLower.Panel2.Controls.Add(this.chartSignal);
            this.spcRightLower.Size = new System.Drawing.Size(596, 341);
            this.spcRightLower.SplitterDistance = 100;
            this.spcRightLower.TabIndex = 1;
            // 
            // tbAverage
            // 
            this.tbAverage.Location = new System.Drawing.Point(7, 123);
            this.tbAverage.Name = "tbAverage";
            this.tbAverage.Size = new System.Drawing.Size(72, 22);
            this.tbAverage.TabIndex = 8;
            this.tbAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbAverage.TextChanged += new System.EventHandler(this.tbAverage_TextChanged);
            // 
            // tbSignalGraphTimespan
            // 
            this.tbSignalGraphTimespan.Location = new System.Drawing.Point(8, 167);
            this.tbSignalGraphTimespan.Name = "tbSignalGraphTimespan";
            this.tbSignalGraphTimespan.Size = new System.Drawing.Size(72, 22);
            this.tbSignalGraphTimespan.TabIndex = 8;
            this.tbSignalGraphTimespan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbSignalGraphTimespan.TextChanged += new System.EventHandler(this.tbSignalGraphTimespan_TextChanged);
            // 
            // btnPause
            // 
            this.btnPause.Location = new System.Drawing.Point(8, 281);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(73, 23);
            this.btnPause.TabIndex = 4;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStore
            // 
            this.btnStore.Location = new System.Drawing.Point(7, 193);
            this.btnStore.Name = "btnStore";
            this.btnStore.Size = new System.Drawing.Size(73, 23);
            this.btnStore.TabIndex = 4;
            this.btnStore.Text = "Delta = 0";
            this.btnStore.UseVisualStyleBackColor = true;
            this.btnStore.Click += new System.EventHandler(this.btnStore_Click);
            // 
            // lblDelta
            // 
            this.lblDelta.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDelta.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDelta.Location = new System.Drawing.Point(7, 241);
            this.lblDelta.Name = "lblDelta";
            this.lblDelta.Size = new System.Drawing.Size(73, 28);
            this.lblDelta.TabIndex = 3;
            this.lblDelta.Text = "--";
            this.lblDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNoise2
            // 
            this.lblNoise2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblNoise2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoise2.Location = new System.Drawing.Point(7, 72);
            this.lblNoise2.Name = "lblNoise2";
            this.lblNoise2.Size = new System.Drawing.Size(73, 28);
            this.lblNoise2.TabIndex = 3;
            this.lblNoise2.Text = "--";
            this.lblNoise2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(11, 223);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(67, 16);
            this.label17.TabIndex = 1;
            this.label17.Text = "Delta(dB):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Average:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Width(s):";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 54);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 16);
            this.label15.TabIndex = 1;
            this.label15.Text = "Level(dB):";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 7);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 16);
            this.label14.TabIndex = 1;
            this.label14.Text = "dB/Div:";
            // 
            // cbResolution
            // 
            this.cbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Items.AddRange(new object[] {
            "10 dB",
            "3 dB",
            "2 dB",
            "1 dB",
            "0.5 dB",
            "0.1 dB"});
            this.cbResolution.Location = new System.Drawing.Point(7, 26);
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.Size = new System.Drawing.Size(73, 24);
            this.cbResolution.TabIndex = 0;
            this.cbResolution.SelectedIndexChanged += new System.EventHandler(this.cbResolution_SelectedIndexChanged);
            // 
            // chartSignal
            // 
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.IndianRed;
            chartArea1.AxisY.MinorGrid.Interval = 4D;
            chartArea1.Name = "ChartArea1";
            this.chartSignal.ChartAreas.Add(chartArea1);
            this.chartSignal.ContextMenuStrip = this.ctxMenu;
            this.chartSignal.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartSignal.Legends.Add(legend1);
            this.chartSignal.Location = new System.Drawing.Point(0, 0);
            this.chartSignal.Margin = new System.Windows.Forms.Padding(0);
            this.chartSignal.Name = "chartSignal";
            this.chartSignal.Size = new System.Drawing.Size(492, 341);
            this.chartSignal.TabIndex = 5;
            this.chartSignal.Text = "chartSignal";
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "Title1";
            this.chartSignal.Titles.Add(title1);
            this.chartSignal.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chartSignal_GetToolTipText);
            this.chartSignal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chartSignal_MouseClick);
            // 
            // ctxMenu
            // 
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.placeMarkerToolStripMenuItem,
            this.clearMarkersToolStripMenuItem,
            this.toolStripSeparator1,
            this.placePersistentLineToolStripMenuItem,
            this.clearPersistentLineToolStripMenuItem,
            this.toolStripSeparator3,
            this.clearDataToolStripMenuItem});
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.Size = new System.Drawing.Size(179, 126);
            this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
            // 
            // placeMarkerToolStripMenuItem
            // 
            this.placeMarkerToolStripMenuItem.Name = "placeMarkerToolStripMenuItem";
            this.placeMarkerToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.placeMarkerToolStripMenuItem.Text = "Place a marker";
            this.placeMarkerToolStripMenuItem.Click += new System.EventHandler(this.placeMarkerToolStripMenuItem_Click);
            // 
            // clearMarkersToolStripMenuItem
            // 
            this.clearMarkersToolStripMenuItem.Name = "clearMarkersToolStripMenuItem";
            this.clearMarkersToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.clearMarkersToolStripMenuItem.Text = "Clear all markers";
            this.clearMarkersToolStripMenuItem.Click += new System.EventHandler(this.clearMarkersToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // placePersistentLineToolStripMenuItem
            // 
            this.placePersistentLineToolStripMenuItem.Name = "placePersistentLineToolStripMenuItem";
            this.placePersistentLineToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.placePersistentLineToolStripMenuItem.Text = "Place persistent line";
            this.placePersistentLineToolStripMenuItem.Click += new System.EventHandler(this.placePersistentLineToolStripMenuItem_Click);
            // 
            // clearPersistentLineToolStripMenuItem
            // 
            this.clearPersistentLineToolStripMenuItem.Name = "clearPersistentLineToolStripMenuItem";
            this.clearPersistentLineToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.clearPersistentLineToolStripMenuItem.Text = "Clear persistent line";
            this.clearPersistentLineToolStripMenuItem.Click += new System.EventHandler(this.clearPersistentLineToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // clearDataToolStripMenuItem
            // 
            this.clearDataToolStripMenuItem.Name = "clearDataToolStripMenuItem";
            this.clearDataToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.clearDataToolStripMenuItem.Text = "Clear all data";
            this.clearDataToolStripMenuItem.Click += new System.EventHandler(this.clearDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // timSoundTimeout
            // 
            this.timSoundTimeout.Enabled = true;
            this.timSoundTimeout.Interval = 1000;
            this.timSoundTimeout.Tick += new System.EventHandler(this.timSoundTimeout_Tick);
            // 
            // vsbSignalScroll
            // 
            this.vsbSignalScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.vsbSignalScroll.InvertedValue = 0;
            this.vsbSignalScroll.Location = new System.Drawing.Point(83, 0);
            this.vsbSignalScroll.Maximum = 30;
            this.vsbSignalScroll.Minimum = -130;
            this.vsbSignalScroll.Name = "vsbSignalScroll";
            this.vsbSignalScroll.Size = new System.Drawing.Size(20, 341);
            this.vsbSignalScroll.TabIndex = 5;
            this.vsbSignalScroll.Value = -100;
            // 
            // NoiseMeasureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 341);
            this.Controls.Add(this.spcRightLower);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(612, 380);
            this.Name = "NoiseMeasureForm";
            this.Text = "Measure RMS noise";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NoiseMeasureForm_FormClosing);
            this.Load += new System.EventHandler(this.NoiseMeasureForm_Load);
            this.LocationChanged += new System.EventHandler(this.NoiseMeasureForm_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.NoiseMeasureForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.NoiseMeasureForm_VisibleChanged);
            this.Click += new System.EventHandler(this.NoiseMeasureForm_Click);
            this.spcRightLower.Panel1.ResumeLayout(false);
            this.spcRightLower.Panel1.PerformLayout();
            this.spcRightLower.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcRightLower)).EndInit();
            this.spcRightLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartSignal)).EndInit();
            this.ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer spcRightLower;
        private InvertedScrollBar vsbSignalScroll;
        private System.Windows.Forms.Button btnStore;
        private System.Windows.Forms.Label lblDelta;
        private System.Windows.Forms.Label lblNoise2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartSignal;
        private System.Windows.Forms.TextBox tbSignalGraphTimespan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbAverage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem clearMarkersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem placeMarkerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem placePersistentLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearPersistentLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Timer timSoundTimeout;
        private System.Windows.Forms.Button btnPause;
    }
}
