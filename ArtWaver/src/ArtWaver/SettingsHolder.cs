namespace ArtWaver
{
	using System;
	using System.Reflection;
	using System.Resources;

	/// <summary>
	/// The work a BackgroundWorker run of MainForm does (bWorker_DoWork dispatches on it).
	/// </summary>
	public enum WorkerOperation
	{
		OPERATION_SWF,
		OPERATION_EXE,
		OPERATION_SCR,
		OPERATION_IMG,
		OPERATION_GIF,
		OPERATION_OPEN,
		OPERATION_SAVEAS,
		OPERATION_SAVE,
		OPERATION_UPDATEFILTERS,
		OPERATION_LOADFILTERS,
		OPERATION_LOADMASKS
	}

	/// <summary>
	/// Process-wide settings and state shared by the main window and its dialogs.
	/// </summary>
	public unsafe class SettingsHolder
	{
		private static SettingsHolder m_pInstance;

		public ResourceManager ResStrings;
		public string CurrentProject;
		public string LastOpenedProject;
		public string SaveFileName;
		public string StartupFile;
		/// <summary>
		/// The zoom list's item for 100 %.
		/// </summary>
		public string Zoom100 = "100%";
		public void* plBoxHandle;
		public void* plViewHandle;
		/// <summary>
		/// Pixels the work panel moves per timer tick, and its Left when shown and when slid out
		/// (all but the 8-px strip of the 210-px panel off the left edge).
		/// </summary>
		public int ToolPanelSpeed = 20;
		public int ToolPanelMin = 0;
		public int ToolPanelMax = -202;
		public string ArtWaverVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		public static SettingsHolder Instance
		{
			get
			{
				if (null == m_pInstance)
				{
					m_pInstance = new SettingsHolder();
				}
				return m_pInstance;
			}
		}
	}

	public static class Utils
	{
		/// <summary>
		/// A full collection that also runs the finalizers of what it found, so bitmaps and files
		/// dropped by the caller are released at once.
		/// </summary>
		public static void FullCollect()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
