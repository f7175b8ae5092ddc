/*
 * Undoable rename of one layer. The constructor keeps the layer's present name and the new one as
 * native wide strings; Redo writes the new name into the scene's layer entry and Undo writes the
 * old one, each then showing it in the layer name text box the manager supplies. Merge folds
 * successive renames of the same layer into one step, and Free or Dispose releases both strings.
 */
namespace ArtWaver
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using ctrls;
	using std;

	public class Action_LayerNameChanged : Action_Base, IDisposable
	{
		protected int m_LayerIndex;

		protected unsafe NativeWideString* m_OldName;

		protected unsafe NativeWideString* m_NewName;

		/// <summary>
		/// Keeps the layer's present name as the old one and NewName as the new one.
		/// </summary>
		public unsafe Action_LayerNameChanged(UndoRedoManager Manager, int LayerIndex, string NewName) : base(Manager)
		{
			this.m_LayerIndex = LayerIndex;
			// Read here, before the rename takes effect; with the default DoOnRegister the manager
			// applies the new name only when this step is registered.
			this.m_OldName = Module1.NewWideString(Module1.LayerName(Manager.Scene, LayerIndex));
			this.m_NewName = Module1.NewWideString(NewName);
			this.m_ActionName = Manager.ResManager.GetString(this.GetType().Name);
		}

		protected override unsafe void UndoSetControlValue()
		{
			TextBox textBox = this.m_pManager.GetLayerNameTextBox() as TextBox;
			textBox.Text = new string(Module1.WideStringToChars(this.m_OldName));
		}

		protected override unsafe void RedoSetControlValue()
		{
			TextBox textBox = this.m_pManager.GetLayerNameTextBox() as TextBox;
			textBox.Text = new string(Module1.WideStringToChars(this.m_NewName));
		}

		public override unsafe void Free()
		{
			NativeWideString* newName;
			NativeWideString* oldName =this.m_OldName;
			// Each pointer is nulled once released, so a second Free, or Dispose after Free,
			// releases nothing.
			if (null != oldName)
			{
				Module1.DestroyWideString(oldName);
				Module1.delete(oldName);
				this.m_OldName = null;
			}
			newName =this.m_NewName;
			if (null != newName)
			{
				Module1.DestroyWideString(newName);
				Module1.delete(newName);
				this.m_NewName = null;
			}
		}

		public override unsafe void Undo()
		{
			LayerVector* layers;
			uint begin;
			int index;
			int count;
			bool valid = false;
			NativeWideString* name =this.m_OldName;
			index =this.m_LayerIndex;
			// The ints at +4 and +8 of the layer array are taken as its start and end; count is
			// their difference over 52, so ends 156 apart give 3 layers. A start of 0, or an index
			// outside 0 to count-1, goes to Module1._invalid_parameter_noinfo.
			layers = (LayerVector*) (((long) this.m_pManager.Scene) +8);
			begin =(uint) *((int*) (((long) layers) +4));
			if (0 != begin)
			{
				count = (*((int*) (((long) layers) +8)) - ((int) begin)) / 52;
				valid = (index >= 0) && (index < count);
			}
			if (!valid)
			{
				Module1._invalid_parameter_noinfo();
			}
			// The entry for index i starts 52*i bytes past the array start, and its name sits at
			// +8 within it.
			Module1.AssignWideString((NativeWideString*) (*((int*) (((long) layers) +4)) + index * 52 + 8), name);
			this.UndoSetControlValue();
		}

		public override unsafe void Redo()
		{
			LayerVector* layers;
			uint begin;
			int index;
			int count;
			bool valid = false;
			NativeWideString* name =this.m_NewName;
			index =this.m_LayerIndex;
			layers = (LayerVector*) (((long) this.m_pManager.Scene) +8);
			begin =(uint) *((int*) (((long) layers) +4));
			if (0 != begin)
			{
				count = (*((int*) (((long) layers) +8)) - ((int) begin)) / 52;
				valid = (index >= 0) && (index < count);
			}
			if (!valid)
			{
				Module1._invalid_parameter_noinfo();
			}
			Module1.AssignWideString((NativeWideString*) (*((int*) (((long) layers) +4)) + index * 52 + 8), name);
			this.RedoSetControlValue();
		}

		public override unsafe bool Merge(Action_Base Action)
		{
			Action_LayerNameChanged later =Action as Action_LayerNameChanged;
			// Keeps this step's old name and takes the later step's new name, so renaming A to B
			// then B to C undoes straight back to A.
			if ((null != later) && (this.m_LayerIndex == later.m_LayerIndex))
			{
				Module1.AssignWideString(this.m_NewName, later.m_NewName);
				return true;
			}
			return false;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Free();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
