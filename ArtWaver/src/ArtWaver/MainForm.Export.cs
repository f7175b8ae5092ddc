using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ArtWaver
{
    // The exports: image, GIF, SWF, EXE and screensaver. Each click handler asks for the options
    // and the file, then the operation renders frames of the scene through the renderer at the
    // asked size in the background worker while PDialog shows.
    public partial class MainForm
    {
        /// <summary>
        /// With no picture loaded there is nothing to export: says so and returns false.
        /// </summary>
        private unsafe bool CanExport()
        {
            if (Module1.HasPicture(m_pScene))
                return true;
            ShowWarnMessage("ExportNoPicture");
            return false;
        }

        /// <summary>
        /// Starts a size dialog's width and height at the picture's size, within the boxes' limits.
        /// </summary>
        private unsafe void SetSizeFromPicture(NumericUpDown width, NumericUpDown height)
        {
            ExportOptionsDialog.SetWithinLimits(width, *(int*)((IntPtr)m_pScene + 72));
            ExportOptionsDialog.SetWithinLimits(height, *(int*)((IntPtr)m_pScene + 76));
        }

        /// <summary>
        /// Asks for the file of an export and runs its operation with PDialog shown.
        /// </summary>
        private void RunExport(SaveFileDialog dlg, string extension, WorkerOperation operation)
        {
            dlg.FileName = SettingsHolder.Instance.CurrentProject + extension;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SettingsHolder.Instance.SaveFileName = dlg.FileName;
                m_WorkerOperation = operation;
                PDialog.ShowDialog();
            }
            Utils.FullCollect();
        }

        private unsafe void bnToImg_Click(object sender, EventArgs e)
        {
            if (!CanExport())
                return;
            if (IMDialog == null)
            {
                ImageDialog imageDialog = new ImageDialog();
                IMDialog = imageDialog;
                imageDialog.Owner = this;
            }
            // The Source size button puts these into the boxes, which throw outside their limits.
            IMDialog.sourcew = (int)Math.Max(IMDialog.nWidth.Minimum, Math.Min(IMDialog.nWidth.Maximum, *(int*)((IntPtr)m_pScene + 72)));
            IMDialog.sourceh = (int)Math.Max(IMDialog.nHeight.Minimum, Math.Min(IMDialog.nHeight.Maximum, *(int*)((IntPtr)m_pScene + 76)));
            if (IMDialog.ShowDialog() == DialogResult.OK)
                RunExport(CreateSaveImageDialog(), ".jpg", WorkerOperation.OPERATION_IMG);
        }

        private void bnToGif_Click(object sender, EventArgs e)
        {
            if (!CanExport())
                return;
            if (GIFDialog == null)
            {
                GifDialog gifDialog = new GifDialog();
                GIFDialog = gifDialog;
                gifDialog.Owner = this;
                SetSizeFromPicture(gifDialog.nWidth, gifDialog.nHeight);
            }
            if (GIFDialog.ShowDialog() == DialogResult.OK)
                RunExport(CreateSaveFileDialog("GifFilter"), ".gif", WorkerOperation.OPERATION_GIF);
        }

        private void bnToSwf_Click(object sender, EventArgs e)
        {
            if (!CanExport())
                return;
            if (SWFDialog == null)
            {
                SwfDialog swfDialog = new SwfDialog();
                SWFDialog = swfDialog;
                swfDialog.Owner = this;
                SetSizeFromPicture(swfDialog.nWidth, swfDialog.nHeight);
            }
            if (SWFDialog.ShowDialog() != DialogResult.OK)
                return;
            if (SWFDialog.tbSound.Text.Length > 0 && !File.Exists(SWFDialog.tbSound.Text))
                ShowWarnMessage("FileNotFound");
            else
                RunExport(CreateSaveFileDialog("SwfFilter"), ".swf", WorkerOperation.OPERATION_SWF);
        }

        private void bnToExe_Click(object sender, EventArgs e)
        {
            if (!CanExport())
                return;
            if (EDialog == null)
            {
                ExeDialog exeDialog = new ExeDialog();
                EDialog = exeDialog;
                exeDialog.Owner = this;
                SetSizeFromPicture(exeDialog.nWidth, exeDialog.nHeight);
            }
            if (EDialog.ShowDialog() == DialogResult.OK)
                RunExport(CreateSaveFileDialog("ExeFilter"), ".exe", WorkerOperation.OPERATION_EXE);
        }

        /// <summary>
        /// One frame at time 0, or with the dialog's cbSec ticked seconds times FPS frames, frame
        /// i (from 1) at (i - 1) / FPS seconds, each in a file named as SequenceFileName says.
        /// </summary>
        private unsafe void operationIMG()
        {
            int width = (int)IMDialog.nWidth.Value;
            int height = (int)IMDialog.nHeight.Value;
            int quality = (int)IMDialog.nQuality.Value;
            string file = SettingsHolder.Instance.SaveFileName;
            if (!IMDialog.cbSec.Checked)
            {
                using (Bitmap frame = Renderer.Frame(m_pScene, width, height, 0.0))
                    SaveImage(frame, file, quality);
                return;
            }
            int fps = (int)IMDialog.nFPS.Value;
            int count = (int)IMDialog.nSeconds.Value * fps;
            for (int i = 1; i <= count; i++)
            {
                using (Bitmap frame = Renderer.Frame(m_pScene, width, height, (double)(i - 1) / fps))
                    SaveImage(frame, SequenceFileName(file, i, count), quality);
            }
        }

        /// <summary>
        /// The file of frame number (from 1) of count: the number goes before the extension,
        /// zero-padded to the digits of count, so that the files sort in order: shot.jpg of 50
        /// frames gives shot01.jpg ... shot50.jpg.
        /// </summary>
        internal static string SequenceFileName(string file, int number, int count)
        {
            string digits = number.ToString().PadLeft(count.ToString().Length, '0');
            return Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + digits + Path.GetExtension(file));
        }

        /// <summary>
        /// Seconds times FPS frames, looping, each shown for 1/FPS s (in the GIF's hundredths).
        /// </summary>
        private unsafe void operationGIF()
        {
            int width = (int)GIFDialog.nWidth.Value;
            int height = (int)GIFDialog.nHeight.Value;
            int fps = (int)GIFDialog.nFPS.Value;
            int count = (int)GIFDialog.nSeconds.Value * fps;
            using (GifAnimation gif = new GifAnimation(width, height, (int)Math.Round(100.0 / fps)))
            {
                for (int i = 0; i < count; i++)
                {
                    using (Bitmap frame = Renderer.Frame(m_pScene, width, height, (double)i / fps))
                        gif.Add(frame);
                }
                gif.Save(SettingsHolder.Instance.SaveFileName);
            }
        }

        /// <summary>
        /// A Flash movie through Ming: seconds times FPS frames, each a JPEG bitmap at the dialog's
        /// quality put on the stage, with the MP3 file (if any) as the movie's sound stream. The
        /// handles live at +4 of small wrappers from @new, which Module1's Movie* calls take.
        /// </summary>
        private unsafe void operationSWF()
        {
            int width = (int)SWFDialog.nWidth.Value;
            int height = (int)SWFDialog.nHeight.Value;
            int fps = (int)SWFDialog.nFPS.Value;
            int count = (int)SWFDialog.nSeconds.Value * fps;
            int quality = (int)SWFDialog.nQuality.Value;
            string jpeg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            List<IntPtr> bitmaps = new List<IntPtr>();
            Module1.Ming_init();
            SWFMovie* movie = (SWFMovie*)Module1.@new(8u);
            *(int*)((byte*)movie + 4) = (int)Module1.newSWFMovie();
            SWFSoundStream* sound = null;
            try
            {
                Module1.MovieSetRate(movie, fps);
                Module1.MovieSetDimension(movie, width, height);
                if (SWFDialog.tbSound.Text.Length > 0)
                {
                    // A file that holds no MP3 frames gives no stream: the movie stays silent.
                    _iobuf* file = OpenNativeFile(SWFDialog.tbSound.Text);
                    SWFSoundStream_s* stream = file == null ? null : Module1.newSWFSoundStream(file);
                    if (file != null)
                        Module1.fclose(file);
                    if (stream != null)
                    {
                        sound = (SWFSoundStream*)Module1.@new(8u);
                        *(int*)((byte*)sound + 4) = (int)stream;
                        Module1.MovieSetSoundStream(movie, sound);
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    using (Bitmap frame = Renderer.Frame(m_pScene, width, height, (double)i / fps))
                        SaveImage(frame, jpeg, quality);
                    _iobuf* file = OpenNativeFile(jpeg);
                    SWFBitmap* bitmap = (SWFBitmap*)Module1.@new(8u);
                    *(int*)((byte*)bitmap + 4) = file == null ? 0 : (int)Module1.newSWFJpegBitmap(file);
                    if (file != null)
                        Module1.fclose(file);
                    bitmaps.Add((IntPtr)bitmap);
                    Module1.SWFMovie_add((SWFMovie_s*)*(int*)((byte*)movie + 4), Module1.GetBlock(bitmap));
                    Module1.MovieNextFrame(movie);
                }
                int written;
                fixed (char* name = SettingsHolder.Instance.SaveFileName)
                    written = Module1.MovieSave(movie, name, (int)SWFDialog.nCompression.Value);
                if (written < 0)
                    throw new IOException("The movie could not be written to " + SettingsHolder.Instance.SaveFileName);
            }
            finally
            {
                File.Delete(jpeg);
                foreach (IntPtr bitmap in bitmaps)
                {
                    Module1.destroySWFBitmap((SWFCharacter_s*)*(int*)((byte*)bitmap + 4));
                    Module1.delete((void*)bitmap);
                }
                if (sound != null)
                {
                    Module1.destroySWFSoundStream((SWFSoundStream_s*)*(int*)((byte*)sound + 4));
                    Module1.delete(sound);
                }
                Module1.destroySWFMovie((SWFMovie_s*)*(int*)((byte*)movie + 4));
                Module1.delete(movie);
            }
        }

        private static unsafe _iobuf* OpenNativeFile(string path)
        {
            fixed (char* name = path, mode = "rb")
                return Module1._wfopen(name, mode);
        }

        private void operationEXE()
        {
            WritePlayer(SettingsHolder.Instance.SaveFileName, (int)EDialog.nWidth.Value, (int)EDialog.nHeight.Value, (int)EDialog.nFPS.Value, false);
        }

        private void operationSCR()
        {
            WritePlayer(SettingsHolder.Instance.SaveFileName, 0, 0, (int)SDialog.nFPS.Value, true);
        }

        /// <summary>
        /// Writes the player (player.exe beside the program) with the scene appended, as the
        /// player reads it back from itself: the project (.arw, Module1.SaveScene), then a trailer
        /// written with BinaryWriter: the project's length (Int64), window width and height and
        /// frames per second (Int32s; width and height 0 for full screen), screensaver (Boolean),
        /// the editor's folder (String; where the player finds ArtWaver.exe, its libraries and
        /// filters/), and last the trailer's length up to there (Int32) and "ARWSCENE".
        /// </summary>
        private unsafe void WritePlayer(string file, int width, int height, int fps, bool screensaver)
        {
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            string project = Path.GetTempFileName();
            try
            {
                Module1.SaveScene(m_pScene, project);
                using (FileStream output = File.Create(file))
                {
                    using (FileStream player = File.OpenRead(Path.Combine(folder, "player.exe")))
                        player.CopyTo(output);
                    byte[] scene = File.ReadAllBytes(project);
                    output.Write(scene, 0, scene.Length);
                    BinaryWriter writer = new BinaryWriter(output);
                    long start = output.Position;
                    writer.Write((long)scene.Length);
                    writer.Write(width);
                    writer.Write(height);
                    writer.Write(fps);
                    writer.Write(screensaver);
                    writer.Write(folder);
                    writer.Flush();
                    writer.Write((int)(output.Position - start));
                    writer.Write(Encoding.ASCII.GetBytes("ARWSCENE"));
                    writer.Flush();
                }
            }
            finally
            {
                File.Delete(project);
            }
        }
    }
}

