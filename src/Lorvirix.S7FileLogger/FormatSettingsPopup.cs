/*
 * Edits a private clone of a DataFormatter through a panel of format radio buttons, text boxes,
 * drop-downs and a number box, and shows a live sample of the result. SetFormatSettings clones the
 * caller's object and pushes it into the controls with update(false). From then on, every control
 * change goes through option_CheckedChanged, which writes the new value into the clone and
 * refreshes the view. The OK and Cancel buttons raise Close with a DialogResult, and the caller
 * then takes a fresh copy of the edits from GetFormatSettings.
 */
using System;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

sealed partial class FormatSettingsPopup : UserControl, INotifyPopupClose
{
	/// <summary>
	/// Working copy that all edits go into; it stays null until SetFormatSettings runs, and
	/// option_CheckedChanged ignores every event while it is null.
	/// </summary>
	DataFormatter format;

	public event EventHandler<PopupCloseEventArgs> Close;

	public FormatSettingsPopup()
	{
		InitializeComponent();
		// Binds the three drop-downs after the designer has wired their change events; format is
		// still null here, so events raised by the binding are ignored.
		InitializeView();

		// The handler stays subscribed until the popup is disposed, and each culture change
		// relocalizes the popup.
		Lorvirix.Globalization.LocalizationManager.CultureChanged += LocalizationManager_CultureChanged;
		Disposed += (sender, e) => Lorvirix.Globalization.LocalizationManager.CultureChanged -= LocalizationManager_CultureChanged;
	}

	/// <summary>
	/// This returns a copy of the popup's working copy, edits included. The caller reads it after
	/// Close reports OK.
	/// </summary>
	public DataFormatter GetFormatSettings()
	{
		// Yields null if SetFormatSettings has not been called yet.
		return format == null ? null : format.CloneFormat();
	}

	public void SetFormatSettings(DataFormatter value)
	{
		Lorvirix.Guard.DenyNull(value, nameof(value), false);

		// The field only ever holds a clone, so an object obtained from GetFormatSettings is a
		// different reference and is still reloaded into the controls.
		if(!ReferenceEquals(format, value)) {
			format = value.CloneFormat();

			update(false);
		}
	}

	protected void RaiseClose(PopupCloseEventArgs e)
	{
		Close?.Invoke(this, e);
	}

	protected override void OnParentChanged(EventArgs e)
	{
		base.OnParentChanged(e);

		// Applies the current culture's texts once the popup has been placed in a host.
		this.Localize();
	}

	private void LocalizationManager_CultureChanged(object sender, EventArgs e)
	{
		this.Localize();
	}

	private void button_ok_Click(object sender, EventArgs e)
	{
		// Both buttons share this handler, and the sender picks the result: button_ok reports OK
		// and button_cancel reports Cancel.
		if(ReferenceEquals(sender, button_ok)) {
			RaiseClose(new PopupCloseEventArgs(DialogResult.OK));
		} else if(ReferenceEquals(sender, button_cancel)) {
			RaiseClose(new PopupCloseEventArgs(DialogResult.Cancel));
		}
	}

