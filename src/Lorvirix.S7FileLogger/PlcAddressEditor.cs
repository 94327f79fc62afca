/*
 * Popup control for editing one PLC address through an area box, a data block number, a width box,
 * a byte index and a bit number. SetAddress loads an address into the controls with change
 * handling suppressed, and GetAddress builds a new address from them. UpdateControlStates enables
 * the block number only for data blocks and the bit number only for bits. RestrictDataWidth can
 * lock the width to one value, which SetAddress then keeps. OK and Cancel close the popup through
 * the Close event, and the control relocalizes when it gets a parent and when the culture changes.
 */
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
    /// <summary>
    /// The last address passed to SetAddress; GetAddress builds a fresh value from the controls
    /// instead of reading this.
    /// </summary>
    private PlcAddress address;
    /// <summary>
    /// True while SetAddress fills the controls, so OnValueChanged skips its refresh and a single
    /// refresh runs at the end.
    /// </summary>
    private bool isUpdating;
    /// <summary>
    /// Width restriction from RestrictDataWidth; null lets the user pick any width.
    /// </summary>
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

        // Relocalizes on every later culture change, in addition to the pass in OnParentChanged.
        LocalizationManager.CultureChanged += new EventHandler(this.OnCultureChanged);
    }

    public event EventHandler<PopupCloseEventArgs> Close;

    protected override void OnParentChanged(EventArgs e)
    {
        base.OnParentChanged(e);
        ControlExtension.Localize(this);
    }

    /// <summary>
    /// Loads an address into the controls; the width stays as restricted when a restriction is set.
    /// </summary>
    internal void SetAddress(PlcAddress value)
    {
        this.address = value;
        this.isUpdating = true;
        try
        {
            // MemoryArea members are matched to the operand type by name, so an operand type with
            // no MemoryArea member of the same name makes Enum.Parse throw.
            this.area_ComboBox.SelectedValue = (MemoryArea)Enum.Parse(typeof(MemoryArea), value.OperandType.ToString());
            this.dbNr_NumericUpDown.Value = value.OperandNumber;
            // A width restriction wins over the address's own raw type; the raw type is cast to
            // DataWidth by number.
            this.type_ComboBox.SelectedValue = this.dataWidth ?? (DataWidth)value.RawType;
            this.index_NumericUpDown.Value = value.ByteNumber;
            // A negative bit number is shown as 0.
            this.flagBit_ComboBox.Value = Math.Max(0, value.BitNumber);
        }
        finally
        {
            // Reset in finally so that a failing assignment cannot leave change handling switched
            // off.
            this.isUpdating = false;
        }
        // One state refresh after all the controls hold the new values.
        this.UpdateControlStates();
    }

    /// <summary>
    /// Restricts the width to one value (the width box is then locked); null lifts the restriction.
    /// </summary>
    internal void RestrictDataWidth(DataWidth? width)
    {
        this.dataWidth = width;
        if (width.HasValue)
        {
            this.type_ComboBox.SelectedValue = width.Value;
        }
        // The width box stays locked while a restriction is in force and unlocks when it is
        // lifted.
        this.type_ComboBox.Enabled = !width.HasValue;
        this.UpdateControlStates();
    }

    /// <summary>
    /// Builds the address the controls show; only data blocks carry a number, only bits a bit.
    /// </summary>
    internal PlcAddress GetAddress()
    {
        // The reverse of SetAddress: the area maps back to the operand type by member name, and
        // the width maps to the raw type by number.
        PlcOperandType operandType = (PlcOperandType)Enum.Parse(typeof(PlcOperandType), ((MemoryArea)this.area_ComboBox.SelectedValue).ToString());
        PlcRawType rawType = (PlcRawType)(DataWidth)this.type_ComboBox.SelectedValue;
        int byteNumber = (int)this.index_NumericUpDown.Value;
        int bitNumber = (int)this.flagBit_ComboBox.Value;

        // The block number is passed only for data blocks and the bit number only for bits, one
        // constructor per case; DB 10, Bit, byte 4, bit 3 uses the five-argument overload.
        if (operandType == PlcOperandType.DataBlock)
        {
            if (rawType == PlcRawType.Bit)
            {
                return new PlcAddress(operandType, (int)this.dbNr_NumericUpDown.Value, rawType, byteNumber, bitNumber);
            }
            return new PlcAddress(operandType, (int)this.dbNr_NumericUpDown.Value, rawType, byteNumber);
        }
        if (rawType == PlcRawType.Bit)
        {
            return new PlcAddress(operandType, rawType, byteNumber, bitNumber);
        }
        return new PlcAddress(operandType, rawType, byteNumber);
    }

    private void UpdateControlStates()
    {
        // The is checks turn a null or non-enum SelectedValue, such as before binding, into false
        // instead of throwing.
        bool isDataBlock = this.area_ComboBox.SelectedValue is MemoryArea && (MemoryArea)this.area_ComboBox.SelectedValue == MemoryArea.DataBlock;
        bool isBit = this.type_ComboBox.SelectedValue is DataWidth && (DataWidth)this.type_ComboBox.SelectedValue == DataWidth.Bit;

        this.dbNr_Label.Enabled = isDataBlock;
        this.dbNr_NumericUpDown.Enabled = isDataBlock;
        this.flagBit_Label.Enabled = isBit;
        this.flagBit_ComboBox.Enabled = isBit;
    }

    private void OnValueChanged(object sender, EventArgs e)
    {
        if (!this.isUpdating)
        {
            this.UpdateControlStates();
        }
    }

    private void OnButtonClick(object sender, EventArgs e)
    {
        // OK closes the popup with an item click (the edit is taken), Cancel discards it.
        DialogResult result = (sender == this.ok_Button || sender == this.ok_Label) ? DialogResult.OK : DialogResult.Cancel;
        // The handler is copied before the null check so an unsubscribe between the check and the
        // call cannot null it.
        EventHandler<PopupCloseEventArgs> handler = this.Close;
        if (handler != null)
        {
            handler(this, new PopupCloseEventArgs(result));
        }
    }

    private void OnCultureChanged(object sender, EventArgs e)
    {
        ControlExtension.Localize(this);
    }

    private void InitializeView()
    {
        // Bound through Name and Value, so SelectedValue holds enum members, which the rest of the
        // class casts to.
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
    /// Member names must match the PlcOperandType names, since SetAddress and GetAddress convert
    /// between the two by name.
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

    /// <summary>
    /// Numeric values must line up with PlcRawType, since the two are cast to each other by number.
    /// </summary>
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
