/*
 * Sets the window background on load, before the skinned base form's own OnLoad runs. A
 * "system|name" setting loads an embedded resource by name, and a value containing ':' is loaded
 * as an image file path. Any other value keeps the default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 所有窗口的基类：打开时用所选皮肤背景（Data.Window_Background_Image，换肤时 FormMain 同样设置已打开的窗口）
    /// </summary>
    public class BaseForm : CCWin.CCSkinMain
    {
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                if (Data.Window_Background_Image.IndexOf("system|") > -1)
                {
                    this.BackgroundImage = Properties.Resources.ResourceManager.GetObject(Data.Window_Background_Image.Split('|')[1]) as Image;
                }
                else if (Data.Window_Background_Image.IndexOf(":") > -1)
                {
                    this.BackgroundImage = new Bitmap(Data.Window_Background_Image);
                }
            }
            catch (Exception)
            {
            }
            // Exceptions from either branch, such as a missing image file, are swallowed so the
            // form still loads without the custom background.
            base.OnLoad(e);
        }
    }
}
