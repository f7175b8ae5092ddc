namespace ArtWaver
{
	using System.Windows.Forms;

	// The export dialogs; their options come with the issue "Exports: image, GIF, SWF, EXE and
	// screensaver".
	public class ExeDialog : Form
	{
	}

	public class ScrDialog : Form
	{
	}

	public class SwfDialog : Form
	{
	}

	public class GifDialog : Form
	{
	}
}