namespace ArtWaver
{
    using SixLabors.ImageSharp;
    using SixLabors.ImageSharp.PixelFormats;

    /// <summary>
    /// Collects frames into a looping animated GIF, each shown for the delay (hundredths of a
    /// second); SixLabors.ImageSharp encodes it.
    /// </summary>
    internal sealed class GifAnimation : IDisposable
    {
        private readonly Image<Bgr24> m_Image;
        private readonly int m_Delay;

        public GifAnimation(int width, int height, int delay)
        {
            m_Image = new Image<Bgr24>(width, height);
            m_Delay = delay;
        }

        public void Add(System.Drawing.Bitmap frame)
        {
            int width = m_Image.Width, height = m_Image.Height;
            byte[] pixels = new byte[width * height * 3];
            System.Drawing.Imaging.BitmapData data = frame.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width * 3, width * 3);
            frame.UnlockBits(data);
            using (Image<Bgr24> image = Image.LoadPixelData<Bgr24>(pixels, width, height))
                m_Image.Frames.AddFrame(image.Frames.RootFrame).Metadata.GetGifMetadata().FrameDelay = m_Delay;
        }

        /// <summary>
        /// Writes the frames added (the blank frame the image starts with left out).
        /// </summary>
        public void Save(string file)
        {
            if (m_Image.Frames.Count > 1)
                m_Image.Frames.RemoveFrame(0);
            m_Image.Metadata.GetGifMetadata().RepeatCount = 0;
            m_Image.SaveAsGif(file);
        }

        public void Dispose()
        {
            m_Image.Dispose();
        }
    }
}

#pragma warning restore 1591
