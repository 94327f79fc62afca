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
  private VariableViewModel variable;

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
    get { return this.variable; }
    set {
      Guard.DenyNull(value, "value", false);
      // Assigning the same instance again does not reload the settings view, so edits in progress
      // stay.
      if (!ReferenceEquals(this.variable, value))
       {
        this.variable = value;
        this.settingsPopup.SetFormatSettings(this.variable.Format);
      }
    }
  }

  #endregion

  #region Instance Methods

  /// <summary>Called when the current item has been closed.</summary>
  protected override void OnClosed(ToolStripDropDownClosedEventArgs e) {
    // Closing by any other reason, such as clicking outside, discards the edits.
    if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked &&
        this.variable != null)
     {
      // A copy is handed over, so the popup's working copy never becomes the variable's format.
      this.variable.Format = this.settingsPopup.GetFormatSettings().CloneFormat();
    }
    else if (this.variable != null)
     {
      // A discarded edit is not shown again when the popup reopens for the same value.
      this.settingsPopup.SetFormatSettings(this.variable.Format);
    }

    base.OnClosed(e);
  }

  #endregion
}
