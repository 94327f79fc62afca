// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.Dialogs
{
    /// <summary>Shows the application's name, version, copyright and licence.</summary>
    public static class AboutDialog
    {
        public static void Show()
        {
            LorvirixApplication application = LorvirixApplication.Root;
            Assembly assembly = application != null ? application.GetType().Assembly : Assembly.GetEntryAssembly();

            StringBuilder text = new StringBuilder();
            text.AppendLine(LorvirixApplication.Name);
            if (assembly != null)
            {
                text.AppendLine(LocalizationManager.Localize("Version") + " " + assembly.GetName().Version);
                AssemblyCopyrightAttribute copyright = ReflectionHelper.GetAttribute<AssemblyCopyrightAttribute>(assembly);
                if (copyright != null && !string.IsNullOrEmpty(copyright.Copyright))
                {
                    text.AppendLine(copyright.Copyright);
                }
            }
            if (application != null)
            {
                text.AppendLine();
                text.AppendLine(LicenseDialog.Describe(application.ProductLicense));
            }

            MessageDialog.Show(null, text.ToString().TrimEnd(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
