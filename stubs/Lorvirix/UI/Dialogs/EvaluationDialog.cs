// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.Dialogs
{
    /// <summary>Tells the user that the product runs as an evaluation copy and for how long.</summary>
    public static class EvaluationDialog
    {
        /// <summary>
        /// Null arguments take the running application's name and licence.
        /// </summary>
        public static void Show(IWin32Window owner, string productName, object productIcon, ProductRetailer? retailer, ILicense license)
        {
            license = license ?? LorvirixApplication.License;
            string text = StringHelper.Format(
                LocalizationManager.Localize("{0} is an evaluation copy of {1} days."),
                productName ?? LorvirixApplication.Name, License.EvaluationDays);
            text += "\n" + LicenseDialog.Describe(license);

            MessageDialog.Show(owner, text, MessageBoxButtons.OK, license != null && license.IsExpired ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }
    }
}
