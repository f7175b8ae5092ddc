/*
 * Owner-drawn list box for layers. Each row has a gradient background, an optional layer icon at
 * the left, the item text, and an eye icon in a box at the right while the item is visible. The
 * two row backgrounds, normal and selected, are pre-rendered bitmaps rebuilt on every resize.
 * Pressing a row's eye box flips that LayerItem's Visible flag and raises ItemVisbleChanged.
 * DropIndex marks a row with a line for a drop position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace ctrls
{
    /// <summary>
    /// Row model for LayerList; Visible starts true, so a new row is drawn with its eye icon, and
    /// ToString supplies the drawn label.
    /// </summary>
    public class LayerItem
    {
        public string Text;
        public bool Visible;
        public LayerItem(string text)
        {
            Text = text;
            Visible = true;
        }
        public override string ToString()
        {
            return Text;
        }
    }
    /// <summary>
    /// Payload of ItemVisbleChanged: the row's Visible value after the toggle, and the row's index
    /// in Items.
    /// </summary>
    public class VisibleEventArgs : EventArgs
    {
		public bool Visible;
		public int Index;
		
        public VisibleEventArgs(bool visible,int index)
        {
            Visible = visible;
            Index = index;
        }
    }
	/// <summary>
	/// Description of LayerList.
	/// </summary>
    public class LayerList : ListBox
    {
        private System.ComponentModel.Container components = null;

        protected Image m_LayerImage;
        protected Image m_EyeImage;

        protected Bitmap m_ImageBackNormal;
        protected Bitmap m_ImageBackSelected;
        
        /// <summary>
        /// Row that gets the drop marker line; -1, set in Initialize, matches no row, so no line is
        /// drawn.
        /// </summary>
        protected int m_DropIndex;

        

        public LayerList(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();

            Initialize();
        }

        public LayerList()
        {
            ///
            /// This call is required by the Windows.Forms Designer.
            ///
            InitializeComponent();

            Initialize();
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }




        #region Properties

        [Category("Appearance")]
        public virtual Image LayerImage
        {
            get
            {
                return m_LayerImage;
            }
            set
            {
                m_LayerImage = value;
            }
        }

        [Category("Appearance")]
        public virtual Image EyeImage
        {
            get
            {
                return m_EyeImage;
            }
            set
            {
                m_EyeImage = value;
            }
        }


        [Category("Appearance")]
        public virtual int DropIndex
        {
            get
            {
                return m_DropIndex;
            }
            set
            {
                m_DropIndex = value;

                // Refresh repaints at once, so the marker moves as soon as the index changes.
                this.Refresh();
            }
        }

        #endregion
		
        public event System.EventHandler<VisibleEventArgs> ItemVisbleChanged;
	
        protected void raise_ItemVisbleChanged(object value0, VisibleEventArgs value1)
        {
		if ((ItemVisbleChanged != null))
		ItemVisbleChanged(value0, value1);
        }
        
        protected void Initialize()
        {
            // to avoid flickering during painting.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // owner draw this control so that we can paint images for each item.
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 25;
            m_DropIndex = -1;
        }

        /// <summary>
        /// Renders one row background: a vertical color1-to-color2 gradient, a grey-framed white
        /// eye box 23 px in from the right, the layer icon at the left if one is set, and grey top
        /// and bottom rules. The caller owns the returned bitmap; the brushes, pen and Graphics are
        /// disposed before returning.
        /// </summary>
        protected Bitmap CreateGradientBitmap(int Width, int Height,
            Color color1, Color color2)
        {
            Rectangle rectGradient = new Rectangle(0, 0, Width, Height);

            Bitmap output = new Bitmap(Width, Height);

            Brush bushGradient = new System.Drawing.Drawing2D.LinearGradientBrush(
                rectGradient,
                color1, color2,
                System.Drawing.Drawing2D.LinearGradientMode.Vertical
                );

            Brush whiteBrush = new SolidBrush(Color.White);
            Pen penGrey = new Pen(SystemColors.ControlDark);

            Graphics graphics = Graphics.FromImage(output);

            graphics.FillRectangle(bushGradient, rectGradient);

            graphics.DrawRectangle(
                    penGrey,
                    Width - 23, 3, 19, 19
                    );

            graphics.FillRectangle(
                whiteBrush,
                Width - 22, 4, 17, 17
                );
            if (m_LayerImage!=null)
            	graphics.DrawImage(
                	m_LayerImage,
                	2, 2, 22, 22);

            graphics.DrawLine(penGrey, 0, 0, Width, 0);
            graphics.DrawLine(penGrey, 0, Height, Width, Height);

            bushGradient.Dispose();
            whiteBrush.Dispose();
            penGrey.Dispose();
            graphics.Dispose();

            return output;
        }

        protected void RebuildBackGroundImages()
        {
            // Both bitmaps are client width by one row high, because OnDrawItem draws them
            // unscaled at each row's origin.
            m_ImageBackNormal = CreateGradientBitmap(this.ClientSize.Width, ItemHeight, 
            	SystemColors.Menu,SystemColors.MenuBar);
            
            m_ImageBackSelected = CreateGradientBitmap(this.ClientSize.Width, ItemHeight, Color.LightSteelBlue, Color.SteelBlue);

            // The replaced bitmaps are left to the collector; collecting, waiting for finalizers
            // and collecting again frees their GDI+ memory now rather than at some later
            // collection.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

        }

        protected override void OnResize(EventArgs e)
        {
            // A Bitmap cannot be created with zero width or height, so rebuilding is skipped while
            // the client area is collapsed.
            if (this.ClientSize.Width > 0 && this.ClientSize.Height > 0)
            {
                RebuildBackGroundImages();
            }
            base.OnResize(e);
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            if (Items.Count == 0)
                return;

            if (e.Index < 0)
                return;

            // Every item must be a LayerItem, because its Visible flag and text are read below.
            LayerItem item = Items[e.Index] as LayerItem;
            // identify the background to draw depending on the selected situation.
            Bitmap imgBackground;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                imgBackground = m_ImageBackSelected;
            }
            else
            {
                imgBackground = m_ImageBackNormal;
            }
            // paint background image.
            e.Graphics.DrawImageUnscaled(imgBackground, e.Bounds.X, e.Bounds.Y);
            if (m_EyeImage!=null && item.Visible)
            {
            	// L + Bounds.Width equals Bounds.Right - 21, so the 16x16 eye sits inside the
            	// white box, which spans Right-22 to Right-5, at y+5.
            	int L=e.Bounds.Left-21;
            	e.Graphics.DrawImage(m_EyeImage, e.Bounds.Width+L, e.Bounds.Top+5,16,16);
            }
            // arrange the text
            Rectangle recText = Rectangle.FromLTRB(e.Bounds.Left + 30, e.Bounds.Top, e.Bounds.Right-22, e.Bounds.Bottom);
            Color colText = e.ForeColor;

            // The text box runs from 30 px in, past the layer icon, to 22 px short of the right
            // edge, clear of the eye box. Longer text is cut with an ellipsis.
            TextRenderer.DrawText(
                e.Graphics,
                item.ToString(),
                e.Font,
                recText,
                colText,
                TextFormatFlags.WordEllipsis |
                TextFormatFlags.VerticalCenter
                );
            // The marker is never drawn on the selected row. If the selection lies below the
            // target, for example SelectedIndex 4 and DropIndex 1, the line goes on the target's
            // top edge; otherwise it goes on the bottom edge.
            if (e.Index == m_DropIndex && e.Index != SelectedIndex)
            {
                int PosY;
                if (SelectedIndex > m_DropIndex)
                    PosY = e.Bounds.Top;
                else
                    PosY = (e.Bounds.Bottom - 1);
                e.Graphics.DrawLine(System.Drawing.Pens.Black,e.Bounds.X, PosY, e.Bounds.Right, PosY);
            }

            

        }

        /// <summary>
        /// A press in a row's eye box (the 19x19 box 23 px from the right) toggles the item's Visible.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = IndexFromPoint(e.Location);
            if (index < 0)
                return;
            Rectangle rect = GetItemRectangle(index);
            // The hit area is 20x20 because DrawRectangle with size 19 covers 20 pixels starting
            // at Right-23, Top+3.
            if (new Rectangle(rect.Right - 23, rect.Top + 3, 20, 20).Contains(e.Location))
            {
                LayerItem item = (LayerItem)Items[index];
                item.Visible = !item.Visible;
                // Only this row is repainted. The event is raised after the flip, so handlers read
                // the new Visible value.
                Invalidate(rect);
                raise_ItemVisbleChanged(this, new VisibleEventArgs(item.Visible, index));
            }
        }
        protected override void Dispose (bool disposing)
        {
		if (disposing)
		{
		// base.Dispose runs in finally, so the base control is disposed even if disposing the
		// container throws.
		try {
			if (components != null)
			components.Dispose();
		}finally{base.Dispose(true);
		 }
		}else
		base.Dispose(disposing);
	}
    }
}
