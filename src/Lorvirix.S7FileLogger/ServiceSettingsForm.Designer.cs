using System;
using Lorvirix;

internal sealed class ServiceSettingsForm : Lorvirix.UI.WinForms.LorvirixView
{
	private string _hintLabelFormatString;
	private string _serviceStatusLabelFormatString;
	private ServiceSettingsViewModel _preferences;

	private System.ComponentModel.IContainer _components;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button saveButton;
	private System.Windows.Forms.TabControl tabControl;
	private System.Windows.Forms.TabPage languageTab;
	private System.Windows.Forms.TableLayoutPanel signalsTable;
	private System.Windows.Forms.Label languageLabel;
	private System.Windows.Forms.ComboBox languageCombox;
	private System.Windows.Forms.TabPage servicePathTab;
	private System.Windows.Forms.TableLayoutPanel servicePathTable;
	private System.Windows.Forms.Panel indicatorBox;
	private System.Windows.Forms.Label serviceStatusLabel;
	private System.Windows.Forms.Label serviceProjectFilePathLabel;
	private System.Windows.Forms.TextBox serviceProjectFilePathBox;
	private System.Windows.Forms.Button serviceProjectFilePathMoreButton;
	private System.Windows.Forms.Button toggleServiceStateButton;
	private System.Windows.Forms.Button toggleServiceInstallationButton;
	private System.Windows.Forms.Label hintLabel;
	private System.Windows.Forms.Label descriptionLabel;
	private System.Windows.Forms.TabPage loggingTab;
	private System.Windows.Forms.TableLayoutPanel loggingTable;
	private System.Windows.Forms.RadioButton logToApplicationLogRadioButton;
	private System.Windows.Forms.RadioButton logToEventLogsAndTracesRadioButton;
	private System.Windows.Forms.Label logToEventLogsAndTracesHintLabel;
	private System.Windows.Forms.Label eventLogDirectoryPathLabel;
	private System.Windows.Forms.TextBox eventLogDirectoryPathBox;
	private System.Windows.Forms.Button eventLogDirectoryPathMoreButton;
	private System.Windows.Forms.Label logToApplicationLogHintLabel;
	private System.Windows.Forms.TabPage networkingTab;
	private System.Windows.Forms.TableLayoutPanel networkingTable;
	private System.Windows.Forms.CheckBox enablePoolingCheckBox;
	private System.Windows.Forms.Label networkingHintLabel;

	public ServiceSettingsForm()
	{
		InitializeComponent();
		_preferences = new ServiceSettingsViewModel();
		_preferences.SynchronizingObject = this;
		_preferences.PropertyChanged += HandlePreferencesPropertyChanged;

		languageCombox.SelectedValueChanged -= HandleSettingChanged;
		languageCombox.DataSource = _preferences.Languages;
		languageCombox.SelectedValueChanged += HandleSettingChanged;
		languageCombox.SelectedItem = _preferences.CurrentLanguage;
	}
	
	/// <summary>
	/// Opens the settings with the project's pooling setting and suggests its file for the service.
	/// </summary>
	public ServiceSettingsForm(ProjectViewModel project)
		: this()
	{
		_preferences.UsePool = project.Project.UsePool;
		_preferences.SuggestedServiceProjectFilePath = project.Project.FilePath;
	}

	protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
	{
		// The view model leaves ServiceLauncher's static events, so a closed dialog gets no calls.
		_preferences.UnsubscribeServiceEvents();
		base.OnFormClosed(e);
	}

	public ServiceSettingsViewModel GetServiceModel()
	{
		return _preferences;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		
		_hintLabelFormatString = hintLabel.Text;
		_serviceStatusLabelFormatString = serviceStatusLabel.Text;
		
		toggleServiceInstallationButton.SetElevated(true);
		if (!Lorvirix.Security.WindowsUser.HasElevatedPrivileges)
		{
			toggleServiceStateButton.Image = null;
			toggleServiceStateButton.SetElevated(true);
		}
		
		HandlePreferencesPropertyChanged(null, (string)null);
	}

	void HandleIndicatorBoxPaint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		System.Drawing.Color color = System.Drawing.Color.FromArgb(118, 118, 118);
		if (_preferences != null)
		{
			if (_preferences.IsServiceInstalled)
			{
				if (_preferences.IsServiceStarted)
				{
					color = System.Drawing.Color.FromArgb(255, 51, 153, 51);
				}
				else
				{
					color = System.Drawing.Color.FromArgb(255, 229, 20, 0);
				}
			}
		}

		e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

		var rect = indicatorBox.DisplayRectangle;
		rect.Inflate(-1, -1);
		e.Graphics.FillEllipse(System.Drawing.Brushes.SlateGray, rect);
		
