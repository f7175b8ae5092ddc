/*
 * Shows a fixed-size registration prompt that offers to keep using the demo or to open a purchase
 * page in the desktop's viewer. The constructor builds every control through InitializeComponent
 * and disposes the form if that throws. The link and the Buy button share one handler, which
 * passes the address to Viewer.Open, while Try demo only closes the form. Viewer.Open tries the
 * shell first and falls back to running xdg-open.
 */
namespace ArtWaver
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class RegDialog : Form
    {
        private Label label2;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label3;
        private Label demolabel;
        private Label label4;
        private TextBox tbSerial;
        private Label label5;
        private LinkLabel linkLabel1;
        private Button button1;
        private Button button2;
        private Container components;

        public RegDialog()
        {
            bool initialized = false;
            try
            {
                InitializeComponent();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    // If InitializeComponent throws, the half-built form is disposed here before
                    // the exception leaves the constructor.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Releases only the components container; the controls themselves are left to
        /// base.Dispose, which the Dispose(bool) override calls right after this.
        /// </summary>
        private void Dispose()
        {
            Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        /// <summary>
        /// Every control is created before layout is suspended, and the picture box's
        /// BeginInit/EndInit pair brackets all property setting so its images are applied in one
        /// step.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(RegDialog));
            label2 = new Label();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            label3 = new Label();
            demolabel = new Label();
            label4 = new Label();
            tbSerial = new TextBox();
            label5 = new Label();
            linkLabel1 = new LinkLabel();
            button1 = new Button();
            button2 = new Button();
            ((ISupportInitialize)pictureBox1).BeginInit();
            base.SuspendLayout();
            label2.BackColor = Color.Transparent;
            label2.ForeColor = Color.Black;
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(12, 0x4c);
            label2.Name = "label2";
            label2.Size = new Size(0x146, 20);
            label2.TabIndex = 13;
            label2.Text = "Thank you for evaluating ArtWaver!";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            label2.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
            pictureBox1.BackgroundImage = (Image)manager.GetObject("pictureBox1.BackgroundImage");
            pictureBox1.Dock = DockStyle.Top;
            pictureBox1.Image = (Image)manager.GetObject("pictureBox1.Image");
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(0x15e, 0x49);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            label1.BackColor = Color.Transparent;
            label1.ForeColor = Color.Black;
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(12, 0x65);
            label1.Name = "label1";
            label1.Size = new Size(0x146, 0x33);
            label1.TabIndex = 15;
            label1.Text = "This is DEMO software.\r\nYou can get full functionality when you buy this product.\r\nWhat you get when you register ArtWaver:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            label1.Font = new Font("Microsoft Sans Serif", 8f);
            label3.BackColor = Color.Transparent;
            label3.ForeColor = Color.DodgerBlue;
            label3.ImeMode = ImeMode.NoControl;
            label3.Location = new Point(15, 150);
            label3.Name = "label3";
            label3.Size = new Size(0x143, 0x34);
            label3.TabIndex = 0x10;
            label3.Text = "- Full-working software\r\n- No watermarks in exports\r\n- Product technical support\r\n- 1 year FREE upgrades";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            label3.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold);
            demolabel.AutoSize = true;
            demolabel.BackColor = Color.Transparent;
            demolabel.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold);
            demolabel.ForeColor = Color.Red;
            demolabel.ImeMode = ImeMode.NoControl;
            demolabel.Location = new Point(11, 0x148);
            demolabel.Name = "demolabel";
            demolabel.Size = new Size(0xa8, 0x18);
            demolabel.TabIndex = 0x19;
            demolabel.Text = "DEMO VERSION";
            label4.BackColor = Color.Transparent;
            label4.ForeColor = Color.Black;
            label4.ImeMode = ImeMode.NoControl;
            label4.Location = new Point(12, 0xfb);
            label4.Name = "label4";
            label4.Size = new Size(0x146, 0x18);
            label4.TabIndex = 0x1a;
            label4.Text = "If you purchased and received key, enter it here:";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            label4.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold);
            tbSerial.Location = new Point(0x12, 0x116);
            tbSerial.Name = "tbSerial";
            tbSerial.Size = new Size(0x10d, 20);
            tbSerial.TabIndex = 0x1b;
            label5.BackColor = Color.Transparent;
            label5.ForeColor = Color.Black;
            label5.ImeMode = ImeMode.NoControl;
            label5.Location = new Point(12, 0xdb);
            label5.Name = "label5";
            label5.Size = new Size(0x146, 0x15);
            label5.TabIndex = 0x1c;
            label5.Text = "If you want to purchase ArtWaver, ";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            label5.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold);
            linkLabel1.AutoSize = true;
            linkLabel1.BackColor = Color.Transparent;
            linkLabel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
            linkLabel1.LinkColor = Color.Blue;
            linkLabel1.Location = new Point(210, 0xdf);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(0x3f, 13);
            linkLabel1.TabIndex = 0x1d;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "click here";
            linkLabel1.VisitedLinkColor = Color.Blue;
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            button1.Location = new Point(200, 0x149);
            button1.Name = "button1";
            button1.Size = new Size(0x42, 0x17);
            button1.TabIndex = 30;
            button1.Text = "Try demo";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            button2.Location = new Point(0x110, 0x149);
            button2.Name = "button2";
            button2.Size = new Size(0x42, 0x17);
            button2.TabIndex = 0x1f;
            button2.Text = "Buy";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = Color.White;
            base.BackgroundImage = (Image)manager.GetObject("$this.BackgroundImage");
            base.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(350, 0x169);
            base.Controls.Add(button2);
            base.Controls.Add(button1);
            base.Controls.Add(linkLabel1);
            base.Controls.Add(label5);
            base.Controls.Add(tbSerial);
            base.Controls.Add(label4);
            base.Controls.Add(demolabel);
            base.Controls.Add(label3);
            base.Controls.Add(label1);
            base.Controls.Add(pictureBox1);
            base.Controls.Add(label2);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RegDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Buy ArtWaver to enable full functionality";
            ((ISupportInitialize)pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Viewer.Open("https://www.plimus.com/jsp/buynow.jsp?contractId=YOUR_CONTRACT_ID");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Null event args are acceptable because the link handler reads neither of its
            // arguments.
            linkLabel1_LinkClicked(sender, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // This resolves to the private parameterless Dispose, not Component.Dispose,
                    // so it releases components without recursing back here.
                    Dispose();
                }
                finally
                {
                    // Runs even if releasing components throws, so the base form is still
                    // disposed.
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path, components are managed objects and are left alone.
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Opens a document or an address in the desktop's viewer, as Process.Start(target) does on
    /// Windows. Mono 6.8's shell execute finds xdg-open on PATH but then gives up without running
    /// it (ShellExecuteEx_internal keeps the failure of its first try), so when Process.Start
    /// fails, xdg-open is run by name.
    /// </summary>
    internal static class Viewer
    {
        public static void Open(string target)
        {
            try
            {
                // On success this returns at once without waiting for the viewer to exit.
                Process.Start(target);
            }
            catch (Win32Exception)
            {
                // Quoting keeps a target that contains spaces as one argument; if this call also
                // fails, its exception is not caught and leaves Open.
                Process.Start("xdg-open", "\"" + target + "\"");
            }
        }
    }
}
