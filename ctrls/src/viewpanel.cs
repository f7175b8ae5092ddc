/*
 * A view surface made of a black panel with a cross cursor, a vertical and a horizontal scroll
 * bar, and a corner button. All of them are exposed as public fields and properties for the host
 * to wire up. On resize, the bars are placed along the right and bottom edges, the button fills
 * the corner and the panel takes the rest. Hovering over the panel and leaving it set and clear
 * MouseOver.
 */
namespace ctrls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for viewpanel.
	/// </summary>
	public class viewpanel : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.VScrollBar sbV;
		/// <summary>
		/// Set by MouseHover, which fires only after the pointer rests on the panel for a moment,
		/// and cleared by MouseLeave.
		/// </summary>
		protected bool bOver;
		public System.Windows.Forms.HScrollBar sbH;
		public System.Windows.Forms.Button bnScroll;
		public System.Windows.Forms.Panel plBox;
		private System.ComponentModel.Container components;

		public viewpanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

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
			this.sbH = new System.Windows.Forms.HScrollBar();
			this.bnScroll = new System.Windows.Forms.Button();
			this.plBox = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// sbV
			// 
			this.sbV.Location = new System.Drawing.Point(328, 0);
			this.sbV.Name = "sbV";
			this.sbV.Size = new System.Drawing.Size(17, 293);
			this.sbV.TabIndex = 0;
			// 
			// sbH
			// 
			this.sbH.Location = new System.Drawing.Point(0, 293);
			this.sbH.Name = "sbH";
			this.sbH.Size = new System.Drawing.Size(328, 17);
			this.sbH.TabIndex = 1;
			// 
			// bnScroll
			// 
			this.bnScroll.Location = new System.Drawing.Point(328, 293);
			this.bnScroll.Name = "bnScroll";
			this.bnScroll.Size = new System.Drawing.Size(17, 17);
			this.bnScroll.TabIndex = 2;
			this.bnScroll.UseVisualStyleBackColor = true;
			// 
			// plBox
			// 
			this.plBox.BackColor = System.Drawing.Color.Black;
			this.plBox.Cursor = System.Windows.Forms.Cursors.Cross;
			this.plBox.Location = new System.Drawing.Point(0, 0);
			this.plBox.Name = "plBox";
			this.plBox.Size = new System.Drawing.Size(328, 293);
			this.plBox.TabIndex = 3;
			this.plBox.MouseLeave += new System.EventHandler(this.plBox_MouseLeave);
			this.plBox.MouseHover += new System.EventHandler(this.plBox_MouseHover);
			// 
			// viewpanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.plBox);
			this.Controls.Add(this.bnScroll);
			this.Controls.Add(this.sbH);
			this.Controls.Add(this.sbV);
			this.Name = "viewpanel";
			this.Size = new System.Drawing.Size(345, 310);
			this.Resize += new System.EventHandler(this.viewpanel_Resize);
			this.ResumeLayout(false);

		}
		[System.ComponentModel.Category("Appearance")]
		public System.Windows.Forms.Panel ViewBox 
		{
			get
			{
				return plBox;
			}
			set
			{
				// Assigning a panel changes only which object the resize handler sizes. It is not
				// added to Controls here.
				plBox=value;
			}
		}
		[System.ComponentModel.Category("Appearance")]
		public System.Windows.Forms.VScrollBar VScroll 
		{
			get
			{
				return sbV;
			}
			set
			{
				sbV=value;
			}
		}
		[System.ComponentModel.Category("Appearance")]
		public System.Windows.Forms.HScrollBar HScroll 
		{
			get
			{
				return sbH;
			}
			set
			{
				sbH=value;
			}
		}
		[System.ComponentModel.Category("Appearance")]
		public System.Windows.Forms.Button ScrollButton 
		{
			get
			{
				return bnScroll;
			}
			set
			{
				bnScroll=value;
			}
		}

		[System.ComponentModel.Category("Appearance")]
		public bool MouseOver 
		{
			get
			{
				return bOver;
			}
			set
			{
				bOver=value;
			}
		}
		
		

		private void viewpanel_Resize(object sender, System.EventArgs e)
		{
			// The button's width and height set the space kept for the bars. With the 17x17 button
			// and a 345x310 control, the panel comes out at 328x293, matching the designer layout.
			sbH.Top=Height-sbH.Height;
			sbH.Width=Width-bnScroll.Width;
			sbV.Left=Width-sbV.Width;
			sbV.Height=Height-bnScroll.Height;
			bnScroll.Left=Width-bnScroll.Width;
			bnScroll.Top=Height-bnScroll.Height;
			plBox.Width=Width-bnScroll.Width;
			plBox.Height=Height-bnScroll.Height;
		}

		private void plBox_MouseHover(object sender, System.EventArgs e)
		{
			bOver=true;
		}

		private void plBox_MouseLeave(object sender, System.EventArgs e)
		{
			bOver=false;
		}
	}
}
