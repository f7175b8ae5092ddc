namespace ArtWaver
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Runs the main window's background worker while it is shown; the worker's completion
	/// handler closes it.
	/// </summary>
	public class ProcessDialog : Form
	{
		protected BackgroundWorker m_Worker;

		public ProcessDialog(BackgroundWorker Worker)
		{
			m_Worker = Worker;
			ProgressBar bar = new ProgressBar();
			bar.Style = ProgressBarStyle.Marquee;
			bar.SetBounds(16, 16, 268, 24);
			Controls.Add(bar);
			Text = "Please wait...";
			ClientSize = new Size(300, 56);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_Worker.RunWorkerAsync();
		}
	}
}
