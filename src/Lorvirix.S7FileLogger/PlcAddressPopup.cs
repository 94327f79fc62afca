/// <summary>
/// A drop-down popup that hosts a PLC address editor. Setting Address loads it into the editor.
/// Setting RawType limits the editor's data width, or lifts the limit when it is null. When the
/// popup closes, the edited address is taken back only if an item click closed it; any other close
/// resets the editor to the kept address.
/// </summary>
internal sealed class PlcAddressPopup : Lorvirix.UI.WinForms.Popup {
    private IPS7Lnk.Advanced.PlcAddress address;
    private PlcAddressEditor editor;
    private System.Nullable<IPS7Lnk.Advanced.PlcRawType> rawType;

    public PlcAddressPopup() {
        editor = new PlcAddressEditor();
        Content = editor;
    }

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(null)]
    public IPS7Lnk.Advanced.PlcAddress Address {
        get {
            return address;
        }
        set {
            // Null is refused, and assigning the same address does not reload the editor.
            Lorvirix.Guard.DenyNull(value, StartupVerifier.app(-867750187), false);
            if (address != value) {
                address = value;
                editor.SetAddress(address);
            }
        }
    }

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(null)]
    public System.Nullable<IPS7Lnk.Advanced.PlcRawType> RawType {
        get {
            return rawType;
        }
        set {
            if (rawType != value) {
                rawType = value;
                System.Nullable<PlcAddressEditor.DataWidth> width = null;
                if (rawType.HasValue) {
                    // The raw type is mapped to the editor's width by numeric value through a
                    // plain enum cast.
                    width = (PlcAddressEditor.DataWidth)rawType.Value;
                }
                editor.RestrictDataWidth(width);
            }
        }
    }

    protected override void OnClosed(System.Windows.Forms.ToolStripDropDownClosedEventArgs e) {
        if (e.CloseReason == System.Windows.Forms.ToolStripDropDownCloseReason.ItemClicked && address != null) {
            address = editor.GetAddress();
        } else if (address != null) {
            // A discarded edit is not shown again when the popup reopens for the same address.
            editor.SetAddress(address);
        }
        base.OnClosed(e);
    }
}
