/*
 * Drives the hiding panel through its strip click and timer tick handlers by name instead of real
 * input and a message loop. One slide should carry it out to a sliver and undocked, and the next
 * should bring it back docked left. The strip should switch between its two images as the pointer
 * enters and leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ctrls;

namespace Tests.ctrls
{
	public class HidePanelTests
	{
		/// <summary>
		/// Ticks the timer by hand, at most 100 times, and then requires it to have stopped itself.
		/// </summary>
		static void Slide(HidePanel p, Panel strip)
		{
			Ui.Call(p, "bnHide_Click", strip, EventArgs.Empty);
			Timer timer = Ui.Get<Timer>(p, "timer");
			for (int i = 0; timer.Enabled && i < 100; i++)
				Ui.Call(p, "timer_Tick", timer, EventArgs.Empty);
			Assert.False(timer.Enabled);
		}

		[Fact]
		public void StripClickSlidesOutThenBackAndRedocks()
		{
			HidePanel p = new HidePanel();
			using (Ui.Host(p))
			{
				Panel strip = Ui.Get<Panel>(p, "bnHide");
				Slide(p, strip);
				// Slid out, only the strip width stays on screen.
				Assert.Equal(strip.Width - p.Width, p.Left);
				Assert.Equal(DockStyle.None, p.Dock);
				Slide(p, strip);
				Assert.Equal(0, p.Left);
				Assert.Equal(DockStyle.Left, p.Dock);
			}
		}

		[Fact]
		public void StripLightsWhilePointerIsOver()
		{
			HidePanel p = new HidePanel();
			Panel strip = Ui.Get<Panel>(p, "bnHide");
			ImageList images = Ui.Get<ImageList>(p, "images");
			// The two images must differ at the sampled pixel, or the later equality checks would
			// prove nothing.
			Color light = ((Bitmap)images.Images[0]).GetPixel(3, 100), dark = ((Bitmap)images.Images[1]).GetPixel(3, 100);
			Assert.NotEqual(light, dark);
			Ui.Call(p, "bnHide_MouseEnter", strip, EventArgs.Empty);
			Assert.Equal(light, ((Bitmap)strip.BackgroundImage).GetPixel(3, 100));
			Ui.Call(p, "bnHide_MouseLeave", strip, EventArgs.Empty);
			Assert.Equal(dark, ((Bitmap)strip.BackgroundImage).GetPixel(3, 100));
		}
	}
}
