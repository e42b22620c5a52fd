// Stand-in for the skin library's form base class CCWin.CCSkinMain: a plain Windows Forms form
// keeping only the members the program uses (CanResize and the SysBottomClick event).
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace CCWin
{
    public class CCSkinMain : Form
    {
        public delegate void SysBottomEventHandler(object sender, SysButtonEventArgs e);

        private SysBottomEventHandler sysBottomClick;
        private Button sysBottom;

        /// <summary>Whether the user may resize the window by its border.</summary>
        public bool CanResize
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }

        /// <summary>
        /// Raised by the extra caption button. A plain form has no skinned caption, so the first
        /// handler adds a small button at the top right that raises it.
        /// </summary>
        public event SysBottomEventHandler SysBottomClick
        {
            add
            {
                sysBottomClick += value;
                if (sysBottom != null) return;
                sysBottom = new Button();
                sysBottom.Text = "皮肤";
                sysBottom.Size = new Size(40, 20);
                sysBottom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                sysBottom.Location = new Point(ClientSize.Width - sysBottom.Width, 0);
                sysBottom.Click += new EventHandler(this.sysBottom_Click);
                Controls.Add(sysBottom);
                sysBottom.BringToFront();
            }
            remove { sysBottomClick -= value; }
        }

        private void sysBottom_Click(object sender, EventArgs e)
        {
            if (sysBottomClick != null) sysBottomClick(this, new SysButtonEventArgs());
        }
    }
}
