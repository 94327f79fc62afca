using Lorvirix.Service;
using Lorvirix.Globalization;
using System.Globalization;
using System.Windows.Forms;
using Lorvirix.S7FileLogger;

/// <summary>
/// Sets up WinForms and the saved UI culture before running the main project view.
/// </summary>
sealed class MainApplication : LicensedApplication
{
    public MainApplication()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        var language = Settings.Language;
        // An empty language setting keeps the default culture.
        if (string.IsNullOrEmpty(language) == false)
            LocalizationManager.Culture = CultureInfo.GetCultureInfo(language);
    }

    public override string ExecutablePath => Application.ExecutablePath;

    public ApplicationSettings Settings => ApplicationSettings.Current;

    protected override void AfterRun()
    {
        base.AfterRun();

        // Settings are saved before Exit, once the main window has closed.
        Settings.Save();

        Exit();
    }

    protected override void ExitCore()
    {
        Application.Exit();
    }

    protected override int RunCore()
    {
        Application.Run(new ProjectView());

        return 0;
    }
}
