/*
 * A WinForms list item that shows one TriggerViewModel: its name, an enable checkbox, and texts
 * for its start and stop conditions. Setting Value moves the PropertyChanged subscription from the
 * old model to the new one and refreshes every control. A model change refreshes only the control
 * for that property, and toggling the checkbox writes IsEnabled back. Clicks on any child control
 * are raised as the panel's own Click.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Drawing;
using Lorvirix.Globalization;
using Lorvirix.UI.WinForms;

internal sealed class ServiceItemPanel
  : ListPanelItem
{
  private TriggerViewModel _service;
  private System.ComponentModel.IContainer _components;
  private CheckBox _enabledCheckBox;

  private PictureBox _startConditionPictureBox;
  private PictureBox _stopConditionPictureBox;
  private Label _startConditionLabel;
  private Label _stopConditionLabel;
  private Label _nameLabel;
  private TableLayoutPanel _mainTableLayoutPanel;

  public ServiceItemPanel()
  {
    InitializeComponent();
    this.Localize();
  }

  public ServiceItemPanel(TriggerViewModel service)
    : this()
  {
    Guard.DenyNull(service, nameof(service));

    this.Value = service;
  }

  /// <summary>
  /// The old model is unsubscribed before the swap, so it stops updating this panel. A value that
  /// is not a TriggerViewModel leaves _service null, and the controls then show placeholders.
  /// </summary>
  public override object Value
  {
    get { return base.Value; }
    set
    {
      if (_service != value)
      {
        if (_service != null)
        {
          _service.PropertyChanged -= this.OnService_PropertyChanged;
        }

        base.Value = value;

        _service = value as TriggerViewModel;

        this.UpdatePropertyControls();

        if (_service != null)
        {
          _service.PropertyChanged += this.OnService_PropertyChanged;
        }
      }
    }
  }

  protected override ColorGradientMap DefaultBackGradient
  {
    get { return null; }
  }

  /// <summary>
  /// Uses the parameterless constructor, so unlike the constructor taking a model, a null value is
  /// accepted here and shows placeholder texts.
  /// </summary>
  public override IListPanelItem CreateFrom(object value)
  {
    ServiceItemPanel item = new ServiceItemPanel();

    item.Value = value;

    return item;
  }

  private void RaiseClick(object sender, EventArgs e)
  {
    this.OnClick(e);
  }

  /// <summary>
  /// Handles CheckedChanged, including when UpdatePropertyControls sets the box from the model.
  /// </summary>
  private void OnControl_Changed(object sender, EventArgs e)
  {
    if (_service == null)
    {
      return;
    }

    // The click is raised before the model is written, so the list selects this item even when
    // only the checkbox was toggled. A box set from the model already matches it and selects nothing.
    if (_enabledCheckBox.Checked != _service.IsEnabled)
    {
      RaiseClick(sender, e);
    }

    if (sender == _enabledCheckBox)
    {
      _service.IsEnabled = _enabledCheckBox.Checked;
    }

    UpdatePropertyControls();
  }

  private void OnService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
    this.UpdatePropertyControls(sender, e.PropertyName);
  }

  /// <summary>
  /// Called with no arguments, it refreshes every control. With a property name, only the matching
  /// control is refreshed, and an unmatched name changes nothing.
  /// </summary>
  private void UpdatePropertyControls(object sender = null, string propertyName = null)
  {
    bool updateAll = (sender == null && propertyName == null);
    TriggerViewModel startTrigger;

    if (updateAll || propertyName == nameof(TriggerViewModel.Name))
    {
      if (_service == null)
      {
        _nameLabel.Text = "<Dienst>";
      }
      else
      {
        _nameLabel.Text = _service.Name;
      }
    }

    if (updateAll || propertyName == nameof(TriggerViewModel.IsEnabled))
    {
      if (_service == null)
      {
        _enabledCheckBox.Checked = true;
      }
      else
      {
        _enabledCheckBox.Checked = _service.IsEnabled;
      }
    }

    if (updateAll || propertyName == nameof(TriggerViewModel.StartTrigger))
    {
      startTrigger = (_service == null) ? null : _service.StartTrigger;

      // A start trigger equal to DefaultStartTrigger() is shown the same as none.
      if (startTrigger == null || startTrigger == TriggerViewModel.DefaultStartTrigger())
      {
        _startConditionLabel.Text = LocalizationManager.Localize("View_Service_ListItem_NoStartCondition");
      }
      else
      {
        _startConditionLabel.Text = string.Format(LocalizationManager.Localize("View_Service_ListItem_StartCondition"), startTrigger.Name);
      }
    }

    if (updateAll || propertyName == nameof(TriggerViewModel.StopTrigger))
    {
      var stopTrigger = (_service == null) ? null : _service.StopTrigger;

      // A stop trigger equal to DefaultStopTrigger() is shown the same as none.
      if (stopTrigger == null || stopTrigger == TriggerViewModel.DefaultStopTrigger())
      {
        _stopConditionLabel.Text = LocalizationManager.Localize("View_Service_ListItem_NoStopCondition");
      }
      else
      {
        _stopConditionLabel.Text = string.Format(LocalizationManager.Localize("View_Service_ListItem_StopCondition"), stopTrigger.Name);
      }
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (_components != null))
    {
      _components.Dispose();
    }

    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    _enabledCheckBox = new System.Windows.Forms.CheckBox();
    _startConditionPictureBox = new System.Windows.Forms.PictureBox();
    _stopConditionPictureBox = new System.Windows.Forms.PictureBox();
    _startConditionLabel = new System.Windows.Forms.Label();
    _stopConditionLabel = new System.Windows.Forms.Label();
    _nameLabel = new System.Windows.Forms.Label();
    _mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
    ((System.ComponentModel.ISupportInitialize)(_startConditionPictureBox)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_stopConditionPictureBox)).BeginInit();
    _mainTableLayoutPanel.SuspendLayout();
    this.SuspendLayout();
    // 
    // _enabledCheckBox
    // 
    _enabledCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
    _enabledCheckBox.AutoSize = true;
    _enabledCheckBox.BackColor = System.Drawing.Color.Transparent;
    _enabledCheckBox.Location = new System.Drawing.Point(4, 4);
    _enabledCheckBox.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
    _enabledCheckBox.Name = "_enabledCheckBox";
    _enabledCheckBox.Size = new System.Drawing.Size(15, 14);
    _enabledCheckBox.TabIndex = 0;
    _enabledCheckBox.UseVisualStyleBackColor = false;
    _enabledCheckBox.CheckedChanged += new System.EventHandler(this.OnControl_Changed);
    _enabledCheckBox.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _startConditionPictureBox
    // 
    _startConditionPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    _startConditionPictureBox.BackColor = System.Drawing.Color.Transparent;
    _startConditionPictureBox.Image = ImageResources.GetS7penYellowgreen();
    _startConditionPictureBox.Location = new System.Drawing.Point(22, 24);
    _startConditionPictureBox.Name = "_startConditionPictureBox";
    _startConditionPictureBox.Size = new System.Drawing.Size(16, 14);
    _startConditionPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
    _startConditionPictureBox.TabIndex = 1;
    _startConditionPictureBox.TabStop = false;
    _startConditionPictureBox.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _stopConditionPictureBox
    // 
    _stopConditionPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    _stopConditionPictureBox.BackColor = System.Drawing.Color.Transparent;
    _stopConditionPictureBox.Image = ImageResources.GetBitmap25();
    _stopConditionPictureBox.Location = new System.Drawing.Point(22, 44);
    _stopConditionPictureBox.Name = "_stopConditionPictureBox";
    _stopConditionPictureBox.Size = new System.Drawing.Size(16, 14);
    _stopConditionPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
    _stopConditionPictureBox.TabIndex = 2;
    _stopConditionPictureBox.TabStop = false;
    _stopConditionPictureBox.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _startConditionLabel
    // 
    _startConditionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    _startConditionLabel.AutoSize = true;
    _startConditionLabel.BackColor = System.Drawing.Color.Transparent;
    _startConditionLabel.Location = new System.Drawing.Point(41, 24);
    _startConditionLabel.Margin = new System.Windows.Forms.Padding(0);
    _startConditionLabel.Name = "_startConditionLabel";
    _startConditionLabel.Size = new System.Drawing.Size(107, 13);
    _startConditionLabel.TabIndex = 3;
    _startConditionLabel.Text = "<Startbedingung>";
    _startConditionLabel.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _stopConditionLabel
    // 
    _stopConditionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    _stopConditionLabel.AutoSize = true;
    _stopConditionLabel.BackColor = System.Drawing.Color.Transparent;
    _stopConditionLabel.Location = new System.Drawing.Point(41, 44);
    _stopConditionLabel.Margin = new System.Windows.Forms.Padding(0);
    _stopConditionLabel.Name = "_stopConditionLabel";
    _stopConditionLabel.Size = new System.Drawing.Size(107, 13);
    _stopConditionLabel.TabIndex = 4;
    _stopConditionLabel.Text = "<Stopbedingung> ";
    _stopConditionLabel.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _nameLabel
    // 
    _nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    _nameLabel.BackColor = System.Drawing.Color.Transparent;
    _mainTableLayoutPanel.SetColumnSpan(_nameLabel, 2);
    _nameLabel.Location = new System.Drawing.Point(19, 4);
    _nameLabel.Margin = new System.Windows.Forms.Padding(0);
    _nameLabel.Name = "_nameLabel";
    _nameLabel.Size = new System.Drawing.Size(129, 14);
    _nameLabel.TabIndex = 5;
    _nameLabel.Text = "<Dienst>";
    _nameLabel.Click += new System.EventHandler(this.RaiseClick);
    // 
    // _mainTableLayoutPanel
    // 
    _mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
    _mainTableLayoutPanel.ColumnCount = 3;
    _mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    _mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    _mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
    _mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
    _mainTableLayoutPanel.Controls.Add(_enabledCheckBox, 0, 1);
    _mainTableLayoutPanel.Controls.Add(_stopConditionLabel, 2, 3);
    _mainTableLayoutPanel.Controls.Add(_nameLabel, 1, 1);
    _mainTableLayoutPanel.Controls.Add(_stopConditionPictureBox, 1, 3);
    _mainTableLayoutPanel.Controls.Add(_startConditionPictureBox, 1, 2);
    _mainTableLayoutPanel.Controls.Add(_startConditionLabel, 2, 2);
    _mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
    _mainTableLayoutPanel.Location = new System.Drawing.Point(1, 1);
    _mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
    _mainTableLayoutPanel.RowCount = 5;
    _mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
    _mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
    _mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
    _mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
    _mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
    _mainTableLayoutPanel.Size = new System.Drawing.Size(148, 63);
    _mainTableLayoutPanel.TabIndex = 6;
    _mainTableLayoutPanel.Click += new System.EventHandler(this.RaiseClick);
    // 
    // ServiceItemPanel
    // 
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
    this.Controls.Add(_mainTableLayoutPanel);
    this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.Name = "ServiceView";
    this.Size = new System.Drawing.Size(150, 65);
    ((System.ComponentModel.ISupportInitialize)(_startConditionPictureBox)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_stopConditionPictureBox)).EndInit();
    _mainTableLayoutPanel.ResumeLayout(false);
    _mainTableLayoutPanel.PerformLayout();
    this.ResumeLayout(false);

  }
}
