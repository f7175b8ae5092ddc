using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ArtWaver;
using ArtWaverPlayer;

namespace Tests.ArtWaver
{
	public unsafe class ExportTests
	{
		static string Temp(string name)
		{
			return Path.Combine(Path.GetTempPath(), "aw-export-" + Guid.NewGuid().ToString("N") + name);
		}

		/// <summary>
		/// The editor on a width x height gradient picture with a Fire layer, which pulses in time.
		/// </summary>
		static Editor WithScene(int width, int height)
		{
			Editor editor = new Editor();
			string picture = Temp(".png");
			using (Bitmap b = new Bitmap(width, height))
			{
				for (int x = 0; x < width; x++)
					for (int y = 0; y < height; y++)
						b.SetPixel(x, y, Color.FromArgb(x * 255 / width, y * 255 / height, 90));
				b.Save(picture);
			}
			editor.Call("LoadSceneImage", picture);
			File.Delete(picture);
			int fire = Module1.Filters.FindIndex(f => f.Name == "Fire");
			std.ad* parameters = Module1.NewMap();
			foreach (FilterParam p in Module1.Filters[fire].Params)
			{
				sVector4 v = p.Default;
				Module1.SetMapValue(parameters, p.Name, &v);
			}
			std.w* name = Module1.NewWideString("Fire");
			Module1.NotifyLayerAdd(editor.Scene, 0, fire, (std.NameString*)name, true, (std.map_string_string*)parameters, null);
			Module1.bbx(name);
			Module1.delete(name);
			Module1.agk(parameters);
			Module1.delete(parameters);
			return editor;
		}

		static void AssertSamePixels(Bitmap expected, Bitmap actual, int tolerance)
		{
			Assert.Equal(expected.Size, actual.Size);
			for (int x = 0; x < expected.Width; x++)
				for (int y = 0; y < expected.Height; y++)
				{
					Color e = expected.GetPixel(x, y), a = actual.GetPixel(x, y);
					Assert.InRange(Math.Abs(e.R - a.R) + Math.Abs(e.G - a.G) + Math.Abs(e.B - a.B), 0, tolerance);
				}
		}

		[Fact]
		public void ImageIsOneFrameAtTheAskedSizeAsJpeg()
		{
			using (Editor editor = WithScene(40, 30))
			{
				ImageDialog dialog = new ImageDialog();
				dialog.nWidth.Value = 60;
				dialog.nHeight.Value = 20;
				dialog.nQuality.Value = 100;
				editor.Set("IMDialog", dialog);
				string file = SettingsHolder.Instance.SaveFileName = Temp(".jpg");
				editor.Call("operationIMG");
				using (Bitmap saved = new Bitmap(file))
				using (Bitmap frame = Renderer.Frame(editor.Scene, 60, 20, 0))
				{
					Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
					AssertSamePixels(frame, saved, 40);
				}
				File.Delete(file);
			}
		}

		[Fact]
		public void FramesStretchTheMaskWithThePicture()
		{
			using (Editor editor = WithScene(40, 30))
			{
				using (Graphics g = Graphics.FromImage(Module1.LayerMask(editor.Scene, 0)))
					g.FillRectangle(Brushes.Black, 0, 0, 20, 30);
				using (Bitmap frame = Renderer.Frame(editor.Scene, 120, 30, 0))
				{
					Module1.NotifyLayerVisible(editor.Scene, 0, false);
					using (Bitmap plain = Renderer.Frame(editor.Scene, 120, 30, 0))
					{
						Assert.Equal(plain.GetPixel(30, 15), frame.GetPixel(30, 15));
						Assert.NotEqual(plain.GetPixel(100, 15), frame.GetPixel(100, 15));
					}
				}
			}
		}

		[Fact]
		public void SequenceNumbersFramesFromOnePaddedToTheCount()
		{
			using (Editor editor = WithScene(40, 30))
			{
				ImageDialog dialog = new ImageDialog();
				dialog.nWidth.Value = 20;
				dialog.nHeight.Value = 10;
				dialog.cbSec.Checked = true;
				dialog.nSeconds.Value = 1;
				dialog.nFPS.Value = 12;
				editor.Set("IMDialog", dialog);
				string file = SettingsHolder.Instance.SaveFileName = Temp("shot.png");
				string Numbered(string n) => file.Replace("shot.png", "shot" + n + ".png");
				editor.Call("operationIMG");
				Assert.False(File.Exists(file));
				Assert.False(File.Exists(Numbered("1")));
				Assert.False(File.Exists(Numbered("13")));
				for (int i = 1; i <= 12; i++)
				{
					using (Bitmap saved = new Bitmap(Numbered(i.ToString("00"))))
					using (Bitmap frame = Renderer.Frame(editor.Scene, 20, 10, (i - 1) / 12.0))
						AssertSamePixels(frame, saved, 0);
					File.Delete(Numbered(i.ToString("00")));
				}
			}
		}

