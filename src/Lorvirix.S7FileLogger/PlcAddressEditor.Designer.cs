using Lorvirix.UI.WinForms;

internal sealed partial class PlcAddressEditor
{
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.tablePanel = new System.Windows.Forms.TableLayoutPanel();
        this.area_Label = new System.Windows.Forms.Label();
        this.area_ComboBox = new System.Windows.Forms.ComboBox();
        this.dbNr_Label = new System.Windows.Forms.Label();
        this.dbNr_NumericUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.index_Label = new System.Windows.Forms.Label();
        this.type_ComboBox = new System.Windows.Forms.ComboBox();
        this.index_NumericUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.flagBit_Label = new System.Windows.Forms.Label();
        this.flagBit_ComboBox = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.buttonsPanel = new System.Windows.Forms.Panel();
        this.ok_Button = new System.Windows.Forms.Button();
        this.ok_Label = new System.Windows.Forms.Label();
        this.cancel_Button = new System.Windows.Forms.Button();
        this.cancel_Label = new System.Windows.Forms.Label();
        this.tablePanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dbNr_NumericUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.index_NumericUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.flagBit_ComboBox)).BeginInit();
        this.buttonsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // tablePanel
        // 
        this.tablePanel.ColumnCount = 3;
        this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tablePanel.Controls.Add(this.area_Label, 0, 0);
        this.tablePanel.Controls.Add(this.area_ComboBox, 1, 0);
        this.tablePanel.Controls.Add(this.dbNr_Label, 0, 1);
        this.tablePanel.Controls.Add(this.dbNr_NumericUpDown, 1, 1);
        this.tablePanel.Controls.Add(this.index_Label, 0, 2);
        this.tablePanel.Controls.Add(this.type_ComboBox, 1, 2);
        this.tablePanel.Controls.Add(this.index_NumericUpDown, 2, 2);
        this.tablePanel.Controls.Add(this.flagBit_Label, 0, 3);
        this.tablePanel.Controls.Add(this.flagBit_ComboBox, 1, 3);
        this.tablePanel.Controls.Add(this.buttonsPanel, 0, 4);
        this.tablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tablePanel.Location = new System.Drawing.Point(5, 5);
        this.tablePanel.Name = "tablePanel";
        this.tablePanel.RowCount = 5;
        this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tablePanel.Size = new System.Drawing.Size(250, 140);
        this.tablePanel.TabIndex = 0;
        // 
        // area_Label
        // 
        this.area_Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.area_Label.AutoSize = true;
        this.area_Label.Name = "area_Label";
        this.area_Label.TabIndex = 0;
        this.area_Label.Text = "Area:";
        // 
        // area_ComboBox
        // 
        this.area_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.tablePanel.SetColumnSpan(this.area_ComboBox, 2);
        this.area_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.area_ComboBox.FormattingEnabled = true;
        this.area_ComboBox.Name = "area_ComboBox";
        this.area_ComboBox.TabIndex = 1;
        this.area_ComboBox.SelectedValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // dbNr_Label
        // 
        this.dbNr_Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.dbNr_Label.AutoSize = true;
        this.dbNr_Label.Name = "dbNr_Label";
        this.dbNr_Label.TabIndex = 2;
        this.dbNr_Label.Text = "DB:";
        // 
        // dbNr_NumericUpDown
        // 
        this.dbNr_NumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.dbNr_NumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        this.dbNr_NumericUpDown.Name = "dbNr_NumericUpDown";
        this.dbNr_NumericUpDown.TabIndex = 3;
        // 
        // index_Label
        // 
        this.index_Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.index_Label.AutoSize = true;
        this.index_Label.Name = "index_Label";
        this.index_Label.TabIndex = 4;
        this.index_Label.Text = "Width / Byte:";
        // 
        // type_ComboBox
        // 
        this.type_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.type_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.type_ComboBox.FormattingEnabled = true;
        this.type_ComboBox.Name = "type_ComboBox";
        this.type_ComboBox.TabIndex = 5;
        this.type_ComboBox.SelectedValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // index_NumericUpDown
        // 
        this.index_NumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.index_NumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        this.index_NumericUpDown.Name = "index_NumericUpDown";
        this.index_NumericUpDown.TabIndex = 6;
        // 
        // flagBit_Label
        // 
        this.flagBit_Label.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.flagBit_Label.AutoSize = true;
        this.flagBit_Label.Name = "flagBit_Label";
        this.flagBit_Label.TabIndex = 7;
        this.flagBit_Label.Text = "Bit:";
        // 
        // flagBit_ComboBox
        // 
        this.flagBit_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.flagBit_ComboBox.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
        this.flagBit_ComboBox.Name = "flagBit_ComboBox";
        this.flagBit_ComboBox.TabIndex = 8;
        // 
        // buttonsPanel
        // 
        this.buttonsPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.tablePanel.SetColumnSpan(this.buttonsPanel, 3);
        this.buttonsPanel.Controls.Add(this.ok_Button);
        this.buttonsPanel.Controls.Add(this.ok_Label);
        this.buttonsPanel.Controls.Add(this.cancel_Button);
        this.buttonsPanel.Controls.Add(this.cancel_Label);
        this.buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
        this.buttonsPanel.Name = "buttonsPanel";
        this.buttonsPanel.Size = new System.Drawing.Size(150, 24);
        this.buttonsPanel.TabIndex = 9;
        // 
        // ok_Button
        // 
        this.ok_Button.Image = ImageResources.GetAccessDenied();
        this.ok_Button.Location = new System.Drawing.Point(0, 0);
        this.ok_Button.Name = "ok_Button";
        this.ok_Button.Size = new System.Drawing.Size(24, 24);
        this.ok_Button.TabIndex = 10;
        this.ok_Button.UseVisualStyleBackColor = true;
        this.ok_Button.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // ok_Label
        // 
        this.ok_Label.Location = new System.Drawing.Point(26, 0);
        this.ok_Label.Name = "ok_Label";
        this.ok_Label.Size = new System.Drawing.Size(40, 24);
        this.ok_Label.Text = "OK";
        this.ok_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.ok_Label.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // cancel_Button
        // 
        this.cancel_Button.Image = ImageResources.GetS7penCaution();
        this.cancel_Button.Location = new System.Drawing.Point(70, 0);
        this.cancel_Button.Name = "cancel_Button";
        this.cancel_Button.Size = new System.Drawing.Size(24, 24);
        this.cancel_Button.TabIndex = 11;
        this.cancel_Button.UseVisualStyleBackColor = true;
        this.cancel_Button.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // cancel_Label
        // 
        this.cancel_Label.Location = new System.Drawing.Point(96, 0);
        this.cancel_Label.Name = "cancel_Label";
        this.cancel_Label.Size = new System.Drawing.Size(54, 24);
        this.cancel_Label.Text = "Cancel";
        this.cancel_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.cancel_Label.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // PlcAddressEditor
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tablePanel);
        this.MinimumSize = new System.Drawing.Size(260, 150);
        this.Name = "PlcAddressEditor";
        this.Padding = new System.Windows.Forms.Padding(5);
        this.Size = new System.Drawing.Size(260, 150);
        this.tablePanel.ResumeLayout(false);
        this.tablePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dbNr_NumericUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.index_NumericUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.flagBit_ComboBox)).EndInit();
        this.buttonsPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
