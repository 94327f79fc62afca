/// <summary>
/// Edits one variable's PLC address in a drop-down popup that hosts a PlcAddressEditor. Setting
/// Variable loads that variable's address into the editor. A close caused by an item click writes
/// the editor's address back to the variable, and any other close reloads the stored address so the
/// edit is dropped.
/// </summary>
internal sealed class AddressPopup : Lorvirix.UI.WinForms.Popup
{
    private PlcAddressEditor editor;
    private VariableViewModel variable;
    public AddressPopup()
    {
        editor = new PlcAddressEditor();
        Content = editor;
    }
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(null)]
    public VariableViewModel Variable
    {
        get
        {
            return variable;
        }
        set
        {
            Lorvirix.Guard.DenyNull(value, StartupVerifier.app(-867750187), false);
            // Setting the same instance again leaves the editor's current contents as they are.
            if (!object.ReferenceEquals(variable, value))
            {
                variable = value;
                editor.SetAddress(variable.Address);
            }
        }
    }
    protected override void OnClosed(System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
    {
        if (e.CloseReason == System.Windows.Forms.ToolStripDropDownCloseReason.ItemClicked && !object.ReferenceEquals(variable, null))
        {
            variable.Address = editor.GetAddress();
        }
        else if (!object.ReferenceEquals(variable, null))
        {
            // A discarded edit is not shown again when the popup reopens for the same variable.
            editor.SetAddress(variable.Address);
        }
        base.OnClosed(e);
    }
}