		[Fact]
		public void GifHasSecondsTimesFpsFramesWithTheirDelay()
		{
			using (Editor editor = WithScene(40, 30))
			{
				GifDialog dialog = new GifDialog();
				dialog.nWidth.Value = 50;
				dialog.nHeight.Value = 24;
				dialog.nFPS.Value = 5;
				dialog.nSeconds.Value = 2;
				editor.Set("GIFDialog", dialog);
				string file = SettingsHolder.Instance.SaveFileName = Temp(".gif");
				editor.Call("operationGIF");
				using (SixLabors.ImageSharp.Image gif = SixLabors.ImageSharp.Image.Load(file))
				{
					Assert.Equal(50, gif.Width);
					Assert.Equal(24, gif.Height);
					Assert.Equal(10, gif.Frames.Count);
					for (int i = 0; i < 10; i++)
						Assert.Equal(20, SixLabors.ImageSharp.MetadataExtensions.GetGifMetadata(gif.Frames[i].Metadata).FrameDelay);
				}
				File.Delete(file);
			}
		}

		/// <summary>
		/// The SWF's signature, version, stage size (twips), rate, frame count and tag codes.
		/// </summary>
		static (string, int, int, int, int, int, List<int>) ParseSwf(byte[] file)
		{
			string signature = System.Text.Encoding.ASCII.GetString(file, 0, 3);
			byte[] body = file;
			if (signature == "CWS")
			{
				MemoryStream unpacked = new MemoryStream();
				using (DeflateStream z = new DeflateStream(new MemoryStream(file, 10, file.Length - 10), CompressionMode.Decompress))
					z.CopyTo(unpacked);
				body = new byte[8 + unpacked.Length];
				unpacked.ToArray().CopyTo(body, 8);
			}
			Assert.Equal(BitConverter.ToInt32(file, 4), body.Length);
			int bits = body[8] >> 3, pos = 8 * 8 + 5;
			int[] rect = new int[4];
			for (int i = 0; i < 4; i++)
				for (int b = 0; b < bits; b++, pos++)
					rect[i] = rect[i] << 1 | (body[pos >> 3] >> (7 - (pos & 7)) & 1);
			int at = (pos + 7) >> 3;
			List<int> tags = new List<int>();
			for (int t = at + 4; t < body.Length;)
			{
				int code = BitConverter.ToUInt16(body, t) >> 6, length = BitConverter.ToUInt16(body, t) & 63;
				t += 2;
				if (length == 63)
				{
					length = BitConverter.ToInt32(body, t);
					t += 4;
				}
				tags.Add(code);
				t += length;
			}
			return (signature, file[3], rect[1], rect[3], BitConverter.ToUInt16(body, at), BitConverter.ToUInt16(body, at + 2), tags);
		}

		[Fact]
		public void SwfHasAJpegPerFrameAndTheMp3AsAStream()
		{
			using (Editor editor = WithScene(40, 30))
			{
				// 40 MPEG-1 layer III frames at 44.1 kHz, 128 kbit/s: 417 bytes, 1152 samples each.
				string mp3 = Temp(".mp3");
				byte[] sound = new byte[40 * 417];
				for (int i = 0; i < 40; i++)
					new byte[] { 0xff, 0xfb, 0x90, 0x00 }.CopyTo(sound, i * 417);
				File.WriteAllBytes(mp3, sound);
				SwfDialog dialog = new SwfDialog();
				dialog.nWidth.Value = 64;
				dialog.nHeight.Value = 48;
				dialog.nFPS.Value = 12;
				dialog.nSeconds.Value = 1;
				dialog.nQuality.Value = 50;
				dialog.nCompression.Value = 9;
				dialog.tbSound.Text = mp3;
				editor.Set("SWFDialog", dialog);
				string file = SettingsHolder.Instance.SaveFileName = Temp(".swf");
				editor.Call("operationSWF");
				var (signature, version, width, height, rate, frames, tags) = ParseSwf(File.ReadAllBytes(file));
				Assert.Equal("CWS", signature);
				Assert.Equal(6, version);
				Assert.Equal(64 * 20, width);
				Assert.Equal(48 * 20, height);
				Assert.Equal(12 * 256, rate);
				Assert.Equal(12, frames);
				Assert.Equal(12, tags.FindAll(t => t == 1).Count);
				Assert.Equal(12, tags.FindAll(t => t == 21).Count);
				Assert.Equal(12, tags.FindAll(t => t == 26).Count);
				Assert.Equal(12, tags.FindAll(t => t == 19).Count);
				Assert.Equal(45, tags[0]);
				Assert.Equal(0, tags[tags.Count - 1]);
				File.Delete(file);
				File.Delete(mp3);
			}
		}

