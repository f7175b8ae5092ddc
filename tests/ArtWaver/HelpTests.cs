/*
 * Drives the Help and Web menu handlers and the filter update. Before the editor starts, the
 * constructor puts stubs/bin first on PATH and names a temporary file in ARTWAVER_OPENED. The
 * programs the handlers launch then record their command lines in that file, which Opened polls.
 * StartServer runs Python's http.server on a free loopback port over stubs/update-server and
 * points UpdateFiltersDialog.Server at it. Dispose restores every setting captured in the fields,
 * even when the editor's own checks fail.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ArtWaver;
using Tests.ctrls;

namespace Tests.ArtWaver
{
	/// <summary>
	/// The Help and Web menus: what they open goes through the viewer stand-ins in stubs/bin,
	/// filter updates come from the stand-in server in stubs/update-server (both copied beside the
	/// tests). Dispose puts back what a test changed: the filters, the server's address, PATH.
	/// </summary>
	public unsafe class HelpTests : IDisposable
	{
		static readonly string Here = Path.GetDirectoryName(typeof(HelpTests).Assembly.Location);
		static readonly string Filters = Path.Combine(Here, "filters");
		static readonly string[] Offered = { "aurora.flt", "neon.flt" };
		/// <summary>
		/// A fresh GUID per test instance gives each test its own record file.
		/// </summary>
		readonly string opened = Path.Combine(Path.GetTempPath(), "artwaver-opened-" + Guid.NewGuid());
		/// <summary>
		/// PATH and the server address are read before anything changes them, so Dispose can put
		/// them back.
		/// </summary>
		readonly string path = Environment.GetEnvironmentVariable("PATH");
		readonly string address = UpdateFiltersDialog.Server;
		readonly Editor editor;
		Process server;
		string message;

		public HelpTests()
		{
			// The ':' separator is the Unix PATH form. Putting the bin folder first makes its
			// programs win over system ones of the same name.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(Here, "stubs", "bin") + ":" + path);
			Environment.SetEnvironmentVariable("ARTWAVER_OPENED", opened);
			editor = new Editor();
		}

		public void Dispose()
		{
			// The finally block restores state even when editor.Dispose fails the test over an
			// unexpected dialog.
			try
			{
				editor.Dispose();
			}
			finally
			{
				if (server != null)
				{
					server.Kill();
					server.WaitForExit(5000);
				}
				// File.Delete does nothing for a missing file, so this works whether or not a test
				// installed filters. Reloading puts Module1.Filters back in step with the folder.
				foreach (string name in Offered)
					File.Delete(Path.Combine(Filters, name));
				Module1.LoadFilters(Filters);
				File.Delete(opened);
				UpdateFiltersDialog.Server = address;
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		// What the viewer stand-ins recorded, once count lines (Process.Start does not wait).
		string[] Opened(int count)
		{
			string[] lines = new string[0];
			// Polls every 50 ms, up to 600 tries (about 30 s). It returns once count lines exist
			// or time runs out, so a short result shows up in the caller's assertion.
			for (int i = 0; i < 600 && lines.Length < count; i++, Thread.Sleep(50))
				lines = File.Exists(opened) ? File.ReadAllLines(opened) : lines;
			return lines;
		}

		void AnswerMessage()
		{
			message = null;
			Editor.OnMessage(m => message = m);
		}

		void Startup(int action)
		{
			// The startup dialog's buttons carry their action number in Tag, and the button
			// matching action is clicked.
			Editor.OnModal<StartupDialog>(d => d.Controls.OfType<Button>().First(b => (int)b.Tag == action).PerformClick());
			editor.Call("startupdialogToolStripMenuItem_Click", null, EventArgs.Empty);
		}

		static int FreePort()
		{
			// Port 0 makes the system choose an unused port. The port is released at once, for the
			// server to bind or to be left with no listener.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		void StartServer()
		{
			int port = FreePort();
			ProcessStartInfo info = new ProcessStartInfo("python3", "-c \"import sys; print(sys.executable)\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			// python3 may be a launcher (pyenv's shim) that leaves the interpreter running as
			// another process: the interpreter itself is started, so that Kill stops it.
			using (Process probe = Process.Start(info))
				info.FileName = probe.StandardOutput.ReadToEnd().Trim();
			info.Arguments = "-m http.server --bind 127.0.0.1 " + port + " --directory \"" + Path.Combine(Here, "stubs", "update-server") + "\"";
			server = Process.Start(info);
			UpdateFiltersDialog.Server = "http://127.0.0.1:" + port + "/";
			// Waits up to 100 tries, 100 ms apart (about 10 s), until a connection succeeds. If
			// none does, the method simply returns and the test's own checks fail.
			for (int i = 0; i < 100; i++, Thread.Sleep(100))
			{
				try
				{
					using (new TcpClient("127.0.0.1", port))
						return;
				}
				catch (SocketException)
				{
				}
			}
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			string version = null;
			Editor.OnModal<AboutDialog>(d =>
			{
				version = d.vlabel.Text;
				d.DialogResult = DialogResult.OK;
			});
			editor.Call("aboutToolStripMenuItem_Click", null, EventArgs.Empty);
			Assert.Equal("1.3", version);
		}

		[Fact]
		public void HelpLicenseAndSamplesOpenInTheViewer()
		{
			string help = Path.Combine(Application.StartupPath, "artwaver.chm");
			string license = Path.Combine(Application.StartupPath, "license.rtf");
			string samples = Path.Combine(Application.StartupPath, "samples");
			// Empty files are enough for the handlers to find them; only what gets launched is
			// checked.
			File.WriteAllText(help, "");
			File.WriteAllText(license, "");
			Directory.CreateDirectory(samples);
			try
			{
				editor.Call("contentsToolStripMenuItem_Click", null, EventArgs.Empty);
				// Waiting for each line before the next call keeps the recorded order, since
				// launched programs run asynchronously.
				Opened(1);
				editor.Call("MainForm_KeyDown", null, new KeyEventArgs(Keys.F1));
				Opened(2);
				editor.Call("licenseToolStripMenuItem_Click", null, EventArgs.Empty);
				Opened(3);
				editor.Call("samplesToolStripMenuItem_Click", null, EventArgs.Empty);
				Opened(4);
				Startup(3);
				// F1 opens the help just as the menu does, and startup action 3 opens the samples
				// folder just as its menu item does.
				Assert.Equal(new[] { "xdg-open " + help, "xdg-open " + help, "xdg-open " + license, "iexplore " + samples, "iexplore " + samples }, Opened(5));
			}
			finally
			{
				File.Delete(help);
				File.Delete(license);
				Directory.Delete(samples);
			}
		}

		[Fact]
		public void MissingHelpLicenseAndSamplesAreReported()
		{
			string[] handlers = { "contentsToolStripMenuItem_Click", "licenseToolStripMenuItem_Click", "samplesToolStripMenuItem_Click" };
			string[] messages = { "HelpNotFound", "LicenseNotFound", "SamplesNotFound" };
			for (int i = 0; i < handlers.Length; i++)
			{
				AnswerMessage();
				editor.Call(handlers[i], null, EventArgs.Empty);
				Assert.Equal(Editor.Res(messages[i]), message);
			}
			// No program was launched for any of the missing files.
			Assert.False(File.Exists(opened));
		}

		[Fact]
		public void RegistrationShowsTheDemoNoticeWhoseBuyAndLinkOpenThePurchasePage()
		{
			bool stillShown = false;
			Editor.OnModal<RegDialog>(d =>
			{
				Ui.Get<TextBox>(d, "tbSerial").Text = "1234-5678";
				Ui.Get<Button>(d, "button2").PerformClick();
				// With a serial entered, button2 leaves the dialog open with no result.
				stillShown = d.Visible && d.DialogResult == DialogResult.None;
				Ui.Call(d, "linkLabel1_LinkClicked", null, null);
				Ui.Get<Button>(d, "button1").PerformClick();
			});
			editor.Call("pRegistration_Click", null, EventArgs.Empty);
			Assert.True(stillShown);
			string[] opened = Opened(2);
			// Exactly two launches are recorded, so the serial button opened nothing.
			Assert.Equal(2, opened.Length);
			Assert.StartsWith("xdg-open https://", opened[0]);
			Assert.Equal(opened[0], opened[1]);
		}

		[Fact]
		public void StartupActionFourOpensTheWebSite()
		{
			Startup(4);
			Assert.Equal(new[] { "xdg-open " + Editor.Res("AWSite") }, Opened(1));
		}

		[Fact]
		public void NewFiltersAreListedDownloadedAndOfferedForLayers()
		{
			StartServer();
			string[] listed = null;
			Editor.OnModal<UpdateFiltersDialog>(d =>
			{
				listed = d.clbFilters.Items.Cast<object>().Select(o => o.ToString()).ToArray();
				// Only the first listed filter is checked, so only aurora.flt is downloaded. OK is
				// chosen only when bnOk allows it, otherwise Cancel.
				d.clbFilters.SetItemChecked(0, true);
				d.DialogResult = d.bnOk.Enabled ? DialogResult.OK : DialogResult.Cancel;
			});
			editor.Call("updateFiltersToolStripMenuItem_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "aurora", "neon" }, listed);
			Assert.True(File.Exists(Path.Combine(Filters, "aurora.flt")));
			Assert.False(File.Exists(Path.Combine(Filters, "neon.flt")));
			int aurora = Module1.Filters.FindIndex(f => f.Name == "Aurora");
			// The downloaded filter is loaded into Module1.Filters with its three parameters.
			Assert.Equal(3, Module1.Filters[aurora].Params.Count);
			Editor.OnModal<NewLayerDialog>(d =>
			{
				// The new filter appears in the group titled by resource FilterGroup7.
				d.tvFilters.SelectedNode = d.tvFilters.Nodes[Editor.Res("FilterGroup7")].Nodes.Cast<TreeNode>().First(n => n.Text == "Aurora");
				d.DialogResult = DialogResult.OK;
			});
			editor.Call("PerformAddLayer", 0);
			Assert.Equal(1u, Module1.LayerCount(editor.Scene));
			// The first int of the layer record must equal Aurora's index in Module1.Filters.
			Assert.Equal(aurora, *(int*)Module1.LayerVectorAt((std.LayerVector*)((byte*)editor.Scene + 8), 0));
		}

		[Fact]
		public void NothingNewOrNoServerIsReportedAndChangesNothing()
		{
			StartServer();
			foreach (string name in Offered)
				File.Copy(Path.Combine(Here, "stubs", "update-server", name), Path.Combine(Filters, name));
			Module1.LoadFilters(Filters);
			foreach (string answer in new[] { "NoNewFilters", "UpdateServerDown" })
			{
				AnswerMessage();
				editor.Call("updateFiltersToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.Equal(Editor.Res(answer), message);
				// Neither answer may add or remove a filter, in memory or on disk.
				Assert.Equal(7, Module1.Filters.Count);
				Assert.Equal(7, Directory.GetFiles(Filters, "*.flt").Length);
				// A fresh free port has no listener, so the second pass gets UpdateServerDown.
				UpdateFiltersDialog.Server = "http://127.0.0.1:" + FreePort() + "/";
			}
		}
	}
}
