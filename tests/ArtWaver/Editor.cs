using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using ArtWaver;
using Tests.ctrls;

namespace Tests.ArtWaver
{
	/// <summary>
	/// The editor as Main starts it: a scene from the engine and the main window shown on it,
	/// without the startup dialog (its registry value is false).
	/// </summary>
	unsafe class Editor : IDisposable
	{
		public CScene* Scene;
		public MainForm Form;

		public Editor(string openfile = "")
		{
			Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("ArtWaver").SetValue("startup", "false");
			if (SettingsHolder.Instance.ResStrings == null)
				SettingsHolder.Instance.ResStrings = Module1.GetBuildResourceStringManager();
			Scene = Module1.NewScene();
			Form = new MainForm(Scene, openfile);
			Form.Show();
			Application.DoEvents();
		}

		public object Call(string name, params object[] args)
		{
			return Ui.Call(Form, name, args);
		}

		public T Get<T>(string name)
		{
			return Ui.Get<T>(Form, name);
		}

		public void Set(string name, object value)
		{
			typeof(MainForm).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Form, value);
		}

		/// <summary>
		/// Answers the next modal dialog of type T (a MessageBox when T is Form; never the progress
		/// dialog that runs the background work) with act as soon as it shows.
		/// </summary>
		public static void OnModal<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T modal = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible && (typeof(T) == typeof(ProcessDialog) || !(f is ProcessDialog)));
				if (modal == null)
					return;
				timer.Dispose();
				act(modal);
			};
			timer.Start();
		}

		public static void Answer(DialogResult answer)
		{
			OnModal<Form>(f => f.DialogResult = answer);
		}

		public void Dispose()
		{
			// Closing the shown window disposes it, once.
			if (!Form.IsDisposed)
			{
				Set("m_bIgnoreExitQuestion", true);
				Form.Close();
			}
			Module1.DeleteScene(Scene);
		}
	}
}
