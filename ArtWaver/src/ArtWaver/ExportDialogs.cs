namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The options of an export as labelled number boxes in one column, with OK and Cancel below.
	/// MainForm's operations read the public boxes after the dialog closes with OK.
	/// </summary>
	public class ExportOptionsDialog : Form
	{
		protected const int ClientWidth = 250;
		protected int m_Top = 8;

		protected NumericUpDown AddNumber(string label, int minimum, int maximum, int value)
		{
			Label text = new Label();
			text.Text = label;
			text.SetBounds(8, m_Top + 3, 150, 18);
			NumericUpDown box = new NumericUpDown();
			box.Minimum = minimum;
			box.Maximum = maximum;
			box.Value = value;
			box.SetBounds(160, m_Top, 80, 22);
			Controls.AddRange(new Control[] { text, box });
			m_Top += 30;
			return box;
		}

		/// <summary>
		/// The buttons under the rows added so far, and the dialog's size and caption.
		/// </summary>
		protected void AddButtons(string caption)
		{
			Button bnOk = new Button();
			bnOk.Text = "OK";
			bnOk.DialogResult = DialogResult.OK;
			bnOk.SetBounds(ClientWidth - 168, m_Top + 8, 76, 26);
			Button bnCancel = new Button();
			bnCancel.Text = "Cancel";
			bnCancel.DialogResult = DialogResult.Cancel;
			bnCancel.SetBounds(ClientWidth - 84, m_Top + 8, 76, 26);
			Controls.AddRange(new Control[] { bnOk, bnCancel });
			AcceptButton = bnOk;
			CancelButton = bnCancel;
			Text = caption;
			ClientSize = new Size(ClientWidth, m_Top + 42);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Puts the value into the box, held within the box's limits.
		/// </summary>
		public static void SetWithinLimits(NumericUpDown box, int value)
		{
			box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
		}

		/// <summary>
		/// Takes what is typed in each number box under parent as its value (within its limits):
		/// Mono's NumericUpDown keeps typed text out of Value until Tab or Enter, so a click on
		/// OK right after typing would lose it.
		/// </summary>
		public static void CommitTypedValues(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				NumericUpDown box = control as NumericUpDown;
				decimal value;
				if (box != null && decimal.TryParse(box.Text, out value))
					box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, Math.Round(value, box.DecimalPlaces)));
				CommitTypedValues(control);
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				CommitTypedValues(this);
			base.OnFormClosing(e);
		}
	}

	/// <summary>
	/// The EXE export: the player's window size and frame rate.
	/// </summary>
	public class ExeDialog : ExportOptionsDialog
	{
		public NumericUpDown nWidth;
		public NumericUpDown nHeight;
		public NumericUpDown nFPS;

		public ExeDialog()
		{
			nWidth = AddNumber("Window width:", 100, 4096, 640);
			nHeight = AddNumber("Window height:", 100, 4096, 480);
			nFPS = AddNumber("Frames per second:", 1, 60, 25);
			AddButtons("Export program");
		}
	}

	/// <summary>
	/// The screensaver export: it fills the screen, so only its frame rate.
	/// </summary>
	public class ScrDialog : ExportOptionsDialog
	{
		public NumericUpDown nFPS;

		public ScrDialog()
		{
			nFPS = AddNumber("Frames per second:", 1, 60, 25);
			AddButtons("Export screensaver");
		}
	}

	/// <summary>
	/// The Flash export: movie size, frame rate and length, the frames' JPEG quality, the zlib
	/// level (0 = uncompressed) and an optional MP3 file played as the movie's sound.
	/// </summary>
	public class SwfDialog : ExportOptionsDialog
	{
		public NumericUpDown nWidth;
		public NumericUpDown nHeight;
		public NumericUpDown nFPS;
		public NumericUpDown nSeconds;
		public NumericUpDown nQuality;
		public NumericUpDown nCompression;
		public TextBox tbSound;

		public SwfDialog()
		{
			nWidth = AddNumber("Width:", 10, 2880, 550);
			nHeight = AddNumber("Height:", 10, 2880, 400);
			nFPS = AddNumber("Frames per second:", 1, 60, 12);
			nSeconds = AddNumber("Seconds:", 1, 600, 5);
			nQuality = AddNumber("JPEG quality (%):", 10, 100, 85);
			nCompression = AddNumber("Compression (0 = none):", 0, 9, 0);
			Label text = new Label();
			text.Text = "MP3 sound (optional):";
			text.SetBounds(8, m_Top + 3, 150, 18);
			tbSound = new TextBox();
			tbSound.SetBounds(8, m_Top + 24, 200, 22);
			Button bnSound = new Button();
			bnSound.Text = "...";
			bnSound.SetBounds(212, m_Top + 23, 30, 24);
			bnSound.Click += new EventHandler(bnSound_Click);
			Controls.AddRange(new Control[] { text, tbSound, bnSound });
			m_Top += 54;
			AddButtons("Export Flash movie");
		}

		private void bnSound_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = SettingsHolder.Instance.ResStrings.GetString("SoundFilter");
			dlg.FileName = tbSound.Text;
			if (dlg.ShowDialog() == DialogResult.OK)
				tbSound.Text = dlg.FileName;
		}
	}

	/// <summary>
	/// The GIF export: size, frame rate and length of the animation.
	/// </summary>
	public class GifDialog : ExportOptionsDialog
	{
		public NumericUpDown nWidth;
		public NumericUpDown nHeight;
		public NumericUpDown nFPS;
		public NumericUpDown nSeconds;

		public GifDialog()
		{
			nWidth = AddNumber("Width:", 10, 1024, 320);
			nHeight = AddNumber("Height:", 10, 1024, 240);
			nFPS = AddNumber("Frames per second:", 1, 30, 10);
			nSeconds = AddNumber("Seconds:", 1, 30, 3);
			AddButtons("Export GIF");
		}
	}
}
