/*
 * Implements members of the program's native containers and scene helpers by reading and writing
 * fields at fixed byte offsets. The layer, wide-string and display-item vectors share one layout:
 * a pointer to the first element at +4, the used end at +8 and the storage end at +12, with
 * elements of 52, 28 and 4 bytes. Their counts are byte distances divided by the element size, and
 * a null first pointer means empty. The parameter map is a tree whose head sentinel is at +4 and
 * whose count is at +8, and map and vector iterators pair a container pointer with an element
 * pointer. Scene accessors bound-check layer indexes against the vector at scene +8, while the
 * timer, reference-counted GDI+ startup and Ming SWF wrappers each hold their native state at
 * fixed offsets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;
using Gdiplus;
using ArtWaver;

/// <summary>
/// The members of the native containers (the layer vector, the parameter maps' trees, the vectors
/// of wide strings and of display items) and the scene's accessors, beside the timer and the GDI+
/// and SWF movie wrappers.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Builds an end iterator: the container in its first int and the used-end pointer from +8 in
    /// its second. dest's container is zeroed before the check, so a reported failure leaves no
    /// container recorded, and a begin pointer at +4 beyond the end counts as an inconsistent
    /// vector.
    /// </summary>
    internal static unsafe LayerIterator* LayerVectorEnd(LayerVector* self, LayerIterator* dest)
    {
        eLayer* layer = (eLayer*)(*(int*)((byte*)self + 8));
        *(int*)dest = 0;
        if ((uint)(*(int*)((byte*)self + 4)) > (uint)layer)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)dest = (int)self;
        *(int*)((byte*)dest + 4) = (int)layer;
        return dest;
    }

    /// <summary>
    /// Returns the time since the previous call to TimerLap and stores the new count at +8, so
    /// successive calls give lap times. The double at +0 turns counter ticks into time units, and
    /// +16 is scratch space for the raw count.
    /// </summary>
    internal static unsafe double TimerLap(sQPFTimer* self)
    {
        long lp;
        sQPFTimer* _lp = (sQPFTimer*)((byte*)self + 16);
        QueryPerformanceCounter((_LARGE_INTEGER*)_lp);
        lp = *(long*)_lp;
        // Example: a stored count of 1000, a new count of 4000 and a factor of 0.001 return 3.0,
        // and 4000 becomes the start of the next lap.
        double lreturn = (double)(lp - *(long*)((byte*)self + 8)) * *(double*)self;
        *(long*)((byte*)self + 8) = lp;
        return lreturn;
    }

    /// <summary>
    /// Absolute time since the counter's origin. Unlike TimerLap, it leaves the stored count at +8
    /// untouched, so it does not disturb lap timing.
    /// </summary>
    internal static unsafe double TimerNow(sQPFTimer* self)
    {
        sQPFTimer* lp = (sQPFTimer*)((byte*)self + 16);
        QueryPerformanceCounter((_LARGE_INTEGER*)lp);
        // The raw count is scaled by the same factor as TimerLap uses, so a count of 5000 with a
        // factor of 0.001 gives 5.0.
        return (double)*(long*)lp * *(double*)self;
    }

    /// <summary>
    /// Copies both 4-byte fields and returns self, so assignments can be chained. The Size, PointF
    /// and Point versions below do the same with their own field types.
    /// </summary>
    [SpecialName]
    internal static unsafe SizeF* AssignSizeF(SizeF* self, SizeF* size)
    {
        *(float*)self = *(float*)size;
        *(float*)((byte*)self + 4) = *(float*)((byte*)size + 4);
        return self;
    }

    [SpecialName]
    internal static unsafe Size* AssignSize(Size* self, Size* size)
    {
        *(int*)self = *(int*)size;
        *(int*)((byte*)self + 4) = *(int*)((byte*)size + 4);
        return self;
    }

    [SpecialName]
    internal static unsafe PointF* AssignPointF(PointF* self, PointF* point)
    {
        *(float*)self = *(float*)point;
        *(float*)((byte*)self + 4) = *(float*)((byte*)point + 4);
        return self;
    }

    [SpecialName]
    internal static unsafe Point* AssignPoint(Point* self, Point* point)
    {
        *(int*)self = *(int*)point;
        *(int*)((byte*)self + 4) = *(int*)((byte*)point + 4);
        return self;
    }

    /// <summary>
    /// The native handle at +0 is zeroed before cloning, and GdipCloneStringFormat writes the new
    /// handle there. The status it returns is kept at +4, so a failed clone leaves a zero handle
    /// and a nonzero status.
    /// </summary>
    [SpecialName]
    internal static unsafe StringFormat* CopyStringFormat(StringFormat* self, StringFormat* source)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = (int)GdipCloneStringFormat((GpStringFormat*)*(int*)source, (GpStringFormat**)self);
        return self;
    }

    /// <summary>
    /// Writes only the native handle at +0, leaving the status at +4 as it was.
    /// </summary>
    internal static unsafe void SetNativePath(GraphicsPath* self, GpPath* nativePath)
    {
        *(int*)self = (int)nativePath;
    }

    /// <summary>
    /// Only a nonzero status is recorded at +4, so an Ok result never clears an error recorded
    /// earlier. The argument is returned, or 0 when it was 0.
    /// </summary>
    internal static unsafe Status SetPathStatus(GraphicsPath* self, Status status)
    {
        if ((int)status != 0)
        {
            *(int*)((byte*)self + 4) = (int)status;
            return status;
        }
        return (Status)0;
    }

    /// <summary>
    /// The allocators carry no state, so every copy overload here only returns self.
    /// </summary>
    [SpecialName]
    internal static unsafe ParamAllocator* CopyAllocator(ParamAllocator* self, ParamAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// The string's contents are always destroyed, but the memory is freed only when bit 0 of flags
    /// is set. Self is returned either way, and the ParamMap overload below follows the same rule.
    /// </summary>
    internal static unsafe void* DeletingDestructor(NativeWideString* self, uint flags)
    {
        DestroyWideString(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self);
        }
        return self;
    }

    internal static unsafe void* DeletingDestructor(ParamMap* self, uint flags)
    {
        DestroyMap(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self);
        }
        return self;
    }

    /// <summary>
    /// The key is the first member of the pair at node +12, so it shares its address with
    /// MapNodePair's result and PairKey's input.
    /// </summary>
    internal static unsafe NativeNarrowString* MapNodeKey(TreeNodeBase._Node* _Pnode)
    {
        return (NativeNarrowString*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// The node comes from FindMapNode. The iterator's container is set only after the null check.
    /// </summary>
    internal static unsafe ParamTree.iterator* MapFind(ParamTree* self, ParamTree.iterator* dest, NativeNarrowString* _Keyval)
    {
        // The node is taken as FindMapNode returns it, and the container is written only after
        // that.
        TreeNodeBase._Node* _Node = FindMapNode(self, _Keyval);
        *(int*)dest = 0;
        *(int*)((byte*)dest + 4) = (int)_Node;
        if (self == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)dest = (int)self;
        return dest;
    }

    /// <summary>
    /// Keys are ordered only by NarrowStringLess, and the comparator object itself is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapKeyLess(StringLess* self, NativeNarrowString* _Left, NativeNarrowString* _Right)
    {
        return NarrowStringLess(_Left, _Right);
    }

    internal static unsafe ParamPair* MapNodePair(TreeNodeBase._Node* _Pnode)
    {
        return (ParamPair*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Reads the element count at +8, which ConstructMapTree sets to 0.
    /// </summary>
    internal static unsafe uint MapSize(ParamTree* self)
    {
        return (uint)(*(int*)((byte*)self + 8));
    }

    internal static unsafe NativeNarrowString* PairKey(ParamPair* _Val)
    {
        return (NativeNarrowString*)_Val;
    }

    /// <summary>
    /// Both the container and the node are null, so this iterator fails the container check in
    /// MapIteratorEqual and MapIteratorNotEqual until it is assigned.
    /// </summary>
    internal static unsafe ParamTree.iterator* ConstructMapIterator(ParamTree.iterator* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Advances in place through MapIteratorNext and returns the same iterator, so the iterator and
    /// const_iterator overloads share one stepping routine.
    /// </summary>
    internal static unsafe ParamTree.iterator* IncrementMapIterator(ParamTree.iterator* self)
    {
        MapIteratorNext((ParamTree.const_iterator*)self);
        return self;
    }

    /// <summary>
    /// Returns a fixed constant whatever the tree holds; AllocatorMaxSize returns the same value.
    /// </summary>
    internal static unsafe uint MapMaxSize(ParamTree* self)
    {
        return 97612893u;
    }

    internal static unsafe ParamTree.const_iterator* ConstructMapConstIterator(ParamTree.const_iterator* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe ParamTree.const_iterator* IncrementMapIterator(ParamTree.const_iterator* self)
    {
        MapIteratorNext(self);
        return self;
    }

    internal static unsafe uint AllocatorMaxSize(ParamAllocator* self)
    {
        return 97612893u;
    }

    /// <summary>
    /// Clears only the container field at +0.
    /// </summary>
    internal static unsafe TreeIteratorBase* ClearIteratorBase(TreeIteratorBase* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// The count is ignored, because the whole block is released by a single delete.
    /// </summary>
    internal static unsafe void DeallocateElements(NodeAllocator* self, TreeNodeBase._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Placement delete does nothing, and placement new below returns the given address unchanged,
    /// so construction happens in memory the caller owns.
    /// </summary>
    internal static unsafe void delete(void* ptr, void* place)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Node layout: left link at +0, parent at +4, right at +8, the key-value pair at +12, the
    /// color byte at +56 and the nil flag at +57.
    /// </summary>
    internal static unsafe TreeNodeBase._Node** MapNodeParentLink(TreeNodeBase._Node* _Pnode)
    {
        return (TreeNodeBase._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe sbyte* MapNodeColor(TreeNodeBase._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 56);
    }

    /// <summary>
    /// The head pointer at +4 is returned as a link address. Because a node's left link sits at +0,
    /// it addresses the head's left link, which holds the leftmost node.
    /// </summary>
    internal static unsafe TreeNodeBase._Node** MapLeftmost(ParamTree* self)
    {
        return (TreeNodeBase._Node**)(*(int*)((byte*)self + 4));
    }

    internal static unsafe TreeNodeBase._Node** MapNodeLeftLink(TreeNodeBase._Node* _Pnode)
    {
        return (TreeNodeBase._Node**)_Pnode;
    }

    /// <summary>
    /// Head +4 is the head's parent link, which holds the root. MapRightmost below uses head +8,
    /// the head's right link.
    /// </summary>
    internal static unsafe TreeNodeBase._Node** MapRoot(ParamTree* self)
    {
        return (TreeNodeBase._Node**)(*(int*)((byte*)self + 4) + 4);
    }

    /// <summary>
    /// Stores the node first, then reports a null container before recording it; the const overload
    /// below does the same.
    /// </summary>
    internal static unsafe ParamTree.iterator* ConstructMapIterator(ParamTree.iterator* self, TreeNodeBase._Node* _Pnode, ParamTree* _Plist)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Plist;
        return self;
    }

    internal static unsafe ParamTree.const_iterator* ConstructMapConstIterator(ParamTree.const_iterator* self, TreeNodeBase._Node* _Pnode, ParamTree* _Plist)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Plist;
        return self;
    }

    internal static unsafe TreeNodeBase._Node** MapNodeRightLink(TreeNodeBase._Node* _Pnode)
    {
        return (TreeNodeBase._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe sbyte* MapNodeIsNil(TreeNodeBase._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 57);
    }

    internal static unsafe TreeNodeBase._Node** MapRightmost(ParamTree* self)
    {
        return (TreeNodeBase._Node**)(*(int*)((byte*)self + 4) + 8);
    }

    internal static unsafe void DestroyPair(ParamPair* self)
    {
        DestroyNarrowString((NativeNarrowString*)self);
    }

    /// <summary>
    /// Returns the node pointer held at +4 without any check.
    /// </summary>
    internal static unsafe TreeNodeBase._Node* MapIteratorNode(ParamTree.const_iterator* self)
    {
        return (TreeNodeBase._Node*)(*(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Both iterators must belong to the same non-null container, or an invalid-parameter report is
    /// raised; only then are the node pointers compared. MapIteratorNotEqual applies the same
    /// check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapIteratorEqual(ParamTree.const_iterator* self, ParamTree.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)self);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapIteratorNotEqual(ParamTree.const_iterator* self, ParamTree.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)self);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Steps back through MapIteratorPrevious in place, shared by both iterator kinds.
    /// </summary>
    internal static unsafe ParamTree.iterator* DecrementMapIterator(ParamTree.iterator* self)
    {
        MapIteratorPrevious((ParamTree.const_iterator*)self);
        return self;
    }

    internal static unsafe ParamTree.const_iterator* DecrementMapIterator(ParamTree.const_iterator* self)
    {
        MapIteratorPrevious(self);
        return self;
    }

    /// <summary>
    /// The end iterator points at the head sentinel, the node ConstructMapTree creates with its nil
    /// flag set.
    /// </summary>
    internal static unsafe ParamTree.iterator* MapEnd(ParamTree* self, ParamTree.iterator* dest)
    {
        *(int*)((byte*)dest + 4) = *(int*)((byte*)self + 4);
        *(int*)dest = (int)self;
        return dest;
    }

    /// <summary>
    /// Frees a subtree in order: right subtrees by recursion and the left spine by the loop.
    /// </summary>
    internal static unsafe void EraseMapSubtree(ParamTree* self, TreeNodeBase._Node* _Rootnode)
    {
        TreeNodeBase._Node* ptr = _Rootnode;
        // A node whose nil flag at +57 is set, such as the head sentinel, ends the walk, so an
        // empty subtree frees nothing.
        if (*(sbyte*)((byte*)_Rootnode + 57) == 0)
        {
            ParamTree* plist = (ParamTree*)((byte*)self + 1);
            do
            {
                EraseMapSubtree(self, (TreeNodeBase._Node*)(*(int*)((byte*)ptr + 8)));
                // The left link is read before the node is destroyed and deleted, because the
                // node's memory cannot be read afterwards.
                ptr = (TreeNodeBase._Node*)(*(int*)ptr);
                DestroyMapNode((NodeAllocator*)plist, _Rootnode);
                delete((void*)_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((byte*)ptr + 57) == 0);
        }
    }

    /// <summary>
    /// Destroys only the narrow-string key at the start of the pair. The node memory itself is
    /// freed separately, as EraseMapSubtree does with delete.
    /// </summary>
    internal static unsafe void DestroyMapNode(NodeAllocator* self, TreeNodeBase._Node* _Ptr)
    {
        ParamPair* ptr = (ParamPair*)((byte*)_Ptr + 12);
        DestroyNarrowString((NativeNarrowString*)ptr);
    }

    internal static unsafe void DestroyMapNode(TreeNodeBase._Node* _Ptr)
    {
        ParamPair* ptr = (ParamPair*)((byte*)_Ptr + 12);
        DestroyNarrowString((NativeNarrowString*)ptr);
    }

    /// <summary>
    /// Destroys the key string, then frees the node only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeletingDestructor(TreeNodeBase._Node* self, uint flags)
    {
        ParamPair* ptr = (ParamPair*)((byte*)self + 12);
        DestroyNarrowString((NativeNarrowString*)ptr);
        if ((flags & 1) != 0)
        {
            delete((void*)self);
        }
        return self;
    }

    internal static unsafe void MapNodeDestructor(TreeNodeBase._Node* self)
    {
        ParamPair* ptr = (ParamPair*)((byte*)self + 12);
        DestroyNarrowString((NativeNarrowString*)ptr);
    }

    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte tmp = *_Left;
        *_Left = *_Right;
        *_Right = tmp;
    }

    /// <summary>
    /// Node pointers need no teardown, so both overloads are empty.
    /// </summary>
    internal static unsafe void DestroyNodePointer(NodePointerAllocator* self, TreeNodeBase._Node** _Ptr)
    {
    }

    internal static unsafe void DestroyNodePointer(TreeNodeBase._Node** _Ptr)
    {
    }

    /// <summary>
    /// Sets up an empty tree: a head node whose left, parent and right links all point to itself,
    /// with the nil flag set. This makes leftmost, root and rightmost all equal to the head and the
    /// count 0.
    /// </summary>
    internal static unsafe ParamTree* ConstructMapTree(ParamTree* self, StringLess* _Parg, ParamAllocator* _Al)
    {
        // The comparator is only copied locally and never stored, since it holds no state.
        StringLess parg = *_Parg;
        TreeNodeBase._Node* head = NewMapNode(self);
        *(int*)((byte*)self + 4) = (int)head;
        *(sbyte*)((byte*)head + 57) = 1;
        *(int*)((byte*)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((byte*)head + 8) = (int)head;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// These overloads for the base parts only copy the comparator and return self without touching
    /// memory.
    /// </summary>
    internal static unsafe TreeValue* ConstructMapTree(TreeValue* self, StringLess* _Parg, ParamAllocator* _Al)
    {
        StringLess parg = *_Parg;
        return self;
    }

    internal static unsafe TreePointerBase* ConstructMapTree(TreePointerBase* self, StringLess* _Parg, ParamAllocator* _Al)
    {
        StringLess parg = *_Parg;
        return self;
    }

    internal static unsafe TreeNodeBase* ConstructMapTree(TreeNodeBase* self, StringLess* _Parg, ParamAllocator* _Al)
    {
        StringLess parg = *_Parg;
        return self;
    }

    internal static unsafe TreeTraits* ConstructMapTree(TreeTraits* self, StringLess _Parg)
    {
        return self;
    }

    internal static unsafe NodeAllocator* CopyAllocator(NodeAllocator* self, ParamAllocator* other)
    {
        return self;
    }

    internal static unsafe NodePointerAllocator* CopyAllocator(NodePointerAllocator* self, ParamAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// A null destination is skipped; otherwise the node pointer is copied in. The allocator-free
    /// overload below behaves the same.
    /// </summary>
    internal static unsafe void ConstructNodePointer(NodePointerAllocator* self, TreeNodeBase._Node** _Ptr, TreeNodeBase._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ConstructNodePointer(TreeNodeBase._Node** _Ptr, TreeNodeBase._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe ParamAllocator* CopyAllocator(ParamAllocator* self)
    {
        return self;
    }

    internal static unsafe SWFBlock_s* GetBlock(SWFBlock* self)
    {
        return null;
    }

    /// <summary>
    /// Each movie wrapper passes the native movie handle stored at +4. MovieSetSoundStream also
    /// reads the stream's handle at +4 of its wrapper.
    /// </summary>
    internal static unsafe void MovieSetRate(SWFMovie* self, float rate)
    {
        SWFMovie_setRate((SWFMovie_s*)*(int*)((byte*)self + 4), rate);
    }

    internal static unsafe void MovieSetDimension(SWFMovie* self, float x, float y)
    {
        SWFMovie_setDimension((SWFMovie_s*)*(int*)((byte*)self + 4), x, y);
    }

    internal static unsafe void MovieSetSoundStream(SWFMovie* self, SWFSoundStream* sound)
    {
        SWFMovie_setSoundStream((SWFMovie_s*)*(int*)((byte*)self + 4), (SWFSoundStream_s*)*(int*)((byte*)sound + 4));
    }

    internal static unsafe void MovieNextFrame(SWFMovie* self)
    {
        SWFMovie_nextFrame((SWFMovie_s*)*(int*)((byte*)self + 4));
    }

    /// <summary>
    /// The SWF compression level is set only for this save. The level returned by the first
    /// Ming_setSWFCompression call is restored afterwards, and SWFMovie_save's result is returned.
    /// </summary>
    internal static unsafe int MovieSave(SWFMovie* self, char* filename, int level)
    {
        int currLevel = Ming_setSWFCompression(level);
        int blockSize = (int)SWFMovie_save((SWFMovie_s*)*(int*)((byte*)self + 4), filename);
        Ming_setSWFCompression(currLevel);
        return blockSize;
    }

    /// <summary>
    /// Returns the native block handle held at +4 of the bitmap wrapper.
    /// </summary>
    internal static unsafe SWFBlock_s* GetBlock(SWFBitmap* self)
    {
        return (SWFBlock_s*)(*(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Doubles result until it exceeds x, then halves it. Example: x = 5 gives 2, 4, 8 and returns
    /// 4, x = 8 returns 8, and x = 0 skips the loop and returns 0.
    /// </summary>
    internal unsafe static uint FloorPowerOfTwo(uint x)
    {
        uint result = 1;

        if (x >= 1)
        {
            do
            {
                result <<= 1;
            }
            while (x >= result);
        }

        return result >> 1;
    }

    /// <summary>
    /// Smears the highest set bit of x - 1 into every lower bit, then adds 1. Example: x = 5 gives
    /// 4, then 6, then 7, and returns 8; x = 8 returns 8; x = 1 returns 1; x = 0 wraps to all ones
    /// and returns 0.
    /// </summary>
    internal unsafe static uint CeilPowerOfTwo(uint x)
    {
        uint result = x - 1;
        result |= (result >> 1);
        result |= (result >> 2);
        result |= (result >> 4);
        result |= (result >> 8);
        return ((result >> 16) | result) + 1;
    }

    /// <summary>
    /// GDI+ is started only by the first live helper and stopped by the last one
    /// (DestroyGdiplusHelper), counted in GdiplusHelperCount. The four fields written first are the
    /// startup input: version 1, then no debug callback and both suppress flags off.
    /// </summary>
    internal static unsafe gdiplus_helper* ConstructGdiplusHelper(gdiplus_helper* self)
    {
        *(int*)self = 1;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        if (GdiplusHelperCount == 0)
        {
            // The startup token is written at +16 and read back by DestroyGdiplusHelper for
            // GdiplusShutdown.
            GdiplusStartup((uint*)((byte*)self + 16), (GdiplusStartupInput*)self, null);
        }
        GdiplusHelperCount++;
        return self;
    }

    /// <summary>
    /// The count is decremented first, and only the call that brings it to 0 passes the token at
    /// +16 to GdiplusShutdown.
    /// </summary>
    internal static unsafe void DestroyGdiplusHelper(gdiplus_helper* self)
    {
        GdiplusHelperCount--;
        if (GdiplusHelperCount == 0)
        {
            GdiplusShutdown((uint)(*(int*)((byte*)self + 16)));
        }
    }

    /// <summary>
    /// True only for a positive int at scene +192; zero or negative means hidden.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMaskShown(CScene* self)
    {
        return *(int*)((byte*)self + 192) > 0;
    }

    /// <summary>
    /// True when the int at scene +112 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEngineReady(CScene* self)
    {
        int value;
        if (0 == *(int*)((byte*)self + 112))
        {
            value = 0;
        }
        else
        {
            value = 1;
        }
        return value != 0;
    }

    /// <summary>
    /// Centers the extent at +72 and +76, scaled by the percentage at +24, in the given view. The
    /// left, top, right and bottom floats go to +176 to +188. Example: an 800x600 view, 50 percent
    /// and 400x200 give 200x100, so 300, 250, 500, 350.
    /// </summary>
    internal static unsafe void CenterView(CScene* self, uint Width, uint Height)
    {
        float l;
        float t;
        float r;
        float b;
        float scale = (float)(*(double*)((byte*)self + 24) / 100.0);
        r = (float)((float)(uint)(*(int*)((byte*)self + 72)) * (double)scale);
        b = (float)((float)(uint)(*(int*)((byte*)self + 76)) * (double)scale);
        l = (float)Width;
        *(float*)((byte*)self + 176) = (float)(((double)l - r) * 0.5);
        t = (float)Height;
        *(float*)((byte*)self + 180) = (float)(((double)t - b) * 0.5);
        *(float*)((byte*)self + 184) = (float)(((double)l + r) * 0.5);
        *(float*)((byte*)self + 188) = (float)(((double)t + b) * 0.5);
    }

    /// <summary>
    /// The layer vector lives at scene +8, so its first pointer is at +12 and its used end at +16.
    /// Example: a byte gap of 156 gives 3 layers, and a null first gives 0.
    /// </summary>
    internal static unsafe uint LayerCount(CScene* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 8 + 4));
        int result2;
        if (result == 0)
        {
            result2 = 0;
        }
        else
        {
            result2 = (*(int*)((byte*)self + 8 + 8) - (int)result) / 52;
        }
        return (uint)result2;
    }

    /// <summary>
    /// An index out of range raises an invalid-parameter report. The +8 inside the chosen 52-byte
    /// layer is what AssignWideString receives.
    /// </summary>
    internal static unsafe void SetLayerName(CScene* self, uint index, NativeWideString* name)
    {
        bool inRange = false;
        uint result = (uint)(*(int*)((byte*)self + 8 + 4));
        if (result != 0)
        {
            int count = (*(int*)((byte*)self + 8 + 8) - (int)result) / 52;
            inRange = index < (uint)count;
        }
        if (!inRange)
        {
            _invalid_parameter_noinfo();
        }
        // Example: index 2 names the layer starting 104 bytes past the first, at byte +8 inside
        // it.
        AssignWideString((int)(index * 52) + *(int*)((byte*)self + 8 + 4) + 8, name);
    }

    /// <summary>
    /// Same bounds check as SetLayerName. The four floats found through MapValueAt at +36 in the
    /// layer are copied into dest, so the caller does not keep a pointer into the layer.
    /// </summary>
    internal static unsafe sVector4* GetLayerParam(CScene* self, sVector4* dest, uint layer_index, NativeNarrowString* name)
    {
        sVector4* voidPtr;
        bool inRange = false;
        uint result = (uint)(*(int*)((byte*)self + 8 + 4));
        if (result != 0)
        {
            int count = (*(int*)((byte*)self + 8 + 8) - (int)result) / 52;
            inRange = layer_index < (uint)count;
        }
        if (!inRange)
        {
            _invalid_parameter_noinfo();
        }
        // Example: layer 1 uses the map 52 + 36 = 88 bytes past the first layer.
        voidPtr = MapValueAt((int)(layer_index * 52) + *(int*)((byte*)self + 8 + 4) + 36, name);
        *(float*)dest = *(float*)voidPtr;
        *(float*)((byte*)dest + 4) = *(float*)((byte*)voidPtr + 4);
        *(float*)((byte*)dest + 8) = *(float*)((byte*)voidPtr + 8);
        *(float*)((byte*)dest + 12) = *(float*)((byte*)voidPtr + 12);
        return dest;
    }

    /// <summary>
    /// Builds only an empty tree with a fresh head, since ConstructMapTree adds no elements; other
    /// is passed only as the comparator and allocator arguments.
    /// </summary>
    [SpecialName]
    internal unsafe static ParamMap* ConstructMap(ParamMap* self, ParamMap* other)
    {
        ConstructMapTree((ParamTree*)self, (StringLess*)other, (ParamAllocator*)other);
        return self;
    }

    /// <summary>
    /// An int of -1 at scene +32 means no picture; any other value counts as one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasPicture(CScene* self)
    {
        bool result;
        if (*(int*)((byte*)self + 32) != -1)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal static unsafe void akb(CScene* self)
    {
    }

    internal static unsafe void akc(CScene* self)
    {
    }

    /// <summary>
    /// Deletes the native graphics handle at +0, then frees the wrapper through GdipFree only when
    /// bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeletingDestructor(Gdiplus.Graphics* self, uint flags)
    {
        GdipDeleteGraphics((GpGraphics*)*(int*)self);
        if ((flags & 1) != 0)
        {
            GdipFree((void*)self);
        }
        return self;
    }

    /// <summary>
    /// Zeroes the first, used-end and storage-end pointers, leaving the int at +0 unwritten.
    /// </summary>
    internal static unsafe WideStringVector* ConstructWideStringVector(WideStringVector* self)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        return self;
    }

    internal static unsafe void DestroyWideStringVector(WideStringVector* self)
    {
        TidyWideStringVector(self);
    }

    /// <summary>
    /// Assigns one 28-byte-element vector from another in one of three ways, depending on the
    /// source count against the target's size and capacity. Assigning a vector to itself does
    /// nothing.
    /// </summary>
    internal static unsafe WideStringVector* AssignWideStringVector(WideStringVector* self, WideStringVector* _Right)
    {
        if (self != _Right)
        {
            uint _Left = (uint)(*(int*)((byte*)_Right + 4));
            int rightLast = 0;
            int n = 0;
            if (_Left != 0)
            {
                rightLast = *(int*)((byte*)_Right + 8);
                n = (rightLast - (int)_Left) / 28;
            }
            // An empty source only clears the target.
            if (n == 0)
            {
                ClearWideStringVector(self);
            }
            else
            {
                uint b = (uint)(*(int*)((byte*)self + 4));
                int size;
                if (b == 0)
                {
                    size = 0;
                }
                else
                {
                    size = (*(int*)((byte*)self + 8) - (int)b) / 28;
                }
                // The target is already long enough, so elements are assigned over the front and
                // the rest are destroyed.
                if ((uint)n <= (uint)size)
                {
                    // AssignWideStrings returns the end of the assigned range, and the loop
                    // destroys the surplus from there up to the old used end.
                    NativeWideString* first = AssignWideStrings(_Left, rightLast, b);
                    NativeWideString* t = (NativeWideString*)(*(int*)((byte*)self + 8));
                    if (first != t)
                    {
                        do
                        {
                            DestroyWideString(first);
                            first = (NativeWideString*)((byte*)first + 28);
                        }
                        while (first != t);
                    }
                    // The used end becomes first + source count * 28. Example: 2 source strings
                    // over 5 existing ones leave the end 56 bytes past first after 3 are
                    // destroyed.
                    uint owner = (uint)(*(int*)((byte*)_Right + 4));
                    int rightCount;
                    if (owner == 0)
                    {
                        rightCount = 0;
                    }
                    else
                    {
                        rightCount = (*(int*)((byte*)_Right + 8) - (int)owner) / 28;
                    }
                    *(int*)((byte*)self + 8) = rightCount * 28 + *(int*)((byte*)self + 4);
                }
                else
                {
                    int capacity;
                    if (b == 0)
                    {
                        capacity = 0;
                    }
                    else
                    {
                        capacity = (*(int*)((byte*)self + 12) - (int)b) / 28;
                    }
                    // The target fits within its capacity, so its existing elements are assigned
                    // and the rest are built in its raw storage. Example: size 2, capacity 4 and 3
                    // sources assign 2 strings and construct 1.
                    if ((uint)n <= (uint)capacity)
                    {
                        // This end pointer lies in the source: it marks the first source string
                        // that has no existing target slot.
                        NativeWideString* last = (NativeWideString*)(WideStringVectorSize(self) * 28u + _Left);
                        AssignWideStrings(_Left, last, b);
                        *(int*)((byte*)self + 8) = (int)ConstructWideStrings(self, last, *(int*)((byte*)_Right + 8), *(int*)((byte*)self + 8));
                    }
                    else
                    {
                        // The capacity is too small, so every old string is destroyed and the
                        // block freed before a new one is allocated.
                        if (b != 0)
                        {
                            NativeWideString* end = (NativeWideString*)(*(int*)((byte*)self + 8));
                            NativeWideString* item = (NativeWideString*)b;
                            if (item != end)
                            {
                                do
                                {
                                    DestroyWideString(item);
                                    item = (NativeWideString*)((byte*)item + 28);
                                }
                                while (item != end);
                            }
                            delete((void*)(*(int*)((byte*)self + 4)));
                        }
                        // AllocateWideStringVector allocates exactly the source count, so the
                        // capacity after this equals the size.
                        if (AllocateWideStringVector(self, WideStringVectorSize(_Right)))
                        {
                            *(int*)((byte*)self + 8) = (int)ConstructWideStrings(self, *(int*)((byte*)_Right + 4), *(int*)((byte*)_Right + 8), *(int*)((byte*)self + 4));
                        }
                    }
                }
            }
        }
        return self;
    }

    /// <summary>
    /// Begin iterator; the same begin-not-after-end check as LayerVectorEnd.
    /// </summary>
    internal static unsafe WideStringIterator* WideStringVectorBegin(WideStringVector* self, WideStringIterator* dest)
    {
        NativeWideString* first = (NativeWideString*)(*(int*)((byte*)self + 4));
        *(int*)dest = 0;
        if ((uint)first > (uint)(*(int*)((byte*)self + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)dest = (int)self;
        *(int*)((byte*)dest + 4) = (int)first;
        return dest;
    }

    /// <summary>
    /// End iterator over the used end at +8, with the same begin-not-after-end check as
    /// WideStringVectorBegin.
    /// </summary>
    internal static unsafe WideStringIterator* WideStringVectorEnd(WideStringVector* self, WideStringIterator* dest)
    {
        NativeWideString* first = (NativeWideString*)(*(int*)((byte*)self + 8));
        *(int*)dest = 0;
        if ((uint)(*(int*)((byte*)self + 4)) > (uint)first)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)dest = (int)self;
        *(int*)((byte*)dest + 4) = (int)first;
        return dest;
    }

    /// <summary>
    /// Starts empty, with all three storage pointers zeroed.
    /// </summary>
    internal static unsafe LayerVector* ConstructLayerVector(LayerVector* self)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        return self;
    }

    internal static unsafe void DestroyLayerVector(LayerVector* self)
    {
        TidyLayerVector(self);
    }

    /// <summary>
    /// Empty when the first pointer is null or the used end equals it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLayerVectorEmpty(LayerVector* self)
    {
        int result;
        uint count = (uint)(*(int*)((byte*)self + 4));
        if (count == 0 || (*(int*)((byte*)self + 8) - (int)count) / 52 == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Reports an invalid parameter when the index is at or past the count, then returns the
    /// element index * 52 bytes past the first. Example: index 3 is at byte 156.
    /// </summary>
    internal static unsafe eLayer* LayerVectorAt(LayerVector* self, uint _Pos)
    {
        bool inRange = false;
        uint count = (uint)(*(int*)((byte*)self + 4));
        if (count != 0)
        {
            int count2 = (*(int*)((byte*)self + 8) - (int)count) / 52;
            inRange = _Pos < (uint)count2;
        }
        if (!inRange)
        {
            _invalid_parameter_noinfo();
        }
        return (eLayer*)((int)(_Pos * 52) + *(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Stores the effect pointer as it is, and GetEffect returns it unchanged.
    /// </summary>
    internal static unsafe EffectPointer* ConstructEffectPointer(EffectPointer* self, IEffect* ptr)
    {
        *(int*)self = (int)ptr;
        return self;
    }

    internal static unsafe IEffect* GetEffect(EffectPointer* self)
    {
        return (IEffect*)(*(int*)self);
    }

    internal static unsafe DisplayItemVector* ConstructDisplayItemVector(DisplayItemVector* self)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        return self;
    }

    /// <summary>
    /// Frees the block of SWFDisplayItem pointers without releasing the items they point to, then
    /// zeroes all three pointers.
    /// </summary>
    internal static unsafe void TidyDisplayItemVector(DisplayItemVector* self)
    {
        uint owner = (uint)(*(int*)((byte*)self + 4));
        if (owner != 0)
        {
            delete((void*)owner);
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
    }

    /// <summary>
    /// Same container check as MapIteratorNotEqual, then the element pointers at +4 are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DisplayItemIteratorNotEqual(DisplayItemIterator* self, DisplayItemIterator* _Right)
    {
        uint num = (uint)(*(int*)self);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Capacity, measured to the block's limit at +12. WideStringVectorSize measures to the used
    /// end at +8 instead.
    /// </summary>
    internal static unsafe uint WideStringVectorCapacity(WideStringVector* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 4));
        int result2;
        if (result == 0)
        {
            result2 = 0;
        }
        else
        {
            result2 = (*(int*)((byte*)self + 12) - (int)result) / 28;
        }
        return (uint)result2;
    }

    /// <summary>
    /// Counts to the used end. Example: a byte gap of 84 gives 3 strings, and a null first gives 0.
    /// </summary>
    internal static unsafe uint WideStringVectorSize(WideStringVector* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 4));
        int result2;
        if (result == 0)
        {
            result2 = 0;
        }
        else
        {
            result2 = (*(int*)((byte*)self + 8) - (int)result) / 28;
        }
        return (uint)result2;
    }

    /// <summary>
    /// All three pointers are reset first, so a capacity of 0 leaves an empty vector and returns
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateWideStringVector(WideStringVector* self, uint _Capacity)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        // 153391689 * 28 = 4294967292, just under 2^32. Larger counts are handed to
        // ThrowWideStringVectorTooLong before the byte size below is computed.
        if (153391689u < _Capacity)
        {
            ThrowWideStringVectorTooLong();
        }
        // Example: a capacity of 3 sets the storage end 84 bytes past first, with the used end
        // equal to first until elements are constructed.
        NativeWideString* first = AllocateWideStrings((WideStringAllocator*)self, _Capacity);
        *(int*)((byte*)self + 4) = (int)first;
        *(int*)((byte*)self + 8) = (int)first;
        *(int*)((byte*)self + 12) = (int)((int)_Capacity * 28 + (nint)first);
        return true;
    }

    /// <summary>
    /// Destroys the half-open range from _First up to but not including _Last, stepping 28 bytes;
    /// equal pointers destroy nothing.
    /// </summary>
    internal static unsafe void DestroyWideStringRange(WideStringVector* self, NativeWideString* _First, NativeWideString* _Last)
    {
        NativeWideString* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyWideString(ptr);
                ptr = (NativeWideString*)((byte*)ptr + 28);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Destroys every used string, frees the block and zeroes all three pointers, so a second call
    /// sees an empty vector and frees nothing.
    /// </summary>
    internal static unsafe void TidyWideStringVector(WideStringVector* self)
    {
        NativeWideString* owner;
        NativeWideString* last;
        uint count = (uint)(*(int*)((byte*)self + 4));
        if (count != 0)
        {
            last = (NativeWideString*)(*(int*)((byte*)self + 8));
            owner = (NativeWideString*)count;
            if (owner != last)
            {
                do
                {
                    DestroyWideString(owner);
                    owner = (NativeWideString*)((byte*)owner + 28);
                }
                while (owner != last);
            }
            delete((void*)(*(int*)((byte*)self + 4)));
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
    }

    /// <summary>
    /// Does nothing, since the allocator carries no state.
    /// </summary>
    internal static unsafe WideStringVectorVal* ConstructVectorVal(WideStringVectorVal* self, WideStringAllocator* _Al)
    {
        return self;
    }

    internal static unsafe WideStringAllocator* CopyAllocator(WideStringAllocator* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe WideStringAllocator* CopyAllocator(WideStringAllocator* self, WideStringAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// The count is ignored, and the whole block goes to delete.
    /// </summary>
    internal static unsafe void DeallocateElements(WideStringAllocator* self, NativeWideString* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns dest unchanged, because the allocator and comparator carry no state to copy.
    /// MapKeyCompare behaves the same.
    /// </summary>
    internal static unsafe ParamAllocator* MapAllocator(ParamTree* self, ParamAllocator* dest)
    {
        return dest;
    }

    internal static unsafe StringLess* MapKeyCompare(ParamTree* self, StringLess* dest)
    {
        return dest;
    }

    /// <summary>
    /// Capacity measured to the storage end at +12 in 52-byte steps. Example: a byte gap of 208
    /// gives 4.
    /// </summary>
    internal static unsafe uint LayerVectorCapacity(LayerVector* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 4));
        int result2;
        if (result == 0)
        {
            result2 = 0;
        }
        else
        {
            result2 = (*(int*)((byte*)self + 12) - (int)result) / 52;
        }
        return (uint)result2;
    }

    /// <summary>
    /// Resets all three pointers first, so a capacity of 0 leaves the vector empty and returns
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateLayerVector(LayerVector* self, uint _Capacity)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        // 82595524 * 52 = 4294967248, just under 2^32. Larger counts go to ThrowLayerVectorTooLong
        // before sizing.
        if (82595524u < _Capacity)
        {
            ThrowLayerVectorTooLong();
        }
        // Example: a capacity of 2 sets the storage end 104 bytes past first, with the used end
        // still at first.
        eLayer* first = AllocateLayers((LayerAllocator*)self, _Capacity);
        *(int*)((byte*)self + 4) = (int)first;
        *(int*)((byte*)self + 8) = (int)first;
        *(int*)((byte*)self + 12) = (int)((int)_Capacity * 52 + (nint)first);
        return true;
    }

    /// <summary>
    /// Releases each layer in the half-open range through DestroyLayer, 52 bytes at a time.
    /// </summary>
    internal static unsafe void DestroyLayerRange(LayerVector* self, eLayer* _First, eLayer* _Last)
    {
        eLayer* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyLayer((LayerAllocator*)self, ptr);
                ptr = (eLayer*)((byte*)ptr + 52);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Same teardown as TidyWideStringVector for 52-byte layers, with each element released through
    /// DestroyLayer.
    /// </summary>
    internal static unsafe void TidyLayerVector(LayerVector* self)
    {
        eLayer* owner;
        eLayer* last;
        uint count = (uint)(*(int*)((byte*)self + 4));
        if (count != 0)
        {
            last = (eLayer*)(*(int*)((byte*)self + 8));
            owner = (eLayer*)count;
            if (owner != last)
            {
                do
                {
                    DestroyLayer((LayerAllocator*)self, owner);
                    owner = (eLayer*)((byte*)owner + 52);
                }
                while (owner != last);
            }
            delete((void*)(*(int*)((byte*)self + 4)));
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
    }

    /// <summary>
    /// Does nothing, since the layer allocator carries no state.
    /// </summary>
    internal static unsafe LayerVectorVal* ConstructVectorVal(LayerVectorVal* self, LayerAllocator* _Al)
    {
        return self;
    }

    internal static unsafe LayerAllocator* CopyAllocator(LayerAllocator* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe LayerAllocator* CopyAllocator(LayerAllocator* self, LayerAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Same arithmetic as WideStringVectorCapacity: the storage-end distance divided by 28.
    /// </summary>
    internal static unsafe uint StringVectorCapacity(StringVector* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 4));
        int result2;
        if (result == 0)
        {
            result2 = 0;
        }
        else
        {
            result2 = (*(int*)((byte*)self + 12) - (int)result) / 28;
        }
        return (uint)result2;
    }

    /// <summary>
    /// Same-container check as in MapIteratorEqual, then the distance in 52-byte elements. Example:
    /// a byte gap of 156 gives 3.
    /// </summary>
    internal static unsafe int LayerIteratorDifference(LayerIterator* self, LayerConstIterator* _Right)
    {
        uint num = (uint)(*(int*)self);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((byte*)self + 4) - *(int*)((byte*)_Right + 4)) / 52;
    }

    /// <summary>
    /// Elements are 4-byte item pointers. Example: a capacity of 5 sets the storage end 20 bytes
    /// past first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateDisplayItemVector(DisplayItemVector* self, uint _Capacity)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        // 1073741823 * 4 = 4294967292, just under 2^32. Larger counts go to
        // ThrowDisplayItemVectorTooLong before sizing.
        if (1073741823u < _Capacity)
        {
            ThrowDisplayItemVectorTooLong();
        }
        SWFDisplayItem** first = AllocateDisplayItems((DisplayItemAllocator*)self, _Capacity);
        *(int*)((byte*)self + 4) = (int)first;
        *(int*)((byte*)self + 8) = (int)first;
        *(int*)((byte*)self + 12) = (int)((int)_Capacity * 4 + (nint)first);
        return true;
    }
}