	private void option_CheckedChanged(object sender, EventArgs e)
	{
		// Guards the events raised by InitializeComponent and InitializeView before any formatter
		// has been set.
		if(format == null) {
			return;
		}

		// The Decimal radio button and the order drop-down share one branch because either can
		// change whether the decimal-places controls are usable.
		if(ReferenceEquals(sender, radioButton_Decimal) || ReferenceEquals(sender, obj_order_list)) {
			if(ReferenceEquals(sender, radioButton_Decimal)) {
				// A radio button that loses its check also raises this event; only the newly
				// checked one changes FormatType, and the unchecked one just disables its editors.
				// For example, switching from Bool to Date disables both Bool text boxes and sets
				// FormatType to Date.
				if(radioButton_Decimal.Checked) {
					format.FormatType = FormatType.Decimal;
				}
				obj_order_list.Enabled = radioButton_Decimal.Checked;
			} else if(ReferenceEquals(sender, obj_order_list)) {
				format.DecimalFormat = (DecimalFormat)obj_order_list.SelectedValue;
			}

			DecimalFormat decFormat = format.DecimalFormat;
			// Places can be edited only for decimal formats other than Default and UFixed; with
			// Default selected, the places box stays disabled even while Decimal is checked.
			var hasPlaces = (decFormat != DecimalFormat.Default) && (decFormat != DecimalFormat.UFixed);
			label_FixedPoint.Enabled   = hasPlaces && radioButton_Decimal.Checked;
			obj_point_list.Enabled = hasPlaces && radioButton_Decimal.Checked;
		} else if(ReferenceEquals(sender, obj_point_list)) {
			// The designer caps this control at 32, so the value fits in an int.
			format.DecimalPlaces = (int)obj_point_list.Value;
		} else if(ReferenceEquals(sender, radioButton_String)) {
			if(radioButton_String.Checked) {
				format.FormatType = FormatType.String;
			}
			label_StringFormat.Enabled = radioButton_String.Checked;
		} else if(ReferenceEquals(sender, radioButton_Char)) {
			if(radioButton_Char.Checked) {
				format.FormatType = FormatType.Character;
			}
			label_CharFormat.Enabled = radioButton_Char.Checked;
		} else if(ReferenceEquals(sender, radioButton_Bool)) {
			if(radioButton_Bool.Checked) {
				format.FormatType = FormatType.Boolean;
			}
			obj_trueFormat_text.Enabled   = radioButton_Bool.Checked;
			obj_falseFormat_text.Enabled  = radioButton_Bool.Checked;
		} else if(ReferenceEquals(sender, obj_trueFormat_text)) {
			format.TrueText = obj_trueFormat_text.Text;
		} else if(ReferenceEquals(sender, obj_falseFormat_text)) {
			format.FalseText = obj_falseFormat_text.Text;
		} else if(ReferenceEquals(sender, radioButton_DateFormat)) {
			if(radioButton_DateFormat.Checked) {
				format.FormatType = FormatType.Date;
			}
			obj_dateFormat_text.Enabled  = radioButton_DateFormat.Checked;
		} else if(ReferenceEquals(sender, obj_dateFormat_text)) {
			format.ShortDatePattern = obj_dateFormat_text.Text;
		} else if(ReferenceEquals(sender, radioButton_TimeFormat)) {
			if(radioButton_TimeFormat.Checked) {
				format.FormatType = FormatType.Time;
			}
			obj_timeFormat_text.Enabled    = radioButton_TimeFormat.Checked;
		} else if(ReferenceEquals(sender, obj_timeFormat_text)) {
			format.LongTimePattern = obj_timeFormat_text.Text;
		} else if(ReferenceEquals(sender, radioButton_DateTimeFormat)) {
			if(radioButton_DateTimeFormat.Checked) {
				format.FormatType = FormatType.DateTime;
			}
			obj_dateTimeFormat_text.Enabled  = radioButton_DateTimeFormat.Checked;
		} else if(ReferenceEquals(sender, obj_dateTimeFormat_text)) {
			format.DateTimePattern = obj_dateTimeFormat_text.Text;
		} else if(ReferenceEquals(sender, radioButton_Binary)) {
			if(radioButton_Binary.Checked) {
				format.FormatType = FormatType.Binary;
			}
			obj_binOrder_list.Enabled = radioButton_Binary.Checked;
		} else if(ReferenceEquals(sender, obj_binOrder_list)) {
			format.BinaryFormat = (BinaryFormat)obj_binOrder_list.SelectedValue;
		} else if(ReferenceEquals(sender, radioButton_Hexadecimal)) {
			if(radioButton_Hexadecimal.Checked) {
				format.FormatType = FormatType.Hexadecimal;
			}
			obj_hexOrder_list.Enabled = radioButton_Hexadecimal.Checked;
		} else if(ReferenceEquals(sender, obj_hexOrder_list)) {
			format.HexadecimalFormat = (HexadecimalFormat)obj_hexOrder_list.SelectedValue;
		} else if(ReferenceEquals(sender, obj_thousanSeparator_text)) {
			format.Separator = obj_thousanSeparator_text.Text;
		} else if(ReferenceEquals(sender, obj_showTypeName_chk)) {
			format.JoinArrays = obj_showTypeName_chk.Checked;
		}

		// A radio button change refreshes only the sample line. Every other sender triggers a full
		// refresh, which rewrites all controls from format.
		update(sender is RadioButton);
	}

