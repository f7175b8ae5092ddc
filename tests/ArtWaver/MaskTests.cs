/*
 * Drives the editor's mask tools through its private handlers and checks the layer masks pixel by
 * pixel, mostly across undo and redo. Each test builds a fresh editor with layers from
 * LayerTests.WithLayers and disposes it at the end. Grey and Pixels read a mask back. Stroke and
 * OnView turn picture coordinates into the mouse events the view panel receives, so a drag lands
 * on the intended pixels at any zoom.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ArtWaver;
using ctrls;
using Tests.ctrls;

namespace Tests.ArtWaver
{
	public unsafe class MaskTests
	{
		/// <summary>
		/// Reads only the red channel, which the tests treat as the mask level: 0 where erased or
		/// cleared, 255 where untouched.
		/// </summary>
		static int Grey(Editor editor, int layer, int x, int y)
		{
			return Module1.LayerMask(editor.Scene, layer).GetPixel(x, y).R;
		}

		/// <summary>
		/// Every pixel of the layer's mask, to compare a whole mask.
		/// </summary>
		static int[] Pixels(Editor editor, int layer)
		{
			Bitmap mask = Module1.LayerMask(editor.Scene, layer);
			int[] pixels = new int[mask.Width * mask.Height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = mask.GetPixel(i % mask.Width, i / mask.Width).ToArgb();
			return pixels;
		}

		/// <summary>
		/// One drag from a to b on the view, in the view's coordinates, moving a pixel at a time.
		/// </summary>
		static void Stroke(Editor editor, Point a, Point b)
		{
			// One move per pixel along a's row reaches every x between the points; b's y is used
			// only for the release, and when b lies left of a no move is sent.
			editor.Call("plView_MouseDown", null, Ui.Left(a.X, a.Y));
			for (int x = a.X; x <= b.X; x++)
				editor.Call("plView_MouseMove", null, Ui.Left(x, a.Y));
			editor.Call("plView_MouseUp", null, Ui.Left(b.X, b.Y));
		}

		/// <summary>
		/// Adds the picture pixel, scaled by the zoom percent read at offset 24, to the view origin
		/// in the first two floats at offset 176: origin (200, 150) at 200% takes pixel (10, 10) to
		/// (220, 170), with Ceiling rounding any fraction up.
		/// </summary>
		static Point OnView(Editor editor, int x, int y)
		{
			float* v = (float*)((byte*)editor.Scene + 176);
			double zoom = *(double*)((byte*)editor.Scene + 24) / 100;
			return new Point((int)Math.Ceiling(v[0] + x * zoom), (int)Math.Ceiling(v[1] + y * zoom));
		}

		[Fact]
		public void BrushSettingsToggleAndBracketsResize()
		{
			using (Editor editor = LayerTests.WithLayers())
			{
				BrushDialog brush = editor.Get<BrushDialog>("BDialog");
				// The settings button opens the brush dialog, and closing the dialog must also
				// uncheck that button.
				editor.Call("bnBrushSet_Click", null, null);
				Assert.True(brush.Visible);
				brush.Close();
				Assert.False(brush.Visible);
				Assert.False(editor.Get<ToolStripButton>("bnBrushSet").Checked);
				// Starting at 98 checks that ']' stops at 100 instead of passing it, and that '['
				// from there gives 95.
				brush.vcBrushSize.Value = 98;
				editor.Call("MainForm_KeyDown", null, new KeyEventArgs(Keys.OemCloseBrackets));
				Assert.Equal(100.0, brush.vcBrushSize.Value);
				editor.Call("MainForm_KeyDown", null, new KeyEventArgs(Keys.OemOpenBrackets));
				Assert.Equal(95.0, brush.vcBrushSize.Value);
			}
		}

		[Fact]
		public void EraserStrokeIsOneStepAtAnyZoom()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				editor.Get<BrushDialog>("BDialog").vcBrushSize.Value = 4;
				editor.Get<ToolStripButton>("bnEraser").Checked = true;
				editor.Get<ToolStripComboBox>("cbZoom").SelectedItem = "200%";
				int[] before = Pixels(editor, 0);
				// At 200% the view coordinates must map back to picture pixels: the drag's ends
				// are erased, while (10, 20), ten rows lower, is not.
				Stroke(editor, OnView(editor, 10, 10), OnView(editor, 20, 10));
				int[] erased = Pixels(editor, 0);
				Assert.Equal(0, Grey(editor, 0, 10, 10));
				Assert.Equal(0, Grey(editor, 0, 20, 10));
				Assert.Equal(255, Grey(editor, 0, 10, 20));
				// The whole drag, from press to release, is a single undo step.
				Assert.Equal("Undo: paint mask", editor.Get<ToolStripMenuItem>("tsbUndo").Text);
				editor.Get<ToolStripButton>("bnEraser").Checked = false;
				editor.Get<ToolStripComboBox>("cbZoom").SelectedItem = SettingsHolder.Instance.Zoom100;
				// A one-point paint at 100% with the eraser off whitens (15, 10); two undos then
				// return first to the erased mask and then to the exact starting pixels.
				Stroke(editor, OnView(editor, 15, 10), OnView(editor, 15, 10));
				Assert.Equal(255, Grey(editor, 0, 15, 10));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(0, Grey(editor, 0, 15, 10));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(before, Pixels(editor, 0));
				// A press that paints nothing, beside the picture, between the undo and the redo.
				Stroke(editor, OnView(editor, -20, -20), OnView(editor, -20, -20));
				// Redo must still restore the erased mask, so the empty press may neither add a
				// step nor drop the redo.
				editor.Call("tsbRedo_Click", null, null);
				Assert.Equal(erased, Pixels(editor, 0));
				Stroke(editor, OnView(editor, 15, 10), OnView(editor, 30, 10));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(erased, Pixels(editor, 0));
			}
		}

		[Fact]
		public void DirtyRectangleGrowsAndStopsAtThePicturesEdges()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				editor.Get<BrushDialog>("BDialog").vcBrushSize.Value = 10;
				editor.Get<ToolStripButton>("bnEraser").Checked = true;
				// The press is at the view's corner and the two moves jump between far-apart
				// points, so the saved area has to follow the whole drag.
				editor.Call("plView_MouseDown", null, Ui.Left(0, 0));
				Point a = OnView(editor, 2, 3), b = OnView(editor, 62, 20);
				editor.Call("plView_MouseMove", null, Ui.Left(a.X, a.Y));
				editor.Call("plView_MouseMove", null, Ui.Left(b.X, b.Y));
				editor.Call("plView_MouseUp", null, Ui.Left(b.X, b.Y));
				// The undo manager's private list; its last entry is the step this drag made,
				// which holds the file with the mask as it was before the drag.
				var actions = Ui.Get<System.Collections.Generic.List<Action_Base>>(UndoRedoManager.Instance, "m_Actions");
				// The saved mask covers only the rectangle the drag touched, cut to the picture:
				// the full 64 columns but only 26 rows.
				using (Bitmap before = new Bitmap(Ui.Get<FileInfo>(actions[actions.Count - 1], "m_OldMask").FullName))
					Assert.Equal(new Size(64, 26), before.Size);
				// Undo writes that rectangle back, so both of its corners, (0, 0) and (63, 25),
				// are white again.
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(255, Grey(editor, 0, 0, 0));
				Assert.Equal(255, Grey(editor, 0, 63, 25));
			}
		}

		[Fact]
		public void MaskDisplayToggles()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				editor.Call("bnMaskVisible_Click", null, null);
				Assert.False(Module1.IsMaskShown(editor.Scene));
				editor.Call("bnMaskVisible_Click", null, null);
				Assert.True(Module1.IsMaskShown(editor.Scene));
			}
		}

		[Fact]
		public void ClearFillAndCopyUndoExactly()
		{
			using (Editor editor = LayerTests.WithLayers("Water", "Fire"))
			{
				editor.Call("bnClearMask_Click", null, null);
				Assert.Equal(0, Grey(editor, 1, 5, 5));
				editor.Get<LayerList>("lbLayers").SelectedIndex = 0;
				// Draws an 8 by 8 black square straight onto layer 0's bitmap, outside the
				// editor's handlers.
				using (Graphics g = Graphics.FromImage(Module1.LayerMask(editor.Scene, 0)))
					g.FillRectangle(Brushes.Black, 0, 0, 8, 8);
				// After the reset, the undo of the copy is expected to bring back this square:
				// black at (5, 5) and white at (30, 30).
				UndoRedoManager.Instance.MaskDumper.ForceReset();
				// The Tag names the source layer, so layer 1's cleared mask is copied onto the
				// selected layer 0.
				editor.Call("copyMaskToolStripMenuItem_Click", new ToolStripMenuItem { Tag = 1 }, null);
				Assert.Equal(0, Grey(editor, 0, 30, 30));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(0, Grey(editor, 0, 5, 5));
				Assert.Equal(255, Grey(editor, 0, 30, 30));
				editor.Call("bnFillMask_Click", null, null);
				Assert.Equal(255, Grey(editor, 0, 5, 5));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(0, Grey(editor, 0, 5, 5));
			}
		}

		[Fact]
		public void LoadedMaskComesFromACopyThatGoesWithItsStep()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				string file = Path.Combine(Path.GetTempPath(), "aw-mask.png");
				using (Bitmap b = new Bitmap(16, 16))
				{
					using (Graphics g = Graphics.FromImage(b))
					{
						g.Clear(Color.White);
						g.FillRectangle(Brushes.Black, 0, 0, 8, 16);
					}
					b.Save(file);
				}
				// Answers the import dialog with OK when it opens.
				Editor.OnModal<MaskImport>(d => d.DialogResult = DialogResult.OK);
				editor.Call("PerformMaskLoad", file);
				// The mask is stretched over the picture's 64 columns: x 10 falls near column 2.5
				// of the file, in the black half, and x 50 near 12.5, in the white half.
				Assert.Equal(0, Grey(editor, 0, 10, 24));
				Assert.Equal(255, Grey(editor, 0, 50, 24));
				editor.Call("tsbUndo_Click", null, null);
				Assert.Equal(255, Grey(editor, 0, 10, 24));
				editor.Call("tsbRedo_Click", null, null);
				Assert.Equal(0, Grey(editor, 0, 10, 24));
				string temp = Path.GetTempPath();
				// Clearing the undo steps must delete the temporary copy owned by the load step
				// and keep the loaded file.
				int before = Directory.GetFiles(temp, "tmp*").Length;
				UndoRedoManager.Instance.ClearActions();
				Assert.True(Directory.GetFiles(temp, "tmp*").Length < before);
				Assert.True(File.Exists(file));
			}
		}

		[Fact]
		public void FastMasksAreListedAndLoaded()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				ToolStripSplitButton fast = editor.Get<ToolStripSplitButton>("fastMask");
				Assert.Contains(fast.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "circle.jpg" && i.Image.Width == 30);
				Editor.OnModal<MaskImport>(d => d.DialogResult = DialogResult.OK);
				editor.Call("toolStripMask_Click", new ToolStripMenuItem("circle.jpg"), null);
				Assert.Equal(255, Grey(editor, 0, 32, 24));
				// The limit of 20 rather than 0 leaves room for JPEG error in the circle's dark
				// corner.
				Assert.True(Grey(editor, 0, 1, 1) < 20);
				string message = null;
				Editor.OnMessage(m => message = m);
				editor.Call("toolStripMask_Click", new ToolStripMenuItem("missing.jpg"), null);
				// A name with no file behind it shows the FileNotFound message instead of loading.
				Assert.Equal(Editor.Res("FileNotFound"), message);
			}
		}

		[Fact]
		public void ExportedMaskIsTheLayersMaskInTheFormatItsNameSays()
		{
			using (Editor editor = LayerTests.WithLayers("Water"))
			{
				editor.Call("bnClearMask_Click", null, null);
				string file = Path.Combine(Path.GetTempPath(), "aw-mask-export.gif");
				// The .gif name chosen in the save dialog sets the format, which is checked by the
				// GUID of the file read back.
				Editor.SaveAs(file);
				editor.Call("MaskExport_Click", null, EventArgs.Empty);
				using (Bitmap saved = new Bitmap(file))
				{
					Assert.Equal(System.Drawing.Imaging.ImageFormat.Gif.Guid, saved.RawFormat.Guid);
					Assert.Equal(new Size(64, 48), saved.Size);
					Assert.Equal(0, saved.GetPixel(3, 3).R);
				}
			}
		}
	}
}
