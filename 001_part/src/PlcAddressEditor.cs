using System;
using System.ComponentModel;
using System.Windows.Forms;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.UI.WinForms;

internal sealed partial class PlcAddressEditor : UserControl, INotifyPopupClose
{
    private PlcAddress address;
    private bool isUpdating;
    private DataWidth? dataWidth;
    private IContainer components;
    private TableLayoutPanel tablePanel;
    private Label flagBit_Label;
    private Label dbNr_Label;
    private Label index_Label;
    private Label area_Label;
    private Label ok_Label;
    private Label cancel_Label;
    private LorvirixNumericUpDown dbNr_NumericUpDown;
    private LorvirixNumericUpDown index_NumericUpDown;
    private ComboBox type_ComboBox;
    private ComboBox area_ComboBox;
    private LorvirixNumericUpDown flagBit_ComboBox;
    private Panel buttonsPanel;
    private Button ok_Button;
    private Button cancel_Button;

    public PlcAddressEditor()
    {
        this.InitializeComponent();
        this.InitializeView();

        // Static event subscription keeps this control reachable until it is removed; relabels the
        // control when the language changes.
        LocalizationManager.CultureChanged += new EventHandler(this.OnCultureChanged);
    }

    public event EventHandler<PopupCloseEventArgs> Close;

    protected override void OnParentChanged(EventArgs e)
    {
        base.OnParentChanged(e);
        // Localizes on reparenting, since texts can only be resolved once the control sits in a
        // parent.
        ControlExtension.Localize(this);
    }

    private void InitializeView()
    {
        // Combo boxes bind to enum lists; "Name" shows the EnumMemberName text and "Value" yields
        // the enum member.
        this.area_ComboBox.DataSource = new EnumBindingList<MemoryArea>();
        this.area_ComboBox.DisplayMember = "Name";
        this.area_ComboBox.ValueMember = "Value";

        this.type_ComboBox.DataSource = new EnumBindingList<DataWidth>();
        this.type_ComboBox.DisplayMember = "Name";
        this.type_ComboBox.ValueMember = "Value";
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Display names use the German S7 mnemonics (E, A, M, Z, T) next to English terms; numeric
    /// values order the combo box entries.
    /// </summary>
    internal enum MemoryArea
    {
        [EnumMemberName("E (Input)")]
        Input = 0,
        [EnumMemberName("PE (Periphery Input)")]
        PeripheryInput = 1,
        [EnumMemberName("A (Output)")]
        Output = 2,
        [EnumMemberName("PA (Periphery Output)")]
        PeripheryOutput = 3,
        [EnumMemberName("M (Flag)")]
        Flag = 4,
        [EnumMemberName("DB (Data Block)")]
        DataBlock = 5,
        [EnumMemberName("Z (Counter)")]
        Counter = 6,
        [EnumMemberName("T (Timer)")]
        Timer = 7,
    }

    internal enum DataWidth
    {
        [EnumMemberName("Bit")]
        Bit = 0,
        [EnumMemberName("Byte")]
        Byte = 1,
        [EnumMemberName("Word")]
        Word = 2,
        [EnumMemberName("DWord")]
        DWord = 3,
        [EnumMemberName("LWord")]
        LWord = 4,
    }
}