	private void InitializeView()
	{
		// Each drop-down lists the enum's members by DisplayName, and SelectedValue returns the
		// enum value that option_CheckedChanged casts back.
		obj_order_list.DataSource        = new EnumBindingList<DecimalFormat>();
		obj_order_list.DisplayMember     = "DisplayName";
		obj_order_list.ValueMember       = "Value";
		obj_binOrder_list.DataSource     = new EnumBindingList<BinaryFormat>();
		obj_binOrder_list.DisplayMember  = "DisplayName";
		obj_binOrder_list.ValueMember    = "Value";
		obj_hexOrder_list.DataSource     = new EnumBindingList<HexadecimalFormat>();
		obj_hexOrder_list.DisplayMember  = "DisplayName";
		obj_hexOrder_list.ValueMember    = "Value";
	}

	private void update(bool sampleOnly)
	{
		// The sample is updated before the early return, so it reflects format for both radio and
		// non-radio changes.
		label_formatSample.Text = format.ToString();

		if(sampleOnly) {
			return;
		}

		// Assigning these values can raise the controls' change events, which re-enter
		// option_CheckedChanged and write the same values back into format.
		obj_order_list.SelectedValue         = format.DecimalFormat;
		obj_point_list.Value                 = format.DecimalPlaces;
		obj_trueFormat_text.Text             = format.TrueText;
		obj_falseFormat_text.Text            = format.FalseText;
		obj_dateFormat_text.Text             = format.ShortDatePattern;
		obj_timeFormat_text.Text             = format.LongTimePattern;
		obj_dateTimeFormat_text.Text         = format.DateTimePattern;
		obj_binOrder_list.SelectedValue      = format.BinaryFormat;
		obj_hexOrder_list.SelectedValue      = format.HexadecimalFormat;

		var type = format.FormatType;

		// Each of the nine radio buttons is compared against a different FormatType, so at most
		// one ends up checked, and each one enables or disables only its own editors.
		radioButton_Decimal.Checked           = (type == FormatType.Decimal);
		obj_order_list.Enabled                = radioButton_Decimal.Checked;

		DecimalFormat decFormat = format.DecimalFormat;
		// Uses the same rule as the Decimal branch of option_CheckedChanged, so a full refresh and
		// a single edit leave the places controls in the same state.
		var hasPlaces = (decFormat != DecimalFormat.Default) && (decFormat != DecimalFormat.UFixed);
		label_FixedPoint.Enabled              = hasPlaces && radioButton_Decimal.Checked;
		obj_point_list.Enabled            = hasPlaces && radioButton_Decimal.Checked;

		radioButton_String.Checked            = (type == FormatType.String);
		label_StringFormat.Enabled            = radioButton_String.Checked;

		radioButton_Char.Checked              = (type == FormatType.Character);
		label_CharFormat.Enabled              = radioButton_Char.Checked;

		radioButton_Bool.Checked              = (type == FormatType.Boolean);
		obj_trueFormat_text.Enabled           = radioButton_Bool.Checked;
		obj_falseFormat_text.Enabled          = radioButton_Bool.Checked;

		radioButton_DateFormat.Checked        = (type == FormatType.Date);
		obj_dateFormat_text.Enabled           = radioButton_DateFormat.Checked;

		radioButton_TimeFormat.Checked        = (type == FormatType.Time);
		obj_timeFormat_text.Enabled           = radioButton_TimeFormat.Checked;
		
		radioButton_DateTimeFormat.Checked    = (type == FormatType.DateTime);
		obj_dateTimeFormat_text.Enabled       = radioButton_DateTimeFormat.Checked;
		
		radioButton_Binary.Checked            = (type == FormatType.Binary);
		obj_binOrder_list.Enabled             = radioButton_Binary.Checked;
		
		radioButton_Hexadecimal.Checked       = (type == FormatType.Hexadecimal);
		obj_hexOrder_list.Enabled             = radioButton_Hexadecimal.Checked;

		// The general settings are refreshed last and do not depend on the selected format type.
		obj_thousanSeparator_text.Text        = format.Separator;
		obj_showTypeName_chk.Checked          = format.JoinArrays;
	}
}
