/*
 * Tests the XY pad: its angle function, the pull of outside points onto its rim, clicks and drags
 * mapped to scaled values, property round trips on a range not centred on zero, and the pad image
 * that follows focus. A nested subclass exposes the pointer position as a Point so refreshCoords
 * can be driven directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ctrls;

namespace Tests.ctrls
{
	public class XYRollTests
	{
		/// <summary>
		/// Angles are expected in multiples of π, counterclockwise from +x and wrapped into 0 to
		/// 2π: (0, -1) gives 1.5π rather than -0.5π, and the origin gives 0.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 0)]
		[InlineData(0, 1, 0.5)]
		[InlineData(0, -1, 1.5)]
		[InlineData(1, 1, 0.25)]
		[InlineData(1, -1, 1.75)]
		[InlineData(-1, 1, 0.75)]
		public void PolarAngleCoversAllQuadrantsAndAxes(double x, double y, double turnsOfPi)
		{
			Assert.Equal(turnsOfPi * Math.PI, new XYRoll().polarAngle(x, y), 9);
		}

		/// <summary>
		/// Wraps XPos and YPos as a single Point for the rim tests.
		/// </summary>
		class Roll : XYRoll
		{
			public Point Pos { get { return new Point(XPos, YPos); } set { XPos = value.X; YPos = value.Y; } }
		}

		/// <summary>
		/// Points at (80, 32) and (32, 80) come back on the rim at 62 along their axis, while (40,
		/// 50) lies inside and stays put.
		/// </summary>
		[Theory]
		[InlineData(80, 32, 62, 32)]
		[InlineData(32, 80, 32, 62)]
		[InlineData(40, 50, 40, 50)]
		public void RefreshCoordsPullsOutsidePointsOntoTheRim(int x, int y, int rx, int ry)
		{
			Roll r = new Roll();
			r.Pos = new Point(x, y);
			r.refreshCoords();
			Assert.Equal(new Point(rx, ry), r.Pos);
		}

		[Fact]
		public void ClickAndDragSetTheScaledVector()
		{
			XYRoll r = new XYRoll();
			using (Ui.Host(r))
			{
				int changes = 0;
				r.MaxVal = 1;
				r.MinVal = -1;
				r.OnValChanged += (s, e) => changes++;
				// On -1 to 1, (48, 16) reads as x = 48 / 32 - 1 = 0.5 and y = 16 / 32 - 1 = -0.5,
				// and (34, 30) reads as zero on both axes.
				Ui.Call(r, "XYRoll_MouseClick", r, Ui.Left(48, 16));
				Assert.Equal(0.5, r.XValue, 9);
				Assert.Equal(-0.5, r.YValue, 9);
				Ui.Call(r, "XYRoll_MouseClick", r, Ui.Left(34, 30));
				Assert.Equal(0, r.XValue, 9);
				Assert.Equal(0, r.YValue, 9);
				// A drag to x 100 is pulled back to the rim at 62 before scaling.
				Ui.Call(r, "XYRoll_MouseMove", r, Ui.Left(100, 32));
				Assert.Equal(62 / 32.0 - 1, r.XValue, 9);
				// Each of the two clicks and the move raises OnValChanged.
				Assert.Equal(3, changes);
			}
		}

		[Fact]
		public void SetValuesReadBackOnARangeNotCentredOnZero()
		{
			XYRoll r = new XYRoll();
			r.MaxVal = 100;
			r.MinVal = 0;
			r.XValue = 25;
			r.YValue = 75;
			Assert.Equal(25, r.XValue, 9);
			Assert.Equal(75, r.YValue, 9);
		}

		/// <summary>
		/// The second button only gives focus somewhere to go.
		/// </summary>
		[Fact]
		public void PadImageFollowsFocus()
		{
			XYRoll r = new XYRoll();
			Button other = new Button();
			other.Left = 100;
			using (Ui.Host(r, other))
			{
				ImageList images = Ui.Get<ImageList>(r, "images");
				Bitmap buff = Ui.Get<Bitmap>(r, "BuffBmp");
				// The two pad images must differ at (32, 2) for the focus checks to mean anything.
				Color plain = ((Bitmap)images.Images[0]).GetPixel(32, 2), focused = ((Bitmap)images.Images[1]).GetPixel(32, 2);
				Assert.NotEqual(plain, focused);
				r.Focus();
				Application.DoEvents();
				// Update forces the pending paint, which draws into BuffBmp, before the pixel is
				// read.
				r.Update();
				Assert.Equal(focused, buff.GetPixel(32, 2));
				other.Focus();
				Application.DoEvents();
				r.Update();
				Assert.Equal(plain, buff.GetPixel(32, 2));
			}
		}
	}
}
