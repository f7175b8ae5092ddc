/*
 * Covers the native scene without a window and then the main window's start and close. The first
 * two tests create a scene with Module1, start its engine, set fields directly and delete it. The
 * last two go through Editor, checking the close prompt, the render thread and the startup
 * dialog's registry value.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ArtWaver;

namespace Tests.ArtWaver
{
	public unsafe class StartTests
	{
		[Fact]
		public void ViewRectangleCentresTheZoomedPicture()
		{
			CScene* scene = Module1.NewScene();
			Module1.StartEngine(scene);
			*(int*)((byte*)scene + 72) = 400;
			*(int*)((byte*)scene + 76) = 300;
			Module1.CenterView(scene, 800, 600);
			float* v = (float*)((byte*)scene + 176);
			Assert.Equal(new[] { 200f, 150f, 600f, 450f }, new[] { v[0], v[1], v[2], v[3] });
			*(double*)((byte*)scene + 24) = 400.0;
			Module1.CenterView(scene, 800, 600);
			// Centring puts the scaled picture in the middle of the 800 by 600 area: 400 by 300 at
			// 100% gives left (800 - 400) / 2 = 200, and at 400% the picture is 1600 wide, so left
			// is (800 - 1600) / 2 = -400.
			Assert.Equal(new[] { -400f, -300f, 1200f, 900f }, new[] { v[0], v[1], v[2], v[3] });
			Module1.DeleteScene(scene);
		}

		[Fact]
		public void LayersAreCountedAndRenamedInTheScene()
		{
			CScene* scene = Module1.NewScene();
			Module1.StartEngine(scene);
			std.ParamMap* parameters = Module1.NewMap();
			for (uint i = 0; i < 3; i++)
			{
				std.NativeWideString* name = Module1.NewWideString("layer " + i);
				Module1.NotifyLayerAdd(scene, i, 0, name, true, parameters, null);
				Module1.DestroyWideString(name);
			}
			Assert.Equal(3u, Module1.LayerCount(scene));
			std.NativeWideString* longName = Module1.NewWideString("a name longer than the inline buffer");
			// Renaming with a name longer than the inline buffer must read back whole and leave
			// layer 2's name unchanged.
			Module1.SetLayerName(scene, 1, longName);
			Assert.Equal("a name longer than the inline buffer", Module1.LayerName(scene, 1));
			Assert.Equal("layer 2", Module1.LayerName(scene, 2));
			Module1.DeleteScene(scene);
		}

		[Fact]
		public void MainWindowOpensWithEmptyViewAndClosesOnlyOnYes()
		{
			using (Editor editor = new Editor())
			{
				MainForm form = editor.Form;
				Assert.True(editor.Get<Button>("bnImageOpenHelper").Visible);
				ToolStripMenuItem undo = editor.Get<ToolStripMenuItem>("tsbUndo");
				Assert.False(undo.Enabled);
				Assert.True(editor.Get<ManualResetEvent>("EventLoaded").WaitOne(5000));
				Assert.StartsWith("Solleren ArtWaver RC2 :: noname.arw", form.Text);
				// Answering No keeps the window; only Yes disposes it and stops the render thread.
				Editor.Answer(DialogResult.No);
				form.Close();
				Assert.False(form.IsDisposed);
				Editor.Answer(DialogResult.Yes);
				form.Close();
				Assert.True(form.IsDisposed);
				Assert.False(editor.Get<Thread>("ThreadRender").IsAlive);
			}
		}

		[Fact]
		public void StartupDialogOffersActionsAndRemembersNotToShow()
		{
			using (Editor editor = new Editor())
			{
				// Sets the value to true first, so that the test sees the dialog write "false".
				Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("ArtWaver", true).SetValue("startup", "true");
				Editor.OnModal<StartupDialog>(d =>
				{
					d.cbShow.Checked = false;
					d.Close();
				});
				editor.Call("startupdialogToolStripMenuItem_Click", null, null);
				Assert.Equal("false", Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("ArtWaver").GetValue("startup"));
			}
		}
	}
}
