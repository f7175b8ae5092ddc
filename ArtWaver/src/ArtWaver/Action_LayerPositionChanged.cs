/*
 * Undoable move of a layer from one position to another. Undo and Redo call Module1.MoveLayer on
 * the scene and then move the same item in the layers list box, so both orders stay alike. Merge
 * chains consecutive moves into one step.
 */
namespace ArtWaver
{
	using ctrls;
	using System.Windows.Forms;

	public class Action_LayerPositionChanged : Action_Base
	{
		protected int m_OldPosition;

		protected int m_NewPosition;

		public Action_LayerPositionChanged(UndoRedoManager Manager, int OldPosition, int NewPosition) : base(Manager)
		{
			this.m_OldPosition = OldPosition;
			this.m_NewPosition = NewPosition;
			this.m_ActionName = Manager.ResManager.GetString(this.GetType().Name);
		}

		protected override void UndoSetControlValue()
		{
			LayerList list =this.m_pManager.GetLayersListBox() as LayerList;
			// Undo expects the item where Redo left it, at the new position; it is moved back and
			// selected again.
			LayerItem item =list.Items[this.m_NewPosition] as LayerItem;
			list.BeginUpdate();
			// Cleared first, as in Action_LayerAddRemove, so that the selection below raises
			// SelectedIndexChanged even when it lands on the index selected before.
			list.SelectedIndex = -1;
			list.Items.RemoveAt(this.m_NewPosition);
			list.Items.Insert(this.m_OldPosition, item);
			list.DropIndex =-1;
			list.SelectedIndex = this.m_OldPosition;
			list.EndUpdate();
		}

		protected override void RedoSetControlValue()
		{
			LayerList list =this.m_pManager.GetLayersListBox() as LayerList;
			LayerItem item =list.Items[this.m_OldPosition] as LayerItem;
			list.BeginUpdate();
			list.SelectedIndex = -1;
			list.Items.RemoveAt(this.m_OldPosition);
			list.Items.Insert(this.m_NewPosition, item);
			list.DropIndex =-1;
			list.SelectedIndex = this.m_NewPosition;
			list.EndUpdate();
		}

		public override unsafe void Undo()
		{
			// Positions are cast to uint, so both must be non-negative.
			Module1.MoveLayer(this.m_pManager.Scene, (uint) this.m_NewPosition, (uint) this.m_OldPosition);
			this.UndoSetControlValue();
		}

		public override unsafe void Redo()
		{
			Module1.MoveLayer(this.m_pManager.Scene, (uint) this.m_OldPosition, (uint) this.m_NewPosition);
			this.RedoSetControlValue();
		}

		public override bool Merge(Action_Base Action)
		{
			Action_LayerPositionChanged later =Action as Action_LayerPositionChanged;
			// Chains only when the later move starts where this one ended: 2 to 4 then 4 to 1
			// becomes one step from 2 to 1.
			if ((null != later) && (this.m_NewPosition == later.m_OldPosition))
			{
				this.m_NewPosition = later.m_NewPosition;
				return true;
			}
			return false;
		}
	}
}
