/*
 * A modal picker that shows the loaded filters as a category tree and reports the chosen filter as
 * an index. Call FillFilters before showing it, because that builds the tree and clears any
 * earlier choice. Selection events then keep the stored index and the OK button in step.
 */
namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// Lists the filters by category; OK is enabled once a filter is chosen, which FilterIndex
	/// then gives (an index into Module1.Filters).
	/// </summary>
	public unsafe class NewLayerDialog : Form
	{
		public Button bnOk;
		public TreeView tvFilters;
		protected CScene* m_pScene;
		// Kept from the selection, which Mono clears when the dialog closes.
		protected int m_FilterIndex = -1;

		public NewLayerDialog(CScene* pScene, ResourceManager Resources)
		{
			m_pScene = pScene;
			tvFilters = new TreeView();
			tvFilters.SetBounds(8, 8, 264, 300);
			// Keeps the chosen filter highlighted while focus is on a button.
			tvFilters.HideSelection = false;
			tvFilters.AfterSelect += new TreeViewEventHandler(tvFilters_AfterSelect);
			tvFilters.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tvFilters_NodeMouseDoubleClick);
			bnOk = new Button();
			bnOk.Text = "OK";
			bnOk.DialogResult = DialogResult.OK;
			bnOk.SetBounds(110, 316, 76, 26);
			Button bnCancel = new Button();
			bnCancel.Text = "Cancel";
			bnCancel.DialogResult = DialogResult.Cancel;
			bnCancel.SetBounds(196, 316, 76, 26);
			Controls.AddRange(new Control[] { tvFilters, bnOk, bnCancel });
			AcceptButton = bnOk;
			CancelButton = bnCancel;
			Text = Resources.GetString("NewLayerCaption");
			ClientSize = new Size(280, 350);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public int FilterIndex
		{
			get
			{
				return m_FilterIndex;
			}
		}

		/// <summary>
		/// Lists the filters loaded now, under their categories' titles.
		/// </summary>
		public void FillFilters(Func<string, string> CategoryTitle)
		{
			tvFilters.Nodes.Clear();
			for (int i = 0; i < Module1.Filters.Count; i++)
			{
				string title = CategoryTitle(Module1.Filters[i].Category);
				// The category title is also the node key, so the string indexer finds the
				// existing group. For example, filters 0 and 2 of one category share a single
				// group node.
				TreeNode group = tvFilters.Nodes[title] ?? tvFilters.Nodes.Add(title, title);
				// Group nodes get no Tag, so selecting one gives -1.
				group.Nodes.Add(Module1.Filters[i].Name).Tag = i;
			}
			tvFilters.ExpandAll();
			// The old index may not match the rebuilt list.
			m_FilterIndex = -1;
			bnOk.Enabled = false;
		}

		private void tvFilters_AfterSelect(object sender, TreeViewEventArgs e)
		{
			m_FilterIndex = e.Node.Tag != null ? (int)e.Node.Tag : -1;
			bnOk.Enabled = m_FilterIndex != -1;
		}

		private void tvFilters_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Only filter leaves close the dialog. The first click has already set m_FilterIndex
			// through AfterSelect.
			if (e.Node.Tag != null)
				DialogResult = DialogResult.OK;
		}
	}
}
