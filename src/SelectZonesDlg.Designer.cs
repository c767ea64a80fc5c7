namespace SkyScanner
{
    partial class SelectZonesDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectZonesDlg));
            this.btnSelect = new System.Windows.Forms.Button();
            this.nudAzStart = new System.Windows.Forms.NumericUpDown();
            this.nudAzEnd = new System.Windows.Forms.NumericUpDown();
            this.nudElStart = new System.Windows.Forms.NumericUpDown();
            this.nudElEnd = new System.Windows.Forms.NumericUpDown();
            this.gbSequence = new System.Windows.Forms.GroupBox();
            this.rbFinishElevation = new System.Windows.Forms.RadioButton();
            this.rbFinishAzimuth = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnDeselectAll = new System.Windows.Forms.Button();
            this.cbAnimation = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnClearMeasurements = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudAzStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAzEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudElStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudElEnd)).BeginInit();
            this.gbSequence.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(12, 155);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(80, 32);
            this.btnSelect.TabIndex = 10;
            this.btnSelect.Text = "Select";
            this.toolTip1.SetToolTip(this.btnSelect, "Select the zones based on start/end azimuth and start/end elevation");
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // nudAzStart
            // 
            this.nudAzStart.Location = new System.Drawing.Point(102, 12);
            this.nudAzStart.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudAzStart.Name = "nudAzStart";
            this.nudAzStart.Size = new System.Drawing.Size(61, 20);
            this.nudAzStart.TabIndex = 1;
            this.nudAzStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.nudAzStart, "Start azimuth, 0..360 degrees");
            // 
            // nudAzEnd
            // 
            this.nudAzEnd.Location = new System.Drawing.Point(102, 38);
            this.nudAzEnd.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudAzEnd.Name = "nudAzEnd";
            this.nudAzEnd.Size = new System.Drawing.Size(61, 20);
            this.nudAzEnd.TabIndex = 2;
            this.nudAzEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.nudAzEnd, "End azimuth, 0..360 degrees");
            // 
            // nudElStart
            // 
            this.nudElStart.Location = new System.Drawing.Point(102, 72);
            this.nudElStart.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudElStart.Name = "nudElStart";
            this.nudElStart.Size = new System.Drawing.Size(61, 20);
            this.nudElStart.TabIndex = 3;
            this.nudElStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.nudElStart, "Start elevation, 0..90 degrees");
            // 
            // nudElEnd
            // 
            this.nudElEnd.Location = new System.Drawing.Point(102, 98);
            this.nudElEnd.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudElEnd.Name = "nudElEnd";
            this.nudElEnd.Size = new System.Drawing.Size(61, 20);
            this.nudElEnd.TabIndex = 4;
            this.nudElEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.nudElEnd, "End elevation, 0..90 degrees");
            // 
            // gbSequence
            // 
            this.gbSequence.Controls.Add(this.rbFinishElevation);
            this.gbSequence.Controls.Add(this.rbFinishAzimuth);
            this.gbSequence.Location = new System.Drawing.Point(179, 12);
            this.gbSequence.Name = "gbSequence";
            this.gbSequence.Size = new System.Drawing.Size(120, 68);
            this.gbSequence.TabIndex = 5;
            this.gbSequence.TabStop = false;
            this.gbSequence.Text = "Sequence";
            // 
            // rbFinishElevation
            // 
            this.rbFinishElevation.AutoSize = true;
            this.rbFinishElevation.Location = new System.Drawing.Point(6, 19);
            this.rbFinishElevation.Name = "rbFinishElevation";
            this.rbFinishElevation.Size = new System.Drawing.Size(98, 17);
            this.rbFinishElevation.TabIndex = 5;
            this.rbFinishElevation.TabStop = true;
            this.rbFinishElevation.Text = "Finish elevation";
            this.toolTip1.SetToolTip(this.rbFinishElevation, "Move in azimuth for same elevation");
            this.rbFinishElevation.UseVisualStyleBackColor = true;
            this.rbFinishElevation.CheckedChanged += new System.EventHandler(this.rbFinishElevation_CheckedChanged);
            // 
            // rbFinishAzimuth
            // 
            this.rbFinishAzimuth.AutoSize = true;
            this.rbFinishAzimuth.Location = new System.Drawing.Point(6, 42);
            this.rbFinishAzimuth.Name = "rbFinishAzimuth";
            this.rbFinishAzimuth.Size = new System.Drawing.Size(91, 17);
            this.rbFinishAzimuth.TabIndex = 6;
            this.rbFinishAzimuth.TabStop = true;
            this.rbFinishAzimuth.Text = "Finish azimuth";
            this.toolTip1.SetToolTip(this.rbFinishAzimuth, "Move in elevation for same azimuth");
            this.rbFinishAzimuth.UseVisualStyleBackColor = true;
            this.rbFinishAzimuth.CheckedChanged += new System.EventHandler(this.rbFinishElevation_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Azimuth start:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Azimuth end:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Elevation start:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Elevation end:";
            // 
            // btnDeselect
            // 
            this.btnDeselect.Location = new System.Drawing.Point(123, 155);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(82, 32);
            this.btnDeselect.TabIndex = 11;
            this.btnDeselect.Text = "Deselect";
            this.toolTip1.SetToolTip(this.btnDeselect, "Deselect the zones based on start/end azimuth and start/end elevation");
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.BackColor = System.Drawing.Color.Red;
            this.btnDeselectAll.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnDeselectAll.Location = new System.Drawing.Point(229, 147);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(89, 40);
            this.btnDeselectAll.TabIndex = 12;
            this.btnDeselectAll.Text = "Deselect All";
            this.toolTip1.SetToolTip(this.btnDeselectAll, "Deselect all zones selected");
            this.btnDeselectAll.UseVisualStyleBackColor = false;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // cbAnimation
            // 
            this.cbAnimation.AutoSize = true;
            this.cbAnimation.Location = new System.Drawing.Point(179, 83);
            this.cbAnimation.Name = "cbAnimation";
            this.cbAnimation.Size = new System.Drawing.Size(72, 17);
            this.cbAnimation.TabIndex = 7;
            this.cbAnimation.Text = "Animation";
            this.toolTip1.SetToolTip(this.cbAnimation, "Animate the antenna movement");
            this.cbAnimation.UseVisualStyleBackColor = true;
            // 
            // btnClearMeasurements
            // 
            this.btnClearMeasurements.BackColor = System.Drawing.Color.Red;
            this.btnClearMeasurements.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnClearMeasurements.Location = new System.Drawing.Point(229, 101);
            this.btnClearMeasurements.Name = "btnClearMeasurements";
            this.btnClearMeasurements.Size = new System.Drawing.Size(89, 40);
            this.btnClearMeasurements.TabIndex = 12;
            this.btnClearMeasurements.Text = "Clear measurements";
            this.btnClearMeasurements.UseVisualStyleBackColor = false;
            this.btnClearMeasurements.Click += new System.EventHandler(this.btnClearMeasurements_Click);
            // 
            // SelectZonesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(329, 200);
            this.Controls.Add(this.cbAnimation);
            this.Controls.Add(this.btnClearMeasurements);
            this.Controls.Add(this.btnDeselectAll);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbSequence);
            this.Controls.Add(this.nudElEnd);
            this.Controls.Add(this.nudElStart);
            this.Controls.Add(this.nudAzEnd);
            this.Controls.Add(this.nudAzStart);
            this.Controls.Add(this.btnSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(345, 239);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(345, 239);
            this.Name = "SelectZonesDlg";
            this.Text = "Select zones";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectZonesDlg_FormClosing);
            this.Load += new System.EventHandler(this.SelectZonesDlg_Load);
            this.LocationChanged += new System.EventHandler(this.SelectZonesDlg_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.SelectZonesDlg_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.nudAzStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAzEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudElStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudElEnd)).EndInit();
            this.gbSequence.ResumeLayout(false);
            this.gbSequence.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.NumericUpDown nudAzStart;
        private System.Windows.Forms.NumericUpDown nudAzEnd;
        private System.Windows.Forms.NumericUpDown nudElStart;
        private System.Windows.Forms.NumericUpDown nudElEnd;
        private System.Windows.Forms.GroupBox gbSequence;
        private System.Windows.Forms.RadioButton rbFinishElevation;
        private System.Windows.Forms.RadioButton rbFinishAzimuth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnDeselectAll;
        private System.Windows.Forms.CheckBox cbAnimation;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnClearMeasurements;
    }
}
