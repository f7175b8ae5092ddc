/*
 * Exercises each export end to end. WithScene builds an editor on a gradient picture with a Fire
 * layer. Export queues answers for the options and save dialogs, then calls the menu handler, and
 * the test reads the written file back. Image frames are compared pixel by pixel with
 * Renderer.Frame at the same size and time. The GIF is read through ImageSharp and the SWF through
 * ReadSwf and SwfHeader. ReadExport splits the exe and the screensaver into player.exe and the
 * appended scene. Each test deletes the files it writes.
 */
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
			// The GUID in every name keeps tests and runs from sharing a file. The name is
			// appended as given, so a suffix such as "shot.png" stays at the very end for the
			// sequence test to rewrite.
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
				// Red grows with x and green with y, so scaled or shifted output differs from
				// Renderer.Frame. For example, with width 40, x = 20 gives red 20 * 255 / 40 =
				// 127.
				for (int x = 0; x < width; x++)
					for (int y = 0; y < height; y++)
						b.SetPixel(x, y, Color.FromArgb(x * 255 / width, y * 255 / height, 90));
				b.Save(picture);
			}
			editor.Call("LoadSceneImage", picture);
			// The temporary picture is removed as soon as the editor has loaded it.
			File.Delete(picture);
			// Index 0 puts Fire as the first and only layer of the empty scene.
			LayerTests.AddLayer(editor, "Fire", 0);
			return editor;
		}

		/// <summary>
		/// Runs the export as a user does: clicks its menu item, answers its options dialog with
		/// OK once options has filled it in, and its save dialog with the file. The click returns
		/// once the background worker has written the file and the progress dialog has closed.
		/// </summary>
		static void Export<T>(Editor editor, string handler, string file, Action<T> options) where T : Form
		{
			// The options answer is queued before the file answer because queued answers are taken
			// in order and these exports show their options dialog first; the screensaver test
			// queues them the other way round.
			Editor.OnModal<T>(d =>
			{
				options(d);
				d.DialogResult = DialogResult.OK;
			});
			Editor.SaveAs(file);
			// The handler gets a null sender, and the call returns only after both queued dialogs
			// have been answered.
			editor.Call(handler, null, EventArgs.Empty);
		}

		static void AssertSamePixels(Bitmap expected, Bitmap actual, int tolerance)
		{
			Assert.Equal(expected.Size, actual.Size);
			for (int x = 0; x < expected.Width; x++)
				for (int y = 0; y < expected.Height; y++)
				{
					Color e = expected.GetPixel(x, y), a = actual.GetPixel(x, y);
					// The tolerance bounds the sum of the three channel differences, so with 40,
					// red off by 20 plus green off by 20 still passes.
					Assert.InRange(Math.Abs(e.R - a.R) + Math.Abs(e.G - a.G) + Math.Abs(e.B - a.B), 0, tolerance);
				}
		}

		[Fact]
		public void ImageIsOneFrameAtTheAskedSizeAsJpeg()
		{
			using (Editor editor = WithScene(40, 30))
			{
				string file = Temp(".jpg");
				Export<ImageDialog>(editor, "bnToImg_Click", file, d =>
				{
					d.nWidth.Value = 60;
					d.nHeight.Value = 20;
					// Quality 100 keeps JPEG loss small, but the comparison below still allows a
					// difference of 40 per pixel.
					d.nQuality.Value = 100;
				});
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
		public void SequenceNumbersFramesFromOnePaddedToTheCount()
		{
			using (Editor editor = WithScene(40, 30))
			{
				string file = Temp("shot.png");
				// Temp puts the GUID before "shot.png", so the replacement only touches the end:
				// for example, ...shot.png becomes ...shot07.png.
				string Numbered(string n) => file.Replace("shot.png", "shot" + n + ".png");
				Export<ImageDialog>(editor, "bnToImg_Click", file, d =>
				{
					d.nWidth.Value = 20;
					d.nHeight.Value = 10;
					// One second at 12 frames per second gives 12 frames. Because 12 has two
					// digits, the numbers are padded to two, 01 to 12.
					d.cbSec.Checked = true;
					d.nSeconds.Value = 1;
					d.nFPS.Value = 12;
				});
				// Neither the bare name, nor an unpadded number, nor a thirteenth frame may exist.
				Assert.False(File.Exists(file));
				Assert.False(File.Exists(Numbered("1")));
				Assert.False(File.Exists(Numbered("13")));
				for (int i = 1; i <= 12; i++)
				{
					// Frame i is taken at (i - 1) / 12 seconds, so frame 01 is at 0 s and frame 12
					// at 11/12 s. PNG is lossless, so the tolerance is 0.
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
				string file = Temp(".gif");
				Export<GifDialog>(editor, "bnToGif_Click", file, d =>
				{
					d.nWidth.Value = 50;
					d.nHeight.Value = 24;
					// 2 seconds at 5 frames per second is 10 frames, each shown for 1/5 s, which
					// is 20 in the GIF's hundredths of a second.
					d.nFPS.Value = 5;
					d.nSeconds.Value = 2;
				});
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
		/// The SWF's signature and its body, unpacked when it is compressed ("CWS").
		/// </summary>
		static (string, byte[]) ReadSwf(string file)
		{
			byte[] bytes = File.ReadAllBytes(file);
			string signature = System.Text.Encoding.ASCII.GetString(bytes, 0, 3);
			// An uncompressed file comes back unchanged, signature and all.
			if (signature != "CWS")
				return (signature, bytes);
			MemoryStream body = new MemoryStream();
			// The first 8 bytes (signature, version, length) are never compressed. Copying them
			// keeps the body's offsets the same as in an uncompressed file.
			body.Write(bytes, 0, 8);
			// The compressed part is a zlib stream starting at byte 8. Its 2-byte zlib header is
			// skipped because DeflateStream reads raw deflate data.
			using (DeflateStream z = new DeflateStream(new MemoryStream(bytes, 10, bytes.Length - 10), CompressionMode.Decompress))
				z.CopyTo(body);
			return (signature, body.ToArray());
		}

		/// <summary>
		/// The stage's width and height in twips, the frame rate (8.8) and the frame count, which
		/// follow the signature, version and length in every SWF.
		/// </summary>
		static int[] SwfHeader(byte[] body)
		{
			// The stage rectangle starts at byte 8 with a 5-bit field size. pos counts bits from
			// the start of the body, so the four fields begin at bit 69.
			int bits = body[8] >> 3, pos = 8 * 8 + 5;
			int[] rect = new int[4];
			// Xmin, Xmax, Ymin and Ymax are read in order, most significant bit first, each bits
			// wide, as unsigned values.
			for (int i = 0; i < 4; i++)
				for (int b = 0; b < bits; b++, pos++)
					rect[i] = rect[i] << 1 | (body[pos >> 3] >> (7 - (pos & 7)) & 1);
			// The rectangle is padded to a whole byte. With 12-bit fields, pos ends at 69 + 48 =
			// 117, so the rate is read at byte (117 + 7) >> 3 = 15.
			int at = (pos + 7) >> 3;
			// Rate and count are little-endian 16-bit values. Xmax and Ymax give width and height
			// because the test expects the rectangle to start at 0.
			return new[] { rect[1], rect[3], BitConverter.ToUInt16(body, at), BitConverter.ToUInt16(body, at + 2) };
		}

		[Fact]
		public void SwfHasAJpegPerFrameAndTheMp3AsAStream()
		{
			using (Editor editor = WithScene(40, 30))
			{
				// 40 MPEG-1 layer III frames at 44.1 kHz, 128 kbit/s: 417 bytes, 1152 samples each.
				string mp3 = Temp(".mp3");
				// The 40 frames hold 40 * 1152 = 46080 samples, about 1.04 s at 44.1 kHz, which
				// covers the one-second export. The bytes after each header stay zero.
				byte[] sound = new byte[40 * 417];
				for (int i = 0; i < 40; i++)
					new byte[] { 0xff, 0xfb, 0x90, 0x00 }.CopyTo(sound, i * 417);
				File.WriteAllBytes(mp3, sound);
				string file = Temp(".swf");
				Export<SwfDialog>(editor, "bnToSwf_Click", file, d =>
				{
					d.nWidth.Value = 64;
					d.nHeight.Value = 48;
					d.nFPS.Value = 12;
					d.nSeconds.Value = 1;
					d.nQuality.Value = 50;
					d.nCompression.Value = 9;
					d.tbSound.Text = mp3;
				});
				var (signature, body) = ReadSwf(file);
				Assert.Equal("CWS", signature);
				// 64 and 48 pixels are 1280 and 960 twips. 12 fps in 8.8 fixed point is 12 * 256 =
				// 3072, and one second at 12 fps is 12 frames.
				Assert.Equal(new[] { 64 * 20, 48 * 20, 12 * 256, 12 }, SwfHeader(body));
				// Turning the body into hyphenated hex lets byte sequences be searched as text.
				string text = BitConverter.ToString(body);
				Assert.Contains(BitConverter.ToString(new byte[] { 0xff, 0xfb, 0x90, 0x00 }), text);
				int jpegs = 0;
				// Each FF D8 FF start-of-image marker counts as one JPEG, so 12 means one JPEG per
				// frame.
				for (int at = text.IndexOf("FF-D8-FF"); at != -1; at = text.IndexOf("FF-D8-FF", at + 1))
					jpegs++;
				Assert.Equal(12, jpegs);
				File.Delete(file);
				File.Delete(mp3);
			}
		}

		/// <summary>
		/// The export is player.exe with the scene appended, which the player reads back.
		/// </summary>
		static AppendedScene ReadExport(string file)
		{
			string player = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "player.exe");
			// The export must begin with player.exe byte for byte, and the player's length sets
			// how much of the export is compared.
			byte[] head = new byte[new FileInfo(player).Length];
			Array.Copy(File.ReadAllBytes(file), head, head.Length);
			Assert.Equal(File.ReadAllBytes(player), head);
			// The player's own reader must find the scene in the export.
			AppendedScene appended = AppendedScene.Read(file);
			Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath), appended.EditorFolder);
			CScene* scene = Module1.NewScene();
			string project = Temp(".arw");
			// The project bytes go through a temporary .arw file because LoadScene takes a path.
			File.WriteAllBytes(project, appended.Project);
			Module1.LoadScene(scene, project);
			// Checks that an int of the loaded scene holds 40 and that the Fire layer survived the
			// round trip.
			Assert.Equal(40, *(int*)((byte*)scene + 72));
			Assert.Equal("Fire", Module1.LayerName(scene, 0));
			Module1.DeleteScene(scene);
			File.Delete(project);
			// The export is deleted here, so callers only check the returned object.
			File.Delete(file);
			return appended;
		}

		[Fact]
		public void ExeCarriesTheSceneAndTheWindowOptions()
		{
			using (Editor editor = WithScene(40, 30))
			{
				string file = Temp(".exe");
				Export<ExeDialog>(editor, "bnToExe_Click", file, d =>
				{
					d.nWidth.Value = 320;
					d.nHeight.Value = 200;
					d.nFPS.Value = 20;
				});
				AppendedScene appended = ReadExport(file);
				Assert.Equal(new[] { 320, 200, 20 }, new[] { appended.Width, appended.Height, appended.FramesPerSecond });
				Assert.False(appended.ScreenSaver);
			}
		}

		[Fact]
		public void ScreensaverCarriesTheSceneToPlayFullScreen()
		{
			using (Editor editor = WithScene(40, 30))
			{
				// The screensaver asks for its file first, then for its options.
				string file = Temp(".scr");
				Editor.SaveAs(file);
				Editor.OnModal<ScrDialog>(d =>
				{
					d.nFPS.Value = 7;
					d.DialogResult = DialogResult.OK;
				});
				editor.Call("bnToScr_Click", null, EventArgs.Empty);
				AppendedScene appended = ReadExport(file);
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
				// Clicking SourceWH sets the image dialog to the picture's size before the values
				// are read; the other dialogs are read as they open.
				Editor.OnModal<ImageDialog>(d => { d.SourceWH.PerformClick(); sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToImg_Click", null, null);
				Editor.OnModal<GifDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToGif_Click", null, null);
				Editor.OnModal<SwfDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToSwf_Click", null, null);
				Editor.OnModal<ExeDialog>(d => { sizes.AddRange(new[] { d.nWidth.Value, d.nHeight.Value }); d.DialogResult = DialogResult.Cancel; });
				editor.Call("bnToExe_Click", null, null);
				// From the 3000 x 6 picture, every height rises to 10 (100 for the exe). The width
				// is capped at 1024 for GIF and 2880 for SWF.
				Assert.Equal(new decimal[] { 3000, 10, 1024, 10, 2880, 10, 3000, 100 }, sizes);
			}
		}

		[Fact]
		public void WithoutAPictureExportsOnlySaySo()
		{
			using (Editor editor = new Editor())
			{
				foreach (string handler in new[] { "bnToImg_Click", "bnToGif_Click", "bnToSwf_Click", "bnToExe_Click", "bnToScr_Click" })
				{
					string message = null;
					// One message answer is queued per handler. A second dialog would be cancelled
					// and then fail the test in Dispose.
					Editor.OnMessage(m => message = m);
					editor.Call(handler, null, null);
					Assert.Equal(Editor.Res("ExportNoPicture"), message);
				}
				// The dialog fields stay null, so no export got as far as creating its dialog.
				foreach (string dialog in new[] { "IMDialog", "GIFDialog", "SWFDialog", "EDialog", "SDialog" })
					Assert.Null(editor.Get<Form>(dialog));
			}
		}
	}
}