		rect.Inflate(-1, -1);
		using (var brush = new System.Drawing.SolidBrush(color))
		{
			e.Graphics.FillEllipse(brush, rect);
		}
	}

	void HandleSettingChanged(object sender, EventArgs e)
	{
		if (sender == logToApplicationLogRadioButton || sender == logToEventLogsAndTracesRadioButton)
		{
			if (logToApplicationLogRadioButton.Checked)
			{
				_preferences.EventLogTarget = Lorvirix.S7FileLogger.EventLogTarget.Channel;
			}
			else
			{
				_preferences.EventLogTarget = Lorvirix.S7FileLogger.EventLogTarget.Application;
			}
		}
		else if (sender == languageCombox)
		{
			_preferences.CurrentLanguage = languageCombox.SelectedItem as string;
		}
		else if (sender == enablePoolingCheckBox)
		{
			_preferences.UsePool = enablePoolingCheckBox.Checked;
		}
	}

	void HandleControlClick(object sender, EventArgs e)
	{
		if (sender == eventLogDirectoryPathMoreButton)
		{
			_preferences.BrowseEventLogDirectory();
		}
		else if(sender == toggleServiceInstallationButton)
		{
			using (var busyIndicator = Lorvirix.BusyIndicator.Start(toggleServiceInstallationButton))
			{
				if (_preferences.IsServiceInstalled)
				{
					_preferences.UninstallService();
				}
				else
				{
					_preferences.InstallService();
				}
				HandlePreferencesPropertyChanged(null, (string)null);
			}
		}
		else if (sender == serviceProjectFilePathMoreButton)
		{
			_preferences.PickServiceProjectFile();
		}
		else if (sender == toggleServiceStateButton)
		{
			using (var busyIndicator = Lorvirix.BusyIndicator.Start(toggleServiceStateButton))
			{
				if (_preferences.IsServiceStarted)
				{
					_preferences.StopService();
				}
				else
				{
					_preferences.StartService();
				}
				HandlePreferencesPropertyChanged(null, (string)null);
			}
		}
		else if (sender == saveButton)
		{
			using (var busyIndicator = Lorvirix.BusyIndicator.Start(saveButton))
			{
				_preferences.SaveSettings();
				HandlePreferencesPropertyChanged(null, (string)null);
			}
		}
		else if (sender == cancelButton)
		{
			Close();
		}
	}
	
	void HandlePreferencesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(_preferences.ServicePreferencesMightBeStale))
		{
			Lorvirix.Dialogs.MessageDialog.ShowInformation(this, Resources.PreferencesView_ServicePreferencesCouldBeStale);
		}
		
		HandlePreferencesPropertyChanged(sender, e.PropertyName);
	}
	
	void HandlePreferencesPropertyChanged(object sender, string eventName)
	{	
		if((sender == null && eventName == null) || eventName == nameof(_preferences.UsePool))
		{
			enablePoolingCheckBox.Checked = _preferences.UsePool;
		}
		
		if ((sender == null && eventName == null) || eventName == nameof(_preferences.EventLogTarget))
		{
			var isChecked = _preferences.EventLogTarget == Lorvirix.S7FileLogger.EventLogTarget.Channel;
			logToApplicationLogRadioButton.Checked = isChecked;
			logToEventLogsAndTracesHintLabel.Enabled = isChecked;
		
			isChecked = _preferences.EventLogTarget == Lorvirix.S7FileLogger.EventLogTarget.Application;
			logToEventLogsAndTracesRadioButton.Checked = isChecked;
			logToApplicationLogHintLabel.Enabled = isChecked;
			eventLogDirectoryPathLabel.Enabled = isChecked;
			eventLogDirectoryPathBox.Enabled = isChecked;
			eventLogDirectoryPathMoreButton.Enabled = isChecked;
		}

		if ((sender == null && eventName == null) || eventName == nameof(_preferences.EventLogDirectoryPath))
		{
			eventLogDirectoryPathBox.Text = _preferences.EventLogDirectoryPath;
		}
		
		if ((sender == null && eventName == null) || eventName == nameof(_preferences.ServiceProjectFilePath))
		{
			serviceProjectFilePathBox.Text = _preferences.ServiceProjectFilePath;
		}
		
		if ((sender == null && eventName == null) || eventName == nameof(_preferences.ServiceProjectFilePathHasChanged))
		{
			saveButton.SetElevated(_preferences.ServiceProjectFilePathHasChanged);
		}

		if ((sender == null && eventName == null) || eventName == nameof(_preferences.IsServiceInstalled))
		{
			toggleServiceInstallationButton.Text = Lorvirix.Globalization.LocalizationManager.Localize(Resources.UtilityView_ServiceUninstall);
			if (!_preferences.IsServiceInstalled)
			{
				toggleServiceInstallationButton.Text = Lorvirix.Globalization.LocalizationManager.Localize(Resources.UtilityView_ServiceInstall);
			}

			var label = Resources.ServicePreferencesView_PathLabelNotInstalled;
			if (_preferences.IsServiceInstalled)
			{
				label = Resources.ServicePreferencesView_PathLabelInstalled;
			}
			hintLabel.Text = string.Format(_hintLabelFormatString, Lorvirix.Globalization.LocalizationManager.Localize(label));

			var isChecked = _preferences.IsServiceInstalled;
			toggleServiceStateButton.Enabled = isChecked;
			serviceStatusLabel.Enabled = isChecked;
			serviceProjectFilePathLabel.Enabled = isChecked;
			serviceProjectFilePathBox.Enabled = isChecked;
			descriptionLabel.Enabled = isChecked;
			serviceProjectFilePathMoreButton.Enabled = isChecked;
		}
		
		if ((sender == null && eventName == null) || eventName == nameof(_preferences.IsServiceStarted) || eventName == nameof(_preferences.IsServiceStarting)
			|| eventName == nameof(_preferences.IsServiceStopping) || eventName == nameof(_preferences.IsServiceStopped) || eventName == nameof(_preferences.IsServiceInstalled))
		{
			var buttonLabel = Resources.ServicePreferencesView_PathLabelNotInstalled;
			var serviceStateText = Resources.UtilityView_ServiceStarted;
			if (_preferences.IsServiceStarted || _preferences.IsServiceStarting)
			{
				if (_preferences.IsServiceStarted)
				{
					buttonLabel = Resources.UtilityView_ServiceStop;
				}
				else if (_preferences.IsServiceStarting)
				{
					buttonLabel = Resources.UtilityView_ServiceStarting;
				}
				serviceStateText = Resources.UtilityView_ServiceStarted;

				if (Lorvirix.Security.WindowsUser.HasElevatedPrivileges)
				{
					toggleServiceStateButton.Image = ImageResources.GetBitmap26();
				}
			}
			else
			{
				if (_preferences.IsServiceStopped)
				{
					buttonLabel = Resources.UtilityView_ServiceStart;
				}
				else if (_preferences.IsServiceStopping)
				{
					buttonLabel = Resources.UtilityView_ServiceStopping;
				}
				serviceStateText = Resources.UtilityView_ServiceStopped;

				if (Lorvirix.Security.WindowsUser.HasElevatedPrivileges)
				{
					toggleServiceStateButton.Image = ImageResources.GetBitmap23();
				}
			}
			toggleServiceStateButton.Text = Lorvirix.Globalization.LocalizationManager.Localize(serviceStateText);
			serviceStatusLabel.Text = string.Format(_serviceStatusLabelFormatString, Lorvirix.Globalization.LocalizationManager.Localize(buttonLabel));
			
			indicatorBox.Invalidate();
		}
	}
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && _components != null)
		{
			_components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
	    var resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceSettingsForm));
	    this.cancelButton = new System.Windows.Forms.Button();
	    this.saveButton = new System.Windows.Forms.Button();
	    this.tabControl = new System.Windows.Forms.TabControl();
	    this.languageTab = new System.Windows.Forms.TabPage();
	    this.signalsTable = new System.Windows.Forms.TableLayoutPanel();
	    this.languageLabel = new System.Windows.Forms.Label();
	    this.languageCombox = new System.Windows.Forms.ComboBox();
	    this.networkingTab = new System.Windows.Forms.TabPage();
	    this.networkingTable = new System.Windows.Forms.TableLayoutPanel();
	    this.enablePoolingCheckBox = new System.Windows.Forms.CheckBox();
	    this.networkingHintLabel = new System.Windows.Forms.Label();
	    this.loggingTab = new System.Windows.Forms.TabPage();
	    this.loggingTable = new System.Windows.Forms.TableLayoutPanel();
	    this.logToApplicationLogRadioButton = new System.Windows.Forms.RadioButton();
	    this.logToEventLogsAndTracesRadioButton = new System.Windows.Forms.RadioButton();
	    this.logToEventLogsAndTracesHintLabel = new System.Windows.Forms.Label();
	    this.eventLogDirectoryPathLabel = new System.Windows.Forms.Label();
	    this.eventLogDirectoryPathBox = new System.Windows.Forms.TextBox();
	    this.eventLogDirectoryPathMoreButton = new System.Windows.Forms.Button();
	    this.logToApplicationLogHintLabel = new System.Windows.Forms.Label();
	    this.servicePathTab = new System.Windows.Forms.TabPage();
	    this.servicePathTable = new System.Windows.Forms.TableLayoutPanel();
	    this.serviceProjectFilePathBox = new System.Windows.Forms.TextBox();
	    this.serviceProjectFilePathMoreButton = new System.Windows.Forms.Button();
	    this.toggleServiceInstallationButton = new System.Windows.Forms.Button();
	    this.serviceProjectFilePathLabel = new System.Windows.Forms.Label();
	    this.descriptionLabel = new System.Windows.Forms.Label();
	    this.hintLabel = new System.Windows.Forms.Label();
	    this.toggleServiceStateButton = new System.Windows.Forms.Button();
	    this.serviceStatusLabel = new System.Windows.Forms.Label();
	    this.indicatorBox = new System.Windows.Forms.Panel();
	    this.tabControl.SuspendLayout();
	    this.languageTab.SuspendLayout();
	    this.signalsTable.SuspendLayout();
	    this.networkingTab.SuspendLayout();
	    this.networkingTable.SuspendLayout();
	    this.loggingTab.SuspendLayout();
	    this.loggingTable.SuspendLayout();
	    this.servicePathTab.SuspendLayout();
	    this.servicePathTable.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // cancelButton
	    // 
	    this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	    this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	    this.cancelButton.Location = new System.Drawing.Point(404, 255);
	    this.cancelButton.Name = "cancelButton";
	    this.cancelButton.Size = new System.Drawing.Size(75, 23);
	    this.cancelButton.TabIndex = 6;
	    this.cancelButton.Text = "Cancel";
	    this.cancelButton.UseVisualStyleBackColor = true;
	    this.cancelButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // saveButton
	    // 
	    this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	    this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
	    this.saveButton.Location = new System.Drawing.Point(325, 255);
	    this.saveButton.Margin = new System.Windows.Forms.Padding(0);
	    this.saveButton.Name = "saveButton";
	    this.saveButton.Size = new System.Drawing.Size(75, 23);
	    this.saveButton.TabIndex = 7;
	    this.saveButton.Text = "OK";
	    this.saveButton.UseVisualStyleBackColor = true;
	    this.saveButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // tabControl
	    // 
	    this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
	    			| System.Windows.Forms.AnchorStyles.Left) 
	    			| System.Windows.Forms.AnchorStyles.Right)));
	    this.tabControl.Controls.Add(this.languageTab);
	    this.tabControl.Controls.Add(this.networkingTab);
	    this.tabControl.Controls.Add(this.loggingTab);
	    this.tabControl.Controls.Add(this.servicePathTab);
	    this.tabControl.Location = new System.Drawing.Point(5, 5);
	    this.tabControl.Name = "tabControl";
	    this.tabControl.SelectedIndex = 0;
	    this.tabControl.Size = new System.Drawing.Size(475, 247);
	    this.tabControl.TabIndex = 8;
	    // 
	    // signalsTab
	    // 
	    this.languageTab.Controls.Add(this.signalsTable);
	    this.languageTab.Location = new System.Drawing.Point(4, 22);
	    this.languageTab.Name = "signalsTab";
	    this.languageTab.Padding = new System.Windows.Forms.Padding(3);
	    this.languageTab.Size = new System.Drawing.Size(467, 221);
	    this.languageTab.TabIndex = 0;
	    this.languageTab.Text = "Language";
	    this.languageTab.UseVisualStyleBackColor = true;
	    // 
	    // signalsTable
	    // 
	    this.signalsTable.ColumnCount = 5;
	    this.signalsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.signalsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.signalsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.signalsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.signalsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.signalsTable.Controls.Add(this.languageLabel, 1, 1);
	    this.signalsTable.Controls.Add(this.languageCombox, 2, 1);
	    this.signalsTable.Dock = System.Windows.Forms.DockStyle.Fill;
	    this.signalsTable.Location = new System.Drawing.Point(3, 3);
	    this.signalsTable.Name = "signalsTable";
	    this.signalsTable.RowCount = 3;
	    this.signalsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.signalsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.signalsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.signalsTable.Size = new System.Drawing.Size(461, 215);
	    this.signalsTable.TabIndex = 0;
	    // 
	    // languageLabel
	    // 
	    this.languageLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
	    this.languageLabel.AutoSize = true;
	    this.languageLabel.Location = new System.Drawing.Point(13, 17);
	    this.languageLabel.Name = "languageLabel";
	    this.languageLabel.Size = new System.Drawing.Size(61, 13);
	    this.languageLabel.TabIndex = 0;
	    this.languageLabel.Text = "Language:";
	    // 
	    // languageCombox
	    // 
	    this.languageCombox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.languageCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.languageCombox.FormattingEnabled = true;
	    this.languageCombox.Location = new System.Drawing.Point(80, 13);
	    this.languageCombox.Name = "languageCombox";
	    this.languageCombox.Size = new System.Drawing.Size(150, 21);
	    this.languageCombox.TabIndex = 1;
	    this.languageCombox.SelectedValueChanged += new System.EventHandler(this.HandleSettingChanged);
	    // 
	    // networkingTab
	    // 
	    this.networkingTab.Controls.Add(this.networkingTable);
	    this.networkingTab.Location = new System.Drawing.Point(4, 22);
	    this.networkingTab.Name = "networkingTab";
	    this.networkingTab.Padding = new System.Windows.Forms.Padding(3);
	    this.networkingTab.Size = new System.Drawing.Size(467, 221);
	    this.networkingTab.TabIndex = 3;
	    this.networkingTab.Text = "Networking";
	    this.networkingTab.UseVisualStyleBackColor = true;
	    // 
	    // networkingTable
	    // 
	    this.networkingTable.ColumnCount = 4;
	    this.networkingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.networkingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.networkingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.networkingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.networkingTable.Controls.Add(this.enablePoolingCheckBox, 1, 1);
	    this.networkingTable.Controls.Add(this.networkingHintLabel, 1, 2);
	    this.networkingTable.Dock = System.Windows.Forms.DockStyle.Fill;
	    this.networkingTable.Location = new System.Drawing.Point(3, 3);
	    this.networkingTable.Name = "networkingTable";
	    this.networkingTable.RowCount = 4;
	    this.networkingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.networkingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.networkingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.networkingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.networkingTable.Size = new System.Drawing.Size(461, 215);
	    this.networkingTable.TabIndex = 1;
	    // 
	    // enablePoolingCheckBox
	    // 
	    this.enablePoolingCheckBox.AutoSize = true;
	    this.enablePoolingCheckBox.Location = new System.Drawing.Point(13, 13);
	    this.enablePoolingCheckBox.Name = "enablePoolingCheckBox";
	    this.enablePoolingCheckBox.Size = new System.Drawing.Size(241, 17);
	    this.enablePoolingCheckBox.TabIndex = 2;
	    this.enablePoolingCheckBox.Text = "Enable Pooling of S7 Connections";
	    this.enablePoolingCheckBox.UseVisualStyleBackColor = true;
	    this.enablePoolingCheckBox.CheckedChanged += new System.EventHandler(this.HandleSettingChanged);
	    // 
	    // networkingHintLabel
	    // 
	    this.networkingHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.networkingTable.SetColumnSpan(this.networkingHintLabel, 3);
	    this.networkingHintLabel.Location = new System.Drawing.Point(29, 33);
	    this.networkingHintLabel.Margin = new System.Windows.Forms.Padding(19, 0, 3, 0);
	    this.networkingHintLabel.Name = "networkingHintLabel";
	    this.networkingHintLabel.Size = new System.Drawing.Size(429, 101);
	    this.networkingHintLabel.TabIndex = 6;
	    this.networkingHintLabel.Text = resources.GetString("networkingHintLabel.Text");
	    // 
	    // loggingTab
	    // 
	    this.loggingTab.Controls.Add(this.loggingTable);
	    this.loggingTab.Location = new System.Drawing.Point(4, 22);
	    this.loggingTab.Name = "loggingTab";
	    this.loggingTab.Padding = new System.Windows.Forms.Padding(3);
	    this.loggingTab.Size = new System.Drawing.Size(467, 221);
	    this.loggingTab.TabIndex = 2;
	    this.loggingTab.Text = "Logging";
	    this.loggingTab.UseVisualStyleBackColor = true;
	    // 
	    // loggingTable
	    // 
	    this.loggingTable.ColumnCount = 6;
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.loggingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.loggingTable.Controls.Add(this.logToApplicationLogRadioButton, 1, 1);
	    this.loggingTable.Controls.Add(this.logToEventLogsAndTracesRadioButton, 1, 4);
	    this.loggingTable.Controls.Add(this.logToEventLogsAndTracesHintLabel, 1, 2);
	    this.loggingTable.Controls.Add(this.eventLogDirectoryPathLabel, 1, 5);
	    this.loggingTable.Controls.Add(this.eventLogDirectoryPathBox, 2, 5);
	    this.loggingTable.Controls.Add(this.eventLogDirectoryPathMoreButton, 4, 5);
	    this.loggingTable.Controls.Add(this.logToApplicationLogHintLabel, 1, 6);
	    this.loggingTable.Dock = System.Windows.Forms.DockStyle.Fill;
	    this.loggingTable.Location = new System.Drawing.Point(3, 3);
	    this.loggingTable.Name = "loggingTable";
	    this.loggingTable.RowCount = 8;
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.loggingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.loggingTable.Size = new System.Drawing.Size(461, 215);
	    this.loggingTable.TabIndex = 1;
	    // 
	    // logToApplicationLogRadioButton
	    // 
	    this.logToApplicationLogRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.logToApplicationLogRadioButton.AutoSize = true;
	    this.loggingTable.SetColumnSpan(this.logToApplicationLogRadioButton, 3);
	    this.logToApplicationLogRadioButton.Location = new System.Drawing.Point(13, 13);
	    this.logToApplicationLogRadioButton.Name = "logToApplicationLogRadioButton";
	    this.logToApplicationLogRadioButton.Size = new System.Drawing.Size(201, 17);
	    this.logToApplicationLogRadioButton.TabIndex = 2;
	    this.logToApplicationLogRadioButton.TabStop = true;
	    this.logToApplicationLogRadioButton.Text = "Log to file and stderr stream";
	    this.logToApplicationLogRadioButton.UseVisualStyleBackColor = true;
	    this.logToApplicationLogRadioButton.CheckedChanged += new System.EventHandler(this.HandleSettingChanged);
	    // 
	    // logToEventLogsAndTracesRadioButton
	    // 
	    this.logToEventLogsAndTracesRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.logToEventLogsAndTracesRadioButton.AutoSize = true;
	    this.loggingTable.SetColumnSpan(this.logToEventLogsAndTracesRadioButton, 3);
	    this.logToEventLogsAndTracesRadioButton.Location = new System.Drawing.Point(13, 106);
	    this.logToEventLogsAndTracesRadioButton.Name = "logToEventLogsAndTracesRadioButton";
	    this.logToEventLogsAndTracesRadioButton.Size = new System.Drawing.Size(217, 17);
	    this.logToEventLogsAndTracesRadioButton.TabIndex = 3;
	    this.logToEventLogsAndTracesRadioButton.TabStop = true;
	    this.logToEventLogsAndTracesRadioButton.Text = "Log to Event Viewer and Event Tracing";
	    this.logToEventLogsAndTracesRadioButton.UseVisualStyleBackColor = true;
	    this.logToEventLogsAndTracesRadioButton.CheckedChanged += new System.EventHandler(this.HandleSettingChanged);
	    // 
	    // logToEventLogsAndTracesHintLabel
	    // 
	    this.logToEventLogsAndTracesHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.loggingTable.SetColumnSpan(this.logToEventLogsAndTracesHintLabel, 4);
	    this.logToEventLogsAndTracesHintLabel.Location = new System.Drawing.Point(29, 33);
	    this.logToEventLogsAndTracesHintLabel.Margin = new System.Windows.Forms.Padding(19, 0, 3, 0);
	    this.logToEventLogsAndTracesHintLabel.Name = "logToEventLogsAndTracesHintLabel";
	    this.logToEventLogsAndTracesHintLabel.Size = new System.Drawing.Size(419, 60);
	    this.logToEventLogsAndTracesHintLabel.TabIndex = 5;
	    this.logToEventLogsAndTracesHintLabel.Text = resources.GetString("logToEventLogsAndTracesHintLabel.Text");
	    // 
	    // eventLogDirectoryPathLabel
	    // 
	    this.eventLogDirectoryPathLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
	    this.eventLogDirectoryPathLabel.AutoSize = true;
	    this.eventLogDirectoryPathLabel.Location = new System.Drawing.Point(29, 133);
	    this.eventLogDirectoryPathLabel.Margin = new System.Windows.Forms.Padding(19, 0, 3, 0);
	    this.eventLogDirectoryPathLabel.Name = "eventLogDirectoryPathLabel";
	    this.eventLogDirectoryPathLabel.Size = new System.Drawing.Size(56, 13);
	    this.eventLogDirectoryPathLabel.TabIndex = 6;
	    this.eventLogDirectoryPathLabel.Text = "Directory:";
	    // 
	    // eventLogDirectoryPathBox
	    // 
	    this.eventLogDirectoryPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.loggingTable.SetColumnSpan(this.eventLogDirectoryPathBox, 2);
	    this.eventLogDirectoryPathBox.Location = new System.Drawing.Point(91, 129);
	    this.eventLogDirectoryPathBox.Name = "eventLogDirectoryPathBox";
	    this.eventLogDirectoryPathBox.ReadOnly = true;
	    this.eventLogDirectoryPathBox.Size = new System.Drawing.Size(329, 22);
	    this.eventLogDirectoryPathBox.TabIndex = 7;
	    // 
	    // eventLogDirectoryPathMoreButton
	    // 
	    this.eventLogDirectoryPathMoreButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.eventLogDirectoryPathMoreButton.AutoSize = true;
	    this.eventLogDirectoryPathMoreButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	    this.eventLogDirectoryPathMoreButton.Image = ImageResources.GetS7penWarning();
	    this.eventLogDirectoryPathMoreButton.Location = new System.Drawing.Point(426, 129);
	    this.eventLogDirectoryPathMoreButton.Name = "eventLogDirectoryPathMoreButton";
	    this.eventLogDirectoryPathMoreButton.Size = new System.Drawing.Size(22, 22);
	    this.eventLogDirectoryPathMoreButton.TabIndex = 8;
	    this.eventLogDirectoryPathMoreButton.UseVisualStyleBackColor = true;
	    this.eventLogDirectoryPathMoreButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // logToApplicationLogHintLabel
	    // 
	    this.logToApplicationLogHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.loggingTable.SetColumnSpan(this.logToApplicationLogHintLabel, 4);
	    this.logToApplicationLogHintLabel.Location = new System.Drawing.Point(29, 154);
	    this.logToApplicationLogHintLabel.Margin = new System.Windows.Forms.Padding(19, 0, 3, 0);
	    this.logToApplicationLogHintLabel.Name = "logToApplicationLogHintLabel";
	    this.logToApplicationLogHintLabel.Size = new System.Drawing.Size(419, 60);
	    this.logToApplicationLogHintLabel.TabIndex = 9;
	    this.logToApplicationLogHintLabel.Text = resources.GetString("logToApplicationLogHintLabel.Text");
	    // 
	    // servicePathTab
	    // 
	    this.servicePathTab.Controls.Add(this.servicePathTable);
	    this.servicePathTab.Location = new System.Drawing.Point(4, 22);
	    this.servicePathTab.Name = "servicePathTab";
	    this.servicePathTab.Padding = new System.Windows.Forms.Padding(3);
	    this.servicePathTab.Size = new System.Drawing.Size(467, 221);
	    this.servicePathTab.TabIndex = 1;
	    this.servicePathTab.Text = "Service";
	    this.servicePathTab.UseVisualStyleBackColor = true;
	    // 
	    // servicePathTable
	    // 
	    this.servicePathTable.ColumnCount = 7;
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	    this.servicePathTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.servicePathTable.Controls.Add(this.serviceProjectFilePathBox, 3, 7);
	    this.servicePathTable.Controls.Add(this.serviceProjectFilePathMoreButton, 5, 7);
	    this.servicePathTable.Controls.Add(this.toggleServiceInstallationButton, 1, 1);
	    this.servicePathTable.Controls.Add(this.serviceProjectFilePathLabel, 2, 7);
	    this.servicePathTable.Controls.Add(this.descriptionLabel, 3, 8);
	    this.servicePathTable.Controls.Add(this.hintLabel, 1, 2);
	    this.servicePathTable.Controls.Add(this.toggleServiceStateButton, 1, 4);
	    this.servicePathTable.Controls.Add(this.serviceStatusLabel, 2, 5);
	    this.servicePathTable.Controls.Add(this.indicatorBox, 1, 5);
	    this.servicePathTable.Dock = System.Windows.Forms.DockStyle.Fill;
	    this.servicePathTable.Location = new System.Drawing.Point(3, 3);
	    this.servicePathTable.Name = "servicePathTable";
	    this.servicePathTable.RowCount = 11;
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.servicePathTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	    this.servicePathTable.Size = new System.Drawing.Size(461, 215);
	    this.servicePathTable.TabIndex = 0;
	    // 
	    // serviceProjectFilePathBox
	    // 
	    this.serviceProjectFilePathBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
	    this.servicePathTable.SetColumnSpan(this.serviceProjectFilePathBox, 2);
	    this.serviceProjectFilePathBox.Location = new System.Drawing.Point(83, 137);
	    this.serviceProjectFilePathBox.Name = "serviceProjectFilePathBox";
	    this.serviceProjectFilePathBox.ReadOnly = true;
	    this.serviceProjectFilePathBox.Size = new System.Drawing.Size(337, 22);
	    this.serviceProjectFilePathBox.TabIndex = 4;
	    // 
	    // serviceProjectFilePathMoreButton
	    // 
	    this.serviceProjectFilePathMoreButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.serviceProjectFilePathMoreButton.AutoSize = true;
	    this.serviceProjectFilePathMoreButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	    this.serviceProjectFilePathMoreButton.Image = ImageResources.GetS7penLightred();
	    this.serviceProjectFilePathMoreButton.Location = new System.Drawing.Point(426, 137);
	    this.serviceProjectFilePathMoreButton.Name = "serviceProjectFilePathMoreButton";
	    this.serviceProjectFilePathMoreButton.Size = new System.Drawing.Size(22, 22);
	    this.serviceProjectFilePathMoreButton.TabIndex = 5;
	    this.serviceProjectFilePathMoreButton.UseVisualStyleBackColor = true;
	    this.serviceProjectFilePathMoreButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // toggleServiceInstallationButton
	    // 
	    this.toggleServiceInstallationButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.servicePathTable.SetColumnSpan(this.toggleServiceInstallationButton, 3);
	    this.toggleServiceInstallationButton.Location = new System.Drawing.Point(13, 13);
	    this.toggleServiceInstallationButton.Name = "toggleServiceInstallationButton";
	    this.toggleServiceInstallationButton.Size = new System.Drawing.Size(150, 23);
	    this.toggleServiceInstallationButton.TabIndex = 2;
	    this.toggleServiceInstallationButton.Text = "Install";
	    this.toggleServiceInstallationButton.UseVisualStyleBackColor = true;
	    this.toggleServiceInstallationButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // serviceProjectFilePathLabel
	    // 
	    this.serviceProjectFilePathLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
	    this.serviceProjectFilePathLabel.AutoSize = true;
	    this.serviceProjectFilePathLabel.Location = new System.Drawing.Point(32, 141);
	    this.serviceProjectFilePathLabel.Name = "serviceProjectFilePathLabel";
	    this.serviceProjectFilePathLabel.Size = new System.Drawing.Size(45, 13);
	    this.serviceProjectFilePathLabel.TabIndex = 3;
	    this.serviceProjectFilePathLabel.Text = "SLN/Zip:";
	    // 
	    // descriptionLabel
	    // 
	    this.descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.descriptionLabel.AutoSize = true;
	    this.servicePathTable.SetColumnSpan(this.descriptionLabel, 3);
	    this.descriptionLabel.Location = new System.Drawing.Point(83, 162);
	    this.descriptionLabel.Name = "descriptionLabel";
	    this.descriptionLabel.Size = new System.Drawing.Size(297, 13);
	    this.descriptionLabel.TabIndex = 8;
	    this.descriptionLabel.Text = "Saves the settings to the Windows service and restarts it.";
	    // 
	    // hintLabel
	    // 
	    this.hintLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.hintLabel.AutoSize = true;
	    this.servicePathTable.SetColumnSpan(this.hintLabel, 3);
	    this.hintLabel.Location = new System.Drawing.Point(13, 39);
	    this.hintLabel.Name = "hintLabel";
	    this.hintLabel.Size = new System.Drawing.Size(155, 13);
	    this.hintLabel.TabIndex = 7;
	    this.hintLabel.Text = "Runs a local service instance. {0}";
	    // 
	    // toggleServiceStateButton
	    // 
	    this.toggleServiceStateButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.servicePathTable.SetColumnSpan(this.toggleServiceStateButton, 3);
	    this.toggleServiceStateButton.Image = ImageResources.GetBitmap23();
	    this.toggleServiceStateButton.Location = new System.Drawing.Point(13, 65);
	    this.toggleServiceStateButton.Name = "toggleServiceStateButton";
	    this.toggleServiceStateButton.Size = new System.Drawing.Size(150, 23);
	    this.toggleServiceStateButton.TabIndex = 6;
	    this.toggleServiceStateButton.Text = "Stopped";
	    this.toggleServiceStateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
	    this.toggleServiceStateButton.UseVisualStyleBackColor = true;
	    this.toggleServiceStateButton.Click += new System.EventHandler(this.HandleControlClick);
	    // 
	    // serviceStatusLabel
	    // 
	    this.serviceStatusLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
	    this.serviceStatusLabel.AutoSize = true;
	    this.servicePathTable.SetColumnSpan(this.serviceStatusLabel, 3);
	    this.serviceStatusLabel.Location = new System.Drawing.Point(32, 92);
	    this.serviceStatusLabel.Name = "serviceStatusLabel";
	    this.serviceStatusLabel.Size = new System.Drawing.Size(155, 13);
	    this.serviceStatusLabel.TabIndex = 1;
	    this.serviceStatusLabel.Text = "{0}";
	    // 
	    // indicatorBox
	    // 
	    this.indicatorBox.Anchor = System.Windows.Forms.AnchorStyles.None;
	    this.indicatorBox.Location = new System.Drawing.Point(13, 91);
	    this.indicatorBox.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
	    this.indicatorBox.MaximumSize = new System.Drawing.Size(16, 16);
	    this.indicatorBox.Name = "indicatorBox";
	    this.indicatorBox.Size = new System.Drawing.Size(16, 16);
	    this.indicatorBox.TabIndex = 0;
	    this.indicatorBox.Paint += new System.Windows.Forms.PaintEventHandler(this.HandleIndicatorBoxPaint);
	    // 
	    // ServiceSettingsForm
	    // 
	    this.AcceptButton = saveButton;
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.CancelButton = this.cancelButton;
	    this.ClientSize = new System.Drawing.Size(484, 283);
	    this.Controls.Add(this.cancelButton);
	    this.Controls.Add(this.tabControl);
	    this.Controls.Add(this.saveButton);
	    this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.MinimumSize = new System.Drawing.Size(500, 300);
	    this.Name = "PreferencesView";
	    this.ShowIcon = false;
	    this.ShowInTaskbar = false;
	    this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	    this.Text = "Preferences";
	    this.tabControl.ResumeLayout(false);
	    this.languageTab.ResumeLayout(false);
	    this.signalsTable.ResumeLayout(false);
	    this.signalsTable.PerformLayout();
	    this.networkingTab.ResumeLayout(false);
	    this.networkingTable.ResumeLayout(false);
	    this.networkingTable.PerformLayout();
	    this.loggingTab.ResumeLayout(false);
	    this.loggingTable.ResumeLayout(false);
	    this.loggingTable.PerformLayout();
	    this.servicePathTab.ResumeLayout(false);
	    this.servicePathTable.ResumeLayout(false);
	    this.servicePathTable.PerformLayout();
	    this.ResumeLayout(false);
	}
}
