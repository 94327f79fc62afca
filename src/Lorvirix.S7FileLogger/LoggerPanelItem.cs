/*
 * Shows one logging channel as a list row: a coloured status dot, the channel's name and address,
 * and delete, start/stop and start-options buttons. Setting Value attaches to the channel view
 * model's PropertyChanged event. Each notification is passed to the UI thread and updates only the
 * labels, tooltips, button images and enabled states that belong to the changed property. A call
 * with a null sender and a null property name refreshes everything. While the channel logs, a
 * one-second timer toggles a flash flag, and OnPaint uses that flag to pulse the dot.
 */
using IPS7Lnk.Advanced;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Dialogs;
using Lorvirix.Drawing;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

/// <summary>
/// List panel item of a <see cref="ChannelViewModel"/> object.
/// </summary>
internal sealed class LoggerPanelItem : ListPanelItem
{
    /// <summary>
    /// Flash phase that the timer flips: true draws the status dot opaque, false draws it at alpha
    /// 50 while the channel is logging.
    /// </summary>
    private bool _isExceptionFlashState;
    /// <summary>
    /// Typed copy of base.Value when it is a ChannelViewModel, otherwise null; it is kept so the
    /// PropertyChanged handler can be detached when Value changes.
    /// </summary>
    private ChannelViewModel _serviceConnector;
    private System.ComponentModel.IContainer components;
    private Label nameLabel;
    private Label endpointLabel;
    private ImageList _functionImageList;
    private ToolTip _functionToolTip;
    private Button _serviceDetails;
    private Button _serviceDelete;
    private Button _serviceStartStop;
    private ContextMenuStrip _serviceAnchorMenu;
    private ToolStripMenuItem _startWithIPLiveItem;
    private ToolStripMenuItem _startWithoutIPLiveItem;
    private Timer _exceptionFlashTimer;
    private TableLayoutPanel _buttonTable;
    private Panel _serviceInfo;

    /// <summary>
    /// Creates a list item for a <see cref="ChannelViewModel"/> object.
    /// </summary>
    public LoggerPanelItem()
    {
        InitializeComponent();
        ControlExtension.Localize(this);

        _functionToolTip.SetToolTip(_serviceDelete, LocalizationManager.Localize(@"DeleteService"));
        // The start/stop tooltip starts as StartService to match image index 0 set by the designer
        // code.
        _functionToolTip.SetToolTip(_serviceStartStop, LocalizationManager.Localize(@"StartService"));
        _isExceptionFlashState = true;
    }
    
    /// <summary>
    /// Creates a list item for a <see cref="ChannelViewModel"/> object.
    /// </summary>
    /// <param name="serviceConnector"></param>
    public LoggerPanelItem(ChannelViewModel serviceConnector)
        : this()
    {
        Guard.DenyNull(serviceConnector, @"channelConnector");
        
        // Assigning Value attaches the change handler and fills the labels, so a row built this
        // way is populated at once.
        Value = serviceConnector;
    }

    /// <summary>
    /// Gets or sets the value of the list item.
    /// </summary>
    public override object Value {
        get {
            return base.Value;
        }
        set {
            // Assigning the object already held does nothing, so the handler is never attached
            // twice to one channel.
            if (_serviceConnector != value) {
                if (_serviceConnector != null) {
                    // Detach from the old channel before switching, so its later changes no longer
                    // update this row.
                    _serviceConnector.PropertyChanged -= OnValuePropertyChanged;
                }

                base.Value = value;

                _serviceConnector = value as ChannelViewModel;
                // The null sender and null name mean a full refresh for the new value, including
                // the placeholder texts when it is not a channel.
                OnValuePropertyChanged(null, (string)null);

                if (_serviceConnector != null) {
                    _serviceConnector.PropertyChanged += OnValuePropertyChanged;
                }
            }
        }
    }

    /// <summary>
    /// Gets the default background color.
    /// </summary>
    protected override ColorGradientMap DefaultBackGradient { get { return null; } }

