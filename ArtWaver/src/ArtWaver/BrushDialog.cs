namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ctrls;

	/// <summary>
	/// The brush size, beside the main window. Closing it only hides it and unchecks the
	/// toolbar button that shows it.
	/// </summary>
	public class BrushDialog : Form
	{
		public vec1editor vcBrushSize;
		protected ToolStripButton m_Button;

		public BrushDialog(ToolStripButton Button)
		{
			m_Button = Button;
			vcBrushSize = new vec1editor();
			vcBrushSize.Location = new Point(8, 8);
			vcBrushSize.MaxValue = 100;
			vcBrushSize.MinValue = 1;
			vcBrushSize.Value = 20;
			vcBrushSize.Info = "Brush size";
			Controls.Add(vcBrushSize);
			Text = "Brush";
			ClientSize = new Size(156, 57);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(240, 120);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				m_Button.Checked = false;
			}
			base.OnFormClosing(e);
		}
	}
}
