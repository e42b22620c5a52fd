namespace SYBELOR.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the program's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SYBELOR.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Icon cs_ico { get { return (Icon)ResourceManager.GetObject("cs_ico"); } }
        internal static Icon cs_msg_ico { get { return (Icon)ResourceManager.GetObject("cs_msg_ico"); } }
        internal static Icon cs_16_gray { get { return (Icon)ResourceManager.GetObject("cs_16_gray"); } }
        internal static Icon volume_ico { get { return (Icon)ResourceManager.GetObject("volume_ico"); } }
        internal static Icon company_report { get { return (Icon)ResourceManager.GetObject("company_report"); } }

        internal static Bitmap BackImage { get { return (Bitmap)ResourceManager.GetObject("BackImage"); } }
        internal static Bitmap Minus { get { return (Bitmap)ResourceManager.GetObject("Minus"); } }
        internal static Bitmap Minus_up { get { return (Bitmap)ResourceManager.GetObject("Minus_up"); } }
        internal static Bitmap ToolbarBtnDown_60 { get { return (Bitmap)ResourceManager.GetObject("ToolbarBtnDown_60"); } }
        internal static Bitmap ToolbarBtnNormal_60 { get { return (Bitmap)ResourceManager.GetObject("ToolbarBtnNormal_60"); } }
        internal static Bitmap allbtn_down { get { return (Bitmap)ResourceManager.GetObject("allbtn_down"); } }
        internal static Bitmap allbtn_highlight { get { return (Bitmap)ResourceManager.GetObject("allbtn_highlight"); } }
        internal static Bitmap frameBorderEffect_mouseDownDraw { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_mouseDownDraw"); } }
        internal static Bitmap frameBorderEffect_state { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_state"); } }
        internal static Bitmap frameBorderEffect_state60_down { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_state60_down"); } }
        internal static Bitmap frameBorderEffect_state85_36 { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_state85_36"); } }
    }
}
