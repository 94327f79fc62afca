using Lorvirix.UI.WinForms;

sealed partial class FormatSettingsPopup
{
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_content;
	private System.Windows.Forms.Button button_ok;
	private System.Windows.Forms.Button button_cancel;
	private System.Windows.Forms.Label label_formatSample;
	private System.Windows.Forms.RadioButton radioButton_Decimal;
	private System.Windows.Forms.RadioButton radioButton_String;
	private System.Windows.Forms.ComboBox obj_order_list;
	private System.Windows.Forms.RadioButton radioButton_Char;
	private System.Windows.Forms.ComboBox obj_hexOrder_list;
	private System.Windows.Forms.RadioButton radioButton_Hexadecimal;
	private System.Windows.Forms.RadioButton radioButton_Binary;
	private System.Windows.Forms.RadioButton radioButton_DateTimeFormat;
	private System.Windows.Forms.TextBox obj_dateTimeFormat_text;
	private System.Windows.Forms.RadioButton radioButton_TimeFormat;
	private System.Windows.Forms.TextBox obj_timeFormat_text;
	private System.Windows.Forms.RadioButton radioButton_DateFormat;
	private System.Windows.Forms.TextBox obj_dateFormat_text;
	private System.Windows.Forms.RadioButton radioButton_Bool;
	private System.Windows.Forms.TextBox obj_falseFormat_text;
	private System.Windows.Forms.Label label_FixedPoint;
	private LorvirixNumericUpDown obj_point_list;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.TextBox obj_trueFormat_text;
	private System.Windows.Forms.ComboBox obj_binOrder_list;
	private System.Windows.Forms.Label label_StringFormat;
	private System.Windows.Forms.Label label_CharFormat;
	private System.Windows.Forms.Label label_6;
	private System.Windows.Forms.TextBox obj_thousanSeparator_text;
	private System.Windows.Forms.Label label_7;
	private System.Windows.Forms.CheckBox obj_showTypeName_chk;

