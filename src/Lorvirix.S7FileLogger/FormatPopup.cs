using System.ComponentModel;
using System.Windows.Forms;

using Lorvirix;
using Lorvirix.UI.WinForms;

/// <summary>
/// Hosts a FormatSettingsPopup and writes its format back only when an item click closes the popup.
/// </summary>
internal sealed class FormatPopup : Popup {
  #region Fields

  private FormatSettingsPopup settingsPopup;
  private VariableViewModel settings;

  #endregion

  #region Constructors

  public FormatPopup() {
    this.settingsPopup = new FormatSettingsPopup();
    this.Content = this.settingsPopup;
  }

  #endregion

  #region Properties

  /// <summary>The value whose format is edited.</summary>
  [Browsable(false)]
  [DefaultValue(null)]
  public VariableViewModel Variable {
    get { return this.settings; }
    set {
      Guard.DenyNull(value, "value", false);
      // Assigning the same instance again does not reload the settings view, so edits in progress
      // stay.
      if (!ReferenceEquals(this.settings, value))
       {
        this.settings = value;
        this.settingsPopup.SetFormatSettings(this.settings.Format);
      }
    }
  }

  #endregion

  #region Instance Methods

  /// <summary>Called when the current item has been closed.</summary>
  protected override void OnClosed(ToolStripDropDownClosedEventArgs value) {
    // Closing by any other reason, such as clicking outside, discards the edits.
    if (value.CloseReason == ToolStripDropDownCloseReason.ItemClicked &&
        this.settings != null)
     {
      // A copy is handed over, so the popup's working copy never becomes the variable's format.
      this.settings.Format = this.settingsPopup.GetFormatSettings().CloneFormat();
    }
    else if (this.settings != null)
     {
      // A discarded edit is not shown again when the popup reopens for the same value.
      this.settingsPopup.SetFormatSettings(this.settings.Format);
    }

    base.OnClosed(value);
  }

  #endregion
}
