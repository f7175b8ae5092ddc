namespace ArtWaver
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;

	/// <summary>
	/// One effect a layer can use, read from a .flt file in filters/: lines of key=value,
	/// "name=", "category=" (one of the groups MainForm.getcatdesc names) and, per parameter,
	/// "numeric=Name;min;max;default" or "color=Name;r;g;b;a" (components 0..1). A numeric
	/// parameter's value is the x of its sVector4; a colour's is x, y, z, w = r, g, b, a.
	/// </summary>
	public class Filter
	{
		public string Name;
		public string Category;
		public List<FilterParam> Params = new List<FilterParam>();

		public static Filter Load(string file)
		{
			Filter filter = new Filter();
			filter.Name = Path.GetFileNameWithoutExtension(file);
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				if (line.StartsWith("#") || eq < 0)
					continue;
				string key = line.Substring(0, eq).Trim();
				string[] v = line.Substring(eq + 1).Split(';');
				if (key == "name")
					filter.Name = v[0].Trim();
				else if (key == "category")
					filter.Category = v[0].Trim();
				else if (key == "numeric" || key == "color")
				{
					FilterParam p = new FilterParam();
					p.Name = v[0].Trim();
					p.IsColor = key == "color";
					float[] n = new float[4];
					for (int i = 1; i < v.Length && i <= 4; i++)
						n[i - 1] = float.Parse(v[i], CultureInfo.InvariantCulture);
					if (p.IsColor)
						p.Default = new sVector4 { x = n[0], y = n[1], z = n[2], w = n[3] };
					else
					{
						p.Min = n[0];
						p.Max = n[1];
						p.Default = new sVector4 { x = n[2] };
					}
					filter.Params.Add(p);
				}
			}
			return filter;
		}
	}

	public class FilterParam
	{
		public string Name;
		public bool IsColor;
		public float Min;
		public float Max;
		public sVector4 Default;
	}
}
