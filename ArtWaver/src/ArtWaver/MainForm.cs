/*
 * Drives the main editor window over a native scene reached through the raw pointer m_pScene,
 * whose fields this code reads and writes at fixed byte offsets. Layer and mask edits are wrapped
 * in action objects and registered with the UndoRedoManager singleton, after which
 * SetupUndoRedoMenuItems refreshes the undo and redo items. Long jobs (open, save, exports, filter
 * updates, mask thumbnails) are queued by setting m_WorkerOperation and then showing PDialog,
 * which is built around bWorker. bWorker_DoWork dispatches on that field, and
 * bWorker_RunWorkerCompleted closes the dialog and does the UI follow-up. A render thread is
 * created with the engine, started in MainForm_Load and stopped through EventStopRender on
 * dispose, while the SettingsHolder singleton carries the project, save and startup file names
 * between handlers.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ArtWaver
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Dialogs owned by the form. Some are created in MainForm_Load and others only on first
        /// use, such as SDialog, ADialog and UPDialog, so each of those is null until its handler
        /// has run once.
        /// </summary>
        protected NewLayerDialog fmNewLayer;
        protected BrushDialog BDialog;
        protected ExeDialog EDialog;
        protected ScrDialog SDialog;
        protected SwfDialog SWFDialog;
        protected GifDialog GIFDialog;
        protected ProcessDialog PDialog;
        protected MaskImport MDialog;
        protected AboutDialog ADialog;
        protected UpdateFiltersDialog UPDialog;
        protected StartupDialog SPDialog;
        protected ImageDialog IMDialog;

        /// <summary>
        /// Native scene shared with the engine and the UndoRedoManager. Its fields are read by
        /// offset: the int at 196 is compared with -1 and passed as a layer index, the int at 32 is
        /// compared with -1 to decide whether an image is present, and the int at 112 is tested for
        /// zero before loading and resizing.
        /// </summary>
        protected unsafe CScene* m_pScene;
        /// <summary>
        /// Number of dynamically named "valCtrl0", "valCtrl1", … controls in plEditor.
        /// DeleteValueControls walks exactly this many names and then resets it to 0.
        /// </summary>
        protected int m_ValueControlsCounter;
        /// <summary>
        /// List index where a layer drag began, or -1 when no drag is pending. lbLayers_DragEnter
        /// refuses drops while it is -1.
        /// </summary>
        protected int m_DragingLayerIndex;
        protected int m_MouseX;
        protected int m_MouseY;

        /// <summary>
        /// Chosen by a handler just before PDialog.ShowDialog(). Both the worker body and the
        /// completion handler switch on it, so it must not change while a job runs.
        /// </summary>
        protected WorkerOperation m_WorkerOperation;

        /// <summary>
        /// True only while an undo or redo step and the name-box resync run.
        /// </summary>
        protected bool m_bIgnoreUndoRedoHandler;
        protected bool m_bIgnoreLayerSelection;
        protected bool m_bIgnoreExitQuestion;
        protected bool m_bLoadSucceeded;

        /// <summary>
        /// The render thread is created in CreateEngine but started only in MainForm_Load.
        /// EventDeviceInitialized and EventLoaded are waited on by the UI thread, and
        /// EventStopRender is set in ReleaseResources to ask the thread to end.
        /// </summary>
        protected Thread ThreadRender;
        protected ManualResetEvent EventLoaded;
        protected ManualResetEvent EventStopRender;
        protected ManualResetEvent EventDeviceInitialized;

        protected Pen BrushPen;
        protected Pen BrushPen1;
        protected Bitmap br;
        /// <summary>
        /// A 16-byte native block of four ints, allocated in the constructor, zeroed at the start
        /// of each mask stroke and passed to Action_MaskEdited when the stroke ends. It is freed in
        /// ReleaseResources.
        /// </summary>
        protected unsafe sAreaInt* MaskDirtyRect;

        /// <summary>
        /// Stroke state. m_bDrawingMask is set on a qualifying left press, and
        /// m_bDrawMaskChangesApplied tells the mouse-up handler whether the stroke changed anything
        /// worth an undo entry.
        /// </summary>
        protected bool m_bDrawMaskChangesApplied;
        protected bool m_bDrawingMask;

        protected BackgroundWorker bWorker;

        /// <summary>
        /// Looks up a localised string by key in the shared resource set. Every message, caption
        /// and file filter in this form goes through here.
        /// </summary>
        private string ResourceString(string ResourceName)
        {
            return SettingsHolder.Instance.ResStrings.GetString(ResourceName);
        }

        /// <summary>
        /// Tells whether the thumbnail cache matches the mask folder. The two file lists are
        /// compared pairwise by file name in enumeration order. For masks a.jpg and b.jpg with only
        /// a.jpg cached, the second MoveNext on the thumbnail list fails and the result is false.
        /// Extra thumbnails beyond the mask count do not cause a false result.
        /// </summary>
        private bool checkMasks()
        {
            string text = Path.GetDirectoryName(Application.ExecutablePath);
            text += "/masks/";

            string thumbnail = text + "thumbnail/";

            // With no thumbnail folder the check reports true. operationLOADMASKS(true) then
            // builds the thumbnails on the UI thread.
            if (Directory.Exists(thumbnail))
            {
                string[] masks = Directory.GetFiles(text, "*.jpg");
                string[] masks_thb = Directory.GetFiles(thumbnail, "*.jpg");

                IEnumerator e1 = masks.GetEnumerator();
                IEnumerator e2 = masks_thb.GetEnumerator();

                if (e1.MoveNext())
                {
                    do
                    {
                        
                        if (!e2.MoveNext() || Path.GetFileName(e1.Current.ToString()) != Path.GetFileName(e2.Current.ToString()))
                        {
                            return false;
                        }
                        
                    } while (e1.MoveNext());
                }               
            }

            return true;
        }

        /// <summary>
        /// Builds the window title from the file name and records the project name without its
        /// extension. An empty or null name falls back to "noname.arw", giving "noname" as the
        /// current project.
        /// </summary>
        private void SetCaption(string filename)
        {
            Text = "Solleren ArtWaver RC2 :: ";
            if (string.IsNullOrEmpty(filename))
            {
                Text += "noname.arw";
                SettingsHolder.Instance.CurrentProject = Path.GetFileNameWithoutExtension("noname.arw");
            }
            else
            {
                Text += Path.GetFileName(filename);
                SettingsHolder.Instance.CurrentProject = Path.GetFileNameWithoutExtension(filename);
            }
        }

        private void ShowInfoMessage(string resname)
        {
            MessageBox.Show(ResourceString(resname), ResourceString("SystemReportCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ShowWarnMessage(string resname)
        {
            MessageBox.Show(ResourceString(resname), ResourceString("WarningCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ShowWarnMessageStr(string msg)
        {
            MessageBox.Show(msg, ResourceString("WarningCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ShowErrorMessage(string resname)
        {
            MessageBox.Show(ResourceString(resname), ResourceString("ErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Maps a filter category key to its localised group name. For example, "space" gives
        /// FilterGroup7. Unknown keys are returned unchanged, so new categories still show their
        /// raw key.
        /// </summary>
        private string getcatdesc(string name)
        {
            if (name == "nature")
                return ResourceString("FilterGroup1");
            if (name == "abstract")
                return ResourceString("FilterGroup2");
            if (name == "standard")
                return ResourceString("FilterGroup3");
            if (name == "other")
                return ResourceString("FilterGroup4");
            if (name == "animals")
                return ResourceString("FilterGroup5");
            if (name == "plants")
                return ResourceString("FilterGroup6");
            if (name == "space")
                return ResourceString("FilterGroup7");
            if (name == "civilization")
                return ResourceString("FilterGroup8");

            return name;
        }

        /// <summary>
        /// FilterIndex is set to int.MaxValue rather than to a fixed position in the filter list.
        /// </summary>
        private OpenFileDialog CreateOpenFileDialog(string FilterResourceName)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = ResourceString(FilterResourceName),
                FilterIndex = int.MaxValue
            };

            return dlg;
        }

        private OpenFileDialog CreateOpenImageDialog()
        {
            return CreateOpenFileDialog("ImagesFilter");
        }

        private SaveFileDialog CreateSaveFileDialog(string FilterResourceName)
        {
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = ResourceString(FilterResourceName),
                FilterIndex = int.MaxValue
            };

            return dlg;
        }

        private SaveFileDialog CreateSaveImageDialog()
        {
            return CreateSaveFileDialog("ImagesFilter");
        }

        /// <summary>
        /// Suggests "noname.arw" when no project name is recorded, and otherwise the last opened
        /// project path.
        /// </summary>
        private SaveFileDialog CreateSaveSceneDialog()
        {
            SaveFileDialog saveFileDialog = CreateSaveFileDialog("OpenSaveSceneFilter");

            if (string.IsNullOrEmpty(SettingsHolder.Instance.CurrentProject))
            {
                saveFileDialog.FileName = "noname.arw";
            }
            else
            {
                saveFileDialog.FileName = SettingsHolder.Instance.LastOpenedProject;
            }

            return saveFileDialog;
        }

        /// <summary>
        /// Runs the designer setup, creates the events and engine, allocates the mask
        /// dirty-rectangle block and hooks the view's inner box and scroll bars. If anything throws
        /// before the end, the finally block disposes the half-built form.
        /// </summary>
        public unsafe MainForm(CScene* pScene, string openfile)
        {
            bool constructed = false;
            try
            {
                m_pScene = pScene;
                InitializeComponent();

                EventLoaded = new ManualResetEvent(false);
                EventStopRender = new ManualResetEvent(false);
                EventDeviceInitialized = new ManualResetEvent(false);

                // On engine failure the method marks itself constructed, so the form is not
                // disposed here, and returns with all later setup skipped.
                if (!CreateEngine())
                {
                    constructed = true;
                    return;
                }

                SetupUndoRedoMenuItems();

                m_bIgnoreUndoRedoHandler = false;
                m_bIgnoreExitQuestion = false;
                m_bDrawMaskChangesApplied = false;
                m_DragingLayerIndex = -1;
                m_MouseX = 0;
                m_MouseY = 0;
                m_bDrawingMask = false;

                // Allocates 16 bytes natively and zeroes them as four ints. If the allocation
                // returns null, the rectangle pointer stays null.
                sAreaInt* block = (sAreaInt*)Module1.@new(16u);
                bool cleared = false;
                sAreaInt* rect;

                try
                {
                    if (block != null)
                    {
                        *(int*)((IntPtr)block + 12) = 0;
                        *(int*)((IntPtr)block + 8) = 0;
                        *(int*)((IntPtr)block + 4) = 0;
                        *(int*)block = 0;
                        rect = block;
                    }
                    else
                    {
                        rect = null;
                    }
                    cleared = true;
                }
                finally
                {
                    // The block is deleted only when an exception struck between allocation and
                    // the clear. On success, ownership passes to MaskDirtyRect.
                    if (!cleared)
                        Module1.delete(block);
                }

                MaskDirtyRect = rect;
                // Mouse events go to plView.plBox, the inner surface, rather than to plView, so
                // coordinates are relative to the drawing box.
                plView.plBox.MouseUp += new MouseEventHandler(plView_MouseUp);
                plView.plBox.MouseMove += new MouseEventHandler(plView_MouseMove);
                plView.plBox.MouseDown += new MouseEventHandler(plView_MouseDown);
                plView.sbH.ValueChanged += new EventHandler(plView_Scroll);
                plView.sbV.ValueChanged += new EventHandler(plView_Scroll);

                // Scrolling stays disabled until a scene is loaded and ComputeScrolling runs.
                plView.sbV.Enabled = false;
                plView.sbH.Enabled = false;
                plView.bnScroll.Enabled = false;
                zoomToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Plus";
                zoomOutToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Minus";

                cbZoom.SelectedItem = SettingsHolder.Instance.Zoom100;

                BrushPen = new Pen(Color.Black);
                BrushPen1 = new Pen(Color.White);

                m_ValueControlsCounter = 0;

                SetCaption(string.Empty);
                // Native window handles are published through SettingsHolder for code that renders
                // into these controls.
                SettingsHolder.Instance.plBoxHandle = plView.plBox.Handle.ToPointer();
                SettingsHolder.Instance.plViewHandle = plView.Handle.ToPointer();

                SettingsHolder.Instance.StartupFile = openfile;

                bWorker = new BackgroundWorker();

                bWorker.DoWork += new DoWorkEventHandler(bWorker_DoWork);
                bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWorker_RunWorkerCompleted);

                SetupViewPanelButtons();
                SetupLayerManagementButtons();
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Starts the engine on the scene. An error code of 1 to 3 selects the message RunError1 to
        /// RunError3 through error - 1; for example, code 2 shows RunError2. On success it wires
        /// the UndoRedoManager to the scene and to this form's lookup callbacks, and creates the
        /// render thread at below-normal priority without starting it.
        /// </summary>
        private unsafe bool CreateEngine()
        {
            int error = Module1.StartEngine(m_pScene);
            if (error > 0)
            {
                string[] strArray = new string[3]
                {
          ResourceString("RunError1"),
          ResourceString("RunError2"),
          ResourceString("RunError3")
                };
                MessageBox.Show(strArray[error - 1], ResourceString("SystemReportCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            UndoRedoManager.Instance.Scene = m_pScene;
            UndoRedoManager.Instance.ResManager = SettingsHolder.Instance.ResStrings;
            UndoRedoManager.Instance.GetParamEditorNeeded += new UndoRedoManager.GetParamEditorHandler(GetParamEditor);
            UndoRedoManager.Instance.GetLayersListBoxNeeded += new UndoRedoManager.GetLayersListBoxHandler(GetLayersListBox);
            UndoRedoManager.Instance.GetLayerNameTextBoxNeeded += new UndoRedoManager.GetLayerNameTextBoxHandler(GetLayerNameTextBox);
            ThreadRender = new Thread(ThreadRender_Function);
            ThreadRender.Priority = ThreadPriority.BelowNormal;
            return true;
        }

        /// <summary>
        /// Routes a file by extension. For ".arw", it asks for confirmation when confirm is true
        /// and then opens the project on the worker. For any other file, the extension must appear
        /// as "*" + extension in the images filter string; ".png" is checked as "*.png". A file
        /// with no extension, or one not listed, gets OpenFileError2.
        /// </summary>
        private void LoadProjectOrImageFile(string filename, bool confirm)
        {
            string lower = Path.GetExtension(filename).ToLower();
            if (lower == ".arw")
            {
                if (!confirm || MessageBox.Show(ResourceString("CloseProjectConfirm"), ResourceString("WarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    SettingsHolder.Instance.LastOpenedProject = filename;
                    m_WorkerOperation = WorkerOperation.OPERATION_OPEN;
                    PDialog.ShowDialog();
                }
            }
            else
            {
                string resourceString = ResourceString("ImagesFilter");
                // The non-short-circuit | evaluates both tests, which is harmless here because
                // Contains on an empty extension is still well defined.
                if (!(string.IsNullOrEmpty(lower) | !resourceString.Contains("*" + lower)))
                    LoadSceneImage(filename);
                else
                    ShowInfoMessage("OpenFileError2");
            }
        }

        /// <summary>
        /// When the scene int at offset 112 is zero, the form closes at once and skips the exit
        /// question. Otherwise it creates the dialogs, starts rendering and then handles the
        /// startup file or startup dialog and the mask thumbnails.
        /// </summary>
        private unsafe void MainForm_Load(object sender, EventArgs e)
        {
            if (0 == *(int*)((IntPtr)m_pScene + 112))
            {
                m_bIgnoreExitQuestion = true;
                Close();
            }
            else
            {
                fmNewLayer = new NewLayerDialog(m_pScene, SettingsHolder.Instance.ResStrings);
                fmNewLayer.bnOk.Enabled = false;
                fmNewLayer.Owner = this;
                PDialog = new ProcessDialog(bWorker);
                PDialog.Owner = this;
                BDialog = new BrushDialog(bnBrushSet);
                BDialog.Owner = this;
                SPDialog = new StartupDialog();
                SPDialog.Owner = this;
                // The UI thread blocks until the render thread signals EventDeviceInitialized, so
                // no view work happens before the device exists.
                ThreadRender.Start();
                EventDeviceInitialized.WaitOne();
                if (!string.IsNullOrEmpty(SettingsHolder.Instance.StartupFile))
                {
                    // Waits up to 10000 ms for EventLoaded before opening the command-line file.
                    // On timeout it shows OpenFileError1 instead of loading.
                    if (EventLoaded.WaitOne(10000, false))
                        LoadProjectOrImageFile(SettingsHolder.Instance.StartupFile, false);
                    else
                        ShowInfoMessage("OpenFileError1");
                }
                else if (Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("ArtWaver").GetValue("startup", "true").ToString() != "false")
                    startupdialogToolStripMenuItem_Click(startupdialogToolStripMenuItem, null);
                // A stale thumbnail cache is rebuilt on the worker with the UI items added in the
                // completion handler. A current cache is loaded straight into the mask drop-down
                // here.
                if (!checkMasks())
                {

                    m_WorkerOperation = WorkerOperation.OPERATION_LOADMASKS;
                    PDialog.ShowDialog();
                }
                else
                    operationLOADMASKS(true);
            }
        }

        /// <summary>
        /// Tear-down used by Dispose. The undo history is cleared, the dirty-rectangle block freed
        /// and the render thread signalled to stop. The thread gets 2000 ms to finish before it is
        /// aborted, and then the designer components are disposed.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            UndoRedoManager.Instance.ClearActions();
            Module1.delete(MaskDirtyRect);
            EventStopRender.Set();
            if (null != ThreadRender && ThreadRender.IsAlive && !ThreadRender.Join(2000))
                ThreadRender.Abort();
            components?.Dispose();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Unless m_bIgnoreExitQuestion is set, the user is asked to confirm. Only a No answer
        /// cancels the close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bIgnoreExitQuestion || MessageBox.Show(ResourceString("ExitMessage"), ResourceString("WarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.No)
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// Clamps to the byte range 0..255. For example, 300 becomes 255 and -4 becomes 0.
        /// </summary>
        private int Saturate(int value)
        {
            if (value > byte.MaxValue)
                value = byte.MaxValue;
            else if (value < 0)
                value = 0;
            return value;
        }

        /// <summary>
        /// Removes the first match for each name from "valCtrl0" up to the counter minus one,
        /// searching nested controls. The counter is then reset whether or not each name was found.
        /// </summary>
        private void DeleteValueControls()
        {
            for (int index1 = 0; index1 < m_ValueControlsCounter; ++index1)
            {
                Control[] controlArray = plEditor.Controls.Find("valCtrl" + index1.ToString(), true);
                if (controlArray.GetLength(0) != 0)
                {
                    Control control = controlArray[0];
                    plEditor.Controls.Remove(control);
                }
            }
            m_ValueControlsCounter = 0;
        }

        /// <summary>
        /// Callback for the UndoRedoManager. It returns the plEditor control whose Tag equals
        /// Param, but only when Layer matches the scene int at offset 196. If the layer differs or
        /// no tag matches, it returns null.
        /// </summary>
        private unsafe Control GetParamEditor(int Layer, int Param)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == Layer)
            {
                for (int index = 0; index < plEditor.Controls.Count; ++index)
                {
                    if (Param == (int)plEditor.Controls[index].Tag)
                        return plEditor.Controls[index];
                }
            }
            return null;
        }

        private Control GetLayersListBox()
        {
            return lbLayers;
        }

        private Control GetLayerNameTextBox()
        {
            return tbLayerName;
        }

        /// <summary>
        /// Undo runs with m_bIgnoreUndoRedoHandler raised, then resyncs the name box and refreshes
        /// the undo/redo items before lowering the flag.
        /// </summary>
        private void tsbUndo_Click(object sender, EventArgs e)
        {
            m_bIgnoreUndoRedoHandler = true;
            UndoRedoManager.Instance.Undo();
            // A rename's step that sets the name box to the text it holds raises no TextChanged,
            // so the list's names are brought in line with the scene here.
            tbLayerName_TextChanged(tbLayerName, EventArgs.Empty);
            SetupUndoRedoMenuItems();
            m_bIgnoreUndoRedoHandler = false;
        }

        /// <summary>
        /// Mirror of tsbUndo_Click for redo, with the same order of flag, resync and menu refresh.
        /// </summary>
        private void tsbRedo_Click(object sender, EventArgs e)
        {
            m_bIgnoreUndoRedoHandler = true;
            UndoRedoManager.Instance.Redo();
            tbLayerName_TextChanged(tbLayerName, EventArgs.Empty);
            SetupUndoRedoMenuItems();
            m_bIgnoreUndoRedoHandler = false;
        }

        /// <summary>
        /// Sets the Edit menu items to "Undo: name" or plain "Undo", enabled only when an action
        /// name exists, and copies text and enabled state onto the toolbar buttons. The redo pair
        /// follows the same pattern.
        /// </summary>
        private void SetupUndoRedoMenuItems()
        {
            string undoActionName = UndoRedoManager.Instance.UndoActionName;
            if (!string.IsNullOrEmpty(undoActionName))
            {
                tsbUndo.Text = string.Format("{0}: {1}", ResourceString("strUndo"), undoActionName);
                tsbUndo.Enabled = true;
            }
            else
            {
                tsbUndo.Text = ResourceString("strUndo");
                tsbUndo.Enabled = false;
            }

            this.bnUndo.Text = tsbUndo.Text;
            this.bnUndo.Enabled = tsbUndo.Enabled;

            string redoActionName = UndoRedoManager.Instance.RedoActionName;
            if (!string.IsNullOrEmpty(redoActionName))
            {
                tsbRedo.Text = string.Format("{0}: {1}", ResourceString("strRedo"), redoActionName);
                tsbRedo.Enabled = true;
            }
            else
            {
                tsbRedo.Text = ResourceString("strRedo");
                tsbRedo.Enabled = false;
            }

            this.bnRedo.Text = tsbRedo.Text;
            this.bnRedo.Enabled = tsbRedo.Enabled;
        }

        /// <summary>
        /// Does nothing while the scene int at offset 32 is -1. Otherwise it selects the 100%
        /// entry, which triggers cbZoom_SelectedIndexChanged.
        /// </summary>
        private unsafe void bnZoomAll_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 32) == -1)
                return;
            cbZoom.SelectedItem = SettingsHolder.Instance.Zoom100;
        }

        /// <summary>
        /// Steps one entry back in the zoom list. At index 0, or with no image, it does nothing.
        /// </summary>
        private unsafe void bnZoomMin_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 32) == -1 || cbZoom.SelectedIndex <= 0)
                return;
            cbZoom.SelectedIndex = cbZoom.SelectedIndex - 1;
        }

        /// <summary>
        /// Steps one entry forward in the zoom list. It stops at the last entry.
        /// </summary>
        private unsafe void bnZoomMax_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 32) == -1)
                return;
            if (cbZoom.SelectedIndex >= cbZoom.Items.Count - 1)
                return;
            cbZoom.SelectedIndex = cbZoom.SelectedIndex + 1;
        }

        /// <summary>
        /// Parses the selected entry after removing "%" and trimming; "150 %" gives 150. An empty
        /// text keeps 100, and a fraction is truncated, so "12.5" gives 12. The value is written as
        /// a double at scene offset 24, and the scrolling is recomputed.
        /// </summary>
        private unsafe void cbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            double zoom = 100.0;
            string text = cbZoom.SelectedItem.ToString().Replace("%", "").Trim();
            if (!string.IsNullOrEmpty(text))
                zoom = (int)double.Parse(text);
            cbZoom.Text = (int)zoom + "%";
            *(double*)((IntPtr)m_pScene + 24) = zoom;
            ComputeScrolling();
        }

        /// <summary>
        /// Enter in the zoom box reapplies the current selection through the same handler, with
        /// null event arguments.
        /// </summary>
        private void cbZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            cbZoom_SelectedIndexChanged(sender, null);
        }

        /// <summary>
        /// Tag holds the source list index set by UpdateMaskCopyLayerList. The action pairs it with
        /// the scene layer value at offset 196.
        /// </summary>
        private unsafe void copyMaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = (int)(sender as ToolStripItem).Tag;
            Action_MaskCopied action = new Action_MaskCopied(UndoRedoManager.Instance, *(int*)((IntPtr)m_pScene + 196), index);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
        }

        /// <summary>
        /// A stroke starts only on the left button, when the scene layer value is not -1 and the
        /// selected list item is visible. The dirty rectangle is zeroed, and the mask dumper is
        /// prepared for that layer, so undo data covers only this stroke.
        /// </summary>
        private unsafe void plView_MouseDown(object sender, MouseEventArgs e)
        {
            plView.Focus();
            if (e.Button != MouseButtons.Left || (*(int*)((IntPtr)m_pScene + 196) == -1 || !(lbLayers.SelectedItem as ctrls.LayerItem).Visible))
                return;
            m_bDrawingMask = true;
            m_bDrawMaskChangesApplied = false;
            sAreaInt* maskDirtyRect = MaskDirtyRect;
            *(int*)((IntPtr)maskDirtyRect + 12) = 0;
            *(int*)((IntPtr)maskDirtyRect + 8) = 0;
            *(int*)((IntPtr)maskDirtyRect + 4) = 0;
            *(int*)maskDirtyRect = 0;
            UndoRedoManager.Instance.MaskDumper.PrepareDump(*(int*)((IntPtr)m_pScene + 196));
        }

        private unsafe void plView_MouseUp(object sender, MouseEventArgs e)
        {
            if (!m_bDrawingMask)
                return;
            // If no move applied a change, the release point is drawn once, so a single click
            // still marks the mask.
            if (!m_bDrawMaskChangesApplied)
                PerformMaskDraw(e);
            // An undo entry is registered only when the stroke changed the mask. The dirty
            // rectangle gathered during the stroke is handed to it.
            if (m_bDrawMaskChangesApplied)
            {
                Action_MaskEdited action = new Action_MaskEdited(UndoRedoManager.Instance, *(int*)((IntPtr)m_pScene + 196), MaskDirtyRect);
                UndoRedoManager.Instance.RegisterAction(action);
                SetupUndoRedoMenuItems();
            }
            m_bDrawingMask = false;
            m_bDrawMaskChangesApplied = false;
        }

        /// <summary>
        /// Records the pointer position and draws whenever a layer is selected. PerformMaskDraw
        /// decides from the stroke state whether anything is painted.
        /// </summary>
        private void plView_MouseMove(object sender, MouseEventArgs e)
        {
            if (lbLayers.SelectedIndex == -1)
                return;
            plView.MouseOver = true;
            m_MouseX = e.X;
            m_MouseY = e.Y;
            PerformMaskDraw(e);
        }

        /// <summary>
        /// Only the first dropped file is used, and the user is asked before a project replaces the
        /// current one.
        /// </summary>
        private void plView_DragDrop(object sender, DragEventArgs e)
        {
            string[] data = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (data.Length == 0)
                return;
            LoadProjectOrImageFile(data[0], true);
        }

        private void plView_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop, false))
                return;
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Fills the whole mask of the current layer with white as an undoable action.
        /// bnClearMask_Click does the same with black.
        /// </summary>
        private unsafe void bnFillMask_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
                return;
            Color white = Color.White;
            Action_MaskFill action = new Action_MaskFill(UndoRedoManager.Instance, *(int*)((IntPtr)m_pScene + 196), white);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
        }

        private unsafe void bnClearMask_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
                return;
            Color black = Color.Black;
            Action_MaskFill action = new Action_MaskFill(UndoRedoManager.Instance, *(int*)((IntPtr)m_pScene + 196), black);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
        }

        /// <summary>
        /// Loads a mask for the current layer from an image chosen by the user.
        /// </summary>
        private unsafe void bnMask_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
                return;
            OpenFileDialog openImageDialog = CreateOpenImageDialog();
            if (openImageDialog.ShowDialog() != DialogResult.OK)
                return;
            PerformMaskLoad(openImageDialog.FileName);
        }

        /// <summary>
        /// The menu item text is the mask file name added by operationLOADMASKS, so the full path
        /// is rebuilt from the masks folder.
        /// </summary>
        private unsafe void toolStripMask_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
                return;
            string str = Path.GetDirectoryName(Application.ExecutablePath) + "/masks/" + ((ToolStripItem)sender).Text;

            if (!File.Exists(str))
                ShowErrorMessage("FileNotFound");
            else
                PerformMaskLoad(str);
        }

        /// <summary>
        /// Marks the bracket keys as input keys so that they reach MainForm_KeyDown even when a
        /// control would otherwise consume them.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.OemCloseBrackets:
                case Keys.OemOpenBrackets:
                    e.IsInputKey = true;
                    break;
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// F1 opens help. "]" and "[" change the brush size by 5, clamped to the slider's range;
        /// for example, size 98 with a maximum of 100 becomes 100.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                contentsToolStripMenuItem_Click(null, null);
            switch (e.KeyCode)
            {
                case Keys.OemCloseBrackets:
                    BDialog.vcBrushSize.Value = Math.Min(BDialog.vcBrushSize.Value + 5.0, BDialog.vcBrushSize.MaxValue);
                    break;
                case Keys.OemOpenBrackets:
                    BDialog.vcBrushSize.Value = Math.Max(BDialog.vcBrushSize.Value - 5.0, BDialog.vcBrushSize.MinValue);
                    break;
            }
        }

        /// <summary>
        /// Skipped while the scene int at offset 112 is zero, the same test that makes
        /// MainForm_Load close the form. Otherwise it resets the viewport, the scrolling and the
        /// centred open-image button.
        /// </summary>
        private unsafe void plView_Resize(object sender, EventArgs e)
        {
            if (0 == *(int*)((IntPtr)m_pScene + 112))
                return;
            SetViewport();
            ComputeScrolling();
            SetupViewPanelButtons();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            plTools.Height = plView.Height;
        }

        /// <summary>
        /// While the scene int at offset 32 is -1, the open-image button is centred over the
        /// drawing box. For a box 800 wide and a button 200 wide, x is 300, so the button's Left is
        /// plView.Left + 300.
        /// </summary>
        private unsafe void SetupViewPanelButtons()
        {
            if (*(int*)((IntPtr)m_pScene + 32) == -1)
            {
                int x = (plView.plBox.Width - bnImageOpenHelper.Width) / 2;
                bnImageOpenHelper.Left = plView.Left + x;
                int y = (plView.plBox.Height - bnImageOpenHelper.Height) / 2;
                bnImageOpenHelper.Top = plView.Top + y;
                bnImageOpenHelper.Show();
            }
            else
                bnImageOpenHelper.Hide();
        }

        /// <summary>
        /// Every layer and mask command depends on a list selection, so all of them are enabled or
        /// disabled together from SelectedIndex.
        /// </summary>
        private void SetupLayerManagementButtons()
        {
            bool flag = lbLayers.SelectedIndex != -1;
            fastMask.Enabled = flag;
            bnFillMask.Enabled = flag;
            bnClearMask.Enabled = flag;
            fillAllToolStripMenuItem.Enabled = flag;
            clearAllToolStripMenuItem.Enabled = flag;
            loadToolStripMenuItem.Enabled = flag;
            MaskExport.Enabled = flag;
            copyMaskToolStripMenuItem.Enabled = flag;
            bnUp.Enabled = flag;
            bnDown.Enabled = flag;
            bnDelLayer.Enabled = flag;
            deleteToolStripMenuItem1.Enabled = flag;
            moveUpToolStripMenuItem1.Enabled = flag;
            moveDownToolStripMenuItem1.Enabled = flag;
            hideShowToolStripMenuItem.Enabled = flag;
        }

        /// <summary>
        /// After Save As, the chosen file becomes the last opened project. Both save kinds then
        /// record it as the project file and update the title.
        /// </summary>
        private void UpdateAfterSave()
        {
            if (m_WorkerOperation == WorkerOperation.OPERATION_SAVEAS)
                SettingsHolder.Instance.LastOpenedProject = SettingsHolder.Instance.SaveFileName;
            m_ProjectFile = SettingsHolder.Instance.LastOpenedProject;
            SetCaption(SettingsHolder.Instance.LastOpenedProject);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog SaveFileDialog1 = new SaveFileDialog()
            {
                Filter = ResourceString("OpenSaveSceneFilter"),
                FilterIndex = 1
            };
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SettingsHolder.Instance.SaveFileName = SaveFileDialog1.FileName;
                m_WorkerOperation = WorkerOperation.OPERATION_SAVEAS;
                PDialog.ShowDialog();
            }
            Utils.FullCollect();
        }

        /// <summary>
        /// With no project path known, the user picks one and the job runs as Save As. Otherwise
        /// the job saves to the last opened project path.
        /// </summary>
        private void bnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SettingsHolder.Instance.LastOpenedProject))
            {
                SaveFileDialog saveSceneDialog = CreateSaveSceneDialog();
                if (saveSceneDialog.ShowDialog() == DialogResult.OK)
                {
                    SettingsHolder.Instance.SaveFileName = saveSceneDialog.FileName;
                    m_WorkerOperation = WorkerOperation.OPERATION_SAVEAS;
                    PDialog.ShowDialog();
                }
                Utils.FullCollect();
            }
            else
            {
                SettingsHolder.Instance.SaveFileName = SettingsHolder.Instance.LastOpenedProject;
                m_WorkerOperation = WorkerOperation.OPERATION_SAVE;
                PDialog.ShowDialog();
            }
        }

        private void bnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog
            {
                Filter = ResourceString("OpenSaveSceneFilter"),
                FilterIndex = 1,
                FileName = SettingsHolder.Instance.LastOpenedProject
            };
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SettingsHolder.Instance.LastOpenedProject = OpenFileDialog1.FileName;
                m_WorkerOperation = WorkerOperation.OPERATION_OPEN;
                PDialog.ShowDialog();
            }
            Utils.FullCollect();
        }

        /// <summary>
        /// After CanExport passes, the user picks the output file and then the screensaver
        /// settings. The worker runs only when both dialogs return OK.
        /// </summary>
        private void bnToScr_Click(object sender, EventArgs e)
        {
            if (!CanExport())
                return;
            if (SDialog == null)
            {
                ScrDialog scrDialog = new ScrDialog();
                SDialog = scrDialog;
                scrDialog.Owner = this;
            }
            SaveFileDialog saveFileDialog = CreateSaveFileDialog("ScreenSaverFilter");
            saveFileDialog.FileName = SettingsHolder.Instance.CurrentProject + ".scr";
            if (saveFileDialog.ShowDialog() == DialogResult.OK && SDialog.ShowDialog() == DialogResult.OK)
            {
                SettingsHolder.Instance.SaveFileName = saveFileDialog.FileName;
                m_WorkerOperation = WorkerOperation.OPERATION_SCR;
                PDialog.ShowDialog();
            }
            Utils.FullCollect();
        }

        /// <summary>
        /// With no layers and no image (scene int at offset 32 is -1), the user is first asked for
        /// a picture, and the method aborts if none was loaded. The new layer is then appended at
        /// the end.
        /// </summary>
        private unsafe void bnAddLayer_Click(object sender, EventArgs e)
        {
            if (lbLayers.Items.Count == 0 && *(int*)((IntPtr)m_pScene + 32) == -1)
            {
                bnLoadPic_Click(bnLoadPic, new EventArgs());
                if (lbLayers.Items.Count == 0 && *(int*)((IntPtr)m_pScene + 32) == -1)
                    return;
            }
            std.LayerVector* layers = (std.LayerVector*)((IntPtr)m_pScene + 8);
            uint begin = (uint)*(int*)((IntPtr)layers + 4);
            // The count comes from two pointer fields of the layer vector at scene offset 8, with
            // a null first pointer giving 0. For example, pointers 1000 and 1104 give (1104 -
            // 1000) / 52 = 2.
            int count = begin == 0U ? 0 : (*(int*)((IntPtr)layers + 8) - (int)begin) / 52;
            PerformAddLayer(count);
        }

        /// <summary>
        /// Inserts at the selected index, so the new layer goes before the selection. addAfter uses
        /// the index plus one.
        /// </summary>
        private void addBeforeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PerformAddLayer(lbLayers.SelectedIndex);
        }

        private void addAfterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PerformAddLayer(lbLayers.SelectedIndex + 1);
        }

        /// <summary>
        /// Needs a selected layer. After confirmation naming the layer, the removal is registered
        /// as an undoable action, and the menus and buttons are refreshed.
        /// </summary>
        private unsafe void bnDelLayer_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
            {
                ShowWarnMessage("MustSelectLayer");
            }
            else
            {
                if (MessageBox.Show(string.Format(ResourceString("DeleteLayerConfirm"), lbLayers.SelectedItem), ResourceString("WarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    return;
                Action_LayerAddRemove action = new Action_LayerAddRemove(UndoRedoManager.Instance, (uint)*(int*)((IntPtr)m_pScene + 196));
                UndoRedoManager.Instance.RegisterAction(action);
                SetupUndoRedoMenuItems();
                SetupLayerManagementButtons();
            }
        }

        /// <summary>
        /// The layer name panel and parameter editor are shown only while the scene layer value is
        /// not -1.
        /// </summary>
        private unsafe void lbLayers_SelectedValueChanged(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
            {
                plEditor.Visible = false;
                plLayer.Visible = false;
            }
            else
            {
                plLayer.Visible = true;
                plEditor.Visible = true;
            }
        }

        /// <summary>
        /// Every reordering, whether from buttons or from dragging, goes through an undoable
        /// position action.
        /// </summary>
        private void MoveLayer(int fromIndex, int toIndex)
        {
            Action_LayerPositionChanged action = new Action_LayerPositionChanged(UndoRedoManager.Instance, fromIndex, toIndex);
            UndoRedoManager.Instance.RegisterAction(action);
            SetupUndoRedoMenuItems();
        }

        /// <summary>
        /// Moves the current layer one place down the list. It does nothing for the last item or
        /// when no layer is selected.
        /// </summary>
        private unsafe void bnDown_Click(object sender, EventArgs e)
        {
            if (*(int*)((IntPtr)m_pScene + 196) == -1)
                return;
            int num = *(int*)((IntPtr)m_pScene + 196);
            if (num == lbLayers.Items.Count - 1)
                return;
            MoveLayer(num, num + 1);
        }

        /// <summary>
        /// Moves the current layer one place up the list. An index of 0 or -1 leaves it in place.
        /// </summary>
        private unsafe void bnUp_Click(object sender, EventArgs e)
        {
            int num = *(int*)((IntPtr)m_pScene + 196);
            if (num <= 0)
                return;
            MoveLayer(num, num - 1);
        }

        private void lbLayers_DragEnter(object sender, DragEventArgs e)
        {
            if (m_DragingLayerIndex == -1)
                return;
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Tracks the drop indicator under the pointer and auto-scrolls when the pointer is within
        /// 5 pixels of the top or bottom edge.
        /// </summary>
        private void lbLayers_DragOver(object sender, DragEventArgs e)
        {
            Point point = lbLayers.PointToClient(new Point(e.X, e.Y));

            int index = lbLayers.IndexFromPoint(point);
            if (lbLayers.DropIndex != index)
                lbLayers.DropIndex = index;
            if (point.Y < 5 && lbLayers.TopIndex != 0)
            {
                lbLayers.TopIndex = lbLayers.TopIndex - 1;
            }
            if (point.Y > lbLayers.Height - 5 && lbLayers.TopIndex != lbLayers.Items.Count - 1)
            {
                lbLayers.TopIndex = lbLayers.TopIndex + 1;
            }
        }

        /// <summary>
        /// Moves the dragged layer to the item under the pointer. A drop outside the items or onto
        /// the origin changes nothing.
        /// </summary>
        private void lbLayers_DragDrop(object sender, DragEventArgs e)
        {
            Point point = lbLayers.PointToClient(new Point(e.X, e.Y));
            int itemIndex = lbLayers.IndexFromPoint(point);

            if (itemIndex != -1 && itemIndex != ListBox.NoMatches)
            {
                if (itemIndex != m_DragingLayerIndex)
                {
                    MoveLayer(m_DragingLayerIndex, itemIndex);
                    m_DragingLayerIndex = -1;
                }
            }
        }

        /// <summary>
        /// Selects the item under the pointer, or clears the selection when the pointer is below
        /// the items. The selection is remembered as the drag origin.
        /// </summary>
        private void lbLayers_MouseDown(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            int index = lbLayers.IndexFromPoint(point);
            this.lbLayers.SelectedIndex = index == ListBox.NoMatches ? -1 : index;
            m_DragingLayerIndex = lbLayers.SelectedIndex;
            this.SetupLayerManagementButtons();
        }

        /// <summary>
        /// A drag starts only once the left button has moved onto a different item. The origin is
        /// reselected first, so the list does not follow the pointer during the drag.
        /// </summary>
        private void lbLayers_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            ctrls.LayerList lb = sender as ctrls.LayerList;
            var point = new Point(e.X, e.Y);
            int itemIndex = lb.IndexFromPoint(point);
            if (itemIndex < 0)
                return;
            if (itemIndex == m_DragingLayerIndex)
                return;

            lb.SelectedIndex = m_DragingLayerIndex;
            lb.DoDragDrop(itemIndex, DragDropEffects.Move);
        }

        private void lbLayers_MouseUp(object sender, MouseEventArgs e)
        {
            lbLayers.DropIndex = -1;
        }

        /// <summary>
        /// With no selection the context menu is cancelled, but the mask-copy submenu is still
        /// rebuilt.
        /// </summary>
        private void ppLayer_Opening(object sender, CancelEventArgs e)
        {
            if (lbLayers.SelectedIndex == -1)
                e.Cancel = true;
            UpdateMaskCopyLayerList();
        }

        /// <summary>
        /// Needs at least two layers and a selection. Both submenus are rebuilt with one entry per
        /// other layer, and each entry's Tag holds that layer's index. With three layers and index
        /// 1 selected, entries for layers 0 and 2 get tags 0 and 2.
        /// </summary>
        private void UpdateMaskCopyLayerList()
        {
            if (lbLayers.Items.Count <= 1 || lbLayers.SelectedIndex == -1)
            {
                copyMaskToolStripMenuItem.Enabled = false;
                copyMaskFromToolStripMenuItem.Enabled = false;
            }
            else
            {
                copyMaskToolStripMenuItem.Enabled = true;
                copyMaskFromToolStripMenuItem.Enabled = true;
                copyMaskToolStripMenuItem.DropDownItems.Clear();
                copyMaskFromToolStripMenuItem.DropDownItems.Clear();
                for (int index = 0; index < lbLayers.Items.Count; ++index)
                {
                    if (index != lbLayers.SelectedIndex)
                    {
                        copyMaskToolStripMenuItem.DropDownItems.Add(lbLayers.Items[index].ToString(), lbLayers.LayerImage, new EventHandler(copyMaskToolStripMenuItem_Click));
                        copyMaskToolStripMenuItem.DropDownItems[copyMaskToolStripMenuItem.DropDownItems.Count - 1].Tag = index;
                        copyMaskFromToolStripMenuItem.DropDownItems.Add(lbLayers.Items[index].ToString(), lbLayers.LayerImage, new EventHandler(copyMaskToolStripMenuItem_Click));
                        copyMaskFromToolStripMenuItem.DropDownItems[copyMaskToolStripMenuItem.DropDownItems.Count - 1].Tag = index;
                    }
                }
            }
        }

        private void layerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateMaskCopyLayerList();
        }

        /// <summary>
        /// The timer's Tag holds a signed step. A positive step slides the panel right until it
        /// comes within one step of ToolPanelMin, then snaps it there and docks it left. A negative
        /// step slides it left until it comes within one step of ToolPanelMax, then snaps it there.
        /// With speed 20 and a minimum of 0, a panel at -30 moves to -10, and at the next tick it
        /// snaps to 0.
        /// </summary>
        private void trToolPanel_Tick(object sender, EventArgs e)
        {
            int num = (int)trToolPanel.Tag;
            if ((num < 0 && plTools.Left < SettingsHolder.Instance.ToolPanelSpeed + SettingsHolder.Instance.ToolPanelMax) || (num > 0 && plTools.Left > SettingsHolder.Instance.ToolPanelMin - SettingsHolder.Instance.ToolPanelSpeed))
            {
                plTools.Left = num >= 0 ? SettingsHolder.Instance.ToolPanelMin : SettingsHolder.Instance.ToolPanelMax;
                if (num > 0)
                {
                    plView.BringToFront();
                    plTools.Dock = DockStyle.Left;
                }
                plTools.Height = plView.Height;
                trToolPanel.Enabled = false;
            }
            else
                plTools.Left += num;
        }

        /// <summary>
        /// The panel is undocked and raised so it can slide over the view. If it already sits
        /// within one step of ToolPanelMin, it slides away with a negative step; otherwise it
        /// slides in with a positive one.
        /// </summary>
        private void plToolHide_Click(object sender, EventArgs e)
        {
            plTools.BringToFront();
            plTools.Dock = DockStyle.None;
            plTools.Height = plView.Height;
            trToolPanel.Tag = SettingsHolder.Instance.ToolPanelSpeed;
            if (plTools.Left > SettingsHolder.Instance.ToolPanelMin - SettingsHolder.Instance.ToolPanelSpeed)
                trToolPanel.Tag = -SettingsHolder.Instance.ToolPanelSpeed;
            trToolPanel.Enabled = true;
        }

        /// <summary>
        /// Image 1 of the panel image list is the hover look, and image 0 the normal look.
        /// </summary>
        private void plToolHide_MouseEnter(object sender, EventArgs e)
        {
            plToolHide.BackgroundImage = ilToolPanel.Images[1];
        }

        private void plToolHide_MouseLeave(object sender, EventArgs e)
        {
            plToolHide.BackgroundImage = ilToolPanel.Images[0];
        }

        private void bnLoadPic_Click(object sender, EventArgs e)
        {
            OpenFileDialog openImageDialog = CreateOpenImageDialog();
            if (openImageDialog.ShowDialog() != DialogResult.OK)
                return;
            LoadSceneImage(openImageDialog.FileName);
        }

        /// <summary>
        /// Both buttons toggle themselves on click, and each handler toggles the other one too.
        /// Since the brush starts checked and the eraser unchecked, exactly one stays checked.
        /// </summary>
        private void bnBrush_Click(object sender, EventArgs e)
        {
            bnEraser.Checked = !bnEraser.Checked;
        }

        private void bnEraser_Click(object sender, EventArgs e)
        {
            bnBrush.Checked = !bnBrush.Checked;
        }

        /// <summary>
        /// This button does not toggle itself on click, so the handler flips its check and shows or
        /// hides the brush dialog to match.
        /// </summary>
        private void bnBrushSet_Click(object sender, EventArgs e)
        {
            bnBrushSet.Checked = !bnBrushSet.Checked;
            BDialog.Visible = bnBrushSet.Checked;
        }

        private void cbZoom_MouseLeave(object sender, EventArgs e)
        {
            MainTool.Focus();
        }

        /// <summary>
        /// Picks up a file-open request left in the "open" subkey of the application's registry key
        /// under Software. The subkey is deleted before the user is asked, so declining discards
        /// the request.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
            using RegistryKey subKey = software.OpenSubKey("ArtWaver", true);
            software.Close();
            if (subKey == null)
                return;
            using RegistryKey keyToHandleRequest = subKey.OpenSubKey("open");
            if (keyToHandleRequest == null)
                return;
            SPDialog.Hide();
            string str = keyToHandleRequest.GetValue("file").ToString();
            subKey.DeleteSubKey("open", false);
            if (MessageBox.Show(ResourceString("CloseProjectConfirm"), ResourceString("WarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;
            SettingsHolder.Instance.LastOpenedProject = str;
            m_WorkerOperation = WorkerOperation.OPERATION_OPEN;
            PDialog.ShowDialog();
        }

        /// <summary>
        /// Shows only the first three characters of the version string; for example, "2.0.1" is
        /// shown as "2.0".
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ADialog == null)
            {
                AboutDialog aboutDialog = new AboutDialog(SettingsHolder.Instance.ResStrings);
                ADialog = aboutDialog;
                aboutDialog.Owner = this;
            }
            String ver = SettingsHolder.Instance.ArtWaverVersion.Substring(0, 3);
            ADialog.vlabel.Text = ver;
            ADialog.ShowDialog();
        }

        /// <summary>
        /// Starts an external process on the samples folder, or warns if the folder is absent.
        /// </summary>
        private void samplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(Application.StartupPath, "samples");
            if (Directory.Exists(path))
                Process.Start("iexplore", path);
            else
                ShowWarnMessage("SamplesNotFound");
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(Application.StartupPath, "artwaver.chm");
            if (File.Exists(path))
                Viewer.Open(path);
            else
                ShowWarnMessage("HelpNotFound");
        }

        private void licenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(Application.StartupPath, "license.rtf");
            if (File.Exists(path))
                Viewer.Open(path);
            else
                ShowWarnMessage("LicenseNotFound");
        }

        /// <summary>
        /// Runs on the worker thread, so these operations must not touch UI controls. Save and Save
        /// As share operationSAVE, and only the completion step tells them apart.
        /// </summary>
        private void bWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            switch (m_WorkerOperation)
            {
                case WorkerOperation.OPERATION_SWF:
                    operationSWF();
                    break;
                case WorkerOperation.OPERATION_EXE:
                    operationEXE();
                    break;
                case WorkerOperation.OPERATION_SCR:
                    operationSCR();
                    break;
                case WorkerOperation.OPERATION_IMG:
                    operationIMG();
                    break;
                case WorkerOperation.OPERATION_GIF:
                    operationGIF();
                    break;
                case WorkerOperation.OPERATION_OPEN:
                    operationOPEN(SettingsHolder.Instance.LastOpenedProject);
                    break;
                case WorkerOperation.OPERATION_SAVEAS:
                    operationSAVE();
                    break;
                case WorkerOperation.OPERATION_SAVE:
                    operationSAVE();
                    break;
                case WorkerOperation.OPERATION_UPDATEFILTERS:
                    operationUPDATEFILTERS();
                    break;
                case WorkerOperation.OPERATION_LOADFILTERS:
                    operationDOWNLOADFILTERS();
                    break;
                case WorkerOperation.OPERATION_LOADMASKS:
                    operationLOADMASKS(false);
                    break;
            }
        }

        /// <summary>
        /// Runs back on the UI thread after every job. It closes PDialog and then applies the
        /// follow-up for the finished operation. For mask loading, the cached thumbnails are added
        /// to the drop-down here.
        /// </summary>
        private void bWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PDialog.Close();
            switch (m_WorkerOperation)
            {
                case WorkerOperation.OPERATION_OPEN:
                    UpdateAfterLoad();
                    break;
                case WorkerOperation.OPERATION_SAVEAS:
                    UpdateAfterSave();
                    break;
                case WorkerOperation.OPERATION_SAVE:
                    UpdateAfterSave();
                    break;
                case WorkerOperation.OPERATION_LOADFILTERS:
                    break;
                case WorkerOperation.OPERATION_UPDATEFILTERS:
                    break;
                case WorkerOperation.OPERATION_LOADMASKS:
                    operationLOADMASKS(true);
                    break;
            }
        }

        /// <summary>
        /// Two jobs run one after the other. The first checks for updates, and only if some exist
        /// and the user confirms does a second job download them.
        /// </summary>
        private void updateFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (UPDialog == null)
            {
                UpdateFiltersDialog updateFiltersDialog = new UpdateFiltersDialog(SettingsHolder.Instance.ResStrings);
                UPDialog = updateFiltersDialog;
                updateFiltersDialog.Owner = this;
            }

            m_WorkerOperation = WorkerOperation.OPERATION_UPDATEFILTERS;

            PDialog.ShowDialog();
            if (!UPDialog.HasUpdates() || UPDialog.ShowDialog() != DialogResult.OK)
                return;

            m_WorkerOperation = WorkerOperation.OPERATION_LOADFILTERS;

            PDialog.ShowDialog();
        }

        /// <summary>
        /// Acts on the choice left in SPDialog.action. Codes 1 to 4 open a picture, open a project,
        /// show samples or open the site, and other codes do nothing.
        /// </summary>
        private void startupdialogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SPDialog.ShowDialog();
            switch ((int)SPDialog.action)
            {
                case 1:
                    bnLoadPic_Click(bnLoadPic, null);
                    break;
                case 2:
                    bnOpen_Click(bnOpen, null);
                    break;
                case 3:
                    samplesToolStripMenuItem_Click(samplesToolStripMenuItem, null);
                    break;
                case 4:
                    Viewer.Open(ResourceString("AWSite"));
                    break;
            }
        }

        private void pRegistration_Click(object sender, EventArgs e)
        {
            using (RegDialog regDialog = new RegDialog())
                regDialog.ShowDialog(this);
        }

        private void operationUPDATEFILTERS()
        {
            UPDialog.CheckForUpdates();
        }

        private void operationDOWNLOADFILTERS()
        {
            UPDialog.DownloadUpdates();
        }

        /// <summary>
        /// Builds a 30×30 thumbnail for each mask JPEG in sorted order, or reuses a cached one, and
        /// saves new thumbnails under masks/thumbnail. With addtoui false, the images are only
        /// cached and disposed, which is the worker pass. With addtoui true, they become drop-down
        /// items that load the mask on click.
        /// </summary>
        private void operationLOADMASKS(bool addtoui)
        {
            string s = Path.GetDirectoryName(Application.ExecutablePath);
            s += "/masks/";

            string thumbnail = s + "thumbnail/";

            if (Directory.Exists(s))
            {
                Directory.CreateDirectory(thumbnail);
                string[] masks = Directory.GetFiles(s, "*.jpg");
                Array.Sort(masks);

                IEnumerator e = masks.GetEnumerator();
                if (e.MoveNext())
                {
                    do
                    {
                        Image i;

                        String loadname = thumbnail + Path.GetFileName(e.Current.ToString());
                        if (!File.Exists(loadname))
                        {
                            Bitmap bm = new Bitmap(e.Current.ToString());
                            i = bm.GetThumbnailImage(30, 30, null, IntPtr.Zero);
                            bm.Dispose();
                            i.Save(loadname);
                        }
                        else
                            i = new Bitmap(loadname);

                        if (addtoui)
                        {
                            fastMask.DropDownItems.Add(Path.GetFileName(e.Current.ToString()), i, new System.EventHandler(toolStripMask_Click));
                        }
                        else
                            i.Dispose();

                    } while (e.MoveNext());
                }
            }
            Utils.FullCollect();
        }

        /// <summary>
        /// When disposing, native resources and the render thread are released first. The base
        /// dispose runs even if that release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

        private delegate void VoidDelegate();
    }
}

#pragma warning restore 1591
