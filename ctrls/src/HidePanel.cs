/*
 * Left-docked panel that slides almost entirely off its parent's left edge and back, leaving only
 * the thin strip on its right visible. Clicking the strip flips the direction and starts a 33 ms
 * timer. Each tick moves the panel 10 pixels until it reaches the end position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ctrls
{
	/// <summary>
	/// Description of HidePanel.
	/// </summary>
	public class HidePanel : UserControl
	{
		protected bool hiding;
		protected int zindex;
		private System.Windows.Forms.Panel bnHide;
		private System.Windows.Forms.ImageList images;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;
		
		public HidePanel()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			bnHide.BackgroundImage = images.Images[1];
			
			Dock = DockStyle.Left;
			hiding=false;
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HidePanel));
			this.bnHide = new System.Windows.Forms.Panel();
			this.images = new System.Windows.Forms.ImageList(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			
			this.SuspendLayout();
			// 
			// bnHide
			// 
			this.bnHide.Dock = System.Windows.Forms.DockStyle.Right;
			this.bnHide.Location = new System.Drawing.Point(176, 0);
			this.bnHide.Name = "bnHide";
			this.bnHide.Size = new System.Drawing.Size(7, 298);
			this.bnHide.TabIndex = 0;
			this.bnHide.MouseLeave += new System.EventHandler(this.bnHide_MouseLeave);
			this.bnHide.Click += new System.EventHandler(this.bnHide_Click);
			this.bnHide.MouseEnter += new System.EventHandler(this.bnHide_MouseEnter);
			// 
			// images
			// 
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Transparent;
			this.images.Images.SetKeyName(0, "bar_light.png");
			this.images.Images.SetKeyName(1, "bar.png");
			// 
			// timer
			// 
			this.timer.Interval = 33;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// HidePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bnHide);
			this.Name = "HidePanel";
			this.Size = new System.Drawing.Size(183, 298);
			this.ResumeLayout(false);
		}
		
		void bnHide_MouseEnter(object sender, EventArgs e)
		{
			bnHide.BackgroundImage = images.Images[0];
		}
		
		void bnHide_MouseLeave(object sender, EventArgs e)
		{
			bnHide.BackgroundImage = images.Images[1];
		}
		
		void bnHide_Click(object sender, EventArgs e)
		{
			// Layout fixes a docked control's Left, so docking is dropped before the timer moves
			// it.
			Dock=DockStyle.None;
			BringToFront();
			hiding = !hiding;
			timer.Enabled=true;
		}

		void timer_Tick(object sender, EventArgs e)
		{
			if (hiding)
			{
				Left -= 10;
				// Hiding stops at strip width minus panel width: 7 - 183 = -176. From 0 this is
				// reached on the 18th tick, where -180 is clamped.
				if (Left <= bnHide.Width-Width)
				{
					Left = bnHide.Width-Width;
					timer.Enabled = false;
				}
			}
			else
			{
				Left += 10;
				if (Left >= 0)
				{
					Left = 0;
					Dock=DockStyle.Left;
					timer.Enabled = false;
				}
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
