namespace ArtWaver
{
	using System;
	using System.Resources;
	using System.Windows.Forms;

	// The filter update list; completed with the issue "Help, registration, startup actions and
	// filter updates".
	public class UpdateFiltersDialog : Form
	{
		public UpdateFiltersDialog(ResourceManager Resources)
		{
		}

		public void CheckForUpdates()
		{
			throw new NotImplementedException("Help, registration, startup actions and filter updates");
		}

		public void DownloadUpdates()
		{
			throw new NotImplementedException("Help, registration, startup actions and filter updates");
		}
	}
}
