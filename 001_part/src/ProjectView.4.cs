using System.ServiceProcess;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;
using Lorvirix.UI.WinForms;

/// <summary>
/// View of the logger project and its service settings.
/// </summary>
internal sealed partial class ProjectView : LorvirixView
{
    private void ResetProjectState()
    {
        // Opening a null project clears the current one, so the license check that follows sees
        // the reset state.
        projectHandle.OpenProject(null);
        CheckProjectLicense();
    }

    private void EditProjectSettings()
    {
        ProjectViewModel project = projectHandle.Project;
        ServiceSettingsForm page = new ServiceSettingsForm(project);
        
        page.ShowDialog();

        // A changed project file path needs the full license check; otherwise only the control
        // states are refreshed.
        if (page.GetServiceModel().ServiceProjectFilePathHasChanged)
        {
            CheckProjectLicense();
        }
        else
        {
            UpdateControlStates();
        }

        // The pool flag is copied from the dialog's service model whether or not the dialog was
        // confirmed.
        project.Project.SetUsePool(page.GetServiceModel().UsePool);
    }

    private void Reload()
    {
        CheckProjectLicense();
    }

    private void RefreshAll()
    {
        UpdateChannelControls();
        ShowLicenseDialog();
    }

    private void ShowLoadWarning()
    {
        UpdateChannelControls();

        // The localized text takes the application name as its format argument.
        string message = LocalizationManager.Localize(@"ServiceProjectInvalidMsg");

        MessageDialog.ShowWarning(this, StringHelper.Format(message, LorvirixApplication.Name));
    }

    private void ShowUnloadWarning()
    {
        UpdateControlStates();

        string message = LocalizationManager.Localize(@"ServiceOwnAccountInvalidMsg");

        MessageDialog.ShowWarning(this, StringHelper.Format(message, LorvirixApplication.Name));
    }
}