	protected override void Dispose(bool disposing)
	{
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.tableLayoutPanel_content    = new System.Windows.Forms.TableLayoutPanel();
		this.label_formatSample          = new System.Windows.Forms.Label();
		this.obj_order_list              = new System.Windows.Forms.ComboBox();
		this.radioButton_Decimal         = new System.Windows.Forms.RadioButton();
		this.label_FixedPoint            = new System.Windows.Forms.Label();
		this.obj_hexOrder_list           = new System.Windows.Forms.ComboBox();
		this.radioButton_Hexadecimal     = new System.Windows.Forms.RadioButton();
		this.radioButton_Binary          = new System.Windows.Forms.RadioButton();
		this.radioButton_DateTimeFormat  = new System.Windows.Forms.RadioButton();
		this.obj_dateTimeFormat_text     = new System.Windows.Forms.TextBox();
		this.radioButton_TimeFormat      = new System.Windows.Forms.RadioButton();
		this.obj_timeFormat_text         = new System.Windows.Forms.TextBox();
		this.radioButton_DateFormat      = new System.Windows.Forms.RadioButton();
		this.obj_dateFormat_text         = new System.Windows.Forms.TextBox();
		this.radioButton_Bool            = new System.Windows.Forms.RadioButton();
		this.radioButton_String          = new System.Windows.Forms.RadioButton();
		this.radioButton_Char            = new System.Windows.Forms.RadioButton();
		this.obj_falseFormat_text        = new System.Windows.Forms.TextBox();
		this.obj_point_list          = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
		this.obj_trueFormat_text         = new System.Windows.Forms.TextBox();
		this.panel1                      = new System.Windows.Forms.Panel();
		this.button_cancel               = new System.Windows.Forms.Button();
		this.button_ok                   = new System.Windows.Forms.Button();
		this.obj_binOrder_list           = new System.Windows.Forms.ComboBox();
		this.label_StringFormat          = new System.Windows.Forms.Label();
		this.label_CharFormat            = new System.Windows.Forms.Label();
		this.label_6                     = new System.Windows.Forms.Label();
		this.label_7                     = new System.Windows.Forms.Label();
		this.obj_thousanSeparator_text   = new System.Windows.Forms.TextBox();
		this.obj_showTypeName_chk        = new System.Windows.Forms.CheckBox();
		this.tableLayoutPanel_content.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.obj_point_list).BeginInit();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanel_content
		// 
		this.tableLayoutPanel_content.ColumnCount = 4;
		this.tableLayoutPanel_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tableLayoutPanel_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tableLayoutPanel_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tableLayoutPanel_content.Controls.Add(this.label_formatSample, 0, 0);
		this.tableLayoutPanel_content.Controls.Add(this.obj_order_list, 1, 1);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_Decimal, 0, 1);
		this.tableLayoutPanel_content.Controls.Add(this.label_FixedPoint, 1, 2);
		this.tableLayoutPanel_content.Controls.Add(this.obj_hexOrder_list, 1, 14);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_Hexadecimal, 0, 14);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_Binary, 0, 13);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_DateTimeFormat, 0, 11);
		this.tableLayoutPanel_content.Controls.Add(this.obj_dateTimeFormat_text, 1, 11);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_TimeFormat, 0, 10);
		this.tableLayoutPanel_content.Controls.Add(this.obj_timeFormat_text, 1, 10);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_DateFormat, 0, 9);
		this.tableLayoutPanel_content.Controls.Add(this.obj_dateFormat_text, 1, 9);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_Bool, 0, 7);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_String, 0, 4);
		this.tableLayoutPanel_content.Controls.Add(this.obj_point_list, 3, 2);
		this.tableLayoutPanel_content.Controls.Add(this.obj_trueFormat_text, 1, 7);
		this.tableLayoutPanel_content.Controls.Add(this.obj_falseFormat_text, 3, 7);
		this.tableLayoutPanel_content.Controls.Add(this.panel1, 3, 19);
		this.tableLayoutPanel_content.Controls.Add(this.obj_binOrder_list, 1, 13);
		this.tableLayoutPanel_content.Controls.Add(this.radioButton_Char, 0, 5);
		this.tableLayoutPanel_content.Controls.Add(this.label_StringFormat, 1, 4);
		this.tableLayoutPanel_content.Controls.Add(this.label_CharFormat, 1, 5);
		this.tableLayoutPanel_content.Controls.Add(this.label_6, 0, 16);
		this.tableLayoutPanel_content.Controls.Add(this.obj_thousanSeparator_text, 1, 16);
		this.tableLayoutPanel_content.Controls.Add(this.label_7, 1, 17);
		this.tableLayoutPanel_content.Controls.Add(this.obj_showTypeName_chk, 2, 16);
		this.tableLayoutPanel_content.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel_content.Location = new System.Drawing.Point(5, 5);
		this.tableLayoutPanel_content.Name = "tableLayoutPanel_content";
		this.tableLayoutPanel_content.RowCount = 22;
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanel_content.Size = new System.Drawing.Size(290, 430);
		this.tableLayoutPanel_content.TabIndex = 0;
		// 
		// label_formatSample
		// 
		this.label_formatSample.BackColor = System.Drawing.SystemColors.ActiveCaption;
		this.tableLayoutPanel_content.SetColumnSpan(this.label_formatSample, 4);
		this.label_formatSample.Dock = System.Windows.Forms.DockStyle.Fill;
		this.label_formatSample.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.label_formatSample.Location = new System.Drawing.Point(0, 0);
		this.label_formatSample.Margin = new System.Windows.Forms.Padding(0);
		this.label_formatSample.Name = "label_formatSample";
		this.label_formatSample.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
		this.label_formatSample.Size = new System.Drawing.Size(290, 20);
		this.label_formatSample.TabIndex = 12;
		this.label_formatSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// obj_order_list
		// 
		this.obj_order_list.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_order_list, 3);
		this.obj_order_list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.obj_order_list.FormattingEnabled = true;
		this.obj_order_list.Location = new System.Drawing.Point(80, 23);
		this.obj_order_list.Name = "obj_order_list";
		this.obj_order_list.Size = new System.Drawing.Size(207, 21);
		this.obj_order_list.TabIndex = 1;
		this.obj_order_list.SelectedValueChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_Decimal
		// 
		this.radioButton_Decimal.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_Decimal.AutoSize = true;
		this.radioButton_Decimal.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_Decimal.Location = new System.Drawing.Point(29, 25);
		this.radioButton_Decimal.Name = "radioButton_Decimal";
		this.radioButton_Decimal.Size = new System.Drawing.Size(45, 17);
		this.radioButton_Decimal.TabIndex = 0;
		this.radioButton_Decimal.TabStop = true;
		this.radioButton_Decimal.Text = "Dez.";
		this.radioButton_Decimal.UseVisualStyleBackColor = true;
		this.radioButton_Decimal.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// label_FixedPoint
		// 
		this.label_FixedPoint.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.label_FixedPoint.AutoSize = true;
		this.tableLayoutPanel_content.SetColumnSpan(this.label_FixedPoint, 2);
		this.label_FixedPoint.Location = new System.Drawing.Point(138, 53);
		this.label_FixedPoint.Name = "label_FixedPoint";
		this.label_FixedPoint.Size = new System.Drawing.Size(42, 13);
		this.label_FixedPoint.TabIndex = 2;
		this.label_FixedPoint.Text = "Stellen:";
		// 
		// obj_hexOrder_list
		// 
		this.obj_hexOrder_list.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_hexOrder_list, 3);
		this.obj_hexOrder_list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.obj_hexOrder_list.FormattingEnabled = true;
		this.obj_hexOrder_list.Location = new System.Drawing.Point(80, 293);
		this.obj_hexOrder_list.Name = "obj_hexOrder_list";
		this.obj_hexOrder_list.Size = new System.Drawing.Size(207, 21);
		this.obj_hexOrder_list.TabIndex = 20;
		this.obj_hexOrder_list.SelectedValueChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_Hexadecimal
		// 
		this.radioButton_Hexadecimal.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_Hexadecimal.AutoSize = true;
		this.radioButton_Hexadecimal.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_Hexadecimal.Location = new System.Drawing.Point(30, 295);
		this.radioButton_Hexadecimal.Name = "radioButton_Hexadecimal";
		this.radioButton_Hexadecimal.Size = new System.Drawing.Size(44, 17);
		this.radioButton_Hexadecimal.TabIndex = 19;
		this.radioButton_Hexadecimal.TabStop = true;
		this.radioButton_Hexadecimal.Text = "Hex.";
		this.radioButton_Hexadecimal.UseVisualStyleBackColor = true;
		this.radioButton_Hexadecimal.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_Binary
		// 
		this.radioButton_Binary.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_Binary.AutoSize = true;
		this.radioButton_Binary.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_Binary.Location = new System.Drawing.Point(34, 268);
		this.radioButton_Binary.Name = "radioButton_Binary";
		this.radioButton_Binary.Size = new System.Drawing.Size(40, 17);
		this.radioButton_Binary.TabIndex = 17;
		this.radioButton_Binary.TabStop = true;
		this.radioButton_Binary.Text = "Bin.";
		this.radioButton_Binary.UseVisualStyleBackColor = true;
		this.radioButton_Binary.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_DateTimeFormat
		// 
		this.radioButton_DateTimeFormat.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_DateTimeFormat.AutoSize = true;
		this.radioButton_DateTimeFormat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_DateTimeFormat.Location = new System.Drawing.Point(3, 231);
		this.radioButton_DateTimeFormat.Name = "radioButton_DateTimeFormat";
		this.radioButton_DateTimeFormat.Size = new System.Drawing.Size(71, 17);
		this.radioButton_DateTimeFormat.TabIndex = 15;
		this.radioButton_DateTimeFormat.TabStop = true;
		this.radioButton_DateTimeFormat.Text = "Dat./Zeit:";
		this.radioButton_DateTimeFormat.UseVisualStyleBackColor = true;
		this.radioButton_DateTimeFormat.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_dateTimeFormat_text
		// 
		this.obj_dateTimeFormat_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_dateTimeFormat_text, 3);
		this.obj_dateTimeFormat_text.Location = new System.Drawing.Point(80, 230);
		this.obj_dateTimeFormat_text.Name = "obj_dateTimeFormat_text";
		this.obj_dateTimeFormat_text.Size = new System.Drawing.Size(207, 20);
		this.obj_dateTimeFormat_text.TabIndex = 16;
		this.obj_dateTimeFormat_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_TimeFormat
		// 
		this.radioButton_TimeFormat.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_TimeFormat.AutoSize = true;
		this.radioButton_TimeFormat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_TimeFormat.Location = new System.Drawing.Point(26, 205);
		this.radioButton_TimeFormat.Name = "radioButton_TimeFormat";
		this.radioButton_TimeFormat.Size = new System.Drawing.Size(48, 17);
		this.radioButton_TimeFormat.TabIndex = 13;
		this.radioButton_TimeFormat.TabStop = true;
		this.radioButton_TimeFormat.Text = "Zeit:";
		this.radioButton_TimeFormat.UseVisualStyleBackColor = true;
		this.radioButton_TimeFormat.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_timeFormat_text
		// 
		this.obj_timeFormat_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_timeFormat_text, 3);
		this.obj_timeFormat_text.Location = new System.Drawing.Point(80, 204);
		this.obj_timeFormat_text.Name = "obj_timeFormat_text";
		this.obj_timeFormat_text.Size = new System.Drawing.Size(207, 20);
		this.obj_timeFormat_text.TabIndex = 14;
		this.obj_timeFormat_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_DateFormat
		// 
		this.radioButton_DateFormat.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_DateFormat.AutoSize = true;
		this.radioButton_DateFormat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_DateFormat.Location = new System.Drawing.Point(26, 179);
		this.radioButton_DateFormat.Name = "radioButton_DateFormat";
		this.radioButton_DateFormat.Size = new System.Drawing.Size(48, 17);
		this.radioButton_DateFormat.TabIndex = 11;
		this.radioButton_DateFormat.TabStop = true;
		this.radioButton_DateFormat.Text = "Dat.:";
		this.radioButton_DateFormat.UseVisualStyleBackColor = true;
		this.radioButton_DateFormat.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_dateFormat_text
		// 
		this.obj_dateFormat_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_dateFormat_text, 3);
		this.obj_dateFormat_text.Location = new System.Drawing.Point(80, 178);
		this.obj_dateFormat_text.Name = "obj_dateFormat_text";
		this.obj_dateFormat_text.Size = new System.Drawing.Size(207, 20);
		this.obj_dateFormat_text.TabIndex = 12;
		this.obj_dateFormat_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_Bool
		// 
		this.radioButton_Bool.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_Bool.AutoSize = true;
		this.radioButton_Bool.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_Bool.Location = new System.Drawing.Point(28, 143);
		this.radioButton_Bool.Name = "radioButton_Bool";
		this.radioButton_Bool.Size = new System.Drawing.Size(46, 17);
		this.radioButton_Bool.TabIndex = 8;
		this.radioButton_Bool.TabStop = true;
		this.radioButton_Bool.Text = "Bool:";
		this.radioButton_Bool.UseVisualStyleBackColor = true;
		this.radioButton_Bool.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_String
		// 
		this.radioButton_String.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_String.AutoSize = true;
		this.radioButton_String.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_String.Location = new System.Drawing.Point(22, 86);
		this.radioButton_String.Name = "radioButton_String";
		this.radioButton_String.Size = new System.Drawing.Size(52, 17);
		this.radioButton_String.TabIndex = 4;
		this.radioButton_String.TabStop = true;
		this.radioButton_String.Text = "String:";
		this.radioButton_String.UseVisualStyleBackColor = true;
		this.radioButton_String.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_point_list
		// 
		this.obj_point_list.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.obj_point_list.AutoSize = true;
		this.obj_point_list.Location = new System.Drawing.Point(186, 50);
		this.obj_point_list.Maximum = new decimal(new int[] {
        32,
        0,
        0,
        0});
		this.obj_point_list.Name = "obj_point_list";
		this.obj_point_list.Size = new System.Drawing.Size(101, 20);
		this.obj_point_list.TabIndex = 3;
		this.obj_point_list.ValueChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_trueFormat_text
		// 
		this.obj_trueFormat_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_trueFormat_text, 2);
		this.obj_trueFormat_text.Location = new System.Drawing.Point(80, 142);
		this.obj_trueFormat_text.Name = "obj_trueFormat_text";
		this.obj_trueFormat_text.Size = new System.Drawing.Size(100, 20);
		this.obj_trueFormat_text.TabIndex = 9;
		this.obj_trueFormat_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// obj_falseFormat_text
		// 
		this.obj_falseFormat_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.obj_falseFormat_text.Location = new System.Drawing.Point(186, 142);
		this.obj_falseFormat_text.Name = "obj_falseFormat_text";
		this.obj_falseFormat_text.Size = new System.Drawing.Size(101, 20);
		this.obj_falseFormat_text.TabIndex = 10;
		this.obj_falseFormat_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// panel1
		// 
		this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.panel1.Controls.Add(this.button_ok);
		this.panel1.Controls.Add(this.button_cancel);
		this.panel1.Location = new System.Drawing.Point(239, 376);
		this.panel1.Margin = new System.Windows.Forms.Padding(0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(51, 24);
		this.panel1.TabIndex = 30;
		// 
		// button_cancel
		// 
		this.button_cancel.Image = ImageResources.GetS7penCaution();
		this.button_cancel.Location = new System.Drawing.Point(27, 0);
		this.button_cancel.Name = "button_cancel";
		this.button_cancel.Size = new System.Drawing.Size(24, 24);
		this.button_cancel.TabIndex = 21;
		this.button_cancel.UseVisualStyleBackColor = true;
		this.button_cancel.Click += new System.EventHandler(this.button_ok_Click);
		// 
		// button_ok
		// 
		this.button_ok.Image = ImageResources.GetAccessDenied();
		this.button_ok.Location = new System.Drawing.Point(0, 0);
		this.button_ok.Name = "button_ok";
		this.button_ok.Size = new System.Drawing.Size(24, 24);
		this.button_ok.TabIndex = 22;
		this.button_ok.UseVisualStyleBackColor = true;
		this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
		// 
		// obj_binOrder_list
		// 
		this.obj_binOrder_list.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_binOrder_list, 3);
		this.obj_binOrder_list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.obj_binOrder_list.FormattingEnabled = true;
		this.obj_binOrder_list.Location = new System.Drawing.Point(80, 266);
		this.obj_binOrder_list.Name = "obj_binOrder_list";
		this.obj_binOrder_list.Size = new System.Drawing.Size(207, 21);
		this.obj_binOrder_list.TabIndex = 18;
		this.obj_binOrder_list.SelectedValueChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// radioButton_Char
		// 
		this.radioButton_Char.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.radioButton_Char.AutoSize = true;
		this.radioButton_Char.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.radioButton_Char.Location = new System.Drawing.Point(27, 109);
		this.radioButton_Char.Name = "radioButton_Char";
		this.radioButton_Char.Size = new System.Drawing.Size(47, 17);
		this.radioButton_Char.TabIndex = 6;
		this.radioButton_Char.TabStop = true;
		this.radioButton_Char.Text = "Char:";
		this.radioButton_Char.UseVisualStyleBackColor = true;
		this.radioButton_Char.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// label_StringFormat
		// 
		this.label_StringFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.label_StringFormat.AutoSize = true;
		this.tableLayoutPanel_content.SetColumnSpan(this.label_StringFormat, 3);
		this.label_StringFormat.Location = new System.Drawing.Point(80, 88);
		this.label_StringFormat.Name = "label_StringFormat";
		this.label_StringFormat.Size = new System.Drawing.Size(207, 13);
		this.label_StringFormat.TabIndex = 5;
		this.label_StringFormat.Text = "Zeichenstring-Format (mit .NET-Platzhaltern).";
		// 
		// label_CharFormat
		// 
		this.label_CharFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.label_CharFormat.AutoSize = true;
		this.tableLayoutPanel_content.SetColumnSpan(this.label_CharFormat, 3);
		this.label_CharFormat.Location = new System.Drawing.Point(80, 111);
		this.label_CharFormat.Name = "label_CharFormat";
		this.label_CharFormat.Size = new System.Drawing.Size(207, 13);
		this.label_CharFormat.TabIndex = 7;
		this.label_CharFormat.Text = "Einzelnes Zeichen-Format (mit .NET-Platzhaltern).";
		// 
		// label_6
		// 
		this.label_6.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.label_6.AutoSize = true;
		this.label_6.Location = new System.Drawing.Point(18, 333);
		this.label_6.Name = "label_6";
		this.label_6.Size = new System.Drawing.Size(56, 13);
		this.label_6.TabIndex = 31;
		this.label_6.Text = "Allgemein:";
		// 
		// obj_thousanSeparator_text
		// 
		this.obj_thousanSeparator_text.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.obj_thousanSeparator_text.Location = new System.Drawing.Point(80, 330);
		this.obj_thousanSeparator_text.Name = "obj_format_text";
		this.obj_thousanSeparator_text.Size = new System.Drawing.Size(47, 20);
		this.obj_thousanSeparator_text.TabIndex = 32;
		this.obj_thousanSeparator_text.TextChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// label_7
		// 
		this.label_7.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.label_7.AutoSize = true;
		this.tableLayoutPanel_content.SetColumnSpan(this.label_7, 3);
		this.label_7.Location = new System.Drawing.Point(80, 353);
		this.label_7.Name = "label_7";
		this.label_7.Size = new System.Drawing.Size(128, 13);
		this.label_7.TabIndex = 33;
		this.label_7.Text = "(z.B. \"D\", \"Ddddd\", \"Fd\", \"Fix\")";
		// 
		// obj_showTypeName_chk
		// 
		this.obj_showTypeName_chk.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.obj_showTypeName_chk.AutoSize = true;
		this.tableLayoutPanel_content.SetColumnSpan(this.obj_showTypeName_chk, 2);
		this.obj_showTypeName_chk.Location = new System.Drawing.Point(133, 331);
		this.obj_showTypeName_chk.Name = "obj_showTypeName_chk";
		this.obj_showTypeName_chk.Size = new System.Drawing.Size(103, 17);
		this.obj_showTypeName_chk.TabIndex = 34;
		this.obj_showTypeName_chk.Text = "Typ ausgeben";
		this.obj_showTypeName_chk.UseVisualStyleBackColor = true;
		this.obj_showTypeName_chk.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
		// 
		// FormatSettingsPopup
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanel_content);
		this.MinimumSize = new System.Drawing.Size(250, 370);
		this.Name = "S7TagFormatControl";
		this.Padding = new System.Windows.Forms.Padding(5);
		this.Size = new System.Drawing.Size(300, 440);
		this.tableLayoutPanel_content.ResumeLayout(false);
		this.tableLayoutPanel_content.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.obj_point_list)).EndInit();
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
