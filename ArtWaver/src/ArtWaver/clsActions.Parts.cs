using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ctrls;

namespace ArtWaver
{
	// The constructors and bodies of the actions in clsActions.cs. Every action's name is the
	// string-table entry named after its class.

	unsafe public partial class Action_LayerAddRemove
	{
		/// <summary>
		/// Add form: a new visible layer of the given filter at LayerIndex, named after the filter,
		/// with its default parameters and a full (white) mask.
		/// </summary>
		public Action_LayerAddRemove(UndoRedoManager Manager, UInt32 LayerIndex, Int32 FilterIndex)
			: base(Manager)
		{
			Filter filter = Module1.Filters[FilterIndex];
			m_bIsActionAdd = true;
			m_LayerIndex = LayerIndex;
			m_FilterIndex = FilterIndex;
			m_bVisible = true;
			m_LayerName = Module1.NewWideString(filter.Name);
			m_mapParams = Module1.NewMap();
			foreach (FilterParam p in filter.Params)
			{
				sVector4 v = p.Default;
				Module1.SetMapValue(m_mapParams, p.Name, &v);
			}
			m_ActionName = Manager.ResManager.GetString("Action_LayerAdd");
		}

		/// <summary>
		/// Remove form: keeps everything of the layer at LayerIndex, its mask in a file, so undo
		/// puts the same layer back.
		/// </summary>
		public Action_LayerAddRemove(UndoRedoManager Manager, UInt32 LayerIndex)
			: base(Manager)
		{
			byte* layer = (byte*)Module1.LayerVectorAt((std.LayerVector*)((byte*)Manager.Scene + 8), LayerIndex);
			m_bIsActionAdd = false;
			m_LayerIndex = LayerIndex;
			m_FilterIndex = *(int*)layer;
			m_bVisible = *(int*)(layer + 4) != 0;
			m_LayerName = Module1.NewWideString(Module1.WideToString((std.NativeWideString*)(layer + 8)));
			m_mapParams = Module1.NewMap();
			Module1.CopyMap(m_mapParams, (std.ParamMap*)(layer + 36));
			m_MaskFile = Manager.MaskDumper.DumpSourceMask((int)LayerIndex, null);
			m_ActionName = Manager.ResManager.GetString("Action_LayerRemove");
		}

		void InternalRedo()
		{
			Module1.NotifyLayerAdd(m_pManager.Scene, m_LayerIndex, m_FilterIndex, m_LayerName, m_bVisible, m_mapParams, m_MaskFile);
			RedoSetControlValue();
			m_pManager.MaskDumper.ForceReset();
		}
	}

	unsafe public partial class Action_NumericParamChanged
	{
		/// <summary>
		/// The parameter's present value in the scene is kept as the old one.
		/// </summary>
		public Action_NumericParamChanged(UndoRedoManager Manager, Int32 LayerIndex, Int32 ParamIndex, string ParamName, sVector4 NewValue)
			: base(Manager)
		{
			m_LayerIndex = LayerIndex;
			m_ParamIndex = ParamIndex;
			m_pParamName = Module1.NewNarrowString(ParamName);
			m_pVecOld = (sVector4*)Module1.@new(16u);
			Module1.GetLayerParam(Manager.Scene, m_pVecOld, (uint)LayerIndex, m_pParamName);
			m_pVecNew = (sVector4*)Module1.@new(16u);
			*m_pVecNew = NewValue;
			m_ActionName = Manager.ResManager.GetString(GetType().Name);
		}

		/// <summary>
		/// Changes of the same parameter of the same layer make one step, so a drag of an editor
		/// undoes at once: this step keeps its old value and takes the later new one.
		/// </summary>
		override public Boolean Merge(Action_Base Action)
		{
			Action_NumericParamChanged next = Action as Action_NumericParamChanged;
			if (null != next && next.GetType() == GetType() && next.m_LayerIndex == m_LayerIndex && next.m_ParamIndex == m_ParamIndex)
			{
				*m_pVecNew = *next.m_pVecNew;
				return true;
			}
			return false;
		}
	}

	unsafe public partial class Action_ColorParamChanged
	{
		public Action_ColorParamChanged(UndoRedoManager Manager, Int32 LayerIndex, Int32 ParamIndex, string ParamName, Color NewValue)
			: base(Manager, LayerIndex, ParamIndex, ParamName, new sVector4 { x = NewValue.R / 255f, y = NewValue.G / 255f, z = NewValue.B / 255f, w = NewValue.A / 255f })
		{
		}
	}

