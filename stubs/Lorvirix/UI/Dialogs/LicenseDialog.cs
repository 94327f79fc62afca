// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.Dialogs
{
    public enum LicenseDialogResult
    {
        OK,
        Cancel
    }

    /// <summary>
    /// Shows the state of the licence and takes a licence code. OK means a code was stored; it
    /// takes effect when the application starts again.
    /// </summary>
    public static class LicenseDialog
    {
        /// <summary>
        /// Null arguments take the running application's name, licence and licence code. Without
        /// a licence code the dialog only shows the licence.
        /// </summary>
        public static LicenseDialogResult Show(IWin32Window owner, string productName, object productIcon, ProductRetailer? retailer, LicenseCode licenseCode)
        {
            LicenseCode code = licenseCode ?? (LorvirixApplication.License as License)?.Code;
            using (LicenseForm form = new LicenseForm(productName ?? LorvirixApplication.Name, LorvirixApplication.License, code))
            {
                return form.ShowDialog(owner) == DialogResult.OK ? LicenseDialogResult.OK : LicenseDialogResult.Cancel;
            }
        }

        /// <summary>One line telling the edition and how long the licence lasts.</summary>
        internal static string Describe(ILicense license)
        {
            if (license == null)
            {
                return LocalizationManager.Localize("No licence.");
            }
            string edition = StringHelper.Format(LocalizationManager.Localize("Edition: {0}"), license.Edition);
            if (!license.IsEvaluation)
            {
                return edition;
            }
            if (license.IsExpired)
            {
                return edition + ", " + LocalizationManager.Localize("the evaluation period has expired.");
            }
            return edition + ", " + StringHelper.Format(LocalizationManager.Localize("evaluation, {0} days left."), license.RemainingUsageDays);
        }

        private sealed class LicenseForm : Form
        {
            private readonly LicenseCode licenseCode;
            private readonly TextBox codeBox;

            public LicenseForm(string productName, ILicense license, LicenseCode licenseCode)
            {
                this.licenseCode = licenseCode;

                Text = productName;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = false;
                MaximizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(420, 150);

                Label stateLabel = new Label();
                stateLabel.SetBounds(12, 12, 396, 36);
                stateLabel.Text = Describe(license);

                Label codeLabel = new Label();
                codeLabel.SetBounds(12, 56, 396, 18);
                codeLabel.Text = LocalizationManager.Localize("Licence code:");

                codeBox = new TextBox();
                codeBox.SetBounds(12, 76, 396, 20);
                codeBox.Enabled = licenseCode != null;

                Button okButton = new Button();
                okButton.SetBounds(252, 112, 75, 25);
                okButton.Text = LocalizationManager.Localize("OK");
                okButton.Click += OnOkClick;

                Button cancelButton = new Button();
                cancelButton.SetBounds(333, 112, 75, 25);
                cancelButton.Text = LocalizationManager.Localize("Cancel");
                cancelButton.DialogResult = DialogResult.Cancel;

                Controls.AddRange(new Control[] { stateLabel, codeLabel, codeBox, okButton, cancelButton });
                AcceptButton = okButton;
                CancelButton = cancelButton;
            }

            private void OnOkClick(object sender, EventArgs e)
            {
                string code = codeBox.Text.Trim();
                if (licenseCode == null || code.Length == 0)
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }
                try
                {
                    licenseCode.Apply(code);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is SecurityException || ex is IOException)
                {
                    // Storing the code for the machine needs administrator rights.
                    MessageDialog.ShowError(this, ex.Message);
                }
            }
        }
    }
}
