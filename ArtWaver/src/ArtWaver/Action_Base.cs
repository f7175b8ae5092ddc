/*
 * Abstract undoable step kept by UndoRedoManager: Redo applies the change to the scene and its
 * control, Undo reverses it, Merge folds a later step into this one, and Free releases held data.
 */
namespace ArtWaver
{
	public abstract class Action_Base
	{
		protected string m_ActionName;

		protected bool m_DoOnRegister;

		protected UndoRedoManager m_pManager;

		protected abstract void UndoSetControlValue();

		protected abstract void RedoSetControlValue();

		public Action_Base(UndoRedoManager Manager)
		{
			// True by default, so the manager applies a new step as it registers it.
			this.m_DoOnRegister = true;
			this.m_pManager = Manager;
		}

		public virtual void Free()
		{
		}

		public abstract void Undo();

		public abstract void Redo();

		public abstract bool Merge(Action_Base Action);

		public virtual string ActionName
		{
			get
			{
				return this.m_ActionName;
			}
		}

		public virtual bool DoOnRegister
		{
			get
			{
				return this.m_DoOnRegister;
			}
		}
	}
}