    /// <summary>
    /// Override to transform <paramref name="value"/> into this items value.
    /// </summary>
    /// <param name="value">The object to transform.</param>
    /// <returns>The item transformed of <paramref name="value"/>.</returns>
    public override IListPanelItem CreateFrom(object value)
    {
        // A fresh item is built for each value; the item this runs on serves only as a factory.
        LoggerPanelItem result = new LoggerPanelItem();
        result.Value = value;

        return result;
    }

    /// <summary>
    /// Updates the enabled state of the buttons.
    /// </summary>
    internal void UpdateButtonStates()
    {
        if (_serviceConnector != null)
        {
            ProjectViewModel project = _serviceConnector.Project;
            // Editing needs a project that is not the current one and a fulfilled license;
            // otherwise every control below is disabled.
            bool isLocked = project != null && project.Project.IsCurrentProject;
            bool isLicensed = LicensedApplication.GetLicense().IsFulfilled;
            bool canEdit = !isLocked && isLicensed;

            _serviceDelete.Enabled = canEdit;
            _serviceStartStop.Enabled = canEdit;
            
            // The start-options button is also disabled while logging, so a running channel cannot
            // be started a second way.
            _serviceDetails.Enabled = canEdit && !_serviceConnector.IsLogging;

            _startWithIPLiveItem.Enabled = canEdit;
            _startWithoutIPLiveItem.Enabled = canEdit;
        }
    }

    /// <summary>
    /// Performs all needed rendering operations.
    /// </summary>
    /// <param name="e">Provides data for the Paint event.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        
        Color periphery = Color.FromArgb(118, 118, 118);
        Rectangle ellipsisRectangle;

        if (_serviceConnector != null)
        {
            // Example: while logging, the flag alternates each second, so alpha goes 50, 255, 50,
            // …; when not logging the dot is always fully opaque.
            int alpha = 50;
            if (_isExceptionFlashState || !_serviceConnector.IsLogging)
            {
                alpha = 255;
            }

            // Red for an exception wins over the logging colours; with neither state the dot keeps
            // the gray of 118,118,118.
            if (_serviceConnector.HasException)
            {
                periphery = Color.FromArgb(alpha, 229, 20, 0);
            }
            else if (_serviceConnector.IsLogging)
            {
                // A logging channel aimed at the virtual target is shown purple, any other target
                // green.
                if (_serviceConnector.Channel.GetTargetKind() == ChannelData.Virtual)
                    periphery = Color.FromArgb(alpha, 171, 101, 197);
                else
                    periphery = Color.FromArgb(alpha, 51, 153, 51);
            }
        }
        
        // A 12×12 dot six pixels from the left, vertically centred: for the designed height of 39
        // its top is 19 − 6 = 13.
        ellipsisRectangle = new Rectangle(6, (Height/2) - 6, 12, 12);

        using (SolidBrush brush = new SolidBrush(periphery))
        {
            e.Graphics.FillEllipse(brush, ellipsisRectangle);
        }

