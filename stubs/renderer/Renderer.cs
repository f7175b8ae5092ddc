// Stand-in for the renderer. The original drew each layer's effect on the GPU; this draws the
// scene with GDI+ instead: the picture at the view rectangle and, over it, each visible layer's
// colour (its first colour parameter, else white) at its strength (its first numeric parameter
// within its range) through its mask, pulsing with time when it has a second numeric parameter
// (a speed in cycles per second). While mask display is on, the selected layer's mask shows as a
// red tint where it holds the effect back. Exports ask it for frames of a given size and time.
namespace ArtWaver
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;

	public static unsafe class Renderer
	{
		/// <summary>
		/// Draws the scene into g: the picture (if any) fills view, the layers over it.
		/// </summary>
		public static void Draw(CScene* scene, Graphics g, RectangleF view, double time, bool showMask)
		{
			lock (Module1.SceneLock)
				DrawLayers(scene, g, view, time, showMask);
		}

		private static void DrawLayers(CScene* scene, Graphics g, RectangleF view, double time, bool showMask)
		{
			Bitmap picture = Module1.ScenePicture(scene);
			if (picture == null)
				return;
			g.InterpolationMode = InterpolationMode.Bilinear;
			g.DrawImage(picture, view);
			uint count = Module1.LayerCount(scene);
			int selected = *(int*)((byte*)scene + 196);
			for (int i = 0; i < count; i++)
			{
				byte* layer = (byte*)Module1.LayerVectorAt((std.LayerVector*)((byte*)scene + 8), (uint)i);
				Bitmap mask = Module1.LayerMask(scene, i);
				if (*(int*)(layer + 4) != 0)
				{
					sVector4 color = LayerColor(scene, i, time);
					DrawMask(g, mask, view, color, color.w, 0f);
				}
				if (showMask && i == selected)
					DrawMask(g, mask, view, new sVector4 { x = 1f }, -0.35f, 0.35f);
			}
		}

		/// <summary>
		/// One frame of the scene at width x height, time seconds into the animation.
		/// </summary>
		public static Bitmap Frame(CScene* scene, int width, int height, double time)
		{
			Bitmap frame = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(frame))
			{
				g.Clear(Color.Black);
				Draw(scene, g, new RectangleF(0, 0, width, height), time, false);
			}
			return frame;
		}

		/// <summary>
		/// The layer's colour with its strength at that time in w (0..1).
		/// </summary>
		public static sVector4 LayerColor(CScene* scene, int index, double time)
		{
			Filter filter = Module1.LayerFilter(scene, index);
			sVector4 color = new sVector4 { x = 1f, y = 1f, z = 1f, w = 1f };
			float strength = 0.5f;
			bool haveColor = false;
			int numerics = 0;
			foreach (FilterParam p in filter.Params)
			{
				sVector4 v = Module1.LayerParam(scene, index, p.Name);
				if (p.IsColor)
				{
					if (!haveColor)
						color = v;
					haveColor = true;
				}
				else if (numerics++ == 0)
					strength = p.Max > p.Min ? (v.x - p.Min) / (p.Max - p.Min) : v.x;
				else if (numerics == 2)
					strength *= (float)(0.75 + 0.25 * Math.Sin(2 * Math.PI * v.x * time));
			}
			color.w *= Math.Max(0f, Math.Min(1f, strength));
			return color;
		}

		/// <summary>
		/// Draws the colour over view with, per pixel, alpha = scale times the mask's grey plus
		/// offset (the layer's strength where the mask lets it through; the display tint where it
		/// does not).
		/// </summary>
		private static void DrawMask(Graphics g, Bitmap mask, RectangleF view, sVector4 color, float scale, float offset)
		{
			ColorMatrix m = new ColorMatrix(new float[][] {
				new float[] { 0, 0, 0, scale, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { color.x, color.y, color.z, offset, 1 } });
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(m);
				// The corner-points overload: libgdiplus stretches it on both axes alike.
				Point[] corners = { Point.Round(view.Location), Point.Round(new PointF(view.Right, view.Top)), Point.Round(new PointF(view.Left, view.Bottom)) };
				g.DrawImage(mask, corners, new Rectangle(0, 0, mask.Width, mask.Height), GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
