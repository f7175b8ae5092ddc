// The native types that the code names, whose definitions live with the C++ half.
// They are only handled through pointers at fixed 32-bit offsets, so each is a plain struct; the
// few fields declared are the ones the code reads by name, and the ones that are copied or made on
// the stack have their native size.

using System.Runtime.InteropServices;

/// <summary>
/// Gives each native type a C# name, so the engine can cast raw addresses to typed pointers and
/// pass them to the native helpers. The engine reads and writes fields through byte offsets from
/// these pointers, because most of these structs declare no members. A declared Size fixes what
/// sizeof and a local variable of that type reserve, so a value made on the stack has room for the
/// helper that fills it. sVector4 is the one type whose members the engine code uses by name.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]

public struct sAreaInt { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct sArea { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct sVector2 { }
public struct gcroot { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CLocker { }
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct gdiplus_helper { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct sQPFTimer { }
public struct IEffect { }
public struct _iobuf { }
public struct _RTL_CRITICAL_SECTION { }
public struct _LARGE_INTEGER { }
public struct _EXCEPTION_POINTERS { }
public struct _GUID { }
public struct _s__ThrowInfo { }
public struct _devicemodeW { }
public struct tagRECT { }
public struct HWND__ { }
public struct HDC__ { }
public struct HINSTANCE__ { }
public struct SWFMovie { }
public struct SWFMovie_s { }
public struct SWFBlock { }
public struct SWFBlock_s { }
public struct SWFBitmap { }
public struct SWFCharacter_s { }
public struct SWFDisplayItem { }
public struct SWFDisplayItem_s { }
public struct SWFSoundStream { }
public struct SWFSoundStream_s { }
public struct SWFJpegBitmap_s { }
public struct SWFJpegWithAlpha_s { }
public struct SWFDBLBitmap_s { }

/// <summary>
/// Four floats in the order x, y, z, w, 16 bytes in all. A whole value is copied by dereference
/// into or out of a map node, where the engine finds it 40 bytes into the node. SaveScene writes
/// these as four Singles in this order, and LoadScene reads them back in the same order.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct sVector4
{
    public float x;
    public float y;
    public float z;
    public float w;
}

namespace ArtWaver
{
    /// <summary>
    /// The 52 bytes must equal the stride the engine uses for layers. InsertLayerSlot,
    /// NotifyLayerDelete and MoveLayer step and copy by 52, so the layer at index 2 starts 104
    /// bytes past the vector's begin pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    public struct eLayer { }
    public struct sSceneRenderParams { }
    public struct sDcDrawParams { }
}

namespace CrtImplementationDetails
{
    public struct LanguageSupport { }
    public struct ProgressHandle { }
    public struct ThisModule { }
    public struct BoxedHandle { }
    public struct Progress
    {
        public enum State { NotStarted, Started, Finished }
    }
}

namespace Gdiplus
{
    public enum Status { Ok }
    public enum ColorAdjustType { Default }
    public enum ColorMatrixFlags { Default }
    public struct ColorMatrix { }
    public struct EncoderParameters { }
    public struct GdiplusStartupInput { }
    public struct GdiplusStartupOutput { }
    public struct GpBitmap { }
    public struct GpGraphics { }
    public struct GpImage { }
    public struct GpImageAttributes { }
    public struct GpPath { }
    public struct GpStringFormat { }
    public struct Graphics { }
    public struct ImageCodecInfo { }
    public struct Size { }
    public struct SizeF { }
    public struct Point { }
    public struct PointF { }
    public struct StringFormat { }
    public struct GraphicsPath { }
}

namespace std
{
    public struct CopyAssignB { }
    public struct CopyAssignC { }
    public struct NativeAllocator { }
    public struct NativeBuffer { }
    public struct NativeCharConverter { }
    public struct NativeCharTraits { }
    public struct NativeCollate { }
    public struct NativeCtype { }
    public struct NativeIterator { }
    public struct NativeLocaleCache { }
    public struct NativeNumPut { }
    public struct NativeStream { }
    public struct NativeStreamBuffer { }
    public struct NativeString { }
    public struct NativeStringBuilder { }
    public struct NativeStringView { }
    public struct NativeVector { }
    public struct _Container_base { }
    public struct _Iterator_base { }
    public struct _Nonscalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct NativeNarrowString { }
    public struct StringAllocator { }
    /// <summary>
    /// 16 bytes, embedded in the scene at +8. The engine reads its begin, end and capacity-end
    /// pointers at +4, +8 and +12. For example, with begin B and 3 layers the end field holds B +
    /// 156.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct LayerVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct StringVector { }
    public struct StringVectorVal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct StringIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct StringConstIterator { }
    public struct RangedIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct LayerIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct LayerConstIterator { }
    public struct LayerIteratorBase { }
    public struct exception { }
    public struct ios_base { }
    public struct bad_cast { }
    public struct logic_error { }
    public struct runtime_error { }
    public struct locale
    {
        public struct facet { }
        public struct NativeLocaleId { }
    }
    public struct ParamMap { }
    public struct ParamTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct iterator { }
        /// <summary>
        /// CopyMap and SaveScene declare this as a local, and ConstructMapConstIterator fills its 8
        /// bytes. The loop then advances from the head's first link until MapIteratorNode returns
        /// the head again.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct const_iterator { }
    }
    public struct StringLess { }
    public struct ParamAllocator { }
    public struct TreeNodeBase
    {
        public struct _Node { }
    }
    public struct TreeValue { }
    public struct NodeAllocator { }
    public struct NodePointerAllocator { }
    public struct TreePointerBase { }
    public struct TreeIteratorBase { }
    public struct TreeTraits { }
    public struct ParamPair { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct WideStringIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct WideStringVector { }
    public struct EffectPointer { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct DisplayItemVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct DisplayItemIterator { }
    public struct WideStringAllocator { }
    public struct LayerAllocator { }
    public struct DisplayItemAllocator { }
    public struct WideStringVectorVal { }
    public struct LayerVectorVal { }
    /// <summary>
    /// A layer's name is this type, built in place at element offsets 8 to 36. NewWideString
    /// instead makes a separate one in its own block, and the caller destroys and deletes it, as
    /// LoadScene does once NotifyLayerAdd has copied the name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct NativeWideString { }
}
