/*
 * Host puts controls on a shown Form and pumps messages so handles exist and layout settles;
 * callers dispose the form with using. Call and Get look up a member by name from the runtime type
 * up through each base type. DeclaredOnly is needed because reflection does not return private
 * members inherited from a base class.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.ctrls
{
	/// <summary>
	/// Hosts a control in a shown Form and reaches its non-public members by name.
	/// </summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static Form Host(params Control[] controls)
		{
			Form f = new Form();
			f.Controls.AddRange(controls);
			f.Show();
			Application.DoEvents();
			return f;
		}

		public static object Call(object o, string name, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				// If one type declares overloads with this name, GetMethod throws
				// AmbiguousMatchException.
				MethodInfo m = t.GetMethod(name, All | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(o, args);
			}
			// Reached only when no type in the chain declares the name.
			throw new MissingMethodException(o.GetType().Name, name);
		}

		public static T Get<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static MouseEventArgs Left(int x, int y)
		{
			// A single left click with zero wheel delta.
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}
	}
}
