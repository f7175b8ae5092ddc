/*
 * Writes layer mask images to temporary PNG files and returns a FileInfo for each. m_EditingMask
 * is the working mask bitmap: DumpSourceMask prepares it for a layer and saves it or a rectangle
 * of it, DumpCurrentMask saves a fresh shot of the area, and DumpCurrentMaskAndUpdateSource also
 * paints that shot back into the working mask at the area's top-left corner. Each public dump ends
 * with Utils.FullCollect. Scene is set through UndoRedoManager.Scene, and ForceReset is raised
 * when the manager clears its history.
 */
namespace ArtWaver
{
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;

	public partial class MaskEditionDumper
	{
		private unsafe CScene* m_pScene;

		private int m_LayerIndex;

		private Bitmap m_EditingMask;

		private bool m_bForceReset;

		/// <summary>
		/// sAreaInt is read as four ints: left at +0, top at +4, right at +8, bottom at +12. For
		/// example, {10, 20, 110, 70} gives a 100x50 PNG copied from (10, 20) of the mask.
		/// </summary>
		private unsafe FileInfo DumpTexture(sAreaInt* imageRect)
		{
			string path;
			if (!(0 == (ulong) imageRect))
			{
				string str;
				int left;
				int top;
				Bitmap bitmap;
				int rectLeft;
				int rectRight;
				int height = *((int*) (((long) imageRect) +12)) - *((int*) (((long) imageRect) +4));
				rectRight = *((int*) (((long) imageRect) +8));
				rectLeft = *((int*) imageRect);
				// A null rect, or one with no width or no height, saves the whole editing mask
				// instead.
				if (0 < rectRight - rectLeft && 0 < height)
				{
					RectangleF destRect;
					RectangleF sourceRect;
					bitmap = new Bitmap(rectRight - rectLeft, height);
					Graphics graphics =Graphics.FromImage(bitmap);
					top =*((int*) (((long) imageRect) +4));
					left =*((int*) imageRect);
					// The source starts at the rectangle's top-left within the mask while the
					// target starts at 0,0, so the cropped area fills the new bitmap.
					sourceRect =new RectangleF((float) left, (float) top, (float) ((*((int*) (((long) imageRect) +8)) - left)), (float) ((*((int*) (((long) imageRect) +12)) - top)));
					destRect =new RectangleF(0f, 0f, (float) ((*((int*) (((long) imageRect) +8)) - *((int*) imageRect))), (float) ((*((int*) (((long) imageRect) +12)) - *((int*) (((long) imageRect) +4)))));
					graphics.DrawImage(this.m_EditingMask, destRect, sourceRect, GraphicsUnit.Pixel);
					// GetTempFileName creates an empty, uniquely named .tmp file; the PNG is
					// written over it, so the name keeps the .tmp extension.
					str =Path.GetTempFileName();
					bitmap.Save(str, ImageFormat.Png);
					return new FileInfo(str);
				}
			}
			path =Path.GetTempFileName();
			this.m_EditingMask.Save(path, ImageFormat.Png);
			return new FileInfo(path);
		}

		private FileInfo DumpTexture(Bitmap ptrImage)
		{
			string str =Path.GetTempFileName();
			ptrImage.Save(str, ImageFormat.Png);
			return new FileInfo(str);
		}

		/// <summary>
		/// Runs a full collection first, then hands back the value unchanged.
		/// </summary>
		private FileInfo CollectAndReturnFileInfo(FileInfo RetValue)
		{
			Utils.FullCollect();
			return RetValue;
		}

		public unsafe MaskEditionDumper()
		{
			this.m_pScene = null;
			this.m_LayerIndex = -1;
			this.m_EditingMask = null;
			this.m_bForceReset = false;
		}

		public void ForceReset()
		{
			this.m_bForceReset = true;
		}

		public unsafe FileInfo DumpSourceMask(int LayerIndex, sAreaInt* imageRect)
		{
			this.PrepareDump(LayerIndex);
			FileInfo info =this.DumpTexture(imageRect);
			Utils.FullCollect();
			return info;
		}

		public unsafe FileInfo DumpCurrentMaskAndUpdateSource(int LayerIndex, sAreaInt* imageRect)
		{
			string fileName;
			Bitmap bitmap =this.ShotTexture(LayerIndex, imageRect);
			// Pastes the shot at the area's left and top, the ints at +0 and +4, so the working
			// mask holds the current pixels there.
			Graphics.FromImage(this.m_EditingMask).DrawImage(bitmap, *((int*) imageRect), *((int*) (((long) imageRect) +4)));
			fileName =Path.GetTempFileName();
			bitmap.Save(fileName, ImageFormat.Png);
			FileInfo info =new FileInfo(fileName);
			Utils.FullCollect();
			return info;
		}

		public unsafe FileInfo DumpCurrentMask(int LayerIndex, sAreaInt* imageRect)
		{
			Bitmap bitmap =this.ShotTexture(LayerIndex, imageRect);
			string fileName =Path.GetTempFileName();
			bitmap.Save(fileName, ImageFormat.Png);
			FileInfo info =new FileInfo(fileName);
			Utils.FullCollect();
			return info;
		}

		public unsafe CScene* Scene
		{
			get
			{
				return this.m_pScene;
			}
			set
			{
				this.m_pScene = value;
			}
		}
	}
}
