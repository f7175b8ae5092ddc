/*
 * Single shared undo history for the editor. m_Actions holds the steps in order and
 * m_iCurrentAction points at the last applied one, or -1 when none is applied; RegisterAction cuts
 * the redo tail and appends, Undo moves the cursor back and Redo forward. It also hands steps what
 * they need: the scene pointer, passed on to the mask dumper, the resource manager for step names,
 * and UI controls, got by raising the three Needed events.
 */
namespace ArtWaver
{
	using System;
	using System.Windows.Forms;
	using System.Resources;
	using System.Collections.Generic;

	public class UndoRedoManager : IDisposable
	{
		/// <summary>
		/// Created on the first read of Instance and returned by every later read.
		/// </summary>
		private static UndoRedoManager m_pInstance = null;

		private int m_iCurrentAction;

		private unsafe CScene* m_pScene;

		private MaskEditionDumper m_MaskDumper;

		private ResourceManager m_ResManager;

		private List<Action_Base> m_Actions;

		private GetParamEditorHandler m_hanlderGetParamEdit;

		private GetLayersListBoxHandler m_hanlderGetLayerListBox;

		private GetLayerNameTextBoxHandler m_hanlderGetLayerNameTextBox;

		private GetParamEditorHandler m_GetParamEditorNeeded;

		private GetLayersListBoxHandler m_GetLayersListBoxNeeded;

		private GetLayerNameTextBoxHandler m_GetLayerNameTextBoxNeeded;

		public delegate Control GetLayerNameTextBoxHandler();

		public delegate Control GetLayersListBoxHandler();

		public delegate Control GetParamEditorHandler(int Layer, int Param);

		private unsafe UndoRedoManager()
		{
			this.m_iCurrentAction = -1;
			this.m_pScene = null;
			this.m_MaskDumper = new MaskEditionDumper();
			this.m_Actions = new List<Action_Base>();
		}

		public void ClearActions()
		{
			int index;
			if (0 < this.m_Actions.Count)
			{
				index = 0;
				do
				{
					// Each step frees its own native data before the list drops it.
					this.m_Actions[index].Free();
					index++;
				}
				while (index < this.m_Actions.Count);
			}
			this.m_Actions.Clear();
			this.m_iCurrentAction = -1;
			this.m_MaskDumper.ForceReset();
			Utils.FullCollect();
		}

		/// <summary>
		/// Adds a step after the current one, dropping (and freeing) the undone steps past it. The
		/// step is applied first when DoOnRegister says so; a step the current one merges with is
		/// freed instead of kept.
		/// </summary>
		public void RegisterAction(Action_Base Action)
		{
			// With steps A, B, C and the cursor on B (C undone), registering D frees and removes
			// C, then D lands at index 2 with the cursor on it.
			while (this.m_Actions.Count > this.m_iCurrentAction + 1)
			{
				this.m_Actions[this.m_Actions.Count - 1].Free();
				this.m_Actions.RemoveAt(this.m_Actions.Count - 1);
			}
			if (Action.DoOnRegister)
			{
				// Applied before the merge test, so a merged step has already taken effect; the
				// current step then takes over its end state and the new object is freed.
				Action.Redo();
			}
			// The cursor can be -1 here only when the list is empty, since the loop above removed
			// every step past it.
			if (this.m_iCurrentAction >= 0 && this.m_Actions[this.m_iCurrentAction].Merge(Action))
			{
				Action.Free();
				return;
			}
			this.m_Actions.Add(Action);
			this.m_iCurrentAction = this.m_Actions.Count - 1;
		}

		public void Undo()
		{
			if (this.m_iCurrentAction >= 0)
			{
				// Undo reverses the step and then moves back, while Redo advances and then
				// reapplies, so the cursor stays on the last applied step.
				this.m_Actions[this.m_iCurrentAction].Undo();
				this.m_iCurrentAction--;
			}
		}

		public void Redo()
		{
			// There is something to redo only if a step exists past the cursor.
			if (this.m_iCurrentAction + 1 < this.m_Actions.Count)
			{
				this.m_iCurrentAction++;
				this.m_Actions[this.m_iCurrentAction].Redo();
			}
		}

		public static UndoRedoManager Instance
		{
			get
			{
				if (null == m_pInstance)
				{
					m_pInstance = new UndoRedoManager();
				}
				return m_pInstance;
			}
		}

		public unsafe CScene* Scene
		{
			get
			{
				return this.m_pScene;
			}
			set
			{
				// The dumper shares the pointer, so a new scene reaches both.
				this.m_pScene = value;
				this.m_MaskDumper.Scene = value;
			}
		}

		public MaskEditionDumper MaskDumper
		{
			get
			{
				return this.m_MaskDumper;
			}
			set
			{
				this.m_MaskDumper = value;
			}
		}

		/// <summary>
		/// Must be set before any step is built, since step constructors look up their names with
		/// GetString.
		/// </summary>
		public ResourceManager ResManager
		{
			get
			{
				return this.m_ResManager;
			}
			set
			{
				this.m_ResManager = value;
			}
		}

