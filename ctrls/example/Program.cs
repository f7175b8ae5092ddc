using System;
using System.Drawing;
using System.Windows.Forms;
using ctrls;

namespace example
{
	/// <summary>
	/// Hosts each ctrls control in one window so it can be tried by hand; events show in the status line.
	/// </summary>
	public class MainForm : Form
	{
		Label status = new Label();

		public MainForm()
		{
			Text = "ctrls example";
			ClientSize = new Size(800, 420);

			// HidePanel: click the strip on its right edge to slide it out and back.
			HidePanel hide = new HidePanel();
			hide.BackColor = Color.Bisque;
			hide.Controls.Add(new Label { Text = "HidePanel: click the strip at my right edge", Location = new Point(8, 8), Size = new Size(160, 40) });

			// LayerList: click a row's eye box to toggle its visibility.
			LayerList layers = new LayerList();
			layers.LayerImage = Draw(22, Brushes.SteelBlue, false);
			layers.EyeImage = Draw(16, Brushes.Black, true);
			layers.Bounds = new Rectangle(10, 10, 200, 130);
			layers.Items.AddRange(new object[] { new LayerItem("Background"), new LayerItem("Sketch"), new LayerItem("Ink"), new LayerItem("Colour") });
			((LayerItem)layers.Items[1]).Visible = false;
			layers.DropIndex = 3;
			layers.ItemVisbleChanged += (s, e) => Log("LayerList: item " + e.Index + " visible " + e.Visible);

			// XYRoll: click or drag in the pad.
			XYRoll roll = new XYRoll();
			roll.Location = new Point(230, 10);
			roll.MaxVal = 1;
			roll.MinVal = -1;
			roll.OnValChanged += (s, e) => Log(string.Format("XYRoll: X {0:0.00} Y {1:0.00}", roll.XValue, roll.YValue));

			coloreditor color = new coloreditor();
			color.Location = new Point(310, 10);
			color.Info = "coloreditor";
			color.Help = "Pick a colour";
			color.Value = Color.Tomato;
			color.ValueChanged += (s, e) => Log("coloreditor: " + color.Value);

			vec1editor vec = new vec1editor();
			vec.Location = new Point(310, 60);
			vec.Info = "vec1editor 0..2.5";
			vec.MaxValue = 2.5;
			vec.MinValue = 0;
			vec.Value = 1;
			vec.ValueChanged += (s, e) => Log("vec1editor: " + vec.Value);
			vec.ScrollTrack += (s, e) => Log("vec1editor scroll: " + vec.Value);

			// scrollpanel: its scroll bar moves the buttons below.
			scrollpanel scroll = new scrollpanel();
			scroll.Bounds = new Rectangle(10, 150, 180, 234);
			for (int i = 0; i < 8; i++)
				scroll.Controls.Add(new Button { Text = "Button " + i, Bounds = new Rectangle(10, 10 + i * 40, 120, 30) });

			// viewpanel: resize the window; hovering the box sets MouseOver (shown grey).
			viewpanel view = new viewpanel();
			view.Bounds = new Rectangle(200, 150, 340, 234);
			view.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			Timer timer = new Timer { Interval = 250, Enabled = true };
			timer.Tick += (s, e) => view.ViewBox.BackColor = view.MouseOver ? Color.DimGray : Color.Black;

			status.Dock = DockStyle.Bottom;
			status.BorderStyle = BorderStyle.Fixed3D;
			status.Text = "ready";

			// Docked first, so the anchored viewpanel keeps its margins from the final size.
			Panel content = new Panel { Dock = DockStyle.Fill };
			Controls.Add(content);
			Controls.Add(hide);
			Controls.Add(status);
			content.Controls.AddRange(new Control[] { layers, roll, color, vec, scroll, view });
		}

		void Log(string text)
		{
			status.Text = text;
		}

		/// <summary>
		/// A small square icon: a filled box, or an eye (an outlined oval with a pupil).
		/// </summary>
		static Bitmap Draw(int size, Brush brush, bool eye)
		{
			Bitmap b = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(b))
			{
				if (eye)
				{
					g.DrawEllipse(Pens.Black, 0, size / 4, size - 1, size / 2);
					g.FillEllipse(brush, size / 2 - 3, size / 2 - 3, 6, 6);
				}
				else
				{
					g.FillRectangle(brush, 2, 2, size - 4, size - 4);
					g.DrawRectangle(Pens.White, 5, 5, size - 11, size - 11);
				}
			}
			return b;
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
