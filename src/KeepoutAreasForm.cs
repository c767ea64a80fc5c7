/*
 * Dialog that edits the keep-out areas stored in application settings. On load it fills four text
 * boxes from the saved azimuth and elevation bounds and fills the list box from the KeepoutAreas
 * string collection. Selecting an entry parses its "az,az ; el,el" text back into the boxes. Add
 * and Modify parse the boxes, reject a begin greater than its end, and write a formatted line.
 * Save and exit copies the boxes and the whole list back to settings and saves them. All numbers
 * are read and written with en-US formatting, so stored text always uses '.' as the decimal
 * separator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SkyScanner
{
	/// <summary>
	/// Dialog for managing keep out areas
	/// </summary>
	public class KeepoutAreasForm : Form
    {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lbAreas;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnSaveExit;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tbBeginningAz;
		private System.Windows.Forms.TextBox tbEndingAz;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbBeginningEl;
		private System.Windows.Forms.TextBox tbEndingEl;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ToolTip toolTip1;
        public KeepoutAreasForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Delete and Modify stay disabled until an entry is selected. A null stored collection is
        /// replaced by an empty one instead of being enumerated. Selecting index 0 at the end
        /// raises SelectedIndexChanged, which overwrites the boxes just filled from settings with
        /// the first area's values.
        /// </summary>
        private void KeepoutAreasForm_Load(object sender, EventArgs e)
        {
            btnDelete.Enabled = false;
            btnModify.Enabled = false;
            tbBeginningAz.Text = Properties.Settings.Default.azBegin.ToString("F1", new CultureInfo("en-US").NumberFormat);
            tbEndingAz.Text = Properties.Settings.Default.AzEnd.ToString("F1", new CultureInfo("en-US").NumberFormat);
            tbBeginningEl.Text = Properties.Settings.Default.elBegin.ToString("F1", new CultureInfo("en-US").NumberFormat);
            tbEndingEl.Text = Properties.Settings.Default.elEnd.ToString("F1", new CultureInfo("en-US").NumberFormat);
            if (Properties.Settings.Default.KeepoutAreas == null)
            {
                Properties.Settings.Default.KeepoutAreas = new System.Collections.Specialized.StringCollection();
            }
            else
            {
                foreach (string line in Properties.Settings.Default.KeepoutAreas)
                {
                    lbAreas.Items.Add(line);
                }
            }
            if (lbAreas.Items.Count > 0)
            {
                lbAreas.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// All four conversions share one try block and a failure is silently ignored. If the third
        /// box fails, the first two values are already stored and the last two keep their old
        /// settings. The list is still rebuilt and the settings are saved either way. The button's
        /// OK DialogResult then closes the dialog.
        /// </summary>
        private void btnSaveExit_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.azBegin = Convert.ToDouble(tbBeginningAz.Text, new CultureInfo("en-US").NumberFormat);
                Properties.Settings.Default.AzEnd = Convert.ToDouble(tbEndingAz.Text, new CultureInfo("en-US").NumberFormat);
                Properties.Settings.Default.elBegin = Convert.ToDouble(tbBeginningEl.Text, new CultureInfo("en-US").NumberFormat);
                Properties.Settings.Default.elEnd = Convert.ToDouble(tbEndingEl.Text, new CultureInfo("en-US").NumberFormat);
            }
            catch
            {
            }
            // The stored list is replaced wholesale rather than merged, so entries deleted in the
            // dialog disappear from settings, and the list-box display order is kept.
            Properties.Settings.Default.KeepoutAreas = new System.Collections.Specialized.StringCollection();
            foreach (string item in lbAreas.Items)
            {
                Properties.Settings.Default.KeepoutAreas.Add(item);
            }
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// The handler has no body; closing comes from the button's Cancel DialogResult, so edits
        /// are left unsaved.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Loads the selected entry into the boxes. For example, "  0.0, 90.0 ;   5.0, 30.0" splits
        /// on ';' into two halves, each half splits on ',' into two parts, and the trimmed parts
        /// give "0.0", "90.0", "5.0" and "30.0". If an entry has not exactly two ';' parts, the
        /// boxes stay unchanged. Each half is applied only when it has exactly two comma parts. No
        /// selection disables Delete and Modify.
        /// </summary>
        private void lbAreas_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] splitareas;

            if (lbAreas.SelectedIndex == -1)
            {
                btnDelete.Enabled = false;
                btnModify.Enabled = false;
                return;
            }
            btnDelete.Enabled = true;
            btnModify.Enabled = true;
            string[] split = lbAreas.GetItemText(lbAreas.SelectedItem).Split(new char[] { ';' },
                StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 2)
            {
                splitareas = split[0].Split(new char[] { ',' },
                StringSplitOptions.RemoveEmptyEntries);
                if (splitareas.Length == 2)
                {
                    tbBeginningAz.Text = splitareas[0].Trim();
                    tbEndingAz.Text = splitareas[1].Trim();
                }
                splitareas = split[1].Split(new char[] { ',' },
                StringSplitOptions.RemoveEmptyEntries);
                if (splitareas.Length == 2)
                {
                    tbBeginningEl.Text = splitareas[0].Trim();
                    tbEndingEl.Text = splitareas[1].Trim();
                }
            }
        }
        private void btnModify_Click(object sender, EventArgs e)
        {
            if (lbAreas.SelectedIndex == -1)
            {
                return;
            }
            try
            {
                double azBegin = Convert.ToDouble(tbBeginningAz.Text, new CultureInfo("en-US").NumberFormat);
                double azEnd = Convert.ToDouble(tbEndingAz.Text, new CultureInfo("en-US").NumberFormat);
                double elBegin = Convert.ToDouble(tbBeginningEl.Text, new CultureInfo("en-US").NumberFormat);
                double elEnd = Convert.ToDouble(tbEndingEl.Text, new CultureInfo("en-US").NumberFormat);
                if (azBegin > azEnd || elBegin > elEnd)
                {
                    MessageBox.Show("Ending azimuth < starting azimuth or ending elevation < starting elevation", "Error in data");
                    return;
                }
                // Each value is written as F1 and left-padded to five characters, so 5 becomes "
                // 5.0" and 123.4 stays "123.4". Wider values are not cut. The monospaced list font
                // keeps the columns aligned, and the ';' and ',' separators match what
                // SelectedIndexChanged splits on.
                string line = azBegin.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') + 
                    "," + azEnd.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') +
                    " ; " + elBegin.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') + "," +
                    elEnd.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ');
                lbAreas.Items[lbAreas.SelectedIndex] = line;
            }
            catch
            {
                MessageBox.Show("Error in entryfields", "Error in data");
            }

        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                double azBegin = Convert.ToDouble(tbBeginningAz.Text, new CultureInfo("en-US").NumberFormat);
                double azEnd = Convert.ToDouble(tbEndingAz.Text, new CultureInfo("en-US").NumberFormat);
                double elBegin = Convert.ToDouble(tbBeginningEl.Text, new CultureInfo("en-US").NumberFormat);
                double elEnd = Convert.ToDouble(tbEndingEl.Text, new CultureInfo("en-US").NumberFormat);
                if (azBegin > azEnd || elBegin > elEnd)
                {
                    MessageBox.Show("Ending azimuth < starting azimuth or ending elevation < starting elevation", "Error in data");
                    return;
                }
                string line = azBegin.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') +
                    "," + azEnd.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') +
                    " ; " + elBegin.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ') + "," +
                    elEnd.ToString("F1", new CultureInfo("en-US").NumberFormat).PadLeft(5, ' ');
                // The new line is appended at the end. When nothing was selected, as for a first
                // entry, selecting index 0 enables Modify and Delete through the selection
                // handler.
                lbAreas.Items.Add(line);
                if (lbAreas.SelectedIndex == -1)
                {
                    lbAreas.SelectedIndex = 0;
                }
            }
            catch
            {
                MessageBox.Show("Error in entryfields", "Error in data");
            }
        }
        /// <summary>
        /// After the selected entry is removed, the first remaining entry is selected, which
        /// reloads the boxes from it.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lbAreas.SelectedIndex != -1)
            {
                lbAreas.Items.RemoveAt(lbAreas.SelectedIndex);
                if (lbAreas.Items.Count > 0)
                {
                    lbAreas.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Disposes the designer container, which owns the tooltip, and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the controls and wires the button, list and Load handlers. Exit
        /// returns Cancel and Save and exit returns OK as the dialog result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KeepoutAreasForm));
            this.lbAreas = new ListBox();
            this.btnExit = new Button();
            this.btnSaveExit = new Button();
            this.label10 = new Label();
            this.tbBeginningAz = new TextBox();
            this.tbEndingAz = new TextBox();
            this.label1 = new Label();
            this.tbBeginningEl = new TextBox();
            this.tbEndingEl = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.btnModify = new Button();
            this.btnAdd = new Button();
            this.groupBox1 = new GroupBox();
            this.btnDelete = new Button();
            this.label4 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.lbAreas.Font = new Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbAreas.FormattingEnabled = true;
            this.lbAreas.ItemHeight = 19;
            this.lbAreas.Location = new Point(12, 51);
            this.lbAreas.Name = "lbAreas";
            this.lbAreas.Size = new Size(256, 156);
            this.lbAreas.TabIndex = 0;
            this.lbAreas.SelectedIndexChanged += new EventHandler(this.lbAreas_SelectedIndexChanged);
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new Point(349, 225);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(90, 23);
            this.btnExit.TabIndex = 11;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.btnSaveExit.DialogResult = DialogResult.OK;
            this.btnSaveExit.Location = new Point(12, 225);
            this.btnSaveExit.Name = "btnSaveExit";
            this.btnSaveExit.Size = new Size(90, 23);
            this.btnSaveExit.TabIndex = 10;
            this.btnSaveExit.Text = "Save and exit";
            this.btnSaveExit.UseVisualStyleBackColor = true;
            this.btnSaveExit.Click += new EventHandler(this.btnSaveExit_Click);
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label10.Location = new Point(9, 27);
            this.label10.Name = "label10";
            this.label10.Size = new Size(88, 16);
            this.label10.TabIndex = 19;
            this.label10.Text = "Beginning Az:";
            this.tbBeginningAz.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbBeginningAz.Location = new Point(103, 24);
            this.tbBeginningAz.Name = "tbBeginningAz";
            this.tbBeginningAz.Size = new Size(52, 22);
            this.tbBeginningAz.TabIndex = 1;
            this.tbBeginningAz.Text = "0.0";
            this.tbBeginningAz.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbBeginningAz, "Enter the azimuth for the start of the keep out area");
            this.tbEndingAz.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbEndingAz.Location = new Point(103, 52);
            this.tbEndingAz.Name = "tbEndingAz";
            this.tbEndingAz.Size = new Size(52, 22);
            this.tbEndingAz.TabIndex = 2;
            this.tbEndingAz.Text = "0.0";
            this.tbEndingAz.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbEndingAz, "Enter the elevation for the start of the keep out area");
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(9, 55);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 16);
            this.label1.TabIndex = 19;
            this.label1.Text = "Ending Az:";
            this.tbBeginningEl.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbBeginningEl.Location = new Point(103, 80);
            this.tbBeginningEl.Name = "tbBeginningEl";
            this.tbBeginningEl.Size = new Size(52, 22);
            this.tbBeginningEl.TabIndex = 3;
            this.tbBeginningEl.Text = "0.0";
            this.tbBeginningEl.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbBeginningEl, "Enter the azimuth where the keep out zone ends");
            this.tbEndingEl.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbEndingEl.Location = new Point(103, 108);
            this.tbEndingEl.Name = "tbEndingEl";
            this.tbEndingEl.Size = new Size(52, 22);
            this.tbEndingEl.TabIndex = 4;
            this.tbEndingEl.Text = "0.0";
            this.tbEndingEl.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.tbEndingEl, "Enter the elevation where the keep out zone ends");
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(9, 83);
            this.label2.Name = "label2";
            this.label2.Size = new Size(85, 16);
            this.label2.TabIndex = 19;
            this.label2.Text = "Beginning El:";
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(9, 111);
            this.label3.Name = "label3";
            this.label3.Size = new Size(67, 16);
            this.label3.TabIndex = 19;
            this.label3.Text = "Ending El:";
            this.btnModify.BackColor = Color.Yellow;
            this.btnModify.Location = new Point(4, 165);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(50, 23);
            this.btnModify.TabIndex = 5;
            this.btnModify.Text = "Modify";
            this.btnModify.UseVisualStyleBackColor = false;
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnAdd.BackColor = Color.LawnGreen;
            this.btnAdd.Location = new Point(60, 165);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(44, 23);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbEndingEl);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnModify);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbBeginningAz);
            this.groupBox1.Controls.Add(this.tbEndingAz);
            this.groupBox1.Controls.Add(this.tbBeginningEl);
            this.groupBox1.Location = new Point(274, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(165, 194);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Definitions";
            this.btnDelete.BackColor = Color.Red;
            this.btnDelete.Location = new Point(110, 165);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(50, 23);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Consolas", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(30, 23);
            this.label4.Name = "label4";
            this.label4.Size = new Size(224, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "From Az, to Az - From El, To El";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(451, 253);
            base.Controls.Add(this.btnExit);
            base.Controls.Add(this.btnSaveExit);
            base.Controls.Add(this.lbAreas);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.label4);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "KeepoutAreasForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Keepout areas definitions";
            base.Load += new EventHandler(this.KeepoutAreasForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
