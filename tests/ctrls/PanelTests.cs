/*
 * Tests layout in the two scrolling panels. For scrollpanel, a child that fits leaves the vertical
 * bar hidden, while one below the bottom shows it with the overflow as its maximum. Moving the bar
 * then shifts every other child but never the bar itself. For viewpanel, a resize should put the
 * bars on the bottom and right edges, the corner button between them, and the view box in the
 * rest.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ctrls;

namespace Tests.ctrls
{
	public class PanelTests
	{
		[Fact]
		public void ScrollpanelAddResetsRangeAndScrollShiftsOtherChildren()
		{
			scrollpanel p = new scrollpanel();
			using (Ui.Host(p))
			{
				VScrollBar bar = Ui.Get<VScrollBar>(p, "sbV");
				ContainerControl box = Ui.Get<ContainerControl>(p, "containerControl1");
				int boxTop = box.Top;
				// Growing the panel must not move the inner container.
				p.Height += 10;
				Assert.Equal(boxTop, box.Top);
				p.Controls.Add(new Button { Top = 10, Height = 30 });
				Assert.False(bar.Visible);
				p.Controls.Add(new Button { Top = p.Height + 20, Height = 30 });
				Assert.True(bar.Visible);
				// The second button ends at p.Height + 20 + 30, so it overflows by 50, the
				// expected maximum.
				Assert.Equal(50, bar.Maximum);
				Assert.Equal(0, bar.Value);
				Control[] others = p.Controls.Cast<Control>().Where(c => c != bar).ToArray();
				int[] tops = others.Select(c => c.Top).ToArray();
				int barTop = bar.Top;
				// Moving to 30 and then to 20 should leave a net shift of 20, so each move shifts
				// children by the change from the previous value.
				bar.Value = 30;
				bar.Value = 20;
				Assert.Equal(tops.Select(t => t - 20), others.Select(c => c.Top));
				Assert.Equal(barTop, bar.Top);
			}
		}

		[Fact]
		public void ViewpanelResizeKeepsBarsOnTheEdgesAndBoxInTheRest()
		{
			viewpanel v = new viewpanel();
			v.Size = new Size(400, 300);
			Size button = v.ScrollButton.Size;
			// The horizontal bar spans the width less the corner button, and the vertical bar
			// spans the height less the button.
			Assert.Equal(new Rectangle(0, 300 - v.HScroll.Height, 400 - button.Width, v.HScroll.Height), v.HScroll.Bounds);
			Assert.Equal(new Rectangle(400 - v.VScroll.Width, 0, v.VScroll.Width, 300 - button.Height), v.VScroll.Bounds);
			Assert.Equal(new Point(400 - button.Width, 300 - button.Height), v.ScrollButton.Location);
			Assert.Equal(new Rectangle(0, 0, 400 - button.Width, 300 - button.Height), v.ViewBox.Bounds);
		}
	}
}
