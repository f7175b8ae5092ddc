/*
 * Tests the colour and single-value editors through their public properties while the Ui helper
 * fetches inner controls by field name to check what they show. The colour test checks the button
 * face and a single change event. The value tests check that the track bar holds the value in
 * hundredths, that the box and the bar follow each other, and that a value survives double
 * rounding or a minimum that falls between hundredths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ctrls;

namespace Tests.ctrls
{
	public class EditorTests
	{
		[Fact]
		public void ColoreditorValueShowsOnButtonAndRaises()
		{
			coloreditor c = new coloreditor();
			using (Ui.Host(c))
			{
				int changes = 0;
				c.ValueChanged += (s, e) => changes++;
				c.Value = Color.Tomato;
				// The chosen colour should paint the button and raise ValueChanged exactly once.
				Assert.Equal(Color.Tomato, Ui.Get<Button>(c, "bnColor").BackColor);
				Assert.Equal(1, changes);
			}
		}

		[Fact]
		public void Vec1editorRangeSetsTrackbarInHundredthsWithStepAndTicks()
		{
			vec1editor v = new vec1editor();
			NumericUpDown nm = Ui.Get<NumericUpDown>(v, "nmValue");
			TrackBar tb = Ui.Get<TrackBar>(v, "tbValue");
			// The expected numbers fit increment = range / 1000 and ticks = range in hundredths /
			// 10: range 0 to 2.5 gives 0.0025 and 25, and after MinValue 0.5 the range of 2.0
			// gives 0.002 and 20.
			v.MaxValue = 2.5;
			Assert.Equal(250, tb.Maximum);
			Assert.Equal(0.0025m, nm.Increment);
			Assert.Equal(25, tb.TickFrequency);
			Assert.Equal(25, tb.LargeChange);
			v.MinValue = 0.5;
			Assert.Equal(50, tb.Minimum);
			Assert.Equal(0.002m, nm.Increment);
			Assert.Equal(20, tb.TickFrequency);
		}

		[Fact]
		public void Vec1editorTrackbarAndBoxFollowEachOther()
		{
			vec1editor v = new vec1editor();
			using (Ui.Host(v))
			{
				NumericUpDown nm = Ui.Get<NumericUpDown>(v, "nmValue");
				TrackBar tb = Ui.Get<TrackBar>(v, "tbValue");
				int changes = 0, scrolls = 0;
				v.ValueChanged += (s, e) => changes++;
				v.ScrollTrack += (s, e) => scrolls++;
				// The test counts one ValueChanged for each of the three steps: box set to 5,
				// maximum lowered, bar moved.
				nm.Value = 5m;
				Assert.Equal(500, tb.Value);
				v.MaxValue = 2.5;
				tb.Value = 157;
				Assert.Equal(1.57m, nm.Value);
				Assert.Equal(1.57, v.Value);
				Assert.Equal(3, changes);
				// Setting tb.Value in code does not raise TrackBar.Scroll, so the handler is
				// invoked directly to check ScrollTrack.
				Ui.Call(v, "tbValue_Scroll", tb, EventArgs.Empty);
				Assert.Equal(1, scrolls);
			}
		}

		[Fact]
		public void Vec1editorKeepsAValueWhoseDoubleTimesHundredFallsShort()
		{
			vec1editor v = new vec1editor();
			TrackBar tb = Ui.Get<TrackBar>(v, "tbValue");
			// 1.15 * 100 in double is just below 115, so truncating would give 114; the bar should
			// still land on 115 and the value stay 1.15.
			v.MaxValue = 1.15;
			Assert.Equal(115, tb.Maximum);
			v.Value = 1.15;
			Assert.Equal(115, tb.Value);
			Assert.Equal(1.15, v.Value);
		}

		[Fact]
		public void Vec1editorTrackbarValueIsClampedIntoTheBoxRange()
		{
			vec1editor v = new vec1editor();
			// The minimum of 29.5 hundredths maps to a bar minimum of 29, and bar position 29
			// (0.29) must come back clamped up to the box minimum 0.295.
			v.MinValue = 0.295;
			TrackBar tb = Ui.Get<TrackBar>(v, "tbValue");
			Assert.Equal(29, tb.Minimum);
			tb.Value = 29;
			Assert.Equal(0.295, v.Value);
		}
	}
}
