using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ArtWaver
{
    // The main window's handlers and methods whose bodies were lost: the view, the layers and their
    // editors, mask painting.
    public partial class MainForm
    {
        protected int m_FramePending;
        protected Stopwatch m_RenderClock = Stopwatch.StartNew();
        protected Point m_LastMaskPoint;

        /// <summary>
        /// Signals that the device is up and the engine loaded, then asks the window for a frame
        /// every 40 ms, once the last one is drawn, until EventStopRender. Frames are drawn on the
        /// window's thread, where every other use of the scene's bitmaps happens.
        /// </summary>
        private void ThreadRender_Function()
        {
            EventDeviceInitialized.Set();
            EventLoaded.Set();
            while (!EventStopRender.WaitOne(40, false))
            {
                if (Interlocked.CompareExchange(ref m_FramePending, 1, 0) == 0)
                {
                    try
                    {
                        BeginInvoke(new VoidDelegate(RenderFrame));
                    }
                    catch (InvalidOperationException)
                    {
                        m_FramePending = 0;
                    }
                }
            }
        }

        private unsafe void RenderFrame()
        {
            Control box = plView.plBox;
            if (IsDisposed || box.Width <= 0 || box.Height <= 0)
            {
                m_FramePending = 0;
                return;
            }
            using (Bitmap frame = new Bitmap(box.Width, box.Height))
            {
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(box.BackColor);
                    float* view = (float*)((IntPtr)m_pScene + 176);
                    Renderer.Draw(m_pScene, g, RectangleF.FromLTRB(view[0], view[1], view[2], view[3]), m_RenderClock.Elapsed.TotalSeconds, Module1.IsMaskShown(m_pScene));
                    if (plView.MouseOver && lbLayers.SelectedIndex != -1)
                    {
                        float d = (float)(BDialog.vcBrushSize.Value * *(double*)((IntPtr)m_pScene + 24) / 100.0);
                        g.DrawEllipse(BrushPen, m_MouseX - d / 2, m_MouseY - d / 2, d, d);
                        g.DrawEllipse(BrushPen1, m_MouseX - d / 2 + 1, m_MouseY - d / 2 + 1, d - 2, d - 2);
                    }
                }
                using (Graphics target = box.CreateGraphics())
                    target.DrawImageUnscaled(frame, 0, 0);
            }
            // Cleared once the frame is drawn, not before it: the next frame is then asked for
            // behind the input that came while this one was drawn, whatever a frame costs.
            m_FramePending = 0;
        }

        /// <summary>
        /// Lays the view rectangle out for the view's size (CenterView), then moves it by the
        /// scroll bars.
        /// </summary>
        private unsafe void SetViewport()
        {
            Module1.CenterView(m_pScene, (uint)plView.plBox.Width, (uint)plView.plBox.Height);
            float* view = (float*)((IntPtr)m_pScene + 176);
            float dx = plView.sbH.Enabled ? -plView.sbH.Value - view[0] : 0f;
            float dy = plView.sbV.Enabled ? -plView.sbV.Value - view[1] : 0f;
            Module1.OffsetRect((sArea*)view, dx, dy);
        }

        /// <summary>
        /// Enables a scroll bar over the part of the zoomed picture that does not fit, disables the
        /// ones that are not needed, and lays the view out again.
        /// </summary>
        private unsafe void ComputeScrolling()
        {
            double zoom = *(double*)((IntPtr)m_pScene + 24) / 100.0;
            SetupScrollBar(plView.sbH, (int)(*(int*)((IntPtr)m_pScene + 72) * zoom) - plView.plBox.Width, plView.plBox.Width);
            SetupScrollBar(plView.sbV, (int)(*(int*)((IntPtr)m_pScene + 76) * zoom) - plView.plBox.Height, plView.plBox.Height);
            plView.bnScroll.Enabled = plView.sbH.Enabled || plView.sbV.Enabled;
            SetViewport();
        }

        private static void SetupScrollBar(ScrollBar bar, int overflow, int page)
        {
            bar.Enabled = overflow > 0;
            if (overflow > 0)
            {
                int value = Math.Min(bar.Value, overflow);
                bar.Minimum = 0;
                bar.Maximum = overflow + page - 1;
                bar.LargeChange = page;
                bar.Value = value;
            }
            else
                bar.Value = 0;
        }

        private void plView_Scroll(object sender, EventArgs e)
        {
            SetViewport();
        }

        /// <summary>
        /// Puts the picture in the file into the scene and sizes the layers' masks to it. A file
        /// that is not a readable image leaves the scene as it was.
        /// </summary>
        private unsafe void LoadSceneImage(string filename)
        {
            Bitmap picture;
            try
            {
                using (Bitmap file = new Bitmap(filename))
                    picture = new Bitmap(file);
            }
            catch (Exception)
            {
                ShowErrorMessage("OpenImageError");
                return;
            }
            Module1.SetScenePicture(m_pScene, picture);
            for (int i = 0; i < Module1.LayerCount(m_pScene); i++)
            {
                Bitmap mask = Module1.LayerMask(m_pScene, i);
                Bitmap sized = new Bitmap(mask, picture.Width, picture.Height);
                Module1.SetLayerMask(m_pScene, i, sized);
                mask.Dispose();
            }
            UndoRedoManager.Instance.MaskDumper.ForceReset();
            SetupViewPanelButtons();
            ComputeScrolling();
        }

        private unsafe void PerformAddLayer(int index)
        {
            fmNewLayer.FillFilters(getcatdesc);
            if (fmNewLayer.ShowDialog() != DialogResult.OK || fmNewLayer.FilterIndex == -1)
                return;
            Action_LayerAddRemove action = new Action_LayerAddRemove(UndoRedoManager.Instance, (uint)index, fmNewLayer.FilterIndex);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
            SetupLayerManagementButtons();
        }

        /// <summary>
        /// Selects the layer in the scene and builds one editor per parameter of its filter.
        /// </summary>
        private unsafe void lbLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lbLayers.SelectedIndex;
            *(int*)((IntPtr)m_pScene + 196) = index;
            DeleteValueControls();
            SetupLayerManagementButtons();
            lbLayers_SelectedValueChanged(sender, e);
            if (index == -1)
                return;
            m_bIgnoreLayerSelection = true;
            tbLayerName.Text = Module1.LayerName(m_pScene, index);
            m_bIgnoreLayerSelection = false;
            Filter filter = Module1.LayerFilter(m_pScene, index);
            llLType.Text = filter.Name;
            int top = 0;
            for (int i = 0; i < filter.Params.Count; i++)
            {
                FilterParam p = filter.Params[i];
                sVector4 v = Module1.LayerParam(m_pScene, index, p.Name);
                Control editor;
                if (p.IsColor)
                {
                    ctrls.coloreditor color = new ctrls.coloreditor();
                    color.Value = Color.FromArgb((int)(255.0 * v.w), (int)(255.0 * v.x), (int)(255.0 * v.y), (int)(255.0 * v.z));
                    color.Info = p.Name;
                    color.ValueChanged += new EventHandler(ParamEditor_ValueChanged);
                    editor = color;
                }
                else
                {
                    ctrls.vec1editor numeric = new ctrls.vec1editor();
                    numeric.MaxValue = p.Max;
                    numeric.MinValue = p.Min;
                    numeric.Value = v.x;
                    numeric.Info = p.Name;
                    numeric.ValueChanged += new EventHandler(ParamEditor_ValueChanged);
                    editor = numeric;
                }
                editor.Name = "valCtrl" + i.ToString();
                editor.Tag = i;
                editor.Top = top;
                top += editor.Height + 4;
                plEditor.Controls.Add(editor);
                m_ValueControlsCounter++;
            }
        }

        private unsafe void ParamEditor_ValueChanged(object sender, EventArgs e)
        {
            int layer = *(int*)((IntPtr)m_pScene + 196);
            if (m_bIgnoreUndoRedoHandler || layer == -1)
                return;
            Control editor = (Control)sender;
            int param = (int)editor.Tag;
            string name = Module1.LayerFilter(m_pScene, layer).Params[param].Name;
            Action_Base action;
            if (editor is ctrls.coloreditor)
                action = new Action_ColorParamChanged(UndoRedoManager.Instance, layer, param, name, (editor as ctrls.coloreditor).Value);
            else
                action = new Action_NumericParamChanged(UndoRedoManager.Instance, layer, param, name, new sVector4 { x = (float)(editor as ctrls.vec1editor).Value });
            m_bIgnoreUndoRedoHandler = true;
            UndoRedoManager.Instance.RegisterAction(action);
            m_bIgnoreUndoRedoHandler = false;
            SetupUndoRedoMenuItems();
        }

        /// <summary>
        /// Renames the selected layer as typed; an undo or redo that set the box only brings the
        /// list (also with no layer selected) and the box in line with the scene.
        /// </summary>
        private unsafe void tbLayerName_TextChanged(object sender, EventArgs e)
        {
            int index = *(int*)((IntPtr)m_pScene + 196);
            if (m_bIgnoreLayerSelection || (index == -1 && !m_bIgnoreUndoRedoHandler))
                return;
            if (!m_bIgnoreUndoRedoHandler)
            {
                m_bIgnoreUndoRedoHandler = true;
                UndoRedoManager.Instance.RegisterAction(new Action_LayerNameChanged(UndoRedoManager.Instance, index, tbLayerName.Text));
                m_bIgnoreUndoRedoHandler = false;
                SetupUndoRedoMenuItems();
            }
            for (int i = 0; i < lbLayers.Items.Count; i++)
                (lbLayers.Items[i] as ctrls.LayerItem).Text = Module1.LayerName(m_pScene, i);
            lbLayers.Invalidate();
            if (index == -1)
                return;
            m_bIgnoreLayerSelection = true;
            tbLayerName.Text = Module1.LayerName(m_pScene, index);
            m_bIgnoreLayerSelection = false;
        }

        private unsafe void lbLayers_ItemVisbleChanged(object sender, ctrls.VisibleEventArgs e)
        {
            Module1.NotifyLayerVisible(m_pScene, (uint)e.Index, e.Visible);
        }

        private void showHideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ctrls.LayerItem item = lbLayers.SelectedItem as ctrls.LayerItem;
            if (item == null)
                return;
            item.Visible = !item.Visible;
            lbLayers.Invalidate();
            lbLayers_ItemVisbleChanged(lbLayers, new ctrls.VisibleEventArgs(item.Visible, lbLayers.SelectedIndex));
        }

        private unsafe void bnMaskVisible_Click(object sender, EventArgs e)
        {
            bnMaskVisible.Checked = !bnMaskVisible.Checked;
            *(int*)((IntPtr)m_pScene + 192) = bnMaskVisible.Checked ? 1 : 0;
        }

        /// <summary>
        /// Paints the brush (white) or the eraser (black) into the selected layer's mask under the
        /// pointer, along the way from where the stroke last painted, and grows MaskDirtyRect by
        /// the painted area, clipped to the picture.
        /// </summary>
        private unsafe void PerformMaskDraw(MouseEventArgs e)
        {
            if (!m_bDrawingMask || e.Button != MouseButtons.Left)
                return;
            float* view = (float*)((IntPtr)m_pScene + 176);
            double zoom = *(double*)((IntPtr)m_pScene + 24) / 100.0;
            Point at = new Point((int)((e.X - view[0]) / zoom), (int)((e.Y - view[1]) / zoom));
            Point from = m_bDrawMaskChangesApplied ? m_LastMaskPoint : at;
            int radius = (int)(BDialog.vcBrushSize.Value / 2.0);
            Bitmap mask = Module1.LayerMask(m_pScene, *(int*)((IntPtr)m_pScene + 196));
            sAreaInt area;
            Module1.ConstructIntRect(&area, Math.Max(0, Math.Min(at.X, from.X) - radius), Math.Max(0, Math.Min(at.Y, from.Y) - radius),
                Math.Min(mask.Width, Math.Max(at.X, from.X) + radius + 1), Math.Min(mask.Height, Math.Max(at.Y, from.Y) + radius + 1));
            m_LastMaskPoint = at;
            if (Module1.IntRectWidth(&area) <= 0 || Module1.IntRectHeight(&area) <= 0)
                return;
            using (Graphics g = Graphics.FromImage(mask))
            using (Pen pen = new Pen(bnEraser.Checked ? Color.Black : Color.White, 2 * radius + 1))
            {
                pen.StartCap = pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                g.FillEllipse(pen.Brush, at.X - radius, at.Y - radius, 2 * radius + 1, 2 * radius + 1);
                if (from != at)
                    g.DrawLine(pen, from, at);
            }
            if (Module1.IntRectIsEmpty(MaskDirtyRect))
                *MaskDirtyRect = area;
            else
                Module1.UnionIntRect(MaskDirtyRect, &area);
            m_bDrawMaskChangesApplied = true;
        }

        /// <summary>
        /// Turns the image in the file into a mask at the picture's size (previewed in MDialog) and
        /// applies it to the selected layer through a temporary copy the step owns.
        /// </summary>
        private unsafe void PerformMaskLoad(string filename)
        {
            if (MDialog == null)
            {
                MDialog = new MaskImport();
                MDialog.Owner = this;
            }
            if (!MDialog.LoadMask(filename, *(int*)((IntPtr)m_pScene + 72), *(int*)((IntPtr)m_pScene + 76)))
            {
                ShowErrorMessage("OpenImageError");
                return;
            }
            if (MDialog.ShowDialog() != DialogResult.OK)
                return;
            string copy = Path.GetTempFileName();
            MDialog.Mask.Save(copy, ImageFormat.Png);
            Action_MaskImported action = new Action_MaskImported(UndoRedoManager.Instance, *(int*)((IntPtr)m_pScene + 196), copy);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
        }

        private unsafe void MaskExport_Click(object sender, EventArgs e)
        {
            int index = *(int*)((IntPtr)m_pScene + 196);
            if (index == -1)
                return;
            SaveFileDialog dlg = CreateSaveImageDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            SaveImage(Module1.LayerMask(m_pScene, index), dlg.FileName, 90);
        }

        /// <summary>
        /// Saves in the format the extension names: JPEG at the given quality, PNG, GIF, BMP (also
        /// for any other extension).
        /// </summary>
        internal static void SaveImage(Image image, string filename, int quality)
        {
            string ext = Path.GetExtension(filename).ToLower();
            if (ext == ".jpg" || ext == ".jpeg")
            {
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters options = new EncoderParameters(1);
                options.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                image.Save(filename, jpeg, options);
            }
            else
                image.Save(filename, ext == ".png" ? ImageFormat.Png : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Bmp);
        }

    }
}

#pragma warning restore 1591
