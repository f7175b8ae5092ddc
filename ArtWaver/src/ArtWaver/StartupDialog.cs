namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// Shown at start: the four things to begin with (action 1 load a picture, 2 open a project,
	/// 3 samples, 4 the web site; 0 when closed without a choice) and whether to show it again,
	/// kept as the registry value "startup" under the program's key.
	/// </summary>
	public class StartupDialog : Form
	{
		public int action;
		public CheckBox cbShow;

		public StartupDialog()
		{
			string[] texts = { "Load a picture", "Open a project", "Samples", "Web site" };
			for (int i = 0; i < texts.Length; i++)
			{
				Button button = new Button();
				button.Text = texts[i];
				button.Tag = i + 1;
				button.SetBounds(20, 16 + i * 40, 220, 30);
				button.Click += new EventHandler(bnAction_Click);
				Controls.Add(button);
			}
			cbShow = new CheckBox();
			cbShow.Text = "Show this dialog at start";
			cbShow.SetBounds(20, 180, 220, 24);
			cbShow.CheckedChanged += new EventHandler(cbShow_CheckedChanged);
			Controls.Add(cbShow);
			Text = "Start";
			ClientSize = new Size(260, 214);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private static RegistryKey ProgramKey()
		{
			return Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("ArtWaver");
		}

		protected override void OnShown(EventArgs e)
		{
			action = 0;
			using (RegistryKey key = ProgramKey())
				cbShow.Checked = key.GetValue("startup", "true").ToString() != "false";
			base.OnShown(e);
		}

		private void bnAction_Click(object sender, EventArgs e)
		{
			action = (int)((Button)sender).Tag;
			DialogResult = DialogResult.OK;
		}

		private void cbShow_CheckedChanged(object sender, EventArgs e)
		{
			using (RegistryKey key = ProgramKey())
				key.SetValue("startup", cbShow.Checked ? "true" : "false");
		}
	}
}
