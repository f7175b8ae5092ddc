// Stand-in for the player that ArtWaver's EXE and screensaver exports are built on (the original
// shipped a player of its own). An export is this program with a scene appended (see
// MainForm.WritePlayer): it reads the scene back from its own file, loads it into an engine scene
// through the editor's Module1 and shows its animation through the renderer stand-in, in a window
// of the exported size, or for a screensaver with /s full screen until a key or a mouse move.
// It runs with mono wherever the export lies: ArtWaver.exe, its libraries and filters/ come from
// the editor's folder named in the appended trailer.
namespace ArtWaverPlayer
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows.Forms;
	using ArtWaver;

	/// <summary>
	/// What an export appends to the player: the project (.arw bytes) and the options.
	/// </summary>
	public class AppendedScene
	{
		public byte[] Project;
		public int Width;
		public int Height;
		public int FramesPerSecond;
		public bool ScreenSaver;
		public string EditorFolder;

		/// <summary>
		/// Reads the project and the trailer from the end of the file, or null when none is there:
		/// the project, the trailer (project length Int64, width, height, frames per second Int32s,
		/// screensaver Boolean, editor folder String), the trailer's length (Int32), "ARWSCENE".
		/// </summary>
		public static AppendedScene Read(string file)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				Stream stream = reader.BaseStream;
				if (stream.Length < 12)
					return null;
				stream.Seek(-12, SeekOrigin.End);
				int trailer = reader.ReadInt32();
				if (Encoding.ASCII.GetString(reader.ReadBytes(8)) != "ARWSCENE" || trailer < 8 || trailer > stream.Length - 12)
					return null;
				long start = stream.Length - 12 - trailer;
				stream.Seek(start, SeekOrigin.Begin);
				AppendedScene scene = new AppendedScene();
				long length = reader.ReadInt64();
				scene.Width = reader.ReadInt32();
				scene.Height = reader.ReadInt32();
				scene.FramesPerSecond = reader.ReadInt32();
				scene.ScreenSaver = reader.ReadBoolean();
				scene.EditorFolder = reader.ReadString();
				if (length < 0 || length > start)
					return null;
				stream.Seek(start - length, SeekOrigin.Begin);
				scene.Project = reader.ReadBytes((int)length);
				return scene;
			}
		}
	}

	static class Program
	{
		static string s_EditorFolder;

		[STAThread]
		static int Main(string[] args)
		{
			AppendedScene appended = AppendedScene.Read(Assembly.GetExecutingAssembly().Location);
			if (appended == null)
			{
				MessageBox.Show("No ArtWaver scene is appended to this player.", "ArtWaver player");
				return 1;
			}
			s_EditorFolder = appended.EditorFolder;
			AppDomain.CurrentDomain.AssemblyResolve += ResolveFromEditor;
			string mode = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
			if (appended.ScreenSaver && mode.StartsWith("/p"))
				return 0;
			if (appended.ScreenSaver && mode.StartsWith("/c"))
			{
				MessageBox.Show("This screensaver has no options.", "ArtWaver");
				return 0;
			}
			return Play(appended);
		}

		/// <summary>
		/// ArtWaver.exe and what it needs, from the editor's folder when they are not beside the
		/// export.
		/// </summary>
		static Assembly ResolveFromEditor(object sender, ResolveEventArgs e)
		{
			string name = new AssemblyName(e.Name).Name;
			foreach (string extension in new[] { ".exe", ".dll" })
			{
				string file = Path.Combine(s_EditorFolder, name + extension);
				if (File.Exists(file))
					return Assembly.LoadFrom(file);
			}
			return null;
		}

		// Kept apart from Main, so that the editor's types are looked up only once
		// ResolveFromEditor is in place.
		[MethodImpl(MethodImplOptions.NoInlining)]
		static unsafe int Play(AppendedScene appended)
		{
			CScene* scene = Module1.NewScene();
			if (Module1.StartEngine(scene) != 0 && !Module1.LoadFilters(Path.Combine(appended.EditorFolder, "filters")))
			{
				MessageBox.Show("The ArtWaver filters were not found in " + appended.EditorFolder + ".", "ArtWaver player");
				return 1;
			}
			string project = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(project, appended.Project);
				Module1.LoadScene(scene, project);
			}
			finally
			{
				File.Delete(project);
			}
			Application.EnableVisualStyles();
			Application.Run(new PlayerForm(scene, appended));
			Module1.DeleteScene(scene);
			return 0;
		}
	}

	/// <summary>
	/// Shows a frame of the scene at the window's size every 1/FPS s.
	/// </summary>
	unsafe class PlayerForm : Form
	{
		CScene* m_Scene;
		Bitmap m_Frame;
		Stopwatch m_Clock = Stopwatch.StartNew();
		Timer m_Timer = new Timer();
		bool m_FullScreen;
		Point? m_Mouse;

		public PlayerForm(CScene* scene, AppendedScene appended)
		{
			m_Scene = scene;
			m_FullScreen = appended.ScreenSaver;
			Text = "ArtWaver";
			BackColor = Color.Black;
			// Not DoubleBuffered: Mono then shows a borderless window's 24-bit frames black. Each
			// frame covers the window, so the background is left unpainted instead, not to flicker.
			if (m_FullScreen)
			{
				FormBorderStyle = FormBorderStyle.None;
				StartPosition = FormStartPosition.Manual;
				Bounds = Screen.PrimaryScreen.Bounds;
				TopMost = true;
				Cursor.Hide();
			}
			else
			{
				ClientSize = new Size(appended.Width, appended.Height);
				StartPosition = FormStartPosition.CenterScreen;
			}
			m_Timer.Interval = Math.Max(1, 1000 / Math.Max(1, appended.FramesPerSecond));
			m_Timer.Tick += (s, e) => NextFrame();
			m_Timer.Start();
		}

		void NextFrame()
		{
			if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;
			Bitmap previous = m_Frame;
			m_Frame = Renderer.Frame(m_Scene, ClientSize.Width, ClientSize.Height, m_Clock.Elapsed.TotalSeconds);
			previous?.Dispose();
			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (m_Frame == null)
				base.OnPaintBackground(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_Frame != null)
				e.Graphics.DrawImageUnscaled(m_Frame, 0, 0);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (m_FullScreen)
				Close();
			base.OnKeyDown(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_FullScreen)
				Close();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// The first move only tells where the pointer rests; one of more than a few pixels from
		/// there ends the screensaver.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_FullScreen)
			{
				if (m_Mouse == null)
					m_Mouse = e.Location;
				else if (Math.Abs(e.X - m_Mouse.Value.X) + Math.Abs(e.Y - m_Mouse.Value.Y) > 4)
					Close();
			}
			base.OnMouseMove(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Timer.Dispose();
				m_Frame?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
