/*
 * Tests the layer list, the layer panel and undo/redo in the main window through its private
 * handlers and controls. Picture, WithPicture and WithLayers build an editor on a 64 x 48 picture.
 * Layers are added through AddLayer, which answers the new-layer dialog by clicking OK. Names
 * reads the layer order from the scene and Listed reads it from the list box, and the tests
 * compare the two after changes. The int at scene offset 196, which Renderer reads as the selected
 * layer, is read directly. So is the int at layer offset 4, which Renderer checks before drawing a
 * layer.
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
	public unsafe class LayerTests
	{
		internal static string Picture(int width, int height)
		{
			// The name depends only on the size, so calls with the same size write the same file.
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
				// Every group is searched; if a name appeared twice, the last match would end up
				// selected.
				foreach (TreeNode group in d.tvFilters.Nodes)
					foreach (TreeNode node in group.Nodes)
						if (node.Text == filter)
							d.tvFilters.SelectedNode = node;
				// Clicking OK runs the dialog's own OK handling instead of only setting
				// DialogResult.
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

		/// <summary>
		/// A picture and a layer of each filter, added in order at the end.
		/// </summary>
		internal static Editor WithLayers(params string[] filters)
		{
			Editor editor = WithPicture();
			foreach (string filter in filters)
				AddLayer(editor, filter, (int)Module1.LayerCount(editor.Scene));
			return editor;
		}

		[Fact]
		public void AddedLayerIsSelectedWithItsFiltersEditors()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				LayerList list = editor.Get<LayerList>("lbLayers");
				Assert.Equal(1u, Module1.LayerCount(editor.Scene));
				Assert.Equal("Water", Module1.LayerName(editor.Scene, 0));
				Assert.Equal(0, list.SelectedIndex);
				// Scene offset 196 holds the index Renderer tints the mask for, so the scene
				// agrees with the list.
				Assert.Equal(0, *(int*)((byte*)editor.Scene + 196));
				Assert.Equal("Water", editor.Get<TextBox>("tbLayerName").Text);
				Control editors = editor.Get<Control>("plEditor");
				Assert.IsType<coloreditor>(editors.Controls["valCtrl0"]);
				// Water's first parameter is a colour, and its second starts at 0.6.
				Assert.Equal(0.6, ((vec1editor)editors.Controls["valCtrl1"]).Value, 3);
				// A new mask is white at the picture's size, so the whole layer shows.
				Assert.Equal(Color.White.ToArgb(), Module1.LayerMask(editor.Scene, 0).GetPixel(5, 5).ToArgb());
				Assert.Equal(new Size(64, 48), Module1.LayerMask(editor.Scene, 0).Size);
			}
		}

		static string[] Names(Editor editor)
		{
			string[] names = new string[Module1.LayerCount(editor.Scene)];
			for (int i = 0; i < names.Length; i++)
				names[i] = Module1.LayerName(editor.Scene, i);
			return names;
		}

		static string[] Listed(Editor editor)
		{
			LayerList list = editor.Get<LayerList>("lbLayers");
			string[] names = new string[list.Items.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = list.Items[i].ToString();
			return names;
		}

		/// <summary>
		/// The layer panel (name box, type and one editor per parameter) shows the layer the list
		/// has selected, and so does the scene.
		/// </summary>
		static void AssertPanelShowsSelected(Editor editor)
		{
			int index = editor.Get<LayerList>("lbLayers").SelectedIndex;
			// The scene's selected index must match the list's.
			Assert.Equal(index, *(int*)((byte*)editor.Scene + 196));
			Filter filter = Module1.LayerFilter(editor.Scene, index);
			Assert.Equal(Module1.LayerName(editor.Scene, index), editor.Get<TextBox>("tbLayerName").Text);
			Assert.Equal(filter.Name, editor.Get<Label>("llLType").Text);
			Control editors = editor.Get<Control>("plEditor");
			// The first editor must show the layer's first parameter, which these filters hold as
			// a colour.
			Assert.Equal(filter.Params[0].Name, ((coloreditor)editors.Controls["valCtrl0"]).Info);
			// No editor past the filter's parameter count may remain from a layer shown earlier
			// that had more parameters.
			Assert.Null(editors.Controls["valCtrl" + filter.Params.Count]);
		}

		[Fact]
		public void PanelFollowsTheSelectionAfterAddBeforeRedoAndMoves()
		{
			using (Editor editor = WithLayers("Water", "Fire", "Fog"))
			{
				LayerList list = editor.Get<LayerList>("lbLayers");
				// Selecting Fire makes add-before insert at index 1.
				list.SelectedIndex = 1;
				Editor.OnModal<NewLayerDialog>(d =>
				{
					d.tvFilters.SelectedNode = d.tvFilters.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => n.Text == "Glow");
					d.bnOk.PerformClick();
				});
				editor.Call("addBeforeToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { "Water", "Glow", "Fire", "Fog" }, Names(editor));
				Assert.Equal(1, list.SelectedIndex);
				AssertPanelShowsSelected(editor);
				// Undo removes Glow. Selecting index 1 before the redo checks that the redo
				// reselects the restored Glow rather than keeping that choice.
				Undo(editor);
				list.SelectedIndex = 1;
				Redo(editor);
				Assert.Equal("Glow", Module1.LayerName(editor.Scene, list.SelectedIndex));
				AssertPanelShowsSelected(editor);
				list.SelectedIndex = 0;
				// Two moves down take Water from 0 to 2: Glow, Water, Fire, Fog, then Glow, Fire,
				// Water, Fog. The undo that follows reverts both.
				editor.Call("bnDown_Click", null, null);
				editor.Call("bnDown_Click", null, null);
				Undo(editor);
				list.SelectedIndex = 2;
				// Redo applies both moves again and selects Water at index 2.
				Redo(editor);
				Assert.Equal(new[] { "Glow", "Fire", "Water", "Fog" }, Names(editor));
				Assert.Equal(2, list.SelectedIndex);
				AssertPanelShowsSelected(editor);
				list.SelectedIndex = 0;
				Undo(editor);
				AssertPanelShowsSelected(editor);
				list.SelectedIndex = 3;
				// Yes answers the delete confirmation; the panel must then follow whatever layer
				// ends up selected.
				Editor.Answer(DialogResult.Yes);
				editor.Call("bnDelLayer_Click", null, null);
				AssertPanelShowsSelected(editor);
			}
		}

		static void Undo(Editor editor) { editor.Call("tsbUndo_Click", null, null); }
		static void Redo(Editor editor) { editor.Call("tsbRedo_Click", null, null); }

		[Fact]
		public void DeletedLayerComesBackWhole()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				AddLayer(editor, "Fire", 1);
				LayerList list = editor.Get<LayerList>("lbLayers");
				list.SelectedIndex = 0;
				((vec1editor)editor.Get<Control>("plEditor").Controls["valCtrl1"]).Value = 0.25;
				// Strength 0.25, a hidden layer and a black corner painted straight into the mask
				// give three things the undo must bring back.
				editor.Call("showHideToolStripMenuItem_Click", null, null);
				using (Graphics g = Graphics.FromImage(Module1.LayerMask(editor.Scene, 0)))
					g.FillRectangle(Brushes.Black, 0, 0, 10, 10);
				Editor.Answer(DialogResult.Yes);
				editor.Call("bnDelLayer_Click", null, null);
				Assert.Equal(new[] { "Fire" }, Names(editor));
				Assert.Equal(new[] { "Fire" }, Listed(editor));
				Assert.Equal("Undo: delete layer", editor.Get<ToolStripMenuItem>("tsbUndo").Text);
				Undo(editor);
				Assert.Equal(new[] { "Water", "Fire" }, Names(editor));
				Assert.False(((LayerItem)list.Items[0]).Visible);
				// Layer offset 4 is the flag Renderer checks before drawing, so 0 means the layer
				// is still hidden.
				Assert.Equal(0, *(int*)((byte*)Module1.LayerVectorAt((std.LayerVector*)((byte*)editor.Scene + 8), 0) + 4));
				Assert.Equal(Color.Black.ToArgb(), Module1.LayerMask(editor.Scene, 0).GetPixel(5, 5).ToArgb());
				// Outside the painted 10 x 10 corner, the mask is still white.
				Assert.Equal(Color.White.ToArgb(), Module1.LayerMask(editor.Scene, 0).GetPixel(20, 20).ToArgb());
				// Reselecting reloads the panel, so the strength editor shows the restored value.
				list.SelectedIndex = 0;
				Assert.Equal(0.25, ((vec1editor)editor.Get<Control>("plEditor").Controls["valCtrl1"]).Value, 3);
				Assert.Equal("Redo: delete layer", editor.Get<ToolStripMenuItem>("tsbRedo").Text);
			}
		}

		[Fact]
		public void DeleteWithoutSelectionOnlyWarns()
		{
			using (Editor editor = WithPicture())
			{
				string message = null;
				Editor.OnMessage(m => message = m);
				editor.Call("bnDelLayer_Click", null, null);
				Assert.Equal(Editor.Res("MustSelectLayer"), message);
				// A refused delete leaves no undo step.
				Assert.False(editor.Get<ToolStripMenuItem>("tsbUndo").Enabled);
			}
		}

		[Fact]
		public void MovesKeepSceneAndListInOrderAndChainIntoOneStep()
		{
			using (Editor editor = WithLayers("Water", "Fire", "Fog"))
			{
				LayerList list = editor.Get<LayerList>("lbLayers");
				list.SelectedIndex = 0;
				// Water goes down twice: Fire, Water, Fog, then Fire, Fog, Water.
				editor.Call("bnDown_Click", null, null);
				editor.Call("bnDown_Click", null, null);
				Assert.Equal(new[] { "Fire", "Fog", "Water" }, Names(editor));
				Assert.Equal(Names(editor), Listed(editor));
				// MoveLayer(2, 1) takes Water from the end to index 1.
				editor.Call("MoveLayer", 2, 1);
				Assert.Equal(new[] { "Fire", "Water", "Fog" }, Names(editor));
				// One undo brings back the original order, so both clicks and the MoveLayer call
				// formed a single step.
				Undo(editor);
				Assert.Equal(new[] { "Water", "Fire", "Fog" }, Names(editor));
				Assert.Equal(Names(editor), Listed(editor));
				Redo(editor);
				Assert.Equal(new[] { "Fire", "Water", "Fog" }, Names(editor));
				// Redo selects the moved layer, Water at index 1.
				Assert.Equal(1, list.SelectedIndex);
				// Up moves Water back to index 0, and the list must stay in step.
				editor.Call("bnUp_Click", null, null);
				Assert.Equal(Names(editor), Listed(editor));
			}
		}

		[Fact]
		public void TypingRenamesAndOneLayersEditsUndoAtOnce()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				AddLayer(editor, "Water", 1);
				TextBox name = editor.Get<TextBox>("tbLayerName");
				// The second added layer is selected, so typing renames it. "S" then "Sea" make
				// one step.
				name.Text = "S";
				name.Text = "Sea";
				Assert.Equal(new[] { "Water", "Sea" }, Names(editor));
				Assert.Equal(Names(editor), Listed(editor));
				editor.Get<LayerList>("lbLayers").SelectedIndex = 0;
				name.Text = "Lake";
				// Undo reverts "Lake" on layer 0 and puts "Water" back in the box, since layer 0
				// is still selected.
				Undo(editor);
				Assert.Equal(new[] { "Water", "Sea" }, Names(editor));
				Assert.Equal("Water", name.Text);
				// The box already holds the name that the undo gives back.
				Undo(editor);
				Assert.Equal(new[] { "Water", "Water" }, Names(editor));
				Assert.Equal(Names(editor), Listed(editor));
				Redo(editor);
				// With no selection, the undo must still restore layer 1's name in both the scene
				// and the list.
				editor.Get<LayerList>("lbLayers").SelectedIndex = -1;
				Undo(editor);
				Assert.Equal(new[] { "Water", "Water" }, Names(editor));
				Assert.Equal(Names(editor), Listed(editor));
			}
		}

		[Fact]
		public void EyeAndMenuHideTheLayerAndStopPainting()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				LayerList list = editor.Get<LayerList>("lbLayers");
				Rectangle row = list.GetItemRectangle(0);
				// A left press 12 pixels from the row's right edge hits the eye, which hides the
				// layer.
				Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, row.Right - 12, row.Top + 10, 0));
				byte* layer = (byte*)Module1.LayerVectorAt((std.LayerVector*)((byte*)editor.Scene + 8), 0);
				Assert.Equal(0, *(int*)(layer + 4));
				// Pressing on the view while the layer is hidden starts no mask painting.
				editor.Call("plView_MouseDown", null, Ui.Left(30, 30));
				Assert.False(editor.Get<bool>("m_bDrawingMask"));
				// The menu item shows the layer again, in the scene and in the list.
				editor.Call("showHideToolStripMenuItem_Click", null, null);
				Assert.Equal(1, *(int*)(layer + 4));
				Assert.True(((LayerItem)list.Items[0]).Visible);
			}
		}

		[Fact]
		public void EditorsSetParametersAndADragIsOneStep()
		{
			using (Editor editor = WithPicture())
			{
				AddLayer(editor, "Water", 0);
				Control editors = editor.Get<Control>("plEditor");
				vec1editor strength = (vec1editor)editors.Controls["valCtrl1"];
				strength.Value = 0.7;
				// Two values in a row, as a drag produces, make one undo step.
				strength.Value = 0.9;
				((coloreditor)editors.Controls["valCtrl0"]).Value = Color.FromArgb(255, 255, 0, 0);
				Assert.Equal(0.9f, Module1.LayerParam(editor.Scene, 0, "Strength").x, 3);
				// Red sets the colour's x to 1; Water's Tint starts with x at 0.2.
				Assert.Equal(1f, Module1.LayerParam(editor.Scene, 0, "Tint").x, 3);
				Assert.Equal("Undo: change colour", editor.Get<ToolStripMenuItem>("tsbUndo").Text);
				Undo(editor);
				Assert.Equal(0.2f, Module1.LayerParam(editor.Scene, 0, "Tint").x, 3);
				// The second undo takes strength from 0.9 straight back to 0.6, skipping 0.7, and
				// the editor follows.
				Undo(editor);
				Assert.Equal(0.6f, Module1.LayerParam(editor.Scene, 0, "Strength").x, 3);
				Assert.Equal(0.6, strength.Value, 3);
				Undo(editor);
				Undo(editor);
				// By now the added layer is undone too, and there is nothing left to undo.
				Assert.Equal(0u, Module1.LayerCount(editor.Scene));
				Assert.False(editor.Get<ToolStripMenuItem>("tsbUndo").Enabled);
				// The two redos bring back the layer and then its 0.9 strength.
				Redo(editor);
				Redo(editor);
				Assert.Equal(0.9f, Module1.LayerParam(editor.Scene, 0, "Strength").x, 3);
				// A new step after redos clears the redo history, so redo is disabled and its
				// button text loses the step name.
				AddLayer(editor, "Fog", 1);
				Assert.False(editor.Get<ToolStripMenuItem>("tsbRedo").Enabled);
				Assert.Equal("Redo", editor.Get<ToolStripButton>("bnRedo").Text);
			}
		}
	}
}
