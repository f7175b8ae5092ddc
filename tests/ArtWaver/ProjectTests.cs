using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ArtWaver;
using ctrls;
using Tests.ctrls;

namespace Tests.ArtWaver
{
	public unsafe class ProjectTests
	{
		static string Temp(string name)
		{
			return Path.Combine(Path.GetTempPath(), name);
		}

		/// <summary>
		/// A picture and three layers: the second hidden, the first with a painted mask, the third
		/// with a changed parameter.
		/// </summary>
		static Editor Project()
		{
			Editor editor = LayerTests.WithLayers("Water", "Fire", "Fog");
			LayerList list = editor.Get<LayerList>("lbLayers");
			((vec1editor)editor.Get<Control>("plEditor").Controls["valCtrl1"]).Value = 0.35;
			list.SelectedIndex = 1;
			editor.Call("showHideToolStripMenuItem_Click", null, null);
			editor.Get<TextBox>("tbLayerName").Text = "Flames";
			using (Graphics g = Graphics.FromImage(Module1.LayerMask(editor.Scene, 0)))
				g.FillRectangle(Brushes.Black, 3, 4, 10, 5);
			return editor;
		}

		static string Describe(Editor editor)
		{
			string text = *(int*)((byte*)editor.Scene + 72) + "x" + *(int*)((byte*)editor.Scene + 76);
			LayerList list = editor.Get<LayerList>("lbLayers");
			for (int i = 0; i < Module1.LayerCount(editor.Scene); i++)
			{
				byte* layer = (byte*)Module1.LayerVectorAt((std.LayerVector*)((byte*)editor.Scene + 8), (uint)i);
				text += "|" + Module1.LayerName(editor.Scene, i) + "," + Module1.Filters[*(int*)layer].Name + "," + *(int*)(layer + 4) + "," + list.Items[i] + "," + ((LayerItem)list.Items[i]).Visible;
				foreach (FilterParam p in Module1.Filters[*(int*)layer].Params)
				{
					sVector4 v = Module1.LayerParam(editor.Scene, i, p.Name);
					text += "," + v.x + ";" + v.y + ";" + v.z + ";" + v.w;
				}
				Bitmap mask = Module1.LayerMask(editor.Scene, i);
				for (int y = 0; y < mask.Height; y += 3)
					for (int x = 0; x < mask.Width; x += 3)
						text += mask.GetPixel(x, y).R == 0 ? "0" : "1";
			}
			return text + "|" + Module1.ScenePicture(editor.Scene).GetPixel(7, 7);
		}

		static void Save(Editor editor, string file)
		{
			SettingsHolder.Instance.LastOpenedProject = file;
			editor.Call("bnSave_Click", null, null);
		}

