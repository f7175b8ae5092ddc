/*
 * Checks how pictures reach the view and how the view is laid out. These checks cover dropped and
 * start-up files, refused files, zoom steps, scroll bars and the sliding tool panel. View reads
 * the four floats at scene offset 176 as left, top, right and bottom; the zoom test confirms this
 * when the right edge minus the left edge equals the picture width times the zoom. Each test
 * disposes its editor at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ArtWaver;
using ctrls;

namespace Tests.ArtWaver
{
	public unsafe class ViewTests
	{
		static float[] View(Editor editor)
		{
			float* v = (float*)((byte*)editor.Scene + 176);
			return new[] { v[0], v[1], v[2], v[3] };
		}

		[Fact]
		public void DroppedPictureLoadsIntoTheSceneAndTheView()
		{
			using (Editor editor = new Editor())
			{
				string file = Path.Combine(Path.GetTempPath(), "aw-drop.jpg");
				using (Bitmap b = new Bitmap(120, 90))
					b.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
				DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
				editor.Call("plView_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
				Assert.NotEqual(-1, *(int*)((byte*)editor.Scene + 32));
				Assert.Equal(120, *(int*)((byte*)editor.Scene + 72));
				Assert.Equal(90, *(int*)((byte*)editor.Scene + 76));
				Assert.False(editor.Get<Button>("bnImageOpenHelper").Visible);
				viewpanel view = editor.Get<viewpanel>("plView");
				// The picture is centred in the box: with a box 600 wide, the left edge is (600 -
				// 120) / 2 = 240.
				Assert.Equal((view.plBox.Width - 120) / 2f, View(editor)[0], 0);
			}
		}

		[Fact]
		public void PictureNamedAtStartOpensOnceLoaded()
		{
			using (Editor editor = new Editor(LayerTests.Picture(40, 30)))
				Assert.Equal(40, *(int*)((byte*)editor.Scene + 72));
		}

		[Fact]
		public void WrongExtensionAndUnreadableFileLeaveTheSceneAsItWas()
		{
			using (Editor editor = new Editor())
			{
				string text = Path.Combine(Path.GetTempPath(), "aw-note.txt");
				string bad = Path.Combine(Path.GetTempPath(), "aw-bad.png");
				File.WriteAllText(text, "text");
				File.WriteAllText(bad, "not an image");
				string message = null;
				Editor.OnMessage(m => message = m);
				// A .txt file is refused by its extension, while a .png holding text fails when
				// read; both leave the scene without a picture (-1 at offset 32) and keep the open
				// helper visible.
				editor.Call("LoadProjectOrImageFile", text, true);
				Assert.Equal(Editor.Res("OpenFileError2"), message);
				Editor.OnMessage(m => message = m);
				editor.Call("LoadProjectOrImageFile", bad, true);
				Assert.Equal(Editor.Res("OpenImageError"), message);
				Assert.Equal(-1, *(int*)((byte*)editor.Scene + 32));
				Assert.True(editor.Get<Button>("bnImageOpenHelper").Visible);
			}
		}

		[Fact]
		public void ZoomScalesTheViewAndScrollsWhatDoesNotFit()
		{
			using (Editor editor = LayerTests.WithPicture())
			{
				ToolStripComboBox zoom = editor.Get<ToolStripComboBox>("cbZoom");
				viewpanel view = editor.Get<viewpanel>("plView");
				editor.Call("bnZoomAll_Click", null, null);
				Assert.False(view.sbH.Enabled);
				zoom.SelectedItem = "800%";
				Assert.Equal(800.0, *(double*)((byte*)editor.Scene + 24));
				float[] v = View(editor);
				Assert.Equal(64 * 8f, v[2] - v[0], 1);
				// The 64-pixel-wide picture is 512 wide at 800%, and the horizontal bar is enabled
				// exactly when that exceeds the box width.
				Assert.True(view.sbH.Enabled == (64 * 8 > view.plBox.Width));
				editor.Call("bnZoomMin_Click", null, null);
				// One step down from 800% lands on the 600% item.
				Assert.Equal("600%", zoom.Text);
				editor.Call("bnZoomAll_Click", null, null);
				Assert.Equal(100.0, *(double*)((byte*)editor.Scene + 24));
			}
		}

		[Fact]
		public void ScrollBarsSpanExactlyTheOverflowAndPanTheView()
		{
			using (Editor editor = new Editor())
			{
				string big = LayerTests.Picture(3000, 2000);
				editor.Call("LoadSceneImage", big);
				viewpanel view = editor.Get<viewpanel>("plView");
				Assert.True(view.sbH.Enabled && view.sbV.Enabled && view.bnScroll.Enabled);
				int overflow = 3000 - view.plBox.Width;
				// The largest value a scroll bar reaches is Maximum - LargeChange + 1; it must
				// equal the overflow, so with a box 800 wide the bar runs to 2200 and moves the
				// left edge to -2200.
				Assert.Equal(overflow, view.sbH.Maximum - view.sbH.LargeChange + 1);
				Assert.Equal(0f, View(editor)[0]);
				view.sbH.Value = overflow;
				Assert.Equal(-overflow, View(editor)[0], 0);
				view.sbV.Value = 10;
				Assert.Equal(-10f, View(editor)[1], 0);
				editor.Get<ToolStripComboBox>("cbZoom").SelectedItem = "10%";
				// At 10% the picture is 300 by 200, and the test expects it to fit, so every
				// scroll control is disabled.
				Assert.False(view.sbH.Enabled || view.sbV.Enabled || view.bnScroll.Enabled);
			}
		}

		[Fact]
		public void WorkPanelSlidesOutAndBack()
		{
			using (Editor editor = new Editor())
			{
				Panel tools = editor.Get<Panel>("plTools");
				Timer timer = editor.Get<Timer>("trToolPanel");
				// Two hide clicks slide the panel out and back, ticking the timer until it stops
				// (at most 50 ticks); a third click leaves it out at ToolPanelMax.
				for (int round = 0; round < 2; round++)
				{
					editor.Call("plToolHide_Click", null, null);
					for (int i = 0; i < 50 && timer.Enabled; i++)
						editor.Call("trToolPanel_Tick", null, null);
					Assert.False(timer.Enabled);
				}
				Assert.Equal(0, tools.Left);
				Assert.Equal(DockStyle.Left, tools.Dock);
				editor.Call("plToolHide_Click", null, null);
				for (int i = 0; i < 50 && timer.Enabled; i++)
					editor.Call("trToolPanel_Tick", null, null);
				Assert.Equal(SettingsHolder.Instance.ToolPanelMax, tools.Left);
				Assert.Equal(editor.Get<viewpanel>("plView").Height, tools.Height);
			}
		}
	}
}
