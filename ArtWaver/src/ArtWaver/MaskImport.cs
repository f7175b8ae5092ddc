/*
 * Builds a greyscale mask from an image file at a requested size and previews it in a fixed dialog
 * with OK and Cancel. LoadMask draws the file through a colour matrix into a new bitmap. Only on
 * success does that bitmap replace Mask and the preview.
 */
namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	/// <summary>
	/// Shows the mask an image makes (its grey levels, at the picture's size) before it is used.
	/// </summary>
	public class MaskImport : Form
	{
		public Bitmap Mask;
		protected PictureBox pbPreview;

		public MaskImport()
		{
			pbPreview = new PictureBox();
			pbPreview.SetBounds(8, 8, 256, 256);
			pbPreview.SizeMode = PictureBoxSizeMode.Zoom;
			pbPreview.BackColor = Color.Black;
			Button bnOk = new Button();
			bnOk.Text = "OK";
			bnOk.DialogResult = DialogResult.OK;
			bnOk.SetBounds(102, 272, 76, 26);
			Button bnCancel = new Button();
			bnCancel.Text = "Cancel";
			bnCancel.DialogResult = DialogResult.Cancel;
			bnCancel.SetBounds(188, 272, 76, 26);
			Controls.AddRange(new Control[] { pbPreview, bnOk, bnCancel });
			AcceptButton = bnOk;
			CancelButton = bnCancel;
			Text = "Mask";
			ClientSize = new Size(272, 306);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Makes Mask from the image file; false when it is not a readable image.
		/// </summary>
		public bool LoadMask(string FileName, int Width, int Height)
		{
			// A Bitmap of zero or negative size throws, so each side is at least 1; a Width of 0
			// gives a 1-pixel-wide mask.
			Bitmap mask = new Bitmap(Math.Max(1, Width), Math.Max(1, Height), PixelFormat.Format32bppArgb);
			try
			{
				using (Bitmap image = new Bitmap(FileName))
				using (Graphics g = Graphics.FromImage(mask))
				using (ImageAttributes grey = new ImageAttributes())
				{
					// The matrix rows are the input channels. Each output channel gets 0.299R +
					// 0.587G + 0.114B, so pure red becomes grey 0.299 (about 76 of 255). The last
					// row adds 1 to alpha, making the mask opaque.
					float[] luma = { 0.299f, 0.299f, 0.299f, 0, 0 };
					grey.SetColorMatrix(new ColorMatrix(new float[][] {
						luma, new float[] { 0.587f, 0.587f, 0.587f, 0, 0 }, new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
						new float[] { 0, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 1, 1 } }));
					g.DrawImage(image, new Rectangle(0, 0, mask.Width, mask.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, grey);
				}
			}
			catch (ArgumentException)
			{
				// On failure, Mask and the preview keep the previous bitmap.
				mask.Dispose();
				return false;
			}
			// The preview shows this same bitmap, so it gets the new one straight after.
			if (Mask != null)
				Mask.Dispose();
			Mask = mask;
			pbPreview.Image = mask;
			return true;
		}
	}
}
