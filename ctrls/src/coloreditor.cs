/*
 * Labelled color picker. A button painted in the current color opens a fully expanded color
 * dialog. A help button, hidden by default, shows its Tag text as a tooltip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ctrls
{
	/// <summary>
	/// Description of coloreditor.
	/// </summary>
	public class coloreditor : UserControl
	{
		private System.Windows.Forms.Button bnHelp;
		private System.Windows.Forms.Label lbInfo;
		private System.Windows.Forms.Button bnColor;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		
		public coloreditor()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(coloreditor));
			this.bnHelp = new System.Windows.Forms.Button();
			this.lbInfo = new System.Windows.Forms.Label();
			this.bnColor = new System.Windows.Forms.Button();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// bnHelp
			// 
			this.bnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.bnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnHelp.BackgroundImage")));
			this.bnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bnHelp.Cursor = System.Windows.Forms.Cursors.Help;
			this.bnHelp.Location = new System.Drawing.Point(121, 0);
			this.bnHelp.Name = "bnHelp";
			this.bnHelp.Size = new System.Drawing.Size(19, 19);
			this.bnHelp.TabIndex = 6;
			this.bnHelp.Tag = "There is no help information";
			this.bnHelp.UseVisualStyleBackColor = false;
			this.bnHelp.Visible = false;
			this.bnHelp.Click += new System.EventHandler(this.bnHelp_Click);
			// 
			// lbInfo
			// 
			this.lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lbInfo.Location = new System.Drawing.Point(2, 2);
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.Size = new System.Drawing.Size(134, 19);
			this.lbInfo.TabIndex = 5;
			this.lbInfo.Text = "info";
			// 
			// bnColor
			// 
			this.bnColor.BackColor = System.Drawing.Color.White;
			this.bnColor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.bnColor.Location = new System.Drawing.Point(19, 18);
			this.bnColor.Name = "bnColor";
			this.bnColor.Size = new System.Drawing.Size(96, 22);
			this.bnColor.TabIndex = 7;
			this.bnColor.UseVisualStyleBackColor = false;
			this.bnColor.Click += new System.EventHandler(this.bnColor_Click);
			// 
			// colorDialog
			// 
			this.colorDialog.Color = System.Drawing.Color.White;
			this.colorDialog.FullOpen = true;
			// 
			// toolTip
			// 
			this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip.ToolTipTitle = "Info hint";
			// 
			// coloreditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bnColor);
			this.Controls.Add(this.bnHelp);
			this.Controls.Add(this.lbInfo);
			this.Name = "coloreditor";
			this.Size = new System.Drawing.Size(140, 41);
			this.ResumeLayout(false);

		}
		
		[Category("Appearance")]
		public string Info{
			get{return lbInfo.Text;}
		
			set{lbInfo.Text=value;}
		}
		[Category("Appearance")]
		public string Help{
			get{return (string) bnHelp.Tag;}
		
			set{bnHelp.Tag=value;}
		}
		[Category("Appearance")]
		public Color Value{
			get{return bnColor.BackColor;}
		
			// ValueChanged fires on every assignment, even when the color is unchanged.
			set{bnColor.BackColor=value;raise_ValueChanged(this, null);}
		}
		
		public event EventHandler ValueChanged;
		
			protected void raise_ValueChanged(object value0, System.EventArgs value1)
		{
			if ((ValueChanged != null))
			ValueChanged(value0, value1);
		}
		
		void bnHelp_Click(object sender, EventArgs e)
		{
			Button b=bnHelp;
			// The Help text is shown as a tooltip next to the button for 5 seconds.
			toolTip.Show(b.Tag.ToString(),b,5000);
		}
		void bnColor_Click(object sender, EventArgs e)
		{
			Color c=bnColor.BackColor;
			// The dialog opens on the current color. The color and the event change only when it
			// closes with OK; Cancel leaves both as they were.
			colorDialog.Color=c;
			if (colorDialog.ShowDialog()==DialogResult.OK)
			{
				Color c1=colorDialog.Color;
				bnColor.BackColor=c1;
				raise_ValueChanged(this, null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