		/// <summary>
		/// The export is player.exe with the scene appended, which the player reads back.
		/// </summary>
		static AppendedScene ReadExport(Editor editor, string operation, string file)
		{
			SettingsHolder.Instance.SaveFileName = file;
			editor.Call(operation);
			string player = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "player.exe");
			byte[] head = new byte[new FileInfo(player).Length];
			Array.Copy(File.ReadAllBytes(file), head, head.Length);
			Assert.Equal(File.ReadAllBytes(player), head);
			AppendedScene appended = AppendedScene.Read(file);
			Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath), appended.EditorFolder);
			CScene* scene = Module1.NewScene();
			string project = Temp(".arw");
			File.WriteAllBytes(project, appended.Project);
			Module1.LoadScene(scene, project);
			Assert.Equal(40, *(int*)((byte*)scene + 72));
			Assert.Equal("Fire", Module1.LayerName(scene, 0));
			Module1.DeleteScene(scene);
			File.Delete(project);
			File.Delete(file);
			return appended;
		}

		[Fact]
		public void ExeCarriesTheSceneAndTheWindowOptions()
		{
			using (Editor editor = WithScene(40, 30))
			{
				ExeDialog dialog = new ExeDialog();
				dialog.nWidth.Value = 320;
				dialog.nHeight.Value = 200;
				dialog.nFPS.Value = 20;
				editor.Set("EDialog", dialog);
				AppendedScene appended = ReadExport(editor, "operationEXE", Temp(".exe"));
				Assert.Equal(new[] { 320, 200, 20 }, new[] { appended.Width, appended.Height, appended.FramesPerSecond });
				Assert.False(appended.ScreenSaver);
			}
		}

		[Fact]
		public void ScreensaverCarriesTheSceneToPlayFullScreen()
		{
			using (Editor editor = WithScene(40, 30))
			{
				ScrDialog dialog = new ScrDialog();
				dialog.nFPS.Value = 7;
				editor.Set("SDialog", dialog);
				AppendedScene appended = ReadExport(editor, "operationSCR", Temp(".scr"));
				Assert.True(appended.ScreenSaver);
				Assert.Equal(7, appended.FramesPerSecond);
			}
		}

		[Fact]
		public void DialogsStartAtThePictureSizeWithinTheirLimits()
		{
			using (Editor editor = WithScene(3000, 6))
			{
				List<decimal> sizes = new List<decimal>();
				Editor.OnModal<ImageDialog>(d => { d.SourceWH.PerformClick(); sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToImg_Click", null, null);
				Editor.OnModal<GifDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToGif_Click", null, null);
				Editor.OnModal<SwfDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToSwf_Click", null, null);
				Editor.OnModal<ExeDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToExe_Click", null, null);
				Assert.Equal(new decimal[] { 3000, 10, 1024, 10, 2880, 10, 3000, 100 }, sizes);
			}
		}

		[Fact]
		public void WithoutAPictureExportsOnlySaySo()
		{
			using (Editor editor = new Editor())
			{
				foreach (string handler in new[] { "bnToImg_Click", "bnToGif_Click", "bnToSwf_Click", "bnToExe_Click" })
				{
					string caption = null;
					Editor.OnModal<Form>(f => { caption = f.Text; f.DialogResult = DialogResult.OK; });
					editor.Call(handler, null, null);
					Assert.Equal("Warning", caption);
				}
				foreach (string dialog in new[] { "IMDialog", "GIFDialog", "SWFDialog", "EDialog" })
					Assert.Null(editor.Get<Form>(dialog));
			}
		}
	}
}
