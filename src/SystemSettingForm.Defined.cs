/*
 * Keeps the executable's startup folder for the settings form.
 */
using System.Windows.Forms;

namespace SYBELOR
{
    public partial class SystemSettingForm : BaseForm
    {
        /// <summary>
        /// Static, so it is read once and shared by every instance.
        /// </summary>
        private static string exePath = Application.StartupPath;
    }
}
