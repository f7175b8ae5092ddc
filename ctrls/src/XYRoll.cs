/*
 * A 64x64 round pad with a pointer: an arrow drawn from the centre (32,32), kept within 30 pixels
 * of it. The pointer's pixel position maps linearly to an X and a Y value in MinVal..MaxVal.
 * Left-button clicks and drags move the pointer, clamp it with refreshCoords, raise OnValChanged
 * and repaint at once through paintMe. Setting XValue or YValue converts the value back to pixels
 * and invalidates the control. Painting goes through an off-screen bitmap, and the background
 * image depends on focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ctrls
{
	/// <summary>
	/// Description of XYRoll.
	/// </summary>
	public class XYRoll : UserControl
	{
		private System.Windows.Forms.ImageList images;
		private System.ComponentModel.IContainer components;
		protected int Radius,XPos,YPos,iCx,iCy;
		protected double ValMin,ValMax,XPosF,YPosF;
		protected Bitmap BuffBmp;
        protected Graphics BuffG;
        protected SolidBrush FillBrush;
        protected Pen LinePen;
		
		/// <summary>
		/// Returns the angle of (x, y) in radians within 0..2π, so its Cos and Sin point back into
		/// the same quadrant. For example, (-1, -1) gives atan(1) + π = 5π/4, and (0, 0) gives 0.
		/// </summary>
		public double polarAngle(double x,double y)
        {
			double tang,res;
			if (x==0)
			{
				if (y==0) return 0;
				if (y>0) return Math.Asin(1);
				return Math.Asin(1)+Math.PI;
			}
			tang=Math.Atan(y/x);
			if (x>0) {
				if (y>=0) res=tang;else res=tang+2*Math.PI;
			}else res=tang+Math.PI;
			return res;
        }
		public void refreshCoords()
		{
			double Angle;
			
			int CenX=XPos-iCx,CenY=YPos-iCy;
			int R=Radius;
			
			// A point outside the circle is pulled onto it along the same angle; inside points are
			// kept. For example, (64, 32) lies 32 px right of centre, beyond 30, so it becomes
			// (62, 32).
			if ((CenY*CenY+CenX*CenX)>(R*R))
			{
				Angle=polarAngle(CenX,CenY);
				XPos=(int) (Math.Cos(Angle)* Radius +iCx);
				YPos=(int) (Math.Sin(Angle)* Radius +iCy);
			}
		}
		public void paintMe()
        {
            Graphics g = CreateGraphics();
            Rectangle parentRect = new Rectangle(0, 0, Width, Height);
            PaintEventArgs printevent = new PaintEventArgs(g, parentRect);
            // Mono's RaisePaintEvent does not paint, so the paint handler is run directly.
            OnPaint(printevent);
            g.Dispose();
		}
        public XYRoll()
        {
        	InitializeComponent();
        	
        	
        	Width=64;Height=64;
        	iCy=32;iCx=32;
        	YPos=32;XPos=32;
        	Radius=30;
        	BuffBmp = new Bitmap(Width, Height);
        	BuffG= Graphics.FromImage(BuffBmp);
        	
        	FillBrush = new SolidBrush(Color.FromKnownColor(System.Drawing.KnownColor.Control));
        	LinePen=new Pen(Color.FromKnownColor(System.Drawing.KnownColor.Gray),2f);
        	LinePen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4f, 4f);
        }

        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XYRoll));
        	this.images = new System.Windows.Forms.ImageList(this.components);
        	this.SuspendLayout();
        	// 
        	// images
        	// 
        	this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
        	this.images.TransparentColor = System.Drawing.Color.Transparent;
        	this.images.Images.SetKeyName(0, "color.png");
        	this.images.Images.SetKeyName(1, "color1.png");
        	// 
        	// XYRoll
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.AutoScroll = true;
        	this.Name = "XYRoll";
        	this.Size = new System.Drawing.Size(64, 64);
        	this.Enter += new System.EventHandler(this.XYRoll_Enter);
        	this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.XYRoll_MouseDown);
        	this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XYRoll_MouseMove);
        	this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.XYRoll_MouseClick);
        	this.Leave += new System.EventHandler(this.XYRoll_Leave);
        	this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.XYRoll_Scroll);
        	this.Paint += new System.Windows.Forms.PaintEventHandler(this.XYRoll_Paint);
        	this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.XYRoll_MouseUp);
        	this.ResumeLayout(false);

		}
		void XYRoll_Paint(object sender, PaintEventArgs e)
		{
			// The frame is composed in BuffBmp and reaches the screen in one copy. The background
			// is image 1 while the control is focused and image 0 otherwise.
			BuffG.FillRectangle(FillBrush, 0, 0, Width, Height);
        	int k=0;
			if (Focused) k=1;
			
			BuffG.DrawImage(images.Images[k],0,0);
			
			// A centred pointer has no direction, so a 4-pixel circle is drawn instead of a
			// zero-length arrow.
			if (XPos==iCx && YPos==iCy) BuffG.DrawEllipse(LinePen,(float) (iCx-2f),(float) (iCy-2f),4f,4f);else			
        	  BuffG.DrawLine(LinePen,new Point(iCx,iCy),new Point(XPos,YPos));
			e.Graphics.DrawImage(BuffBmp,0,0);
		}
		void XYRoll_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Left)
			{
				XPos=e.X;YPos=e.Y;
				refreshCoords();
				raise_OnValChanged(this,null);
				paintMe();
			}
		}
		
		void XYRoll_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Left)
			{
				// A click within 2 pixels of the centre on both axes snaps the pointer exactly to
				// the centre.
				if (e.X>iCx-3 && e.X<iCx+3 && e.Y>iCy-3 && e.Y<iCy+3)
				{
					XPos=iCx;YPos=iCy;
				}else
				{
					XPos=e.X;YPos=e.Y;
					refreshCoords();
				}
				raise_OnValChanged(this,null);
			};
			paintMe();
		}
		void XYRoll_MouseHover(object sender, EventArgs e)
		{
		}
		void XYRoll_MouseLeave(object sender, EventArgs e)
		{
		}
		// Mono raises Enter before the control has focus (and Leave while it still has it), so the
		// pad is repainted once the focus has moved, picking the right image.
		void XYRoll_Enter(object sender, EventArgs e)
		{	Invalidate();
		}
		void XYRoll_Leave(object sender, EventArgs e)
		{	Invalidate();
		}
		void XYRoll_MouseDown(object sender, MouseEventArgs e)
		{
			// The arrow is navy while a button is held and turns gray again on release.
			LinePen.Color=Color.FromKnownColor(KnownColor.Navy);
			paintMe();
		}
		void XYRoll_MouseUp(object sender, MouseEventArgs e)
		{
			LinePen.Color=Color.FromKnownColor(KnownColor.Gray);
			paintMe();
		}
		
		void XYRoll_Scroll(object sender, ScrollEventArgs e)
		{
		}

		private double toInterval(double from,double to,double val)
		{
			return to/from*val;
		}
		[Category("Appearance")]
		public double XValue{
			// Maps XPos 0..64 linearly onto MinVal..MaxVal. For example, range -1..1 and XPos 48
			// give 2/64*48 - 1 = 0.5.
			get {return toInterval(iCx*2,ValMax-ValMin,XPos)+ValMin;}
			set {
				double Radius=iCx;
				XPosF=value;
				// The inverse of the getter: range 0..100 and value 25 give (25-0)*64/100 = 16.
				XPos=(int) toInterval(ValMax-ValMin,Radius*2,value-ValMin);
				// The clamp and the int truncation can shift the pointer, so reading XValue back
				// may not return the value just set.
				refreshCoords();
				raise_OnValChanged(this,null);
				this.Invalidate();
			}
		}
		[Category("Appearance")]
		public double YValue{
			get {return toInterval(iCy*2,ValMax-ValMin,YPos)+ValMin;}
			set {
				double Radius=(double)iCy;
				YPosF=value;
				YPos=(int) toInterval(ValMax-ValMin,Radius*2,value-ValMin);
				refreshCoords();
				raise_OnValChanged(this,null);
				this.Invalidate();
			}
		}
		
		[Category("Appearance")]
		public double MinVal{
			get {return ValMin;}
			set {
				// ValMin is kept below ValMax: with MaxVal 10, setting MinVal to 12 stores 9.
				if (value<ValMax) ValMin=value;else ValMin=ValMax-1;
				paintMe();
			}
		}
		[Category("Appearance")]
		public double MaxVal{
			get {return  ValMax;}
			set {
				if (value>ValMin) ValMax=value;else ValMax=ValMin+1;
				paintMe();
			}
		}
		
		public event EventHandler OnValChanged;
		
		protected void raise_OnValChanged(object value0, System.EventArgs value1)
		{
			if ((OnValChanged != null))
			OnValChanged(value0, value1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				BuffG.Dispose();
				BuffBmp.Dispose();
				FillBrush.Dispose();
				LinePen.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