	abstract unsafe public partial class Action_MaskEditionBase
	{
		public Action_MaskEditionBase(UndoRedoManager Manager, Int32 iLayerIndex)
			: base(Manager)
		{
			m_LayerIndex = iLayerIndex;
			m_ActionName = Manager.ResManager.GetString(GetType().Name);
		}

		/// <summary>
		/// Copies the image in the file into the layer's mask at the rectangle's top-left, or over
		/// the whole mask (scaled to it) when there is no rectangle.
		/// </summary>
		protected void ApplyImage(FileInfo Image, sAreaInt* ImageRect)
		{
			Bitmap mask = Module1.LayerMask(m_pManager.Scene, m_LayerIndex);
			using (Bitmap image = new Bitmap(Image.FullName))
			using (Graphics g = Graphics.FromImage(mask))
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				if (ImageRect == null)
					g.DrawImage(image, new Rectangle(0, 0, mask.Width, mask.Height));
				else
				{
					Rectangle area = new Rectangle(*(int*)ImageRect, *((int*)ImageRect + 1), image.Width, image.Height);
					// libgdiplus's SourceCopy clears the rest of the mask unless clipped to the area.
					g.SetClip(area);
					g.DrawImage(image, area);
				}
			}
		}

		protected void FillMask(Color FillColor)
		{
			using (Graphics g = Graphics.FromImage(Module1.LayerMask(m_pManager.Scene, m_LayerIndex)))
				g.Clear(FillColor);
		}
	}

	unsafe public partial class Action_MaskEdited
	{
		/// <summary>
		/// The painting is already done when this step is made: it keeps the area's mask from
		/// before (the dumper's copy) and after, and updates the copy.
		/// </summary>
		public Action_MaskEdited(UndoRedoManager Manager, Int32 iLayerIndex, sAreaInt* ImageRect)
			: base(Manager, iLayerIndex)
		{
			m_DoOnRegister = false;
			m_pImageRect = (sAreaInt*)Module1.@new(16u);
			*m_pImageRect = *ImageRect;
			m_OldMask = m_pManager.MaskDumper.DumpSourceMask(m_LayerIndex, m_pImageRect);
			m_NewMask = m_pManager.MaskDumper.DumpCurrentMaskAndUpdateSource(m_LayerIndex, m_pImageRect);
		}
	}

	unsafe public partial class Action_MaskFill
	{
		override public void Redo()
		{
			FillMask(m_FillColor);
			m_pManager.MaskDumper.ForceReset();
		}
	}

	unsafe public partial class Action_MaskCopied
	{
		override public void Redo()
		{
			using (Graphics g = Graphics.FromImage(Module1.LayerMask(m_pManager.Scene, m_LayerIndex)))
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				Bitmap from = Module1.LayerMask(m_pManager.Scene, m_FromLayerIndex);
				g.DrawImage(from, new Rectangle(0, 0, from.Width, from.Height));
			}
			m_pManager.MaskDumper.ForceReset();
		}
	}

	public partial class MaskEditionDumper
	{
		/// <summary>
		/// Takes a copy of the layer's mask to edit against, unless the copy is already of that
		/// layer and no reset was asked for since.
		/// </summary>
		public unsafe void PrepareDump(int LayerIndex)
		{
			if (this.m_bForceReset || LayerIndex != this.m_LayerIndex || this.m_EditingMask == null)
			{
				if (this.m_EditingMask != null)
					this.m_EditingMask.Dispose();
				this.m_EditingMask = this.ShotTexture(LayerIndex, null);
				this.m_LayerIndex = LayerIndex;
				this.m_bForceReset = false;
			}
		}

		/// <summary>
		/// A copy of the layer's present mask, of the rectangle or whole when there is none or it
		/// is empty.
		/// </summary>
		public unsafe Bitmap ShotTexture(int LayerIndex, sAreaInt* imageRect)
		{
			Bitmap mask = Module1.LayerMask(this.m_pScene, LayerIndex);
			if (imageRect == null || Module1.IntRectIsEmpty(imageRect))
				return new Bitmap(mask);
			return mask.Clone(Rectangle.FromLTRB(*(int*)imageRect, *((int*)imageRect + 1), *((int*)imageRect + 2), *((int*)imageRect + 3)), mask.PixelFormat);
		}
	}
}
