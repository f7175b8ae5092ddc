namespace ArtWaver
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Drawing;
	using System.IO;
	using System.Net;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// Offers the filters the update server has and filters/ beside the program has not.
	/// CheckForUpdates (in the main window's worker) reads the server's list, filters.txt, one .flt
	/// name a line; HasUpdates tells the user when there is nothing to offer; the dialog lists the
	/// rest to tick; on OK, DownloadUpdates (in the worker) fetches the ticked ones into filters/
	/// and adds them to Module1.Filters. The server's address is the setting UpdateServer in the
	/// program's .config.
	/// </summary>
	public class UpdateFiltersDialog : Form
	{
		public static string Server = ConfigurationManager.AppSettings["UpdateServer"];
		public CheckedListBox clbFilters;
		public Button bnOk;
		protected ResourceManager m_Resources;
		protected List<string> m_Offered = new List<string>();
		protected List<string> m_Chosen = new List<string>();
		protected bool m_bServerDown;

		public UpdateFiltersDialog(ResourceManager Resources)
		{
			m_Resources = Resources;
			Label prompt = new Label();
			prompt.Text = Resources.GetString("UpdateFiltersPrompt");
			prompt.SetBounds(8, 8, 264, 20);
			clbFilters = new CheckedListBox();
			clbFilters.CheckOnClick = true;
			clbFilters.SetBounds(8, 30, 264, 160);
			clbFilters.ItemCheck += new ItemCheckEventHandler(clbFilters_ItemCheck);
			bnOk = new Button();
			bnOk.Text = "OK";
			bnOk.DialogResult = DialogResult.OK;
			bnOk.SetBounds(110, 198, 76, 26);
			Button bnCancel = new Button();
			bnCancel.Text = "Cancel";
			bnCancel.DialogResult = DialogResult.Cancel;
			bnCancel.SetBounds(196, 198, 76, 26);
			Controls.AddRange(new Control[] { prompt, clbFilters, bnOk, bnCancel });
			AcceptButton = bnOk;
			CancelButton = bnCancel;
			Text = Resources.GetString("UpdateFiltersCaption");
			ClientSize = new Size(280, 232);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private static string FiltersFolder
		{
			get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "filters"); }
		}

		/// <summary>
		/// Asks the server for its list and keeps the filters not installed yet (runs in the worker).
		/// </summary>
		public void CheckForUpdates()
		{
			m_Offered.Clear();
			m_bServerDown = false;
			try
			{
				using (WebClient client = new WebClient())
				{
					foreach (string line in client.DownloadString(new Uri(new Uri(Server), "filters.txt")).Split('\n'))
					{
						string name = Path.GetFileName(line.Trim());
						if (name.EndsWith(".flt", StringComparison.OrdinalIgnoreCase) && !File.Exists(Path.Combine(FiltersFolder, name)) && !m_Offered.Contains(name))
							m_Offered.Add(name);
					}
				}
			}
			catch (Exception)
			{
				// No address, no server or no list: nothing is offered.
				m_bServerDown = true;
			}
		}

		/// <summary>
		/// True when there are filters to offer; otherwise tells the user why not.
		/// </summary>
		public bool HasUpdates()
		{
			if (m_bServerDown)
				MessageBox.Show(m_Resources.GetString("UpdateServerDown"), m_Resources.GetString("WarningCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			else if (m_Offered.Count == 0)
				MessageBox.Show(m_Resources.GetString("NoNewFilters"), m_Resources.GetString("SystemReportCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return !m_bServerDown && m_Offered.Count > 0;
		}

		/// <summary>
		/// Fetches the ticked filters into filters/ and adds them to Module1.Filters (runs in the
		/// worker). They are appended rather than all re-read with Module1.LoadFilters: the layers
		/// keep the indices of their filters, and the render thread reads the list meanwhile.
		/// </summary>
		public void DownloadUpdates()
		{
			using (WebClient client = new WebClient())
			{
				foreach (string name in m_Chosen)
				{
					string file = Path.Combine(FiltersFolder, name);
					try
					{
						client.DownloadFile(new Uri(new Uri(Server), name), file);
						Module1.Filters.Add(Filter.Load(file));
					}
					catch (Exception)
					{
						// A filter that did not arrive whole stays out.
						if (File.Exists(file))
							File.Delete(file);
					}
				}
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				clbFilters.Items.Clear();
				foreach (string name in m_Offered)
					clbFilters.Items.Add(Path.GetFileNameWithoutExtension(name));
				bnOk.Enabled = false;
			}
			base.OnVisibleChanged(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			m_Chosen.Clear();
			foreach (int index in clbFilters.CheckedIndices)
				m_Chosen.Add(m_Offered[index]);
			base.OnFormClosing(e);
		}

		private void clbFilters_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			bnOk.Enabled = clbFilters.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0;
		}
	}
}
