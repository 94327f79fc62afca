using System;
using Lorvirix;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

internal sealed partial class MainView : LorvirixView
{
    protected override void OnShown(EventArgs e)
    {
        ApplicationSettings settingsA = ((ApplicationHost)LorvirixApplication.Root).GetApplicationSettings();

        // An empty stored location means none was saved, so the designer or system default
        // position is kept.
        if (!settingsA.MainViewLocation.IsEmpty)
        {
            Location = settingsA.MainViewLocation;
        }

        if (!settingsA.MainViewSize.IsEmpty)
        {
            Size = settingsA.MainViewSize;
        }

        // The window state is applied after location and size, so a maximized window still keeps
        // its saved normal bounds.
        WindowState = settingsA.MainViewWindowState;

        ShowCaption();
        ShowStatusBar();

        // Ist noch kein Projekt geladen, wird es nachgeladen.
        ProjectManager.LadeProfil();

        // The project is loaded only when none is loaded yet, so an already open project is kept.
        if (ProjectManager.Project == null)
            ProjectManager.LadeProjekt();

        ProjectDocument project = ProjectManager.Project;

        // Channels autostart only without debug mode and with a fulfilled license; otherwise every
        // channel waits for a manual start.
        if (project != null && project.Project.IsDebugModeEnabled() == false && LicenseChecker.GetAvailability().IsFulfilled == true)
        {
            foreach (Channel channel in project.Channels)
            {
                if (channel.AutostartIsEnabled == true)
                {
                    channel.StartJob(PlcVendor.Siemens);
                }
            }
        }
        ThreadTestShow();
        base.OnShown(e);
    }

    private void AfterReloadProjektData()
    {
        ShowCaption();
    }
}