		public string UndoActionName
		{
			get
			{
				int index;
				// Name of the step Undo would reverse, or empty when there is none.
				if (this.m_iCurrentAction >= 0)
				{
					index = this.m_iCurrentAction;
					if (index < this.m_Actions.Count)
					{
						return this.m_Actions[index].ActionName;
					}
				}
				return string.Empty;
			}
		}

		public string RedoActionName
		{
			get
			{
				int index;
				// Name of the step at cursor+1, which Redo would apply; with the cursor at -1 and
				// two steps it is the first step's name.
				if (this.m_iCurrentAction + 1 >= 0)
				{
					index = this.m_iCurrentAction;
					if (index < (this.m_Actions.Count - 1))
					{
						return this.m_Actions[index + 1].ActionName;
					}
				}
				return string.Empty;
			}
		}

		public event UndoRedoManager.GetParamEditorHandler GetParamEditorNeeded
		{
			// Synchronized makes add and remove lock on this instance.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_GetParamEditorNeeded = (UndoRedoManager.GetParamEditorHandler)Delegate.Combine(this.m_GetParamEditorNeeded, value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_GetParamEditorNeeded = (UndoRedoManager.GetParamEditorHandler)Delegate.Remove(this.m_GetParamEditorNeeded, value);
			}
		}

		/// <summary>
		/// Returns null with no subscriber; with several, a delegate call returns the last
		/// handler's result.
		/// </summary>
		protected Control raise_GetParamEditorNeeded(int value0, int value1)
		{
			UndoRedoManager.GetParamEditorHandler GetParamEditorNeeded = this.m_GetParamEditorNeeded;
			if (GetParamEditorNeeded != null)
			{
				Control result = GetParamEditorNeeded(value0, value1);
				return result;
			}
			return null;
		}

		public event UndoRedoManager.GetLayersListBoxHandler GetLayersListBoxNeeded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_GetLayersListBoxNeeded = (UndoRedoManager.GetLayersListBoxHandler)Delegate.Combine(this.m_GetLayersListBoxNeeded, value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_GetLayersListBoxNeeded = (UndoRedoManager.GetLayersListBoxHandler)Delegate.Remove(this.m_GetLayersListBoxNeeded, value);
			}
		}

		protected Control raise_GetLayersListBoxNeeded()
		{
			UndoRedoManager.GetLayersListBoxHandler GetLayersListBoxNeeded = this.m_GetLayersListBoxNeeded;
			if (GetLayersListBoxNeeded != null)
			{
				Control result = GetLayersListBoxNeeded();
				return result;
			}
			return null;
		}

		public event UndoRedoManager.GetLayerNameTextBoxHandler GetLayerNameTextBoxNeeded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_GetLayerNameTextBoxNeeded = (UndoRedoManager.GetLayerNameTextBoxHandler)Delegate.Combine(this.m_GetLayerNameTextBoxNeeded, value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_GetLayerNameTextBoxNeeded = (UndoRedoManager.GetLayerNameTextBoxHandler)Delegate.Remove(this.m_GetLayerNameTextBoxNeeded, value);
			}
		}

		protected Control raise_GetLayerNameTextBoxNeeded()
		{
			UndoRedoManager.GetLayerNameTextBoxHandler GetLayerNameTextBoxNeeded = this.m_GetLayerNameTextBoxNeeded;
			if (GetLayerNameTextBoxNeeded != null)
			{
				Control result = GetLayerNameTextBoxNeeded();
				return result;
			}
			return null;
		}

		/// <summary>
		/// Same lookup as raise_GetParamEditorNeeded but public. Steps dereference the controls
		/// these return, so the UI must subscribe before any step is undone or redone.
		/// </summary>
		public Control GetParamEditor(int Layer, int Param)
		{
			Control result;
			UndoRedoManager.GetParamEditorHandler GetParamEditorNeeded = this.m_GetParamEditorNeeded;
			if (GetParamEditorNeeded != null)
			{
				result = GetParamEditorNeeded(Layer, Param);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public Control GetLayerNameTextBox()
		{
			Control result;
			UndoRedoManager.GetLayerNameTextBoxHandler GetLayerNameTextBoxNeeded = this.m_GetLayerNameTextBoxNeeded;
			if (GetLayerNameTextBoxNeeded != null)
			{
				result = GetLayerNameTextBoxNeeded();
			}
			else
			{
				result = null;
			}
			return result;
		}

		public Control GetLayersListBox()
		{
			Control result;
			UndoRedoManager.GetLayersListBoxHandler GetLayersListBoxNeeded = this.m_GetLayersListBoxNeeded;
			if (GetLayersListBoxNeeded != null)
			{
				result = GetLayersListBoxNeeded();
			}
			else
			{
				result = null;
			}
			return result;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposing frees every recorded step through ClearActions.
				this.ClearActions();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
