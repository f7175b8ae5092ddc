/*
 * Modal options form with OK and Cancel: output width and height (10 to 10000, default 800 by
 * 600), quality (at least 10, default 85) and, when cbSec is checked, frame rate (5 to 30, default
 * 10) and length in seconds (1 to 30, default 5). The caller fills sourcew and sourceh and reads
 * the public controls after the form closes.
 */
namespace ArtWaver
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class ImageDialog : Form
	{
		public int sourcew;
		public int sourceh;
		public CheckBox checkBox1;
		private Panel panel1;
		public CheckBox cbSec;
		private Button bnCancel;
		private Button bnOk;
		private PictureBox pictureBox1;
		private GroupBox groupBox3;
		public Button SourceWH;
		private Label label2;
		public NumericUpDown nHeight;
		private Label label1;
		public NumericUpDown nWidth;
		public GroupBox groupBox2;
		private Label label6;
		public NumericUpDown nQuality;
		private Label label5;
		private GroupBox groupBox1;
		private Label label3;
		public NumericUpDown nFPS;
		private Label label4;
		public NumericUpDown nSeconds;
		private Container components;

		public ImageDialog()
		{
			// If InitializeComponent throws, the partly built form is disposed before the
			// exception leaves.
			bool initialized =false;
			try
			{
				InitializeComponent();
				initialized =true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			Container container = this.components;

			if (container !=null)
			{
				container.Dispose();
			}
		}

		private void InitializeComponent()
		{
					System.ComponentModel.ComponentResourceManager manager =new System.ComponentModel.ComponentResourceManager(typeof(ArtWaver.ImageDialog));

			this.bnCancel = new System.Windows.Forms.Button();

			this.bnOk = new System.Windows.Forms.Button();

			this.pictureBox1 = new System.Windows.Forms.PictureBox();

			this.groupBox3=new System.Windows.Forms.GroupBox();

			this.SourceWH=new System.Windows.Forms.Button();

			this.label2=new System.Windows.Forms.Label();

			this.nHeight=new System.Windows.Forms.NumericUpDown();

			this.label1 =new System.Windows.Forms.Label();

			this.nWidth =new System.Windows.Forms.NumericUpDown();

			this.groupBox2 =new System.Windows.Forms.GroupBox();

			this.label6 =new System.Windows.Forms.Label();

			this.nQuality=new System.Windows.Forms.NumericUpDown();

			this.label5 =new System.Windows.Forms.Label();

			this.groupBox1 =new System.Windows.Forms.GroupBox();

			this.cbSec=new System.Windows.Forms.CheckBox();

			this.label3 =new System.Windows.Forms.Label();

			this.nFPS =new System.Windows.Forms.NumericUpDown();

			this.label4 =new System.Windows.Forms.Label();

			this.nSeconds=new System.Windows.Forms.NumericUpDown();

			this.panel1 =new System.Windows.Forms.Panel();

			((ISupportInitialize)this.pictureBox1).BeginInit();

			this.groupBox3.SuspendLayout();

			((ISupportInitialize)this.nHeight).BeginInit();

			((ISupportInitialize)this.nWidth).BeginInit();

			this.groupBox2.SuspendLayout();

			((ISupportInitialize)this.nQuality).BeginInit();

			this.groupBox1.SuspendLayout();

			((ISupportInitialize)this.nFPS).BeginInit();

			((ISupportInitialize)this.nSeconds).BeginInit();

			this.panel1.SuspendLayout();

			this.SuspendLayout();

			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

			manager.ApplyResources(this.bnCancel, "bnCancel");

			this.bnCancel.Name = "bnCancel";

			this.bnCancel.UseVisualStyleBackColor = true;

			this.bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;

			manager.ApplyResources(this.bnOk,"bnOk");

			this.bnOk.Name = "bnOk";

			this.bnOk.UseVisualStyleBackColor = true;

			manager.ApplyResources(this.pictureBox1,"pictureBox1");

			this.pictureBox1.Name = "pictureBox1";

			this.pictureBox1.TabStop = false;

			this.groupBox3.Controls.Add(this.SourceWH);

			this.groupBox3.Controls.Add(this.label2);

			this.groupBox3.Controls.Add(this.nHeight);

			this.groupBox3.Controls.Add(this.label1);

			this.groupBox3.Controls.Add(this.nWidth);

			manager.ApplyResources(this.groupBox3,"groupBox3");

			this.groupBox3.Name = "groupBox3";

			this.groupBox3.TabStop = false;

			manager.ApplyResources(this.SourceWH,"SourceWH");

			this.SourceWH.Name = "SourceWH";

			this.SourceWH.UseVisualStyleBackColor = true;

			this.SourceWH.Click +=new System.EventHandler(this.SourceWH_Click);

			manager.ApplyResources(this.label2,"label2");

			this.label2.Name = "label2";

			manager.ApplyResources(this.nHeight,"nHeight");

			this.nHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });

			this.nHeight.Minimum = new decimal(new int[] { 10, 0, 0, 0 });

			this.nHeight.Name = "nHeight";

			this.nHeight.Value = new decimal(new int[] { 600, 0, 0, 0 });

			manager.ApplyResources(this.label1,"label1");

			this.label1.Name = "label1";

			manager.ApplyResources(this.nWidth,"nWidth");

			this.nWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });

			this.nWidth.Minimum = new decimal(new int[] { 10, 0, 0, 0 });

			this.nWidth.Name = "nWidth";

			this.nWidth.Value = new decimal(new int[] { 800, 0, 0, 0 });

			this.groupBox2.Controls.Add(this.label6);

			this.groupBox2.Controls.Add(this.nQuality);

			this.groupBox2.Controls.Add(this.label5);

			manager.ApplyResources(this.groupBox2,"groupBox2");

			this.groupBox2.Name = "groupBox2";

			this.groupBox2.TabStop = false;

			manager.ApplyResources(this.label6,"label6");

			this.label6.Name = "label6";

			manager.ApplyResources(this.nQuality,"nQuality");

			this.nQuality.Minimum = new decimal(new int[] { 10, 0, 0, 0 });

			this.nQuality.Name = "nQuality";

			this.nQuality.Value = new decimal(new int[] { 85, 0, 0, 0 });

			manager.ApplyResources(this.label5,"label5");

			this.label5.Name = "label5";

			this.groupBox1.Controls.Add(this.panel1);

			this.groupBox1.Controls.Add(this.cbSec);

			manager.ApplyResources(this.groupBox1,"groupBox1");

			this.groupBox1.Name = "groupBox1";

			this.groupBox1.TabStop = false;

			manager.ApplyResources(this.cbSec,"cbSec");

			this.cbSec.Name = "cbSec";

			this.cbSec.UseVisualStyleBackColor = true;

			this.cbSec.CheckedChanged +=new System.EventHandler(this.checkBox1_CheckedChanged);

			manager.ApplyResources(this.label3,"label3");

			this.label3.Name = "label3";

			manager.ApplyResources(this.nFPS,"nFPS");

			this.nFPS.Maximum = new decimal(new int[] { 30, 0, 0, 0 });

			this.nFPS.Minimum = new decimal(new int[] { 5, 0, 0, 0 });

			this.nFPS.Name = "nFPS";

			this.nFPS.Value = new decimal(new int[] { 10, 0, 0, 0 });

			manager.ApplyResources(this.label4,"label4");

			this.label4.Name = "label4";

			manager.ApplyResources(this.nSeconds,"nSeconds");

			this.nSeconds.Maximum = new decimal(new int[] { 30, 0, 0, 0 });

			this.nSeconds.Minimum = new decimal(new int[] { 1, 0, 0, 0 });

			this.nSeconds.Name = "nSeconds";

			this.nSeconds.Value = new decimal(new int[] { 5, 0, 0, 0 });

			this.panel1.Controls.Add(this.label3);

			this.panel1.Controls.Add(this.nSeconds);

			this.panel1.Controls.Add(this.label4);

			this.panel1.Controls.Add(this.nFPS);

			manager.ApplyResources(this.panel1,"panel1");

			this.panel1.Name = "panel1";

			manager.ApplyResources(this,"$this");

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			this.Controls.Add(this.groupBox1);

			this.Controls.Add(this.groupBox2);

			this.Controls.Add(this.groupBox3);

			this.Controls.Add(this.pictureBox1);

			this.Controls.Add(this.bnCancel);

			this.Controls.Add(this.bnOk);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.Name = "ImageDialog";

			this.ShowIcon = false;

			this.ShowInTaskbar = false;

			((ISupportInitialize)this.pictureBox1).EndInit();

			this.groupBox3.ResumeLayout(false);

			this.groupBox3.PerformLayout();

			((ISupportInitialize)this.nHeight).EndInit();

			((ISupportInitialize)this.nWidth).EndInit();

			this.groupBox2.ResumeLayout(false);

			this.groupBox2.PerformLayout();

			((ISupportInitialize)this.nQuality).EndInit();

			this.groupBox1.ResumeLayout(false);

			this.groupBox1.PerformLayout();

			((ISupportInitialize)this.nFPS).EndInit();

			((ISupportInitialize)this.nSeconds).EndInit();

			this.panel1.ResumeLayout(false);

			this.panel1.PerformLayout();

			this.ResumeLayout(false);

			this.PerformLayout();
		}

		private void SourceWH_Click(Object sender,EventArgs e)
		{
			// NumericUpDown throws if sourcew or sourceh falls outside 10 to 10000.
			this.nWidth.Value = this.sourcew;
			this.nHeight.Value = this.sourceh;
		}

		private void checkBox1_CheckedChanged(Object sender,EventArgs e)
		{
			this.panel1.Enabled = this.cbSec.Checked;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Runs only on OK, and before the base closing handlers.
			if (DialogResult == DialogResult.OK)
				ExportOptionsDialog.CommitTypedValues(this);
			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
