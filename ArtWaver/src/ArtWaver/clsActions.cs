/*
 * Undo/redo actions for layer add/remove, numeric and color parameter edits, and layer mask edits.
 * Each action holds enough state to restore both sides of a change: native strings, vectors and
 * maps freed through Module1, or mask images dumped to temporary files. Undo and Redo first notify
 * the native scene through Module1 or apply a stored mask, then refresh the matching UI control.
 * Free releases every owned resource and nulls it, so the repeated Free calls made along the
 * Dispose chains do nothing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;


using ctrls;

namespace ArtWaver
{
	unsafe public partial class Action_LayerAddRemove : Action_Base, IDisposable
	{
		/// <summary>
		/// Native copy of the layer name, used to rebuild the list item on reinsertion. It is
		/// released by Free.
		/// </summary>
		protected std.NativeWideString* m_LayerName;
		protected Int32 m_FilterIndex;
		protected Boolean m_bVisible;
		protected UInt32 m_LayerIndex;
		protected std.ParamMap* m_mapParams;
		/// <summary>
		/// Mask file owned by the action. Free deletes it from disk.
		/// </summary>
		protected FileInfo m_MaskFile;

		protected Boolean m_bIsActionAdd;

		override protected void UndoSetControlValue()
		{
			// Removes the list item at m_LayerIndex and selects the one above it. For index 0 this
			// gives -1, which leaves nothing selected.
			LayerList list = m_pManager.GetLayersListBox() as LayerList;

			((ListBox)list).Items.RemoveAt((int)m_LayerIndex);
			((ListBox)list).SelectedIndex = (int)m_LayerIndex - 1;
		}

		override protected void RedoSetControlValue()
		{
			LayerList list = m_pManager.GetLayersListBox() as LayerList;

			// Mono's Insert leaves SelectedIndex as it was, and setting the same index raises no
			// SelectedIndexChanged: cleared first, the layer panel follows the new selection.
			((ListBox)list).SelectedIndex = -1;
			((ListBox)list).Items.Insert((int)m_LayerIndex, new LayerItem(new string(Module1.WideStringToChars(m_LayerName))) { Visible = m_bVisible });
			((ListBox)list).SelectedIndex = (int)m_LayerIndex ;
			// Clears any pending drag-and-drop target left from the previous list state.
			list.DropIndex =-1;
		}

		private void Destroy()
		{
			Free();
		}

		/// <summary>
		/// Each native pointer is destroyed, then deleted, then nulled. A second call is therefore
		/// a no-op.
		/// </summary>
		override public void Free()
		{
			if (m_LayerName != null)
			{
				Module1.DestroyWideString(m_LayerName);
				Module1.delete(m_LayerName);
				m_LayerName = null;
			}
			if (null != m_mapParams)
			{
				Module1.DestroyMap(m_mapParams);
				Module1.delete(m_mapParams);
				m_mapParams = null;
			}

			if (null != m_MaskFile)
			{
				m_MaskFile.Delete();
				m_MaskFile = null;
			}

		}

		override public void Undo()
		{
			if (m_bIsActionAdd)
				InternalUndo();
			else
				InternalRedo();
		}

		override public void Redo()
		{
			if (m_bIsActionAdd)
				InternalRedo();
			else
				InternalUndo();
		}

		/// <summary>
		/// Layer additions and removals never combine, so each one stays a separate undo step.
		/// </summary>
		override public Boolean Merge(Action_Base Action)
		{
			return false;
		}

		void InternalUndo()
		{
			// The scene drops the layer before the list item goes. The mask dumper is reset last
			// because its cached mask may belong to the removed layer.
			Module1.NotifyLayerDelete(m_pManager.Scene, m_LayerIndex);
			UndoSetControlValue();
			m_pManager.MaskDumper.ForceReset();
		}

		protected virtual void Dispose(Boolean bDisposing)
		{
			// With bDisposing false nothing is freed, so native memory and mask files are only
			// released through Dispose(true) or a direct Free.
			if (bDisposing)
				Free();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	unsafe public partial class Action_NumericParamChanged : Action_Base, IDisposable
	{
		protected Int32 m_LayerIndex;
		protected Int32 m_ParamIndex;
		protected std.NativeNarrowString* m_pParamName;
		protected sVector4* m_pVecOld;
		protected sVector4* m_pVecNew;

		/// <summary>
		/// The editor control shows only the x component of the stored vector.
		/// </summary>
		override protected void UndoSetControlValue()
		{
			Control ctrl = m_pManager.GetParamEditor(m_LayerIndex, m_ParamIndex);
			
			if (null != ctrl)
				(ctrl as vec1editor).Value = m_pVecOld->x;
		}

		override protected void RedoSetControlValue()
		{
			Control ctrl = m_pManager.GetParamEditor(m_LayerIndex, m_ParamIndex);
			
			if (null != ctrl)
				(ctrl as vec1editor).Value = m_pVecNew->x;
		}

		private void Destroy()
		{
			Free();
		}

		override public void Free()
		{
			if (null != m_pParamName)
			{
				Module1.DestroyNarrowString(m_pParamName);
				Module1.delete(m_pParamName);
				m_pParamName = null;
			}
			if (null != m_pVecOld)
			{
				Module1.delete(m_pVecOld);
				m_pVecOld = null;
			}
			if (null != m_pVecNew)
			{
				Module1.delete(m_pVecNew);
				m_pVecNew = null;
			}
		}

		override public void Undo()
		{
			// The scene receives the old vector before the editor is updated.
			Module1.NotifyParamChanged(m_pManager.Scene, (uint)m_LayerIndex, m_pParamName, m_pVecOld);
			UndoSetControlValue();
		}

		override public void Redo()
		{
			Module1.NotifyParamChanged(m_pManager.Scene, (uint)m_LayerIndex, m_pParamName, m_pVecNew);
			RedoSetControlValue();
		}

		protected virtual void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
				Free();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	unsafe public partial class Action_ColorParamChanged : Action_NumericParamChanged
	{
		override protected void UndoSetControlValue()
		{
			Control ctrl = m_pManager.GetParamEditor(m_LayerIndex, m_ParamIndex);
			
			if (null != ctrl)
			{
				coloreditor coloredit = ctrl as coloreditor;
				// Vector components in 0..1 map to ARGB as w to alpha and x, y, z to red, green,
				// blue. Each is scaled by 255 and truncated, so 0.5 gives 127. Components outside
				// 0..1 fall outside the 0..255 range that Color.FromArgb accepts.
				Color col = Color.FromArgb((int)(255.0*m_pVecOld->w), (int)(255.0*m_pVecOld->x), (int)(255.0*m_pVecOld->y), (int)(255.0*m_pVecOld->z));
				coloredit.Value = col;
			}
		}

		override protected void RedoSetControlValue()
		{
			Control ctrl = m_pManager.GetParamEditor(m_LayerIndex, m_ParamIndex);

			if (null != ctrl)
			{
				coloreditor coloredit = ctrl as coloreditor;
				Color col = Color.FromArgb((int)(255.0*m_pVecNew->w), (int)(255.0*m_pVecNew->x), (int)(255.0*m_pVecNew->y), (int)(255.0*m_pVecNew->z));
				coloredit.Value = col;
			}
		}
	}

	abstract unsafe public partial class Action_MaskEditionBase : Action_Base, IDisposable
	{
		protected Int32 m_LayerIndex;
		/// <summary>
		/// File holding the layer mask as it was before the edit. Free deletes it.
		/// </summary>
		protected FileInfo m_OldMask;

		abstract override public void Undo();
		abstract override public void Redo();

		override protected void UndoSetControlValue()
		{
			// do nothing
		}

		override protected void RedoSetControlValue()
		{
			// do nothing
		}

		private void Destroy()
		{
			Free();
		}

		override public void Free()
		{
			if (null != m_OldMask)
			{
				m_OldMask.Delete();
				m_OldMask = null;
			}
		}

		override public Boolean Merge(Action_Base Action)
		{
			return false;
		}

		protected virtual void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
				Free();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	unsafe public partial class Action_MaskEdited : Action_MaskEditionBase
	{
		/// <summary>
		/// Image area that both stored masks are applied to. It is released by Free.
		/// </summary>
		protected sAreaInt* m_pImageRect;
		protected FileInfo m_NewMask;

		private void Destroy()
		{
			Free();
		}

		/// <summary>
		/// Frees the rectangle and new-mask file first, then base.Free deletes the old mask. The
		/// later base.Dispose(true) calls Free again, which finds only nulls.
		/// </summary>
		override public void Free()
		{
			if (m_pImageRect != null)
			{
				Module1.delete(m_pImageRect);
				m_pImageRect = null;
			}
			if (null != m_NewMask)
			{
				m_NewMask.Delete();
				m_NewMask = null;
			}
			base.Free();
		}

		override public void Undo()
		{
			ApplyImage(m_OldMask, m_pImageRect);
			// The dumper's copy of the mask is stale after either step, so the next stroke takes a
			// new one.
			m_pManager.MaskDumper.ForceReset();
		}

		override public void Redo()
		{
			ApplyImage(m_NewMask, m_pImageRect);
			m_pManager.MaskDumper.ForceReset();
		}

		protected override void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}

	unsafe public class Action_MaskImported : Action_MaskEditionBase
	{
		/// <summary>
		/// The file named by the constructor's MaskFile argument. Freeing the action deletes that
		/// file.
		/// </summary>
		protected FileInfo m_NewMask;

		/// <summary>
		/// The current mask of the layer is dumped to m_OldMask before anything else. If the dump
		/// or the FileInfo creation throws, base.Dispose(true) runs the virtual Free, which deletes
		/// whatever was already created, and the exception still propagates.
		/// </summary>
		public Action_MaskImported(UndoRedoManager Manager, Int32 iLayerIndex, string MaskFile)
			: base(Manager, iLayerIndex)
		{
			m_NewMask = null;
			bool bSuccess = false;
			try
			{
				m_DoOnRegister = true;
				m_OldMask = m_pManager.MaskDumper.DumpSourceMask(m_LayerIndex, null);
				m_NewMask = new FileInfo(MaskFile);
				bSuccess = true;
			}
			finally
			{
				if (!bSuccess)
					base.Dispose(true);
			}
		}

		private void Destroy()
		{
			Free();
		}

		override public void Free()
		{
			if (null != m_NewMask)
			{
				m_NewMask.Delete();
				m_NewMask = null;
			}
			base.Free();
		}

		override public void Undo()
		{
			// Passes a null rectangle, unlike Action_MaskEdited, which passes its stored area.
			ApplyImage(m_OldMask, null);
			m_pManager.MaskDumper.ForceReset();
		}

		override public void Redo()
		{
			ApplyImage(m_NewMask, null);
			m_pManager.MaskDumper.ForceReset();
		}

		protected override void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}

	unsafe public partial class Action_MaskFill : Action_MaskEditionBase
	{
		protected Color m_FillColor;

		/// <summary>
		/// Stores the fill color and dumps the layer's current mask so Undo can restore it. On
		/// failure the partial state is freed, as in Action_MaskImported.
		/// </summary>
		public Action_MaskFill(UndoRedoManager Manager, Int32 iLayerIndex, Color fillColor)
			: base(Manager, iLayerIndex)
		{
			m_FillColor = fillColor;
			bool bSuccess = false;
			try
			{
				m_DoOnRegister = true;
				m_OldMask = m_pManager.MaskDumper.DumpSourceMask(m_LayerIndex, null);
				bSuccess = true;
			}
			finally
			{
				if (!bSuccess)
					base.Dispose(true);
			}
		}

		private void Destroy()
		{
			Free();
		}

		override public void Undo()
		{
			ApplyImage(m_OldMask, null);
			m_pManager.MaskDumper.ForceReset();
		}

		protected override void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}

	unsafe public partial class Action_MaskCopied : Action_MaskEditionBase
	{
		/// <summary>
		/// Index of the layer whose mask is copied. m_LayerIndex is the layer that receives it.
		/// </summary>
		protected Int32 m_FromLayerIndex;

		/// <summary>
		/// Only the destination layer's mask is dumped, because it is the only mask this action
		/// changes.
		/// </summary>
		public Action_MaskCopied(UndoRedoManager Manager, Int32 iLayerIndex, Int32 iFromLayerIndex)
			: base(Manager, iLayerIndex)
		{
			m_FromLayerIndex = iFromLayerIndex;
			bool bSuccess = false;
			try
			{
				m_DoOnRegister = true;
				m_OldMask = m_pManager.MaskDumper.DumpSourceMask(m_LayerIndex, null);
				bSuccess = true;
			}
			finally
			{
				if (!bSuccess)
					base.Dispose(true);
			}
		}

		private void Destroy()
		{
			Free();
		}

		override public void Undo()
		{
			// Restores the destination mask from the dump and resets the dumper, since its copy no
			// longer matches the layer.
			ApplyImage(m_OldMask, null);
			m_pManager.MaskDumper.ForceReset();
		}

		protected override void Dispose(Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}
}
