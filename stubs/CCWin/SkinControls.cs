// Stand-in for the skin library's CCWin.SkinControl controls: each is the plain Windows Forms
// control it skins, keeping the skin properties the program sets (they only style, so they are
// kept as plain values).
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>How a skinned button draws its face.</summary>
    public enum DrawStyle
    {
        Img
    }

    /// <summary>Data of the extra caption button's click.</summary>
    public class SysButtonEventArgs : EventArgs
    {
    }

    /// <summary>
    /// This stub only stores the skin properties and paints as a plain Button, whereas the skin
    /// library's SkinButton draws itself from them, such as the NormlBack, MouseBack and DownBack
    /// images.
    /// </summary>
    public class SkinButton : Button
    {
        public Rectangle BackRectangle { get; set; }
        public Color BaseColor { get; set; }
        public ControlState ControlState { get; set; }
        public Image DownBack { get; set; }
        public DrawStyle DrawType { get; set; }
        public Size ImageSize { get; set; }
        public bool InheritColor { get; set; }
        public Image MouseBack { get; set; }
        public Image NormlBack { get; set; }
        public int Radius { get; set; }
        public RoundStyle RoundStyle { get; set; }
    }

    public class SkinPanel : Panel
    {
        public ControlState ControlState { get; set; }
        public Image DownBack { get; set; }
        public Image MouseBack { get; set; }
        public Image NormlBack { get; set; }
    }

    public class SkinContextMenuStrip : ContextMenuStrip
    {
        public Color Arrow { get; set; }
        public Color Back { get; set; }
        public int BackRadius { get; set; }
        public Color Base { get; set; }
        public Color DropDownImageSeparator { get; set; }
        public Color Fore { get; set; }
        public Color HoverFore { get; set; }
        public bool ItemAnamorphosis { get; set; }
        public Color ItemBorder { get; set; }
        public bool ItemBorderShow { get; set; }
        public Color ItemHover { get; set; }
        public Color ItemPressed { get; set; }
        public int ItemRadius { get; set; }
        public RoundStyle ItemRadiusStyle { get; set; }
        public Color ItemSplitter { get; set; }
        public RoundStyle RadiusStyle { get; set; }
        public bool SkinAllColor { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public Color TitleColor { get; set; }
        public int TitleRadius { get; set; }
        public RoundStyle TitleRadiusStyle { get; set; }
    }

    public class SkinLabel : Label
    {
    }

    public class SkinProgressBar : ProgressBar
    {
    }

    public class SkinTabControl : TabControl
    {
    }

    public class SkinTextBox : TextBox
    {
    }
}
