using System;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ArtWaver
{
    // Projects: new, open and save (the engine's SaveScene and LoadScene give the file format).
    public partial class MainForm
    {
        /// <summary>
        /// The file of the project now open (empty for a new one), put back as LastOpenedProject
        /// when opening another file fails.
        /// </summary>
        protected string m_ProjectFile = string.Empty;

        /// <summary>
        /// After the CloseProjectConfirm question: no picture, no layers, no history.
        /// </summary>
        private void bnNew_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(ResourceString("CloseProjectConfirm"), ResourceString("WarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;
            ClearScene();
            SettingsHolder.Instance.LastOpenedProject = m_ProjectFile = string.Empty;
            SetCaption(string.Empty);
        }

        private unsafe void ClearScene()
        {
            UndoRedoManager.Instance.ClearActions();
            lbLayers.Items.Clear();
            lock (Module1.SceneLock)
            {
                Module1.TidyLayerVector((std.LayerVector*)((IntPtr)m_pScene + 8));
                Module1.SetScenePicture(m_pScene, null);
            }
            lbLayers_SelectedIndexChanged(lbLayers, EventArgs.Empty);
            SetupUndoRedoMenuItems();
            SetupViewPanelButtons();
            ComputeScrolling();
        }

        /// <summary>
        /// Runs in the background worker; UpdateAfterLoad shows the outcome.
        /// </summary>
        private unsafe void operationOPEN(string filename)
        {
            try
            {
                Module1.LoadScene(m_pScene, filename);
                m_bLoadSucceeded = true;
            }
            catch (Exception)
            {
                m_bLoadSucceeded = false;
            }
        }

        private unsafe void operationSAVE()
        {
            Module1.SaveScene(m_pScene, SettingsHolder.Instance.SaveFileName);
        }

        /// <summary>
        /// Rebuilds the list (names and eyes), the selection and its editors, the zoom, the view and
        /// the caption from the opened scene, and clears the history.
        /// </summary>
        private unsafe void UpdateAfterLoad()
        {
            if (!m_bLoadSucceeded)
            {
                SettingsHolder.Instance.LastOpenedProject = m_ProjectFile;
                ShowErrorMessage("OpenProjectError");
                return;
            }
            UndoRedoManager.Instance.ClearActions();
            lbLayers.Items.Clear();
            for (int i = 0; i < Module1.LayerCount(m_pScene); i++)
            {
                ctrls.LayerItem item = new ctrls.LayerItem(Module1.LayerName(m_pScene, i));
                item.Visible = *(int*)((byte*)Module1.LayerVectorAt((std.LayerVector*)((IntPtr)m_pScene + 8), (uint)i) + 4) != 0;
                lbLayers.Items.Add(item);
            }
            lbLayers.SelectedIndex = lbLayers.Items.Count > 0 ? 0 : -1;
            lbLayers_SelectedIndexChanged(lbLayers, EventArgs.Empty);
            cbZoom.SelectedItem = SettingsHolder.Instance.Zoom100;
            SetupUndoRedoMenuItems();
            SetupViewPanelButtons();
            ComputeScrolling();
            m_ProjectFile = SettingsHolder.Instance.LastOpenedProject;
            SetCaption(m_ProjectFile);
        }
    }
}

#pragma warning restore 1591