        // Grows the rectangle by one pixel on every side, to 14×14 at (5, 12), so the white ring
        // outlines the filled dot.
        ellipsisRectangle.Inflate(1, 1);
        e.Graphics.DrawEllipse(Pens.White, ellipsisRectangle);
    }

    private void OnExceptionFlashTimerTick(object sender, EventArgs e)
    {
        _isExceptionFlashState = !_isExceptionFlashState;
        // Invalidate makes OnPaint run again with the new alpha.
        this.Invalidate();
    }

    private void OnButtonClick(object sender, EventArgs e)
    {
        if (sender == _serviceDelete)
        {
            // Each button calls its own handler, and the item's Click event is raised afterwards
            // for every sender. A logging channel is stopped, then removed from its project.
            _serviceConnector.StopLoggingInBackground();
            // The channel is made the project's CurrentChannel before the argument-less
            // RemoveChannel call.
            _serviceConnector.Project.CurrentChannel = _serviceConnector;
            _serviceConnector.Project.RemoveChannel();
        }
        else if (sender == _serviceDetails)
        {
            // Opens the start-options menu just below the start/stop button.
            _serviceAnchorMenu.Show(_serviceStartStop, 0, _serviceStartStop.Height);
        }
        else if (sender == _startWithIPLiveItem)
        {
            _serviceConnector.StartLoggingWithHandlers(ChannelData.Siemens);
        }
        else if (sender == _startWithoutIPLiveItem)
        {
            _serviceConnector.StartLoggingWithHandlers(ChannelData.Virtual);
        }
        else if (sender == _serviceStartStop)
        {
            if (_serviceConnector.IsLogging)
            {
                _serviceConnector.StopLoggingInBackground();
            }
            else
            {
                // A plain start uses the Siemens target, the same as the first menu entry.
                _serviceConnector.StartLoggingWithHandlers(ChannelData.Siemens);
            }
        }

        // The labels, the info panel and the table are wired here too; for them only this Click is
        // raised.
        OnClick(e);
    }

    private void OnValuePropertyChanged(object sender,PropertyChangedEventArgs e)
    {
        // BeginInvoke queues the update on the control's UI thread, so notifications raised on
        // other threads do not touch controls directly; it requires the window handle to exist.
        this.BeginInvoke(new Action(() => OnValuePropertyChanged(sender, e.PropertyName)));
    }

    private void OnValuePropertyChanged(object sender, String propertyName)
    {
        // A change to "HasException" only repaints the item; the labels are left as they are.
        bool refreshNeeded = sender == null && propertyName == null ||
            propertyName == @"HasException";

        if (sender == null && propertyName == null ||
            propertyName == @"Name")
        {
            if (_serviceConnector == null)
                nameLabel.Text = "<Service>";
            else
                nameLabel.Text = _serviceConnector.Name;
        }

        if (sender == null && propertyName == null ||
            propertyName == @"AddressValue")
        {
            if (_serviceConnector == null)
                endpointLabel.Text = @"NoServiceHasBeenDefined";
            else
                endpointLabel.Text = _serviceConnector.AddressValue;
        }

        if (sender == null && propertyName == null ||
            propertyName == @"IsLogging")
        {
            if (_serviceConnector != null)
            {
                if (_serviceConnector.IsLogging)
                {
                    // Index 1 is the stop image and index 0 the start image, in the order the
                    // image list was filled.
                    _serviceStartStop.ImageIndex = 1;
                    _functionToolTip.SetToolTip(_serviceStartStop, LocalizationManager.Localize(@"StopService"));
                }
                else
                {
                    _serviceStartStop.ImageIndex = 0;
                    _functionToolTip.SetToolTip(_serviceStartStop, LocalizationManager.Localize(@"StartService"));
                }

                ProjectViewModel project = _serviceConnector.Project;

                bool isLocked = project != null && project.Project.IsCurrentProject;
                bool isLicensed = LicensedApplication.GetLicense().IsFulfilled;

                _serviceDetails.Enabled = !_serviceConnector.IsLogging && !isLocked && isLicensed;
            }

            // A change in logging state always repaints, because the dot's colour and alpha depend
            // on it.
            refreshNeeded = true;
            UpdateButtonStates();
        }

        if (sender == null && propertyName == null ||
            propertyName == @"ExceptionText")
        {
            if (_serviceConnector == null)
                _functionToolTip.SetToolTip(this, null);
            else
                _functionToolTip.SetToolTip(this, _serviceConnector.ExceptionText);
        }

        // Runs after every notification, so the flash timer runs only while logging; once logging
        // stops the dot no longer pulses, whatever the flag holds.
        _exceptionFlashTimer.Enabled = _serviceConnector != null && _serviceConnector.IsLogging;

        if (refreshNeeded)
        {
            Invalidate();
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        // components owns the image list, tooltip, menu and timer, so disposing it also stops the
        // flash timer.
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggerPanelItem));
        this.nameLabel = new System.Windows.Forms.Label();
        this.endpointLabel = new System.Windows.Forms.Label();
        this._functionImageList = new System.Windows.Forms.ImageList(this.components);
        this._functionToolTip = new System.Windows.Forms.ToolTip(this.components);
        this._serviceStartStop = new System.Windows.Forms.Button();
        this._serviceDelete = new System.Windows.Forms.Button();
        this._serviceDetails = new System.Windows.Forms.Button();
        this._serviceAnchorMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this._startWithIPLiveItem = new System.Windows.Forms.ToolStripMenuItem();
        this._startWithoutIPLiveItem = new System.Windows.Forms.ToolStripMenuItem();
        this._exceptionFlashTimer = new System.Windows.Forms.Timer(this.components);
        this._buttonTable = new System.Windows.Forms.TableLayoutPanel();
        this._serviceInfo = new System.Windows.Forms.Panel();
        this._serviceAnchorMenu.SuspendLayout();
        this._buttonTable.SuspendLayout();
        this._serviceInfo.SuspendLayout();
        this.SuspendLayout();
        // 
        // nameLabel
        // 
        this.nameLabel.AutoEllipsis = true;
        this.nameLabel.BackColor = System.Drawing.Color.Transparent;
        this.nameLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.nameLabel.Location = new System.Drawing.Point(0, 0);
        this.nameLabel.Margin = new System.Windows.Forms.Padding(0);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new System.Drawing.Size(134, 15);
        this.nameLabel.TabIndex = 3;
        this.nameLabel.Text = "<Service>";
        this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.nameLabel.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // endpointLabel
        // 
        this.endpointLabel.AutoSize = true;
        this.endpointLabel.BackColor = System.Drawing.Color.Transparent;
        this.endpointLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.endpointLabel.Location = new System.Drawing.Point(0, 16);
        this.endpointLabel.Margin = new System.Windows.Forms.Padding(0);
        this.endpointLabel.Name = "endpointLabel";
        this.endpointLabel.Size = new System.Drawing.Size(88, 13);
        this.endpointLabel.TabIndex = 4;
        this.endpointLabel.Text = "<Endpoint>";
        this.endpointLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.endpointLabel.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _functionImageList
        // 
        this._functionImageList.TransparentColor = System.Drawing.Color.Transparent;
        this._functionImageList.Images.Add(ImageResources.GetS7penYellowgreen());
        this._functionImageList.Images.Add(ImageResources.GetBitmap25());
        this._functionImageList.Images.SetKeyName(0, "startservice.png");
        this._functionImageList.Images.SetKeyName(1, "stopservice.png");
        // 
        // _serviceStartStop
        // 
        this._serviceStartStop.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this._serviceStartStop.ImageIndex = 0;
        this._serviceStartStop.ImageList = this._functionImageList;
        this._serviceStartStop.Location = new System.Drawing.Point(186, 6);
        this._serviceStartStop.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
        this._serviceStartStop.Name = "_serviceStartStop";
        this._serviceStartStop.Size = new System.Drawing.Size(24, 24);
        this._serviceStartStop.TabIndex = 7;
        this._serviceStartStop.UseVisualStyleBackColor = true;
        this._serviceStartStop.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _serviceDelete
        // 
        this._serviceDelete.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this._serviceDelete.Image = ((System.Drawing.Image)(ImageResources.GetS7penPink()));
        this._serviceDelete.Location = new System.Drawing.Point(160, 6);
        this._serviceDelete.Margin = new System.Windows.Forms.Padding(0);
        this._serviceDelete.Name = "_serviceDelete";
        this._serviceDelete.Size = new System.Drawing.Size(24, 24);
        this._serviceDelete.TabIndex = 8;
        this._serviceDelete.UseVisualStyleBackColor = true;
        this._serviceDelete.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _serviceDetails
        // 
        this._serviceDetails.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this._serviceDetails.AutoSize = true;
        this._serviceDetails.Image = ((System.Drawing.Image)(ImageResources.GetS7penDarkgreen()));
        this._serviceDetails.Location = new System.Drawing.Point(210, 6);
        this._serviceDetails.Margin = new System.Windows.Forms.Padding(0);
        this._serviceDetails.Name = "_serviceDetails";
        this._serviceDetails.Size = new System.Drawing.Size(14, 24);
        this._serviceDetails.TabIndex = 9;
        this._serviceDetails.UseVisualStyleBackColor = true;
        this._serviceDetails.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _serviceAnchorMenu
        // 
        this._serviceAnchorMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this._startWithIPLiveItem,
        this._startWithoutIPLiveItem});
        this._serviceAnchorMenu.Name = "_serviceAnchorMenu";
        this._serviceAnchorMenu.Size = new System.Drawing.Size(159, 48);
        // 
        // _startWithIPLiveItem
        // 
        this._startWithIPLiveItem.Image = ((System.Drawing.Image)(ImageResources.GetS7penYellowgreen()));
        this._startWithIPLiveItem.Name = "_startWithIPLiveItem";
        this._startWithIPLiveItem.Size = new System.Drawing.Size(158, 22);
        this._startWithIPLiveItem.Text = "<Start with IPLive>";
        this._startWithIPLiveItem.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _startWithoutIPLiveItem
        // 
        this._startWithoutIPLiveItem.Image = ((System.Drawing.Image)(ImageResources.GetBitmap24()));
        this._startWithoutIPLiveItem.Name = "_startWithoutIPLiveItem";
        this._startWithoutIPLiveItem.Size = new System.Drawing.Size(158, 22);
        this._startWithoutIPLiveItem.Text = "<Start without IPLive>";
        this._startWithoutIPLiveItem.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _exceptionFlashTimer
        // 
        this._exceptionFlashTimer.Interval = 1000;
        this._exceptionFlashTimer.Tick += new System.EventHandler(this.OnExceptionFlashTimerTick);
        // 
        // _buttonTable
        // 
        this._buttonTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this._buttonTable.BackColor = System.Drawing.Color.Transparent;
        this._buttonTable.ColumnCount = 6;
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
        this._buttonTable.Controls.Add(this._serviceDetails, 4, 1);
        this._buttonTable.Controls.Add(this._serviceStartStop, 3, 1);
        this._buttonTable.Controls.Add(this._serviceDelete, 2, 1);
        this._buttonTable.Controls.Add(this._serviceInfo, 1, 1);
        this._buttonTable.Dock = System.Windows.Forms.DockStyle.Fill;
        this._buttonTable.Location = new System.Drawing.Point(1, 1);
        this._buttonTable.Name = "_buttonTable";
        this._buttonTable.RowCount = 3;
        this._buttonTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this._buttonTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._buttonTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this._buttonTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this._buttonTable.Size = new System.Drawing.Size(234, 37);
        this._buttonTable.TabIndex = 10;
        this._buttonTable.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // _serviceInfo
        // 
        this._serviceInfo.Controls.Add(this.nameLabel);
        this._serviceInfo.Controls.Add(this.endpointLabel);
        this._serviceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
        this._serviceInfo.Location = new System.Drawing.Point(23, 4);
        this._serviceInfo.Name = "_serviceInfo";
        this._serviceInfo.Size = new System.Drawing.Size(134, 29);
        this._serviceInfo.TabIndex = 10;
        this._serviceInfo.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // LoggerPanelItem
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
        this.Controls.Add(this._buttonTable);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "ServicePanelItem";
        this.Size = new System.Drawing.Size(236, 39);
        this._serviceAnchorMenu.ResumeLayout(false);
        this._buttonTable.ResumeLayout(false);
        this._buttonTable.PerformLayout();
        this._serviceInfo.ResumeLayout(false);
        this._serviceInfo.PerformLayout();
        this.ResumeLayout(false);

    }
	#endregion
}
