using System;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

/// <summary>
/// The startup view.
/// </summary>
internal sealed partial class StartupView : LorvirixView {

	#region Protected Methods

	/// <summary>
	/// Is called, when this window is shown.
	/// </summary>
	/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
	protected override void OnShown( EventArgs e ) {
		ApplicationSettings settings = ( (LocalizedApplication)(object)LorvirixApplication.Root ).GetSettings();
		// Empty saved values keep the designer defaults for location and size.
		if ( !settings.MainViewLocation.IsEmpty ) {
			Location = settings.MainViewLocation;
		}
		if ( !settings.MainViewSize.IsEmpty ) {
			Size = settings.MainViewSize;
		}
		WindowState = settings.MainViewWindowState;

		CountRecentFiles();
		ApplyRecentFilesItems();
		ProjectManager.Load();
		// If loading leaves no project, a new one is created so the rest of startup always has a
		// project to work with.
		if ( ProjectManager.Project == null ) ProjectManager.New();
		ProjectDocument project = ProjectManager.Project;
		// Channels autostart only when the project exists, is writable and the license check is
		// fulfilled; otherwise none start and the window still opens.
		if ( project != null && !project.Project.IsReadOnly() && LocalizedApplication.GetInfo().IsFulfilled ) {
			foreach ( ChannelConfig channel in project.Channels ) {
				if ( channel.AutostartIsEnabled ) {
					channel.Start( PlcVendor.Siemens );
				}
			}
		}
		UpdateStatus();
		base.OnShown( e );
	}

	#endregion

	#region Private Methods

	private void OnTabChanged() {
		CountRecentFiles();
	}

	#endregion

}
