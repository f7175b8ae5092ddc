using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using std;
using ArtWaver;

/// <summary>
/// The scene, a block of native memory from Module1.@new (32-bit fields at fixed offsets):
/// +8   the layer vector (std.LayerVector: begin at +4, end at +8, capacity end at +12 of it) of
///      52-byte eLayer elements: +0 filter index into Module1.Filters, +4 visible (1/0), +8 name
///      (28-byte NativeWideString), +36 parameter map (std.ParamMap, name to sVector4), +48 mask
///      (GC handle of an 8-bit style System.Drawing.Bitmap at the picture's size, white = effect
///      on, black = off)
/// +24  zoom percent (double)
/// +32  picture: GC handle of the loaded System.Drawing.Bitmap, -1 = no picture
/// +72  picture width, +76 picture height
/// +112 nonzero once the engine is up (StartEngine)
/// +176..+188 view rectangle: left, top, right, bottom (floats, written by CenterView)
/// +192 mask display: above zero while the selected layer's mask is shown tinted (IsMaskShown)
/// +196 selected layer, -1 = none
/// </summary>
public struct CScene { }

internal unsafe partial class Module1
{
    internal const uint SceneSize = 200;

    /// <summary>
    /// The effects that layers can use, read by StartEngine from filters/ beside the program.
    /// </summary>
    internal static List<Filter> Filters = new List<Filter>();

    /// <summary>
    /// Held while the scene's bitmaps are drawn, saved or replaced, since frames are drawn on the
    /// window's thread and projects saved and opened on the background worker's.
    /// </summary>
    internal static readonly object SceneLock = new object();

    [STAThread]
    internal static void Main(string[] args)
    {
        string openFile = null;
        // Mono's registry starts without the Software key that PrepareRun opens.
        Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").Close();
        if (!PrepareRun(args, ref openFile))
        {
            return;
        }
        Application.EnableVisualStyles();
        SettingsHolder.Instance.ResStrings = GetBuildResourceStringManager();
        using (RegDialog notice = new RegDialog())
        {
            notice.ShowDialog();
        }
        CScene* scene = NewScene();
        try
        {
            Application.Run(new MainForm(scene, openFile));
        }
        finally
        {
            DeleteScene(scene);
        }
    }

    internal static CScene* NewScene()
    {
        CScene* scene = (CScene*)@new(SceneSize);
        new Span<byte>(scene, (int)SceneSize).Clear();
        return scene;
    }

    /// <summary>
    /// Frees the layers, the picture and the scene block itself.
    /// </summary>
    internal static void DeleteScene(CScene* scene)
    {
        DestroyLayerVector((LayerVector*)((byte*)scene + 8));
        SetScenePicture(scene, null);
        delete(scene);
    }

