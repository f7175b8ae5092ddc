/*
 * A numeric editor that pairs a NumericUpDown with a TrackBar at 100 track steps per unit, with a
 * caption label and a hidden help button that shows its Tag in a tooltip. A change in either
 * control is copied to the other and then raises ValueChanged. The bChanging flag stops the copied
 * change from bouncing back. Scroll input from either control raises ScrollTrack. The MaxValue and
 * MinValue setters update both ranges and derive the increment and the tick spacing from the
 * range.
 */
namespace ctrls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for vec1editor.
	/// </summary>
	public class vec1editor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True while one control's handler is writing to the other, so the other's ValueChanged
		/// handler does nothing instead of writing back.
		/// </summary>
		protected bool bChanging;
		private System.Windows.Forms.Label lbInfo;
		private System.Windows.Forms.NumericUpDown nmValue;
		private System.Windows.Forms.TrackBar tbValue;
		private System.Windows.Forms.Button bnHelp;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Delegate fields behind the custom ValueChanged and ScrollTrack events below.
		/// </summary>
		private System.EventHandler EVValueChanged;
		private System.EventHandler EVScrollTrack;


		public vec1editor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			bChanging=false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrls.vec1editor));
			this.lbInfo = new System.Windows.Forms.Label();
			this.nmValue = new System.Windows.Forms.NumericUpDown();
			this.tbValue = new System.Windows.Forms.TrackBar();
			this.bnHelp = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.nmValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbValue)).BeginInit();
			this.SuspendLayout();
			// 
			// lbInfo
			// 
			this.lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.lbInfo.Location = new System.Drawing.Point(-2, 2);
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.Size = new System.Drawing.Size(142, 18);
			this.lbInfo.TabIndex = 0;
			this.lbInfo.Text = "info";
			// 
			// nmValue
			// 
			this.nmValue.DecimalPlaces = 2;
			this.nmValue.Increment = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  131072});
			this.nmValue.Location = new System.Drawing.Point(91, 21);
			this.nmValue.Maximum = new System.Decimal(new int[] {
																	10,
																	0,
																	0,
																	0});
			this.nmValue.Name = "nmValue";
			this.nmValue.Size = new System.Drawing.Size(49, 20);
			this.nmValue.TabIndex = 1;
			this.nmValue.Tag = "0";
			this.nmValue.ValueChanged += new System.EventHandler(this.nmValue_ValueChanged);
			this.nmValue.Scroll += new System.Windows.Forms.ScrollEventHandler(this.nmValue_Scroll);
			// 
			// tbValue
			// 
			this.tbValue.AutoSize = false;
			this.tbValue.LargeChange = 1;
			this.tbValue.Location = new System.Drawing.Point(-4, 20);
			this.tbValue.Maximum = 1000;
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(99, 21);
			this.tbValue.TabIndex = 2;
			this.tbValue.Tag = "0";
			this.tbValue.TickFrequency = 4;
			this.tbValue.ValueChanged += new System.EventHandler(this.tbValue_ValueChanged);
			this.tbValue.Scroll += new System.EventHandler(this.tbValue_Scroll);
			// 
			// bnHelp
			// 
			this.bnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.bnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnHelp.BackgroundImage")));
			this.bnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bnHelp.Cursor = System.Windows.Forms.Cursors.Help;
			this.bnHelp.Location = new System.Drawing.Point(121, 0);
			this.bnHelp.Name = "bnHelp";
			this.bnHelp.Size = new System.Drawing.Size(19, 19);
			this.bnHelp.TabIndex = 4;
			this.bnHelp.Tag = "There is no help information";
			this.bnHelp.UseVisualStyleBackColor = false;
			this.bnHelp.Visible = false;
			this.bnHelp.Click += new System.EventHandler(this.bnHelp_Click);
			// 
			// toolTip
			// 
			this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip.ToolTipTitle = "Info hint";
			// 
			// vec1editor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nmValue);
			this.Controls.Add(this.bnHelp);
			this.Controls.Add(this.tbValue);
			this.Controls.Add(this.lbInfo);
			this.Name = "vec1editor";
			this.Size = new System.Drawing.Size(140, 41);
			((System.ComponentModel.ISupportInitialize)(this.nmValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[System.ComponentModel.Category("Appearance")]
		public double MaxValue
		{
			get
			{
				return (double)nmValue.Maximum;
			}
			set
			{
				int Precision=1000;
				decimal incr;
				decimal incfrac;
				decimal rangefrac;

				// Example with Minimum 0: a value of 5 gives a box maximum of 5, a track maximum
				// of 500, an increment of 5/1000 = 0.005, and a tick frequency and LargeChange of
				// 500/10 = 50 (integer division).
				decimal v=new decimal(value);
				nmValue.Maximum=v;
				tbValue.Maximum=(int)(v*100);
				incfrac=(decimal)Precision;
				rangefrac=(nmValue.Maximum-nmValue.Minimum)/incfrac;
				incr=rangefrac;
				nmValue.Increment=incr;
				tbValue.TickFrequency=(tbValue.Maximum-tbValue.Minimum)/10;
				tbValue.LargeChange=tbValue.TickFrequency;
			}
		}
		[System.ComponentModel.Category("Appearance")]
		public double MinValue
		{
			get
			{
				return (double)nmValue.Minimum;
			}
			set
			{
				int Precision=1000;
				decimal incr;
				decimal incfrac;
				decimal rangefrac;
				decimal v=new decimal(value);
				nmValue.Minimum=v;
				// Both setters recompute the increment and ticks from the current Maximum and
				// Minimum, so the values left after the last setter call match the final range.
				tbValue.Minimum=(int)(v*100);
				incfrac=(decimal)Precision;
				rangefrac=(nmValue.Maximum-nmValue.Minimum)/incfrac;
				incr=rangefrac;
				nmValue.Increment=incr;
				tbValue.TickFrequency=(tbValue.Maximum-tbValue.Minimum)/10;
				tbValue.LargeChange=tbValue.TickFrequency;
			}
		}

		[System.ComponentModel.Category("Appearance")]
		public double Value
		{
			get
			{
				return (double)nmValue.Value;
			}
			set
			{
				decimal val=new decimal(value);
				nmValue.Value=val;
				// Scaled in decimal, so 1.15 maps to 115, then truncated toward zero: 1.239 maps to 123.
				tbValue.Value=(int)(val*100);
				raise_ValueChanged(this,null);
			}
		}

		[System.ComponentModel.Category("Appearance")]
		public string Info
		{
			get
			{
				return lbInfo.Text;
			}
			set
			{
				lbInfo.Text=value;
			}
		}
		[System.ComponentModel.Category("Appearance")]
		public string Help
		{
			get
			{
				return (string)bnHelp.Tag;
			}
			set
			{
				bnHelp.Tag=value;
			}
		}
		

		private void bnHelp_Click(object sender, System.EventArgs e)
		{
			Control ctrl=(Control)sender;

			// Shows the Tag text set through Help next to the button for 5000 ms.
			toolTip.Show(ctrl.Tag.ToString(),ctrl,5000);
		}

		private void tbValue_ValueChanged(object sender, System.EventArgs e)
		{
			if(!bChanging)
			{
				bChanging=true;
				decimal newval;

				// Track steps back to units, so 250 becomes 2.5. Clamping is needed because the
				// track limits are truncated. MinValue 1.239 makes the track minimum 123, which
				// maps to 1.23, and that is below the box minimum, so it is raised to 1.239.
				newval=new decimal(tbValue.Value/100.0);
				if(newval>nmValue.Maximum)
					newval=nmValue.Maximum;
				if(newval<nmValue.Minimum)
					newval=nmValue.Minimum;
				nmValue.Value=newval;
				// The flag is cleared before raising, so a listener that changes the value is
				// copied across again.
				bChanging=false;
				raise_ValueChanged(this,null);
				
			}
		}

		private void nmValue_ValueChanged(object sender, System.EventArgs e)
		{
			int Precision=100;
			if(!bChanging)
			{
				bChanging=true;
				decimal dfrac;

				// Units to track steps, so 0.37 becomes 37. Any fraction below 0.01 is truncated.
				dfrac=(decimal)Precision*nmValue.Value;
				tbValue.Value=(int)dfrac;
				bChanging=false;
				raise_ValueChanged(this,null);
				
			}
		}

		private void tbValue_Scroll(object sender, System.EventArgs e)
		{
			// ScrollTrack reports scroll input separately from ValueChanged.
			raise_ScrollTrack(this,null);
		}

		private void nmValue_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			raise_ScrollTrack(this,null);
		}

		public event System.EventHandler ValueChanged {
			// Synchronized locks the instance while the delegate list is combined or removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				EVValueChanged = ((System.EventHandler)(System.Delegate.Combine(EVValueChanged, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				EVValueChanged = ((System.EventHandler)(System.Delegate.Remove(EVValueChanged, value)));
			}
		}
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_ValueChanged(object value0, System.EventArgs value1) {
			System.EventHandler ev;
			// A local copy means the null check and the call use the same delegate, even if a
			// handler is removed in between.
			ev = EVValueChanged;
			if ((ev != null)) {
				ev(value0, value1);
			}
		}

		public event System.EventHandler ScrollTrack {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				EVScrollTrack = ((System.EventHandler)(System.Delegate.Combine(EVScrollTrack, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				EVScrollTrack = ((System.EventHandler)(System.Delegate.Remove(EVScrollTrack, value)));
			}
		}
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_ScrollTrack(object value0, System.EventArgs value1) {
			System.EventHandler ev;
			ev = EVScrollTrack;
			if ((ev != null)) {
				ev(value0, value1);
			}
		}



	}
}
