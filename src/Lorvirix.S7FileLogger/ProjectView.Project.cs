using System;
using System.ServiceProcess;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

/// <summary>
/// View of the logger project and its service settings.
/// </summary>
internal sealed partial class ProjectView : LorvirixView
{
    // Names of the fields the address picker writes back to (kept in tagPicker.Tag).
    private const string LifeCounterAddressTargetName = "LifeCounterAddress";
    private const string AcknowledgementAddressTargetName = "AcknowledgementAddress";
    private const string TriggerAddressTargetName = "TriggerAddress";

    private static bool IsChannelRunning(ChannelViewModel channel)
    {
        return channel.IsLogging;
    }

    /// <summary>
    /// Restores the saved window bounds, loads the recent project (or creates a new one) and
    /// starts the channels marked for auto-start.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        ApplicationSettings settings = ((MainApplication)LorvirixApplication.Root).Settings;

        // An empty stored location means none was saved, so the designer or system default
        // position is kept.
        if (!settings.MainViewLocation.IsEmpty)
        {
            Location = settings.MainViewLocation;
        }

        if (!settings.MainViewSize.IsEmpty)
        {
            Size = settings.MainViewSize;
        }

        // The window state is applied after location and size, so a maximized window still keeps
        // its saved normal bounds.
        WindowState = settings.MainViewWindowState;

        projectHandle.LoadRecentProjects();
        // If loading leaves no project, a new one is created so the rest of startup always has a
        // project to work with.
        if (projectHandle.Project == null)
            projectHandle.CreateNewProject();

        ProjectViewModel project = projectHandle.Project;

        // Channels autostart only when the project is not the service's own and the license is
        // fulfilled; otherwise every channel waits for a manual start.
        if (project != null && !project.Project.IsCurrentProject && LicensedApplication.GetLicense().IsFulfilled)
        {
            foreach (ChannelViewModel channel in project.Channels)
            {
                if (channel.AutostartIsEnabled)
                {
                    channel.StartLoggingWithHandlers(ChannelData.Siemens);
                }
            }
        }
        CheckInstanceLimit();
        base.OnShown(e);
    }

    private void OpenProject()
    {
        // A null path lets the user pick the project file in the open dialog; the license check
        // that follows sees the project that was opened.
        projectHandle.OpenProject(null);
        CheckProjectLicense();
    }

    private void EditProjectSettings()
    {
        ProjectViewModel project = projectHandle.Project;
        ServiceSettingsForm page = new ServiceSettingsForm(project);
        
        // Cancel leaves the project as it was. The dialog's view model stays readable once the
        // form is disposed.
        DialogResult result = page.ShowDialog();
        page.Dispose();
        if (result != DialogResult.OK)
        {
            return;
        }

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

        // The pool flag is copied from the confirmed dialog's service model.
        project.Project.UsePool = page.GetServiceModel().UsePool;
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
