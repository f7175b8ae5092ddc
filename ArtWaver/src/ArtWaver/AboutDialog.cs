/*
 * Builds a fixed-size modal about box, centred on its parent, with the name from resources in bold
 * 14-point type, an empty version label and an OK button that closes it with DialogResult.OK.
 */
namespace ArtWaver
{
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// The program's name and, in vlabel, its version.
	/// </summary>
	public class AboutDialog : Form
	{
		/// <summary>
		/// The constructor never sets its text; the code that creates the dialog fills it in.
		/// </summary>
		public Label vlabel;

		public AboutDialog(ResourceManager Resources)
		{
			Label name = new Label();
			name.Text = Resources.GetString("AboutName");
			name.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
			name.SetBounds(16, 16, 268, 30);
			vlabel = new Label();
			vlabel.SetBounds(16, 50, 268, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(110, 80, 80, 26);
			Controls.AddRange(new Control[] { name, vlabel, ok });
			// With this set, Enter also closes the dialog with OK.
			AcceptButton = ok;
			Text = Resources.GetString("AboutCaption");
			ClientSize = new Size(300, 118);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