    /// <summary>
    /// Starts the engine on a zero-filled scene: no picture, no layers, zoom 100 %, masks shown.
    /// Returns 0, or 2 when the filters that layers need are missing (RunError2).
    /// </summary>
    internal static int StartEngine(CScene* self)
    {
        ConstructLayerVector((LayerVector*)((byte*)self + 8));
        *(double*)((byte*)self + 24) = 100.0;
        *(int*)((byte*)self + 32) = -1;
        *(int*)((byte*)self + 192) = 1;
        *(int*)((byte*)self + 196) = -1;
        if (!LoadFilters(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "filters")))
        {
            return 2;
        }
        *(int*)((byte*)self + 112) = 1;
        return 0;
    }

    internal static bool LoadFilters(string folder)
    {
        if (!Directory.Exists(folder))
        {
            return false;
        }
        Filters.Clear();
        string[] files = Directory.GetFiles(folder, "*.flt");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            Filters.Add(Filter.Load(file));
        }
        return Filters.Count > 0;
    }

    internal static System.Drawing.Bitmap ScenePicture(CScene* self)
    {
        int handle = *(int*)((byte*)self + 32);
        return handle == -1 ? null : (System.Drawing.Bitmap)GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    /// <summary>
    /// Replaces the picture (null for none) and its size fields.
    /// </summary>
    internal static void SetScenePicture(CScene* self, System.Drawing.Bitmap picture)
    {
        int handle = *(int*)((byte*)self + 32);
        if (handle != -1 && handle != 0)
        {
            GCHandle.FromIntPtr((IntPtr)handle).Free();
        }
        *(int*)((byte*)self + 32) = picture == null ? -1 : (int)GCHandle.ToIntPtr(GCHandle.Alloc(picture));
        *(int*)((byte*)self + 72) = picture == null ? 0 : picture.Width;
        *(int*)((byte*)self + 76) = picture == null ? 0 : picture.Height;
    }

    internal static NativeWideString* NewWideString(string text)
    {
        NativeWideString* result = (NativeWideString*)@new(28u);
        ConstructEmptyString(result, 2);
        AssignWideString(result, text);
        return result;
    }

    internal static NativeNarrowString* NewNarrowString(string text)
    {
        NativeNarrowString* result = (NativeNarrowString*)@new(28u);
        ConstructEmptyString(result, 1);
        AssignNarrowString(result, text);
        return result;
    }

    /// <summary>
    /// An empty parameter map in a 12-byte block of its own.
    /// </summary>
    internal static ParamMap* NewMap()
    {
        ParamMap* map = (ParamMap*)@new(12u);
        StringLess order;
        ParamAllocator allocator;
        ConstructMapTree((ParamTree*)map, &order, &allocator);
        return map;
    }

    internal static void SetMapValue(ParamMap* map, string name, sVector4* value)
    {
        NativeNarrowString* key = NewNarrowString(name);
        *MapValueAt((int)map, key) = *value;
        DestroyNarrowString(key);
        delete(key);
    }

    /// <summary>
    /// Sets every entry of from into map.
    /// </summary>
    internal static void CopyMap(ParamMap* map, ParamMap* from)
    {
        ParamTree.const_iterator it;
        TreeNodeBase._Node* head = (TreeNodeBase._Node*)*(int*)((byte*)from + 4);
        ConstructMapConstIterator(&it, (TreeNodeBase._Node*)*(int*)head, (ParamTree*)from);
        for (; MapIteratorNode(&it) != head; MapIteratorNext(&it))
        {
            *MapValueAt((int)map, MapNodeKey(MapIteratorNode(&it))) = *(sVector4*)((byte*)MapIteratorNode(&it) + 40);
        }
    }

    internal static string LayerName(CScene* scene, int index)
    {
        return WideToString((NativeWideString*)((byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), (uint)index) + 8));
    }

    internal static Filter LayerFilter(CScene* scene, int index)
    {
        return Filters[*(int*)LayerVectorAt((LayerVector*)((byte*)scene + 8), (uint)index)];
    }

    /// <summary>
    /// The value of the layer's parameter of that name (GetLayerParam with a native key).
    /// </summary>
    internal static sVector4 LayerParam(CScene* scene, int index, string name)
    {
        sVector4 value;
        NativeNarrowString* key = NewNarrowString(name);
        GetLayerParam(scene, &value, (uint)index, key);
        DestroyNarrowString(key);
        delete(key);
        return value;
    }

    internal static System.Drawing.Bitmap LayerMask(CScene* scene, int index)
    {
        int handle = *(int*)((byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), (uint)index) + 48);
        return (System.Drawing.Bitmap)GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    internal static void SetLayerMask(CScene* scene, int index, System.Drawing.Bitmap mask)
    {
        int* handle = (int*)((byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), (uint)index) + 48);
        if (*handle != 0)
        {
            GCHandle.FromIntPtr((IntPtr)(*handle)).Free();
        }
        *handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(mask));
    }

    /// <summary>
    /// A mask at the picture's size, all white (effect on everywhere) or with the file's image
    /// scaled onto it.
    /// </summary>
    internal static System.Drawing.Bitmap NewMask(CScene* scene, FileInfo image)
    {
        System.Drawing.Bitmap mask = new System.Drawing.Bitmap(Math.Max(1, *(int*)((byte*)scene + 72)), Math.Max(1, *(int*)((byte*)scene + 76)), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(mask))
        {
            g.Clear(System.Drawing.Color.White);
            if (image != null)
            {
                using (System.Drawing.Bitmap from = new System.Drawing.Bitmap(image.FullName))
                {
                    g.DrawImage(from, new System.Drawing.Rectangle(0, 0, mask.Width, mask.Height));
                }
            }
        }
        return mask;
    }

    /// <summary>
    /// Opens a gap of one layer at index in the layer vector (growing its block when full) and
    /// returns the raw element there.
    /// </summary>
    internal static byte* InsertLayerSlot(LayerVector* layers, uint index)
    {
        uint count = LayerCount(layers);
        if (count == LayerVectorCapacity(layers))
        {
            byte* old = (byte*)*(int*)((byte*)layers + 4);
            uint capacity = Math.Max(4u, count * 2u);
            byte* block = (byte*)@new(capacity * 52u);
            if (old != null)
            {
                Buffer.MemoryCopy(old, block, count * 52u, count * 52u);
                delete(old);
            }
            *(int*)((byte*)layers + 4) = (int)block;
            *(int*)((byte*)layers + 12) = (int)(block + capacity * 52u);
        }
        byte* begin = (byte*)*(int*)((byte*)layers + 4);
        Buffer.MemoryCopy(begin + index * 52u, begin + (index + 1u) * 52u, (count - index) * 52u, (count - index) * 52u);
        *(int*)((byte*)layers + 8) = (int)(begin + (count + 1u) * 52u);
        return begin + index * 52u;
    }

    /// <summary>
    /// Puts a layer into the scene at index: filter, visibility, a copy of the name and of the
    /// parameters, and a mask made from the file (or all white without one).
    /// </summary>
    internal static void NotifyLayerAdd(CScene* scene, uint index, int filter, NativeWideString* name, bool visible, ParamMap* parameters, FileInfo mask)
    {
        byte* layer = InsertLayerSlot((LayerVector*)((byte*)scene + 8), index);
        *(int*)layer = filter;
        *(int*)(layer + 4) = visible ? 1 : 0;
        ConstructEmptyString(layer + 8, 2);
        AssignWideString((NativeWideString*)(layer + 8), (NativeWideString*)name);
        StringLess order;
        ParamAllocator allocator;
        ConstructMapTree((ParamTree*)(layer + 36), &order, &allocator);
        CopyMap((ParamMap*)(layer + 36), (ParamMap*)parameters);
        *(int*)(layer + 48) = 0;
        SetLayerMask(scene, (int)index, NewMask(scene, mask));
    }

    internal static void NotifyLayerDelete(CScene* scene, uint index)
    {
        LayerVector* layers = (LayerVector*)((byte*)scene + 8);
        byte* layer = (byte*)LayerVectorAt(layers, index);
        uint count = LayerCount(layers);
        DestroyLayer((LayerAllocator*)layers, (eLayer*)layer);
        Buffer.MemoryCopy(layer + 52, layer, (count - index - 1u) * 52u, (count - index - 1u) * 52u);
        *(int*)((byte*)layers + 8) -= 52;
    }

    internal static void NotifyParamChanged(CScene* scene, uint layer, NativeNarrowString* name, sVector4* value)
    {
        *MapValueAt((int)((byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), layer) + 36), (NativeNarrowString*)name) = *value;
    }

    internal static void NotifyLayerVisible(CScene* scene, uint layer, bool visible)
    {
        *(int*)((byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), layer) + 4) = visible ? 1 : 0;
    }

    /// <summary>
    /// Takes the layer at from out of the vector and puts it back at to, the layers between
    /// shifting by one.
    /// </summary>
    internal static void MoveLayer(CScene* scene, uint from, uint to)
    {
        LayerVector* layers = (LayerVector*)((byte*)scene + 8);
        byte* source = (byte*)LayerVectorAt(layers, from);
        byte* target = (byte*)LayerVectorAt(layers, to);
        byte* saved = stackalloc byte[52];
        Buffer.MemoryCopy(source, saved, 52, 52);
        if (from < to)
        {
            Buffer.MemoryCopy(source + 52, source, (to - from) * 52u, (to - from) * 52u);
        }
        else
        {
            Buffer.MemoryCopy(target, target + 52, (from - to) * 52u, (from - to) * 52u);
        }
        Buffer.MemoryCopy(saved, target, 52, 52);
    }

    /// <summary>
    /// Writes the scene as a project (.arw): "ARW1"; the picture as PNG (an Int32 length, then the
    /// bytes; length 0 for none); an Int32 layer count; then for each layer in order its filter's
    /// name, its own name (BinaryWriter strings), visibility (Boolean), an Int32 parameter count
    /// with each parameter's name and the four Singles of its value, and its mask as PNG (Int32
    /// length and bytes).
    /// </summary>
    internal static void SaveScene(CScene* scene, string file)
    {
        lock (SceneLock)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(System.Text.Encoding.ASCII.GetBytes("ARW1"));
                WritePng(writer, ScenePicture(scene));
                uint count = LayerCount(scene);
                writer.Write((int)count);
                for (uint i = 0; i < count; i++)
                {
                    byte* layer = (byte*)LayerVectorAt((LayerVector*)((byte*)scene + 8), i);
                    writer.Write(Filters[*(int*)layer].Name);
                    writer.Write(LayerName(scene, (int)i));
                    writer.Write(*(int*)(layer + 4) != 0);
                    TreeNodeBase._Node* head = (TreeNodeBase._Node*)*(int*)(layer + 36 + 4);
                    writer.Write(*(int*)(layer + 36 + 8));
                    ParamTree.const_iterator it;
                    for (ConstructMapConstIterator(&it, (TreeNodeBase._Node*)*(int*)head, (ParamTree*)(layer + 36)); MapIteratorNode(&it) != head; MapIteratorNext(&it))
                    {
                        sVector4* v = (sVector4*)((byte*)MapIteratorNode(&it) + 40);
                        writer.Write(NarrowToString(MapNodeKey(MapIteratorNode(&it))));
                        writer.Write(v->x);
                        writer.Write(v->y);
                        writer.Write(v->z);
                        writer.Write(v->w);
                    }
                    WritePng(writer, LayerMask(scene, (int)i));
                }
            }
        }
    }

    private static void WritePng(BinaryWriter writer, System.Drawing.Bitmap image)
    {
        MemoryStream png = new MemoryStream();
        if (image != null)
        {
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
        }
        writer.Write((int)png.Length);
        writer.Write(png.ToArray());
    }

    private static System.Drawing.Bitmap ReadPng(BinaryReader reader)
    {
        int length = reader.ReadInt32();
        if (length == 0)
        {
            return null;
        }
        using (System.Drawing.Bitmap png = new System.Drawing.Bitmap(new MemoryStream(reader.ReadBytes(length))))
        {
            return new System.Drawing.Bitmap(png);
        }
    }

    private class ProjectLayer
    {
        public int Filter;
        public string Name;
        public bool Visible;
        public List<KeyValuePair<string, sVector4>> Params = new List<KeyValuePair<string, sVector4>>();
        public System.Drawing.Bitmap Mask;
    }

    /// <summary>
    /// Replaces the scene's picture and layers with the project in the file (see SaveScene). The
    /// whole file is read first: a file that is not a project, or names a filter that is not
    /// installed, throws and leaves the scene as it was.
    /// </summary>
    internal static void LoadScene(CScene* scene, string file)
    {
        System.Drawing.Bitmap picture;
        List<ProjectLayer> layers = new List<ProjectLayer>();
        using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
        {
            if (System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4)) != "ARW1")
            {
                throw new InvalidDataException("not a project");
            }
            picture = ReadPng(reader);
            for (int count = reader.ReadInt32(), i = 0; i < count; i++)
            {
                ProjectLayer layer = new ProjectLayer();
                string filter = reader.ReadString();
                layer.Filter = Filters.FindIndex(f => f.Name == filter);
                if (layer.Filter == -1)
                {
                    throw new InvalidDataException("no filter " + filter);
                }
                layer.Name = reader.ReadString();
                layer.Visible = reader.ReadBoolean();
                for (int n = reader.ReadInt32(); n > 0; n--)
                {
                    string name = reader.ReadString();
                    layer.Params.Add(new KeyValuePair<string, sVector4>(name, new sVector4 { x = reader.ReadSingle(), y = reader.ReadSingle(), z = reader.ReadSingle(), w = reader.ReadSingle() }));
                }
                layer.Mask = ReadPng(reader) ?? throw new InvalidDataException("no mask");
                layers.Add(layer);
            }
        }
        lock (SceneLock)
        {
            TidyLayerVector((LayerVector*)((byte*)scene + 8));
            SetScenePicture(scene, picture);
            for (int i = 0; i < layers.Count; i++)
            {
                NativeWideString* name = NewWideString(layers[i].Name);
                ParamMap* parameters = NewMap();
                foreach (KeyValuePair<string, sVector4> p in layers[i].Params)
                {
                    sVector4 v = p.Value;
                    SetMapValue(parameters, p.Key, &v);
                }
                NotifyLayerAdd(scene, (uint)i, layers[i].Filter, name, layers[i].Visible, parameters, null);
                SetLayerMask(scene, i, layers[i].Mask);
                DestroyWideString(name);
                delete(name);
                DestroyMap(parameters);
                delete(parameters);
            }
        }
    }
}
