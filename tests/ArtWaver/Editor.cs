using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ArtWaver;
using Tests.ctrls;

namespace Tests.ArtWaver
{
	/// <summary>
	/// The editor as Main starts it: a scene from the engine and the main window shown on it,
	/// without the startup dialog (its registry value is false). While it is open, the modal
	/// dialogs it shows are answered by the answers the test queued with OnModal, in order; one
	/// that no answer awaits is cancelled. Dispose removes the program's registry key and fails
	/// the test for an unexpected dialog or an answer no dialog took, so nothing outlives a test.
	/// </summary>
	unsafe class Editor : IDisposable
	{
		public CScene* Scene;
		public MainForm Form;

		static readonly Queue<KeyValuePair<Type, Action<Form>>> Answers = new Queue<KeyValuePair<Type, Action<Form>>>();
		static readonly List<Form> Answered = new List<Form>();
		static readonly List<string> Unexpected = new List<string>();
		readonly Timer watcher = new Timer { Interval = 50 };

		public Editor(string openfile = "")
		{
			Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("ArtWaver").SetValue("startup", "false");
			if (SettingsHolder.Instance.ResStrings == null)
				SettingsHolder.Instance.ResStrings = Module1.GetBuildResourceStringManager();
			watcher.Tick += Watch;
			watcher.Start();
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
		/// Queues an answer for the next modal dialog (never the progress dialog that runs the
		/// background work), which must be of type T (a MessageBox or a file dialog when T is
		/// Form). The answer must close the dialog.
		/// </summary>
		public static void OnModal<T>(Action<T> act) where T : Form
		{
			Answers.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f)));
		}

		public static string Res(string name)
		{
			return SettingsHolder.Instance.ResStrings.GetString(name);
		}

		public static void Answer(DialogResult answer)
		{
			OnModal<Form>(f => f.DialogResult = answer);
		}

		/// <summary>
		/// Answers the next message box with OK; the action gets its text.
		/// </summary>
		public static void OnMessage(Action<string> text)
		{
			OnModal<Form>(f =>
			{
				text(Ui.Get<string>(f, "msgbox_text"));
				f.DialogResult = DialogResult.OK;
			});
		}

		/// <summary>
		/// Answers the next file dialog as a user does: types the file's name and presses Save.
		/// </summary>
		public static void SaveAs(string file)
		{
			OnModal<Form>(f =>
			{
				Control[] all = All(f).ToArray();
				all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				all.OfType<Button>().First(b => b.Text == "Save").PerformClick();
			});
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
				foreach (Control d in new[] { c }.Concat(All(c)))
					yield return d;
		}

		static void Watch(object sender, EventArgs e)
		{
			Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !(f is ProcessDialog) && !Answered.Contains(f));
			if (modal == null)
				return;
			// Answered until it hides: a dialog the program shows again is answered again.
			Answered.Add(modal);
			modal.VisibleChanged += Hidden;
			if (Answers.Count > 0 && Answers.Peek().Key.IsInstanceOfType(modal))
				Answers.Dequeue().Value(modal);
			else
			{
				Unexpected.Add(modal.GetType().Name + " \"" + modal.Text + "\"");
				modal.DialogResult = DialogResult.Cancel;
			}
		}

		static void Hidden(object sender, EventArgs e)
		{
			Form dialog = (Form)sender;
			if (dialog.Visible)
				return;
			Answered.Remove(dialog);
			dialog.VisibleChanged -= Hidden;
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
			watcher.Dispose();
			Registry.CurrentUser.OpenSubKey("Software", true).DeleteSubKeyTree("ArtWaver", false);
			string left = string.Join(", ", Unexpected) + (Answers.Count > 0 ? " " + Answers.Count + " answer(s) no dialog took" : "");
			Answers.Clear();
			Answered.Clear();
			Unexpected.Clear();
			Assert.True(left.Length == 0, "Dialogs: " + left);
		}
	}
}
