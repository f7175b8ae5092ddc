using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ArtWaver;
using ctrls;

namespace Tests.ArtWaver
{
	public unsafe class LayerTests
	{
		internal static string Picture(int width, int height)
		{
			string file = Path.Combine(Path.GetTempPath(), "aw-" + width + "x" + height + ".png");
			using (Bitmap b = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(b))
					g.Clear(Color.SteelBlue);
				b.Save(file);
			}
			return file;
		}

		/// <summary>
		/// Adds a layer of the named filter through the new-layer dialog, as a click on OK does.
		/// </summary>
		internal static void AddLayer(Editor editor, string filter, int index)
		{
			Editor.OnModal<NewLayerDialog>(d =>
			{
				foreach (TreeNode group in d.tvFilters.Nodes)
					foreach (TreeNode node in group.Nodes)
						if (node.Text == filter)
							d.tvFilters.SelectedNode = node;
				d.bnOk.PerformClick();
			});
			editor.Call("PerformAddLayer", index);
		}

		internal static Editor WithPicture()
		{
			Editor editor = new Editor();
			editor.Call("LoadSceneImage", Picture(64, 48));
			return editor;
		}

		[Fact]
		public void AddedLayerIsSelectedWithItsFiltersEditors()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				LayerList list = editor.Get<LayerList>("lbLayers");
				Assert.Equal(1u, Module1.aiy(editor.Scene));
				Assert.Equal("Water", Module1.LayerName(editor.Scene, 0));
				Assert.Equal(0, list.SelectedIndex);
				Assert.Equal(0, *(int*)((byte*)editor.Scene + 196));
				Assert.Equal("Water", editor.Get<TextBox>("tbLayerName").Text);
				Control editors = editor.Get<Control>("plEditor");
				Assert.IsType<coloreditor>(editors.Controls["valCtrl0"]);
				Assert.Equal(0.6, ((vec1editor)editors.Controls["valCtrl1"]).Value, 3);
				Assert.Equal(Color.White.ToArgb(), Module1.LayerMask(editor.Scene, 0).GetPixel(5, 5).ToArgb());
				Assert.Equal(new Size(64, 48), Module1.LayerMask(editor.Scene, 0).Size);
			}
		}
	}
}
