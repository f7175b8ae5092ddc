// Native types that the decompiled code names but whose definitions were lost with the C++ half.
// They are only handled through pointers at fixed 32-bit offsets, so each is a plain struct; the
// few fields declared are the ones the code reads by name, and the ones that are copied or made on
// the stack have their native size.

// One thing under several names: the 16-byte int rectangle (left, top, right, bottom), the layer
// vector and the layer's wide-string name.
global using NativeRect = ab;
global using sAreaInt = ab;
global using NativeVectorHeader = std.ce;
global using NativeWideString = std.w;
// The names that the managed files use for members of Module1.
global using _Utils = Module1;
global using C_Layer_Interface = Module1;
global using C_ActionManager = Module1;


using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]

public struct ab { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct r { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct u { }
public struct j { }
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
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    public struct eLayer { }
    public struct sSceneRenderParams { }
    public struct sDcDrawParams { }
}

namespace g
{
    public struct LanguageSupport { }
    public struct ProgressHandle { }
    public struct ThisModule { }
    public struct o { }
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
    public struct NameString { }
    public struct ParamString { }
    public struct map_string_string { }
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
    public struct aa { }
    public struct an { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct ce { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct cf { }
    public struct cg { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct cj { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct ck { }
    public struct cl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct cn { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct co { }
    public struct cp { }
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
    public struct ad { }
    public struct ag
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct const_iterator { }
    }
    public struct ah { }
    public struct ea { }
    public struct eh
    {
        public struct _Node { }
    }
    public struct ei { }
    public struct ej { }
    public struct ek { }
    public struct em { }
    public struct eo { }
    public struct ep { }
    public struct eq { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct gq { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct gr { }
    public struct ha { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct hb { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct hc { }
    public struct hd { }
    public struct hf { }
    public struct hh { }
    public struct hj { }
    public struct hk { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct w { }
}
