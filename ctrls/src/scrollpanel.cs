/*
 * A user control that scrolls its children by moving them up and down itself, driven by a vertical
 * scroll bar. Adding a control measures how far the lowest child reaches below the panel and uses
 * that overflow as the scroll range. Each change of the bar's value shifts every child except the
 * bar by the difference from lastval.
 */
namespace ctrls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class scrollpanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Scroll bar value at the previous shift; children move by the gap between it and the new
		/// value.
		/// </summary>
		public int lastval;
		private System.Windows.Forms.VScrollBar sbV;
		private System.Windows.Forms.ContainerControl containerControl1;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.Container components;

		public scrollpanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			lastval = sbV.Value;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null) 
					{
						components.Dispose();
					}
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

		private void InitializeComponent()
		{
			this.sbV = new System.Windows.Forms.VScrollBar();
			this.containerControl1 = new System.Windows.Forms.ContainerControl();
			this.button1 = new System.Windows.Forms.Button();
			this.containerControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sbV
			// 
			this.sbV.Dock = System.Windows.Forms.DockStyle.Right;
			this.sbV.LargeChange = 1;
			this.sbV.Location = new System.Drawing.Point(167, 0);
			this.sbV.Minimum = 100;
			this.sbV.Name = "sbV";
			this.sbV.Size = new System.Drawing.Size(13, 234);
			this.sbV.TabIndex = 0;
			this.sbV.Value = 100;
			this.sbV.ValueChanged += new System.EventHandler(this.sbV_ValueChanged);
			// 
			// containerControl1
			// 
			this.containerControl1.AutoScroll = true;
			this.containerControl1.Controls.Add(this.button1);
			this.containerControl1.Location = new System.Drawing.Point(31, 51);
			this.containerControl1.Name = "containerControl1";
			this.containerControl1.Size = new System.Drawing.Size(113, 148);
			this.containerControl1.TabIndex = 1;
			this.containerControl1.Text = "containerControl1";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(23, 103);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(62, 28);
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// scrollpanel
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.containerControl1);
			this.Controls.Add(this.sbV);
			this.Name = "scrollpanel";
			this.Size = new System.Drawing.Size(180, 234);
			this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.scrollpanel_ControlAdded);
			this.Resize += new System.EventHandler(this.sbV_ValueChanged);
			this.containerControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void sbV_ValueChanged(object sender, System.EventArgs e)
		{
			int i;
			int j;

			// Example: lastval 10 and a new Value of 25 give j = 15, so each child moves up 15
			// pixels.
			j=sbV.Value-lastval;
			for(i=0;i<Controls.Count;i++)
			{
				// The bar is skipped by name so it stays docked on the right edge.
				if(Controls[i].Name != "sbV")
					Controls[i].Top=(Controls[i].Top-j);
			}
			lastval=sbV.Value;

		}

		private void scrollpanel_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			int i,j;
			int top=Height;
			lastval=0;
			for(i=0;i<Controls.Count;i++)
			{
				if((Controls[i].Name != "sbV") && (Controls[i].Top+Controls[i].Height > top))
					top=Controls[i].Top+Controls[i].Height;
			}
			// Overflow below the bottom edge: a child ending at 300 on a height of 234 gives a
			// Maximum of 66. If no child reaches past the edge, top stays at Height, j is 0 and
			// the bar is hidden.
			j=top-Height;
			if(j!=0)
			{
				sbV.Visible=true;
			}
			else
			{
				sbV.Visible=false;
			}
			sbV.Minimum=0;
			sbV.Value=0;
			sbV.Maximum=j;
		}
	}
}
