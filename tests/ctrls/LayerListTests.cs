/*
 * Builds a 200 by 150 list of three layer items and tests the eye-box hit test on mouse down and
 * the owner drawing of rows. Each row is drawn into its own 200 by 25 bitmap through OnDrawItem.
 * Fixed pixels are sampled to tell the eye image, the plain background and the drop line apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ctrls;

namespace Tests.ctrls
{
	public class LayerListTests
	{
		static LayerList Make()
		{
			LayerList l = new LayerList();
			l.Bounds = new Rectangle(0, 0, 200, 150);
			l.Items.AddRange(new object[] { new LayerItem("a"), new LayerItem("b"), new LayerItem("c") });
			return l;
		}

		[Fact]
		public void EyeBoxClickTogglesVisibleAndRaisesWithIndex()
		{
			LayerList l = Make();
			using (Ui.Host(l))
			{
				VisibleEventArgs raised = null;
				l.ItemVisbleChanged += (s, e) => raised = e;
				// x = Right - 24 falls outside the eye box and must raise nothing, while Right -
				// 13 inside it hides item 1 and reports index 1.
				Rectangle row = l.GetItemRectangle(1);
				Ui.Call(l, "OnMouseDown", Ui.Left(row.Right - 24, row.Top + 12));
				Assert.Null(raised);
				Ui.Call(l, "OnMouseDown", Ui.Left(row.Right - 13, row.Top + 12));
				Assert.False(((LayerItem)l.Items[1]).Visible);
				Assert.False(raised.Visible);
				Assert.Equal(1, raised.Index);
			}
		}

		[Fact]
		public void RowsDrawEyeOnlyForVisibleItemsAndDropLineAtDropIndex()
		{
			LayerList l = Make();
			// A solid red eye makes drawn eye pixels recognisable.
			Bitmap eye = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(eye))
				g.Clear(Color.Red);
			l.EyeImage = eye;
			((LayerItem)l.Items[0]).Visible = false;
			using (Ui.Host(l))
			{
				l.DropIndex = 2;
				Bitmap[] rows = new Bitmap[3];
				for (int i = 0; i < 3; i++)
				{
					rows[i] = new Bitmap(200, 25);
					using (Graphics g = Graphics.FromImage(rows[i]))
						Ui.Call(l, "OnDrawItem", new DrawItemEventArgs(g, l.Font, new Rectangle(0, 0, 200, 25), i, DrawItemState.None));
				}
				// At (186, 12) hidden item 0 shows white, while visible item 1 shows the red eye.
				Assert.Equal(Color.White.ToArgb(), rows[0].GetPixel(186, 12).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), rows[1].GetPixel(186, 12).ToArgb());
				// The black bottom line at y = 24 should appear only on the row at DropIndex 2.
				Assert.NotEqual(Color.Black.ToArgb(), rows[1].GetPixel(100, 24).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), rows[2].GetPixel(100, 24).ToArgb());
				// A width change should raise Resize once and rebuild the normal background bitmap
				// at the new client width.
				int resized = 0;
				l.Resize += (s, e) => resized++;
				l.Width = 180;
				Assert.Equal(1, resized);
				Assert.Equal(l.ClientSize.Width, Ui.Get<Bitmap>(l, "m_ImageBackNormal").Width);
			}
		}
	}
}
