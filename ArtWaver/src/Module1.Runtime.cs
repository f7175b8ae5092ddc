/*
 * Supplies the C runtime's exit bookkeeping and the element operations of the native containers
 * that the start-up code and the other helpers call. Two growable lists of exit function pointers,
 * one for the module and one for the application domain, are filled in registration order, then
 * run backwards and freed. Strings keep their text either inline or in a block from new, and the
 * capacity field decides which; every assignment goes through AssignChars. Parameter maps are
 * binary search trees under a head node flagged as nil, keyed by narrow strings compared
 * ordinally, and every walk reads node links as 32-bit addresses.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using std;
using ArtWaver;


/// <summary>
/// Progress of native start-up: InitializeNative moves it to __initialized, and NativeExitCallback
/// returns it to __uninitialized after _cexit so NeedsInitialization can hold again.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

/// <summary>
/// Members that only the other pieces' helpers use: the C runtime start-up state and the native
/// containers' element functions. Strings are the 28-byte native strings (+4 the inline buffer or
/// the heap pointer, +20 the length, +24 the capacity); maps are trees of 60-byte nodes (+0 left,
/// +4 parent, +8 right, +12 the 28-byte key, +40 the sVector4 value, +56 colour, +57 head flag)
/// whose 12-byte header holds the head node at +4 and the count at +8.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// uint.MaxValue means no DllMain reason is recorded; the IsIn* and IsSafeForManagedCode checks
    /// compare against it.
    /// </summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    /// <summary>
    /// Begin and end of the application domain's exit list; end points one past the last registered
    /// entry, and both are null after the list has run.
    /// </summary>
    internal static delegate*<void>* __onexitbegin_app_domain;
    internal static delegate*<void>* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;
    internal static delegate*<void>* __onexitbegin_m;
    internal static delegate*<void>* __onexitend_m;
    internal static uint __exit_list_size;
    /// <summary>
    /// Set to 1 by the first DomainUnload through Interlocked.Exchange, so later unload or exit
    /// events do nothing.
    /// </summary>
    internal static int Uninitialized;
    internal static int Initialized;
    /// <summary>
    /// Counts initialized domains; only the decrement that reaches zero runs the native exit
    /// callback.
    /// </summary>
    internal static int DomainCount;
    internal static int GdiplusHelperCount;
    internal static bool ModuleInitialized;
    internal static bool InitializedPerModule;
    internal static bool InitializedPerAppDomain;
    internal static bool InitializedNative;
    internal static bool CexitNeeded;
    internal static CrtImplementationDetails.Progress.State FourthProgressState;
    internal static CrtImplementationDetails.Progress.State SecondProgressState;
    internal static CrtImplementationDetails.Progress.State FirstProgressState;
    internal static CrtImplementationDetails.Progress.State ThirdProgressState;

    internal static bool IsNativeInitialized()
    {
        return __native_startup_state == __enative_startup_state.__initialized;
    }

    internal static bool IsDefaultDomain()
    {
        return AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    internal static void InitializeNative()
    {
        // The module exit list must exist before CexitNeeded is set, because NativeExitCallback
        // runs _exit_callback before deciding on _cexit.
        _initatexit_m();
        InitializedNative = true;
        CexitNeeded = true;
        __native_startup_state = __enative_startup_state.__initialized;
    }

    internal static void InitializePerAppDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        // The order matters: the unload handlers are hooked and the domain exit list is created
        // before ModuleExitCallback is registered in it, and Initialized is set last so
        // DomainUnload acts only on a fully set up domain.
        InitializeDefaultAppDomain(self);
        InitializeUninitializer(self);
        _initatexit_app_domain();
        RegisterAppDomainExit();
        Initialized = 1;
        InitializedPerAppDomain = true;
    }

    internal static void RunNativeExitCallback()
    {
        NativeExitCallback(null);
    }

    internal static bool IsModuleInitialized()
    {
        return ModuleInitialized;
    }

    internal static void SetModuleInitialized()
    {
        ModuleInitialized = true;
    }

    internal static void ModuleExitCallback()
    {
        _exit_callback();
    }

    internal static void SetBoxedHandle(CrtImplementationDetails.BoxedHandle* self, object value)
    {
        *(int*)self = (int)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static void ThrowModuleLoadException(string message, Exception inner)
    {
        throw new TypeInitializationException(message, inner);
    }

    internal static void ThrowNestedModuleLoadException(Exception inner, Exception nested)
    {
        throw new AggregateException(inner, nested);
    }

    /// <summary>
    /// The same handler goes on both events, so it can fire twice; DomainUnload's exchange on
    /// Uninitialized lets only the first call do the work.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    /// <summary>
    /// Runs a list of exit functions from the last registered to the first.
    /// </summary>
    private static void RunExitList(delegate*<void>* begin, delegate*<void>* end)
    {
        // Walks backwards so that the last registered function runs first; with begin equal to end
        // nothing runs.
        while (end != begin)
        {
            end--;
            (*end)();
        }
    }

    internal static void _app_exit_callback()
    {
        // After running, the block is freed and both pointers are nulled, so a second call finds
        // null and does nothing.
        if (__onexitbegin_app_domain != null)
        {
            RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
            Marshal.FreeHGlobal((IntPtr)__onexitbegin_app_domain);
            __onexitbegin_app_domain = __onexitend_app_domain = null;
        }
    }

    internal static void _exit_callback()
    {
        if (__onexitbegin_m != null)
        {
            RunExitList(__onexitbegin_m, __onexitend_m);
            Marshal.FreeHGlobal((IntPtr)__onexitbegin_m);
            __onexitbegin_m = __onexitend_m = null;
        }
    }

    internal static int _atexit_m_appdomain(delegate*<void> func)
    {
        // Measured before the null check; with both pointers null the difference is 0.
        uint used = (uint)(__onexitend_app_domain - __onexitbegin_app_domain);
        if (__onexitbegin_app_domain == null || used == __exit_list_size_app_domain)
        {
            // The list grows to 32 entries at first and then doubles whenever it is full: with 32
            // used and size 32, it becomes 64. The end pointer is rebuilt from the saved count
            // because the block may move.
            uint size = Math.Max(32u, __exit_list_size_app_domain * 2);
            __onexitbegin_app_domain = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)__onexitbegin_app_domain, (IntPtr)(size * sizeof(IntPtr)));
            __onexitend_app_domain = __onexitbegin_app_domain + used;
            __exit_list_size_app_domain = size;
        }
        *__onexitend_app_domain++ = func;
        return 0;
    }

    // Length errors of the vectors: the requested count would not fit in 32 bits.
    internal static void ThrowStringVectorTooLong() { throw new OutOfMemoryException("vector<string> too long"); }
    internal static void ThrowWideStringVectorTooLong() { throw new OutOfMemoryException("vector<wstring> too long"); }
    internal static void ThrowLayerVectorTooLong() { throw new OutOfMemoryException("vector<eLayer> too long"); }
    internal static void ThrowDisplayItemVectorTooLong() { throw new OutOfMemoryException("vector<SWFDisplayItem*> too long"); }

    /// <summary>
    /// Sizes are the element count times the element size: 28 bytes per string, 52 per layer, 4 per
    /// pointer, so 3 layers take 156 bytes. The count is not checked here; AllocateStringVector
    /// rejects string counts above 153391689 first.
    /// </summary>
    internal static NativeNarrowString* AllocateStrings(StringAllocator* self, uint count) { return (NativeNarrowString*)@new(count * 28u); }
    internal static NativeWideString* AllocateWideStrings(WideStringAllocator* self, uint count) { return (NativeWideString*)@new(count * 28u); }
    internal static eLayer* AllocateLayers(LayerAllocator* self, uint count) { return (eLayer*)@new(count * 52u); }
    internal static SWFDisplayItem** AllocateDisplayItems(DisplayItemAllocator* self, uint count) { return (SWFDisplayItem**)@new(count * 4u); }

    /// <summary>
    /// Destroys one layer: its name, its parameter map and its mask (a GC handle at +48).
    /// </summary>
    internal static void DestroyLayer(LayerAllocator* self, eLayer* layer)
    {
        // The name is a wide string at +8 and the parameter map starts at +36.
        DestroyWideString((NativeWideString*)((byte*)layer + 8));
        DestroyMap((ParamMap*)((byte*)layer + 36));
        if (*(int*)((byte*)layer + 48) != 0)
        {
            // The slot is zeroed after Free, so destroying the same layer twice does not free the
            // handle again.
            GCHandle.FromIntPtr((IntPtr)(*(int*)((byte*)layer + 48))).Free();
            *(int*)((byte*)layer + 48) = 0;
        }
    }

    // Native strings. The inline buffer holds 16 bytes: 15 narrow or 7 wide characters and the
    // terminator; a longer text lives in a block from new whose address replaces the buffer.

    private static void* StringBuffer(void* self, int charSize)
    {
        // The capacity at +24 decides where the text lives: narrow strings with capacity 16 or
        // more, and wide strings with capacity 8 or more, store a heap address at +4; smaller
        // capacities use the inline bytes.
        if (*(int*)((byte*)self + 24) >= 16 / charSize)
        {
            return (void*)*(int*)((byte*)self + 4);
        }
        return (byte*)self + 4;
    }

    private static void AssignChars(void* self, void* text, int length, int charSize)
    {
        // The old heap block is only remembered here and freed after the copy, so text that lies
        // inside that block is still readable while it is copied.
        void* old = *(int*)((byte*)self + 24) >= 16 / charSize ? (void*)*(int*)((byte*)self + 4) : null;
        void* buffer = (byte*)self + 4;
        // Inline room is 15 narrow or 7 wide characters. For example, a 10-character wide text
        // exceeds 7, so a 22-byte block is taken and the capacity becomes 10, which puts it on the
        // heap path of StringBuffer.
        int capacity = 16 / charSize - 1;
        if (length > capacity)
        {
            buffer = @new((uint)((length + 1) * charSize));
            capacity = length;
        }
        Buffer.MemoryCopy(text, buffer, length * charSize, length * charSize);
        // The terminator has the width of one character: one zero byte for narrow text, two for
        // wide.
        for (int i = 0; i < charSize; i++)
        {
            ((byte*)buffer)[length * charSize + i] = 0;
        }
        if (old != null)
        {
            delete(old);
        }
        // Text that fits inline is already in place at +4; only a heap block needs its address
        // written there.
        if (buffer != (byte*)self + 4)
        {
            *(int*)((byte*)self + 4) = (int)buffer;
        }
        *(int*)((byte*)self + 20) = length;
        *(int*)((byte*)self + 24) = capacity;
    }

    private static void DestroyChars(void* self, int charSize)
    {
        if (*(int*)((byte*)self + 24) >= 16 / charSize)
        {
            delete((void*)*(int*)((byte*)self + 4));
        }
        *(int*)((byte*)self + 24) = 16 / charSize - 1;
        *(int*)((byte*)self + 20) = 0;
        *(short*)((byte*)self + 4) = 0;
    }

    /// <summary>
    /// Makes an empty string in raw memory (28 zero-filled or stale bytes).
    /// </summary>
    internal static void ConstructEmptyString(void* self, int charSize)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 24) = 16 / charSize - 1;
        *(int*)((byte*)self + 20) = 0;
        *(short*)((byte*)self + 4) = 0;
    }

    internal static void DestroyNarrowString(NativeNarrowString* self) { DestroyChars(self, 1); }
    internal static void DestroyWideString(NativeWideString* self) { DestroyChars(self, 2); }
    internal static sbyte* NarrowStringToChars(NativeNarrowString* self) { return (sbyte*)StringBuffer(self, 1); }
    /// <summary>
    /// Overload that takes the destination address as an int and forwards it to the pointer
    /// overload.
    /// </summary>
    internal static void AssignWideString(int self, NativeWideString* name) { AssignWideString((NativeWideString*)self, name); }

    /// <summary>
    /// Ordinal less-than of two narrow strings, the parameter maps' key order.
    /// </summary>
    internal static bool NarrowStringLess(NativeNarrowString* left, NativeNarrowString* right)
    {
        // Both keys are decoded from UTF-8 into .NET strings on each call, so the order is ordinal
        // over the decoded UTF-16 characters.
        return string.CompareOrdinal(NarrowToString(left), NarrowToString(right)) < 0;
    }

    internal static char* WideStringToChars(NativeWideString* self) { return (char*)StringBuffer(self, 2); }

    internal static void AssignWideString(NativeWideString* self, NativeWideString* other)
    {
        // Skips self-assignment; for distinct strings the source's length at +20 and its buffer
        // are copied through AssignChars.
        if (self != other)
        {
            AssignChars(self, WideStringToChars(other), *(int*)((byte*)other + 20), 2);
        }
    }

    internal static void AssignWideString(NativeWideString* self, string text)
    {
        fixed (char* chars = text)
        {
            AssignChars(self, chars, text.Length, 2);
        }
    }

    internal static void AssignNarrowString(NativeNarrowString* self, string text)
    {
        // Narrow strings hold UTF-8 bytes, so the stored length counts bytes, not characters.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        fixed (byte* chars = bytes)
        {
            AssignChars(self, chars, bytes.Length, 1);
        }
    }

    internal static string NarrowToString(NativeNarrowString* self)
    {
        return new string(NarrowStringToChars(self), 0, *(int*)((byte*)self + 20), System.Text.Encoding.UTF8);
    }

    internal static string WideToString(NativeWideString* self)
    {
        return new string(WideStringToChars(self), 0, *(int*)((byte*)self + 20));
    }

    // Vectors of wide strings.

    internal static void ClearWideStringVector(WideStringVector* self)
    {
        // Elements from first (+4) to last (+8) are destroyed and last is moved back to first; the
        // storage and the end of capacity at +12 are kept.
        DestroyWideStringRange(self, (NativeWideString*)*(int*)((byte*)self + 4), (NativeWideString*)*(int*)((byte*)self + 8));
        *(int*)((byte*)self + 8) = *(int*)((byte*)self + 4);
    }

    /// <summary>
    /// Assigns [first, last) over the strings from dest on and returns the end of what it wrote.
    /// </summary>
    internal static NativeWideString* AssignWideStrings(uint first, int last, uint dest)
    {
        // dest must already hold constructed strings, since each is assigned over. Three source
        // strings advance dest by 84 bytes.
        for (NativeWideString* from = (NativeWideString*)first; from != (NativeWideString*)last; from = (NativeWideString*)((byte*)from + 28), dest += 28)
        {
            AssignWideString((NativeWideString*)dest, from);
        }
        return (NativeWideString*)dest;
    }

    internal static NativeWideString* AssignWideStrings(uint first, NativeWideString* last, uint dest) { return AssignWideStrings(first, (int)last, dest); }

    /// <summary>
    /// Copy-constructs [first, last) into raw memory at dest and returns the new end.
    /// </summary>
    internal static NativeWideString* ConstructWideStrings(WideStringVector* self, int first, int last, int dest)
    {
        for (NativeWideString* from = (NativeWideString*)first; from != (NativeWideString*)last; from = (NativeWideString*)((byte*)from + 28), dest += 28)
        {
            // The raw slot is made an empty string first so AssignChars sees no old heap block to
            // free.
            ConstructEmptyString((void*)dest, 2);
            AssignWideString((NativeWideString*)dest, from);
        }
        return (NativeWideString*)dest;
    }

    internal static NativeWideString* ConstructWideStrings(WideStringVector* self, NativeWideString* first, int last, int dest) { return ConstructWideStrings(self, (int)first, last, dest); }

    // Parameter maps (a binary search tree under the head node; the head is every leaf's nil).

    private static TreeNodeBase._Node* Left(TreeNodeBase._Node* node) { return (TreeNodeBase._Node*)*(int*)node; }
    private static TreeNodeBase._Node* Parent(TreeNodeBase._Node* node) { return (TreeNodeBase._Node*)*(int*)((byte*)node + 4); }
    private static TreeNodeBase._Node* Right(TreeNodeBase._Node* node) { return (TreeNodeBase._Node*)*(int*)((byte*)node + 8); }
    /// <summary>
    /// The head node has flag +57 set; every leaf's left or right link points to it, and the head's
    /// parent link holds the root.
    /// </summary>
    private static bool IsNil(TreeNodeBase._Node* node) { return *(sbyte*)((byte*)node + 57) != 0; }

    internal static TreeNodeBase._Node* NewMapNode(ParamTree* self)
    {
        TreeNodeBase._Node* node = (TreeNodeBase._Node*)@new(60u);
        *(int*)node = 0;
        *(int*)((byte*)node + 4) = 0;
        *(int*)((byte*)node + 8) = 0;
        *(sbyte*)((byte*)node + 56) = 1;
        *(sbyte*)((byte*)node + 57) = 0;
        return node;
    }

    /// <summary>
    /// find: the node holding key, or the head when there is none.
    /// </summary>
    internal static TreeNodeBase._Node* FindMapNode(ParamTree* self, NativeNarrowString* key)
    {
        TreeNodeBase._Node* head = (TreeNodeBase._Node*)*(int*)((byte*)self + 4);
        TreeNodeBase._Node* best = head;
        // Finds the first key not less than key, then checks it for equality. For keys "a" and "c"
        // and key "b", the walk stops at "c", and since "b" is less than "c" the head is returned.
        for (TreeNodeBase._Node* node = Parent(head); !IsNil(node);)
        {
            if (!NarrowStringLess(MapNodeKey(node), key))
            {
                best = node;
                node = Left(node);
            }
            else
            {
                node = Right(node);
            }
        }
        return best == head || NarrowStringLess(key, MapNodeKey(best)) ? head : best;
    }

    /// <summary>
    /// operator[]: the value stored under key, inserted as zeros when missing. map is the address
    /// of the 12-byte map header.
    /// </summary>
    internal static sVector4* MapValueAt(int map, NativeNarrowString* key)
    {
        ParamTree* self = (ParamTree*)map;
        TreeNodeBase._Node* head = (TreeNodeBase._Node*)*(int*)((byte*)self + 4);
        TreeNodeBase._Node* found = FindMapNode(self, key);
        if (found == head)
        {
            TreeNodeBase._Node* parent = head;
            bool addLeft = true;
            // Descends from the root to the leaf position for key, remembering the last node and
            // which side the new node goes on.
            for (TreeNodeBase._Node* node = Parent(head); !IsNil(node); node = addLeft ? Left(node) : Right(node))
            {
                parent = node;
                addLeft = NarrowStringLess(key, MapNodeKey(node));
            }
            found = NewMapNode(self);
            *(int*)found = (int)head;
            *(int*)((byte*)found + 4) = (int)parent;
            *(int*)((byte*)found + 8) = (int)head;
            ConstructEmptyString(MapNodeKey(found), 1);
            AssignChars(MapNodeKey(found), NarrowStringToChars(key), *(int*)((byte*)key + 20), 1);
            ConstructVector4((sVector4*)((byte*)found + 40), 0f);
            // The first node of an empty map becomes the root, the leftmost and the rightmost at
            // once, kept in the head's parent, left and right links.
            if (parent == head)
            {
                *(int*)((byte*)head + 4) = (int)found;
                *(int*)head = (int)found;
                *(int*)((byte*)head + 8) = (int)found;
            }
            else if (addLeft)
            {
                *(int*)parent = (int)found;
                // The head's left link holds the smallest node; a node added left of it becomes
                // the new smallest. The head's right link holds the largest in the same way.
                if (parent == Left(head))
                {
                    *(int*)head = (int)found;
                }
            }
            else
            {
                *(int*)((byte*)parent + 8) = (int)found;
                if (parent == Right(head))
                {
                    *(int*)((byte*)head + 8) = (int)found;
                }
            }
            *(int*)((byte*)self + 8) += 1;
        }
        return (sVector4*)((byte*)found + 40);
    }

    /// <summary>
    /// ++iterator: the next node in key order; past the last one it reaches the head.
    /// </summary>
    internal static void MapIteratorNext(ParamTree.const_iterator* self)
    {
        TreeNodeBase._Node* node = MapIteratorNode(self);
        // Stepping from the head reports an invalid parameter and leaves the iterator where it
        // was.
        if (IsNil(node))
        {
            _invalid_parameter_noinfo();
            return;
        }
        if (!IsNil(Right(node)))
        {
            node = Right(node);
            while (!IsNil(Left(node)))
            {
                node = Left(node);
            }
        }
        else
        {
            TreeNodeBase._Node* parent;
            // Without a right subtree, it climbs while coming from a right child; the first
            // ancestor reached from the left is the next node, or the head past the last one.
            while (!IsNil(parent = Parent(node)) && node == Right(parent))
            {
                node = parent;
            }
            node = parent;
        }
        *(int*)((byte*)self + 4) = (int)node;
    }

    /// <summary>
    /// --iterator: the previous node in key order; from the head it goes to the last node.
    /// </summary>
    internal static void MapIteratorPrevious(ParamTree.const_iterator* self)
    {
        TreeNodeBase._Node* node = MapIteratorNode(self);
        if (IsNil(node))
        {
            // The head's right link is the largest node, so decrementing the end iterator gives
            // the last element.
            node = Right(node);
        }
        else if (!IsNil(Left(node)))
        {
            node = Left(node);
            while (!IsNil(Right(node)))
            {
                node = Right(node);
            }
        }
        else
        {
            TreeNodeBase._Node* parent;
            while (!IsNil(parent = Parent(node)) && node == Left(parent))
            {
                node = parent;
            }
            // Climbing past the root from the leftmost node means there is no previous element;
            // the invalid-parameter handler runs and the iterator becomes the head.
            if (IsNil(parent))
            {
                _invalid_parameter_noinfo();
            }
            node = parent;
        }
        *(int*)((byte*)self + 4) = (int)node;
    }

    /// <summary>
    /// Map destructor: frees every node, then the head.
    /// </summary>
    internal static void DestroyMap(ParamMap* self)
    {
        TreeNodeBase._Node* head = (TreeNodeBase._Node*)*(int*)((byte*)self + 4);
        // A header whose head is null is only zeroed. Otherwise all nodes under the root are freed
        // before the head, and the header is left empty.
        if (head != null)
        {
            EraseMapSubtree((ParamTree*)self, Parent(head));
            delete(head);
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
    }
}