		[Fact]
		public void SavedProjectOpensTheSameAfterNew()
		{
			string file = Temp("aw-project.arw");
			using (Editor editor = Project())
			{
				string before = Describe(editor);
				Save(editor, file);
				Assert.EndsWith(":: aw-project.arw", editor.Form.Text);
				Editor.Answer(DialogResult.Yes);
				editor.Call("bnNew_Click", null, null);
				Assert.Equal(0u, Module1.LayerCount(editor.Scene));
				Assert.Equal(-1, *(int*)((byte*)editor.Scene + 32));
				Assert.False(editor.Get<ToolStripMenuItem>("tsbUndo").Enabled);
				Assert.True(editor.Get<Button>("bnImageOpenHelper").Visible);
				Assert.EndsWith(":: noname.arw", editor.Form.Text);
				string fresh = Temp("aw-new.arw");
				Editor.SaveAs(fresh);
				editor.Call("bnSave_Click", null, null);
				Assert.True(File.Exists(fresh));
				Assert.EndsWith(":: aw-new.arw", editor.Form.Text);
				Editor.Answer(DialogResult.Yes);
				DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
				editor.Call("plView_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
				Assert.Equal(before, Describe(editor));
				Assert.Equal(0, editor.Get<LayerList>("lbLayers").SelectedIndex);
				Assert.False(editor.Get<ToolStripMenuItem>("tsbUndo").Enabled);
				Assert.EndsWith(":: aw-project.arw", editor.Form.Text);
			}
			using (Editor started = new Editor(file))
				Assert.Equal(3u, Module1.LayerCount(started.Scene));
		}

		[Fact]
		public void TruncatedOrForeignFileLeavesTheProject()
		{
			string file = Temp("aw-whole.arw");
			using (Editor editor = Project())
			{
				Save(editor, file);
				string before = Describe(editor);
				byte[] bytes = File.ReadAllBytes(file);
				File.WriteAllBytes(Temp("aw-cut.arw"), new ArraySegment<byte>(bytes, 0, bytes.Length - 40).ToArray());
				File.WriteAllText(Temp("aw-foreign.arw"), "PK this is something else");
				foreach (string bad in new[] { "aw-cut.arw", "aw-foreign.arw" })
				{
					string message = null;
					Editor.Answer(DialogResult.Yes);
					Editor.OnMessage(m => message = m);
					editor.Call("LoadProjectOrImageFile", Temp(bad), true);
					Assert.Equal(Editor.Res("OpenProjectError"), message);
					Assert.Equal(before, Describe(editor));
					Assert.Equal(file, SettingsHolder.Instance.LastOpenedProject);
				}
				Assert.True(editor.Get<ToolStripMenuItem>("tsbUndo").Enabled);
			}
		}

		/// <summary>
		/// The running copy's side of a second start: on activation it takes the file left in the
		/// "open" key, asks before closing its project and opens the file.
		/// </summary>
		[Fact]
		public void ActivatedEditorOpensTheFileASecondStartLeft()
		{
			string file = Temp("aw-left.arw");
			using (Editor editor = Project())
			{
				string before = Describe(editor);
				Save(editor, file);
				Editor.Answer(DialogResult.Yes);
				editor.Call("bnNew_Click", null, null);
				Registry.CurrentUser.CreateSubKey(@"Software\ArtWaver\open").SetValue("file", file);
				string question = null;
				Editor.OnModal<Form>(f =>
				{
					question = Ui.Get<string>(f, "msgbox_text");
					f.DialogResult = DialogResult.Yes;
				});
				editor.Call("MainForm_Activated", null, EventArgs.Empty);
				Assert.Equal(Editor.Res("CloseProjectConfirm"), question);
				Assert.Equal(before, Describe(editor));
				Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\ArtWaver\open"));
			}
		}

		/// <summary>
		/// Two starts of the editor as processes, as a user starts it: the first waits at the demo
		/// notice, the second, with a project, finds it, leaves the file in the "open" key and
		/// ends without a window. The first is running once PrepareRun has made the program's key
		/// (after it looked for another copy). The program runs as a copy of a name of its own, so
		/// that a copy started elsewhere meanwhile is not taken for the first.
		/// </summary>
		[Fact]
		public void SecondStartLeavesItsFileToTheRunningCopyAndEnds()
		{
			string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
			string exe = Path.Combine(folder, "ArtWaver-" + Guid.NewGuid().ToString("N") + ".exe");
			string file = Temp("aw-handoff.arw");
			File.Copy(Path.Combine(folder, "ArtWaver.exe"), exe);
			Registry.CurrentUser.OpenSubKey("Software", true).DeleteSubKeyTree("ArtWaver", false);
			// Started through a wrapper, as xvfb-run starts it: the wrapper is not a running copy.
			Process first = Process.Start(new ProcessStartInfo("timeout", "600 mono \"" + exe + "\"") { UseShellExecute = false });
			Process second = null;
			try
			{
				for (int i = 0; i < 600 && Registry.CurrentUser.OpenSubKey(@"Software\ArtWaver") == null; i++)
					System.Threading.Thread.Sleep(100);
				second = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false });
				Assert.True(second.WaitForExit(60000));
				Assert.Equal(file, Registry.CurrentUser.OpenSubKey(@"Software\ArtWaver\open").GetValue("file"));
			}
			finally
			{
				foreach (Process copy in new[] { first, second })
					if (copy != null && !copy.HasExited)
					{
						// A plain kill, which the wrapper passes on to the copy it runs.
						Process.Start("kill", copy.Id.ToString()).WaitForExit();
						copy.WaitForExit();
					}
				File.Delete(exe);
				Registry.CurrentUser.OpenSubKey("Software", true).DeleteSubKeyTree("ArtWaver", false);
			}
		}
	}
}
