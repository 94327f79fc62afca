/*
 * Fills, refreshes and clears the project window's controls from a ChannelViewModel, and keeps the
 * channel list, window title and action buttons in step with the project view models. LoadChannel
 * copies a channel's settings into the controls and rebuilds the history grid. ClearChannel puts
 * the same controls back to fixed defaults when no channel is shown. UpdateChannelField redraws
 * only the controls tied to one changed property name. The subscribe methods set this form as
 * SynchronizingObject and route PropertyChanged, PropertyChanging and ListChanged events to the
 * handlers. Several places recompute whether the split button and the copy and paste items are
 * usable from the project, its channel count, the current-project flag and license fulfilment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Diagnostics;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

sealed partial class ProjectView
    : LorvirixView
{
    /// <summary>
    /// Shows one channel in the window by copying its values into the controls and setting each
    /// control's Enabled state from the matching channel flag. The history grid is rebuilt in a set
    /// order: rows and columns are cleared, the Time column and one column per variable are added,
    /// MapColumnsToVariables indexes those columns, and only then are record rows added. This way
    /// columnsByKey already holds the new columns when CreateRecordRow runs. Values are loaded even
    /// into controls that end up disabled, so turning a flag on later shows the stored value.
    /// </summary>
    void LoadChannel(
        ChannelViewModel channel)
    {
        // These toolbar buttons and the tab control are enabled whenever a channel is loaded,
        // whatever its CanEdit value. ClearChannel disables them again.
        this.saveButton.Enabled = true;
        this.exportButton.Enabled = true;
        this.searchButton.Enabled = true;
        this.mainTabs.Enabled = true;

        // Only the editing areas depend on CanEdit. The "CanEdit" case of UpdateChannelField
        // applies the same three assignments when the flag changes later.
        this.settingsPanel.Enabled = channel.CanEdit;
        this.mainGrid.Enabled = channel.CanEdit;
        this.columnsPanel.Enabled = channel.CanEdit;

        // Selects the loaded channel in logModel, so the list and the detail controls show the
        // same channel.
        this.logModel.SelectedValue = channel;

        // Cleared before refilling, so triggers from the previously loaded channel do not stay in
        // the list.
        this.triggerSelector.Items.Clear();

        foreach (var trigger in channel.Triggers)
            this.triggerSelector.Items.Add(new ServiceItemPanel(trigger));

        // SelectedValue is set after the items are added, so the current trigger can be matched
        // against the new list.
        this.triggerSelector.SelectedValue = channel.CurrentTrigger;

        // Binds the variable grid and the event record view straight to the channel's lists, so
        // changes to those lists appear without reloading.
        this.mainBindingSource.DataSource = channel.Variables;

        this.dataBindingSource.DataSource = channel.EventRecords;

        // Rows are removed before columns, and the first column is always Time with a localized
        // caption.
        this.historyGrid.Rows.Clear();
        this.historyGrid.Columns.Clear();

        this.historyGrid.Columns.Add(
            "Time",
            LocalizationManager.Localize(
                "DatabaseColumn0Caption",
                null));

        // One column per variable follows the Time column; for example, a channel with three
        // variables gives a grid of four columns.
        foreach (var variable in channel.Variables)
            this.historyGrid.Columns.Add(
                this.CreateVariableColumn(variable));

        // Must run after the variable columns exist and before rows are added, because it rebuilds
        // columnsByKey from the columns now in the grid.
        this.MapColumnsToVariables();

        foreach (var record in channel.Records)
            this.historyGrid.Rows.Add(
                this.CreateRecordRow(record));

        // Connection settings. NumericUpDown.Value throws ArgumentOutOfRangeException for a value
        // outside Minimum..Maximum, so each channel value must lie within the range of its
        // control.
        this.pathText.Text = channel.Name;
        this.fileNameText.Text = channel.AddressValue;
        this.retainUpDown.Value = channel.Rack;
        this.maxFilesUpDown.Value = channel.Slot;
        this.rotateCombo.SelectedValue = channel.DeviceType;
        this.sizeCombo.SelectedValue = channel.Type;
        this.countUpDown.Value = channel.ConnectTimeout;
        this.delayUpDown.Value = channel.TransmitTimeout;
        this.limitUpDown.Value = channel.ReceiveTimeout;
        this.lowerUpDown.Value = channel.BreakDetectionTimeout;

        // Break detection gates the timeout control and its label. The timeout value itself was
        // loaded above regardless of the flag.
        var breakDetectionEnabled =
            channel.UseBreakDetection;

        this.enableCheck.Checked = breakDetectionEnabled;
        this.lowerUpDown.Enabled = breakDetectionEnabled;
        this.lowerLabel.Enabled = breakDetectionEnabled;

        // The life counter flag only sets Enabled; the address, interval and millisecond values
        // are loaded in every case.
        var lifeCounterEnabled =
            channel.UseLifeCounter;

        this.resetEnabledCheck.Checked = lifeCounterEnabled;
        this.resetTagText.Enabled = lifeCounterEnabled;
        this.resetTagText.Text = channel.LifeCounterAddressValue;
        this.resetBrowseButton.Enabled = lifeCounterEnabled;
        this.resetUnitLabel.Enabled = lifeCounterEnabled;
        this.resetTimePicker.Enabled = lifeCounterEnabled;
        this.resetTimePicker.Value = channel.LifeCounterInterval;
        this.resetTimeLabel.Enabled = lifeCounterEnabled;
        this.resetValueUpDown.Enabled = lifeCounterEnabled;
        // NumericUpDown.Value is decimal, so the millisecond interval is cast explicitly.
        this.resetValueUpDown.Value = (decimal)channel.LifeCounterIntervalInMilliseconds;
        this.resetValueLabel.Enabled = lifeCounterEnabled;


        // Event log limit and recurring-event flag carry no enable dependency and are copied as
        // they are.
        this.retryBox.Value = channel.EventLogRecordLimit;
        this.resetCheck.Checked = channel.LogRecurringEvents;

        // The sub-directory name box becomes read-only when the name is a system name, and
        // supportLink shows the resulting preview directory path.
        this.addressBox.Text = channel.DirectoryPath;
        this.unitCombo.SelectedValue =
            channel.SubDirectoryNameFormat;
        this.valueBox.Text = channel.SubDirectoryName;
        this.valueBox.ReadOnly = channel.IsSystemSubDirectoryName;
        this.supportLink.Text = channel.PreviewDirectoryPath;

        // File naming follows the same pattern: the name box is read-only for a system name, and
        // docsLink shows the preview file path.
        this.triggerCombo.SelectedValue = channel.FileNameFormat;
        this.triggerNameBox.Text = channel.FileName;
        this.triggerNameBox.ReadOnly = channel.IsSystemFileName;
        this.docsLink.Text = channel.PreviewFilePath;
        this.typeCombo.SelectedValue = channel.FileFormat;

        // IncludeTimeStamp enables both time stamp radios, and TimeStampType picks which format
        // fields are usable. For example, IncludeTimeStamp true with Partitioned checks the
        // falling radio and enables the date and time format fields, while the compound format
        // field stays disabled.
        var includeTimeStamp =
            channel.IncludeTimeStamp;

        this.triggerInvertCheck.Checked = includeTimeStamp;

        // This check is set again below from the DoNotIncludeHeader bit of LoggerOptions, and that
        // later value is the one that remains.
        this.resetOnceCheck.Checked =
            channel.DoNotIncludeHeader;

        // Compound enables the single date-time format field with its label and link.
        var compound =
            TimeStampType.Compound == channel.TimeStampType;

        this.triggerRisingRadio.Checked = compound;
        this.triggerRisingRadio.Enabled = includeTimeStamp;
        this.triggerLevelLabel.Enabled = includeTimeStamp && compound;
        this.commentText.Enabled = includeTimeStamp && compound;
        this.commentText.Text = channel.DateTimeFormat;
        this.commentLink.Enabled = includeTimeStamp && compound;

        // Partitioned enables separate date and time format fields with their labels and links.
        var partitioned =
            TimeStampType.Partitioned == channel.TimeStampType;

        this.triggerFallingRadio.Checked = partitioned;
        this.triggerFallingRadio.Enabled = includeTimeStamp;
        this.triggerHoldLabel.Enabled = includeTimeStamp && partitioned;
        this.triggerHoldText.Enabled = includeTimeStamp && partitioned;
        this.triggerHoldText.Text = channel.DateFormat;
        this.triggerHelpLink.Enabled = includeTimeStamp && partitioned;
        this.triggerDelayLabel.Enabled = includeTimeStamp && partitioned;
        this.triggerDelayText.Enabled = includeTimeStamp && partitioned;
        this.triggerDelayText.Text = channel.TimeFormat;
        this.triggerDocsLink.Enabled = includeTimeStamp && partitioned;

        // Logger mode and the autostart flag are copied directly.
        this.formatCombo.SelectedValue = channel.LoggerMode;
        this.appendCheck.Checked = channel.AutostartIsEnabled;

        // The check is on when the Disabled bit is clear. For example, options containing Disabled
        // leave it unchecked, and options without that bit leave it checked.
        this.autoStartCheck.Checked = (channel.LoggerOptions & LoggerOptions.Disabled)
            != LoggerOptions.Disabled;

        this.resetOnceCheck.Checked = (channel.LoggerOptions & LoggerOptions.DoNotIncludeHeader)
            == LoggerOptions.DoNotIncludeHeader;

        // Acknowledgement gates the tag box, browse button, label and edge combo; the tag text and
        // edge type load whatever the flag.
        var useAcknowledgement =
            channel.UseAcknowledgement;

        this.triggerEnabledCheck.Checked = useAcknowledgement;
        this.triggerTag.Enabled = useAcknowledgement;
        this.triggerTag.Text = channel.AcknowledgementAddressValue;
        this.triggerBrowseButton.Enabled = useAcknowledgement;
        this.triggerTagLabel.Enabled = useAcknowledgement;
        this.triggerEdgeCombo.Enabled = useAcknowledgement;
        this.triggerEdgeCombo.SelectedValue =
            channel.AcknowledgementType;

        // Storage radios: Struct is checked from the type alone, while Stack and Ring count only
        // when the license is not basic. For example, a Stack channel under a basic license leaves
        // all three radios unchecked and the stack controls disabled.
        this.risingRadio.Checked =
            channel.StorageType == StorageType.Struct;

        var isStack =
            channel.StorageType == StorageType.Stack &&
            LicenseLimits.IsNotBasicLicense();
        this.fallingRadio.Checked = isStack;
        this.sampleLabel.Enabled = isStack;
        this.sampleRateUpDown.Enabled = isStack;
        this.negatedCheck.Enabled = isStack;
        this.bufferUpDown.Enabled = isStack;
        // Stack record count and manual byte offset load even when the stack controls are
        // disabled.
        this.sampleRateUpDown.Value = channel.StackStorageRecords;

        this.bufferUpDown.Value =
            channel.StackStorageManualRecordByteOffset;

        this.negatedCheck.Checked =
            channel.UseStackStorageManualRecordByteOffset;
        // The byte offset control's Enabled state is assigned again here, so its final state needs
        // both stack storage and the manual offset flag. Stack with the flag off leaves the offset
        // disabled while the record count stays enabled.
        this.bufferUpDown.Enabled = isStack &&
            channel.UseStackStorageManualRecordByteOffset;

        // Ring storage requires a license that is not basic, as in UpdateChannelField.
        var isRing =
            channel.StorageType == StorageType.Ring &&
            LicenseLimits.IsNotBasicLicense();
        // Ring selection enables the record count, manual offset, interval and pointer controls.
        this.manualRadio.Checked = isRing;
        this.manualLabel.Enabled = isRing;
        this.manualUpDown.Enabled = isRing;
        this.logOnceCheck.Enabled = isRing;
        this.pulseUpDown.Enabled = isRing;
        this.manualUpDown.Value = channel.RingStorageRecords;

        this.pulseUpDown.Value =
            channel.RingStorageManualRecordByteOffset;

        this.logOnceCheck.Checked =
            channel.UseRingStorageManualRecordByteOffset;

        // As for stack storage, the manual ring offset stays disabled unless the manual offset
        // flag is also on.
        this.pulseUpDown.Enabled = isRing &&
            channel.UseRingStorageManualRecordByteOffset;
        this.pulseLabel.Enabled = isRing;
        this.datePicker.Enabled = isRing;
        this.datePicker.Value = channel.RingStorageInterval;
        this.dateLabel.Enabled = isRing;
        this.timeLabel.Enabled = isRing;
        this.secondsUpDown.Enabled = isRing;
        // The ring interval appears twice, as a time in the picker and as milliseconds in the
        // up-down, which needs a decimal cast.
        this.secondsUpDown.Value = (decimal)channel.RingStorageIntervalInMilliseconds;
        this.secondsLabel.Enabled = isRing;
        this.timeFlow.Enabled = isRing;
        // Start and end pointer operand and byte numbers load into four boxes. Their enablement
        // comes from the timeFlow and secondsFlow containers.
        this.hoursBox.Value = channel.RingStorageStartPointerOperandNumber;
        this.minutesBox.Value = channel.RingStorageStartPointerByteNumber;
        this.unitLabel2.Enabled = isRing;
        this.secondsFlow.Enabled = isRing;
        this.secondsBox.Value = channel.RingStorageEndPointerOperandNumber;
        this.millisecondsBox.Value = channel.RingStorageEndPointerByteNumber;

        // Device identification fields. A null DeviceInfo blanks every text box, so no values from
        // an earlier channel remain.
        var info =
            channel.DeviceInfo;

        if (info == null)
        {
            this.charsetText.Text = null;
            this.suffixText.Text = null;
            this.prefixText.Text = null;
            this.footerText.Text = null;
            this.separatorText.Text = null;
            this.delimiterText.Text = null;
            this.headerText.Text = null;
            this.newlineText.Text = null;
        }
        else
        {
            this.charsetText.Text = info.Copyright;
            this.suffixText.Text = info.Location;
            this.prefixText.Text = info.ModuleName;
            this.footerText.Text = info.ModuleSerial;
            this.separatorText.Text = info.ModuleType;
            this.delimiterText.Text = info.Name;
            this.headerText.Text = info.PlantId;
            // The device time is formatted with ToStringOfUICulture for display.
            this.newlineText.Text = info.Time.ToStringOfUICulture();
        }
    }

    /// <summary>
    /// Resets the window to its no-channel state. Actions and tabs are disabled, the editing panels
    /// are enabled, logModel has no selection, and the bindings are detached. The history grid
    /// keeps only the Time column. Up-downs go to their Minimum so no value is out of range, and
    /// combos, format strings and intervals take fixed defaults. columnsByKey is emptied directly
    /// because the grid has no variable columns left to map.
    /// </summary>
    void ClearChannel()
    {
        this.saveButton.Enabled = false;
        this.exportButton.Enabled = false;
        this.searchButton.Enabled = false;
        this.mainTabs.Enabled = false;

        this.settingsPanel.Enabled = true;
        this.mainGrid.Enabled = true;
        this.columnsPanel.Enabled = true;

        // Clearing the selection here keeps the channel list from pointing at a channel whose
        // details are no longer shown.
        this.logModel.SelectedValue = null;

        this.triggerSelector.Items.Clear();

        // Setting DataSource to null detaches the grids from the previous channel's lists.
        this.mainBindingSource.DataSource = null;

        this.dataBindingSource.DataSource = null;

        this.historyGrid.Rows.Clear();
        this.historyGrid.Columns.Clear();

        this.historyGrid.Columns.Add(
            "Time",
            LocalizationManager.Localize(
                "DatabaseColumn0Caption",
                null));

        this.columnsByKey.Clear();

        this.pathText.Text = null;
        this.fileNameText.Text = null;
        // Minimum is used instead of zero because it is always inside the control's allowed range.
        this.retainUpDown.Value = this.retainUpDown.Minimum;
        this.maxFilesUpDown.Value = this.maxFilesUpDown.Minimum;
        // Default device type and channel type shown when no channel is loaded.
        this.rotateCombo.SelectedValue = DeviceType.S7300_400_1500;
        this.sizeCombo.SelectedValue = ChannelType.OP;
        this.countUpDown.Value = this.countUpDown.Minimum;
        this.delayUpDown.Value = this.delayUpDown.Minimum;
        this.limitUpDown.Value = this.limitUpDown.Minimum;
        this.lowerUpDown.Value = this.lowerUpDown.Minimum;

        // Both flags are false here, so their dependent controls end up unchecked and disabled
        // just as LoadChannel would leave them for a channel with the flags off.
        var breakDetectionEnabled = false;

        this.enableCheck.Checked = breakDetectionEnabled;
        this.lowerUpDown.Enabled = breakDetectionEnabled;
        this.lowerLabel.Enabled = breakDetectionEnabled;

        var lifeCounterEnabled = false;

        this.resetEnabledCheck.Checked = lifeCounterEnabled;
        this.resetTagText.Enabled = lifeCounterEnabled;
        this.resetBrowseButton.Enabled = lifeCounterEnabled;
        this.resetUnitLabel.Enabled = lifeCounterEnabled;
        this.resetTimePicker.Enabled = lifeCounterEnabled;
        this.resetTimeLabel.Enabled = lifeCounterEnabled;
        this.resetValueUpDown.Enabled = lifeCounterEnabled;
        this.resetValueLabel.Enabled = lifeCounterEnabled;
        this.resetTagText.Text = null;
        this.triggerTag.Text = null;

        this.addressBox.Text = null;
        // Directory and file naming defaults: no sub-directory format, date-based file names, CSV
        // format, and read-only name boxes.
        this.unitCombo.SelectedValue = DirectoryNameFormat.None;
        this.valueBox.Text = null;
        this.valueBox.ReadOnly = true;
        this.supportLink.Text = null;
        this.triggerCombo.SelectedValue = FileNameFormat.Date;
        this.triggerNameBox.Text = null;
        this.triggerNameBox.ReadOnly = true;
        this.docsLink.Text = null;
        this.typeCombo.SelectedValue = FileFormat.Csv;

        // Time stamp controls are all disabled, and the format boxes hold .NET custom date and
        // time patterns. "yyyyMMdd" yields eight digits (year, month, day) and "HHmmssffff" yields
        // ten digits (24-hour time down to ten-thousandths of a second).
        this.triggerInvertCheck.Checked = false;
        this.triggerRisingRadio.Enabled = false;
        this.triggerFallingRadio.Enabled = false;
        this.triggerLevelLabel.Enabled = false;
        this.commentText.Enabled = false;
        this.commentText.Text = "yyyyMMddHHmmssffff";
        this.commentLink.Enabled = false;
        this.triggerHoldLabel.Enabled = false;
        this.triggerHoldText.Enabled = false;
        this.triggerHoldText.Text = "yyyyMMdd";
        this.triggerHelpLink.Enabled = false;
        this.triggerDelayLabel.Enabled = false;
        this.triggerDelayText.Enabled = false;
        this.triggerDelayText.Text = "HHmmssffff";
        this.triggerDocsLink.Enabled = false;

        // Logger mode defaults to Append, with autostart off.
        this.formatCombo.SelectedValue = FileLoggerMode.Append;
        this.appendCheck.Checked = false;

        // Storage type radios are selectable only when the license is not basic, though none of
        // them is checked by default.
        this.risingRadio.Enabled = LicenseLimits.IsNotBasicLicense();
        this.fallingRadio.Enabled = LicenseLimits.IsNotBasicLicense();
        this.fallingRadio.Checked = false;
        this.sampleLabel.Enabled = false;
        this.sampleRateUpDown.Enabled = false;
        this.sampleRateUpDown.Value = this.sampleRateUpDown.Minimum;
        this.negatedCheck.Checked = false;
        this.negatedCheck.Enabled = false;
        this.bufferUpDown.Enabled = false;
        this.bufferUpDown.Value = this.bufferUpDown.Minimum;
        this.bufferUpDown.Enabled = false;
        this.bufferUpDown.Value = this.bufferUpDown.Minimum;

        this.manualRadio.Enabled = LicenseLimits.IsNotBasicLicense();
        this.manualRadio.Checked = false;
        this.manualLabel.Enabled = false;
        this.manualUpDown.Enabled = false;
        this.manualUpDown.Value = this.manualUpDown.Minimum;
        this.logOnceCheck.Enabled = false;
        this.pulseUpDown.Enabled = false;
        this.pulseUpDown.Value = this.pulseUpDown.Minimum;

        this.pulseUpDown.Enabled = false;
        this.pulseUpDown.Value = this.pulseUpDown.Minimum;
        this.pulseLabel.Enabled = false;
        this.datePicker.Enabled = false;
        // The picker shows an interval as a time of day on its MinDate date, so MinDate's date
        // plus 250 ms represents the same 250 ms as the up-down below.
        this.datePicker.Value = this.datePicker.MinDate.Date
            .AddMilliseconds(250);
        this.dateLabel.Enabled = false;
        this.timeLabel.Enabled = false;
        this.secondsUpDown.Enabled = false;
        this.secondsUpDown.Value = 250;
        this.secondsLabel.Enabled = false;
        this.timeFlow.Enabled = false;
        this.hoursBox.Value = this.hoursBox.Minimum;
        this.minutesBox.Value = this.minutesBox.Minimum;
        this.unitLabel2.Enabled = false;
        this.secondsFlow.Enabled = false;
        this.secondsBox.Value = this.secondsBox.Minimum;
        this.millisecondsBox.Value = this.millisecondsBox.Minimum;

        this.sampleRateUpDown.Value = this.sampleRateUpDown.Minimum;
        this.bufferUpDown.Value = this.bufferUpDown.Minimum;

        // Duration defaults to five minutes in both forms: 5 × 60 × 1000 = 300000 ms.
        this.durationPicker.Value = this.durationPicker.MinDate.Date
            .AddMinutes(5);
        this.durationMsUpDown.Value = 300000;
        // The interval defaults to one second, shown as MinDate's date plus one second in the
        // picker and 1000 ms in the up-down.
        this.intervalPicker.Value = this.durationPicker.MinDate.Date
            .AddSeconds(1);
        this.intervalMsUpDown.Value = 1000;

        // Device identification text is blanked, as in LoadChannel for a null DeviceInfo.
        this.charsetText.Text = null;
        this.suffixText.Text = null;
        this.prefixText.Text = null;
        this.footerText.Text = null;
        this.separatorText.Text = null;
        this.delimiterText.Text = null;
        this.headerText.Text = null;
        this.newlineText.Text = null;
    }

    /// <summary>
    /// Refreshes the controls for one changed channel property, named as PropertyChanged reports
    /// it. Names with no case are ignored. Plain value cases copy a single value. The flag cases
    /// (break detection, life counter, acknowledgement, time stamp, storage type, CanEdit)
    /// recompute the Enabled state of their dependent controls, as LoadChannel does.
    /// </summary>
    void UpdateChannelField(
        ChannelViewModel channel,
        string name)
    {
        switch (name)
        {
            case "Name":
                this.pathText.Text = channel.Name;
                break;
            case "AddressValue":
                this.fileNameText.Text = channel.AddressValue;
                break;
            case "Rack":
                this.retainUpDown.Value = channel.Rack;
                break;
            case "Slot":
                this.maxFilesUpDown.Value = channel.Slot;
                break;
            case "DeviceType":
                this.rotateCombo.SelectedValue = channel.DeviceType;
                break;
            case "Type":
                this.sizeCombo.SelectedValue = channel.Type;
                break;
            case "ConnectTimeout":
                this.countUpDown.Value = channel.ConnectTimeout;
                break;
            case "TransmitTimeout":
                this.delayUpDown.Value = channel.TransmitTimeout;
                break;
            case "ReceiveTimeout":
                this.limitUpDown.Value = channel.ReceiveTimeout;
                break;
            case "BreakDetectionTimeout":
                this.lowerUpDown.Value = channel.BreakDetectionTimeout;
                break;
            // With a null channel the flag counts as off, so the timeout control and label are
            // disabled and the check is cleared.
            case "UseBreakDetection":
                {
                    var breakDetectionEnabled = false;

                    if (channel != null)
                        breakDetectionEnabled = channel.UseBreakDetection;

                    this.enableCheck.Checked = breakDetectionEnabled;
                    this.lowerUpDown.Enabled = breakDetectionEnabled;
                    this.lowerLabel.Enabled = breakDetectionEnabled;
                }
                break;
            // Only the enable states change here; the life counter address and interval values
            // have their own cases below.
            case "UseLifeCounter":
                {
                    var lifeCounterEnabled = false;

                    if (channel != null)
                        lifeCounterEnabled = channel.UseLifeCounter;

                    this.resetEnabledCheck.Checked = lifeCounterEnabled;
                    this.resetTagText.Enabled = lifeCounterEnabled;
                    this.resetBrowseButton.Enabled = lifeCounterEnabled;
                    this.resetUnitLabel.Enabled = lifeCounterEnabled;
                    this.resetTimePicker.Enabled = lifeCounterEnabled;
                    this.resetTimeLabel.Enabled = lifeCounterEnabled;
                    this.resetValueUpDown.Enabled = lifeCounterEnabled;
                    this.resetValueLabel.Enabled = lifeCounterEnabled;
                }
                break;
            case "LifeCounterAddressValue":
                this.resetTagText.Text = channel.LifeCounterAddressValue;
                break;
            case "LifeCounterInterval":
                this.resetTimePicker.Value = channel.LifeCounterInterval;
                break;
            case "LifeCounterIntervalInMilliseconds":
                this.resetValueUpDown.Value = (decimal)channel.LifeCounterIntervalInMilliseconds;
                break;
            case "EventLogRecordLimit":
                this.retryBox.Value = channel.EventLogRecordLimit;
                break;
            case "LogRecurringEvents":
                this.resetCheck.Checked = channel.LogRecurringEvents;
                break;
            // The tag text and edge type are left alone here, since their own cases update them.
            case "UseAcknowledgement":
                this.triggerEnabledCheck.Checked = channel.UseAcknowledgement;
                this.triggerTag.Enabled = channel.UseAcknowledgement;
                this.triggerBrowseButton.Enabled = channel.UseAcknowledgement;
                this.triggerTagLabel.Enabled = channel.UseAcknowledgement;
                this.triggerEdgeCombo.Enabled = channel.UseAcknowledgement;
                break;
            case "AcknowledgementAddressValue":
                this.triggerTag.Text = channel.AcknowledgementAddressValue;
                break;
            case "AcknowledgementType":
                this.triggerEdgeCombo.SelectedValue = channel.AcknowledgementType;
                break;
            case "DirectoryPath":
                this.addressBox.Text = channel.DirectoryPath;
                break;
            case "SubDirectoryNameFormat":
                this.unitCombo.SelectedValue = channel.SubDirectoryNameFormat;
                break;
            case "SubDirectoryName":
                this.valueBox.Text = channel.SubDirectoryName;
                break;
            case "IsSystemSubDirectoryName":
                this.valueBox.ReadOnly = channel.IsSystemSubDirectoryName;
                break;
            // A change to the channel's records refreshes the preview directory path shown in
            // supportLink.
            case "Records":
                this.supportLink.Text = channel.PreviewDirectoryPath;
                break;
            case "FileNameFormat":
                this.triggerCombo.SelectedValue = channel.FileNameFormat;
                break;
            case "FileName":
                this.triggerNameBox.Text = channel.FileName;
                break;
            case "IsSystemFileName":
                this.triggerNameBox.ReadOnly = channel.IsSystemFileName;
                break;
            // A change to the file tasks refreshes the preview file path shown in docsLink.
            case "FileTasks":
                this.docsLink.Text = channel.PreviewFilePath;
                break;
            case "FileFormat":
                this.typeCombo.SelectedValue = channel.FileFormat;
                break;
            // Reads which time stamp radio is currently checked, not channel.TimeStampType, so it
            // relies on the radios already matching the channel. Example: with Compound checked
            // and the flag turned on, the date-time format field is enabled and the partitioned
            // fields stay disabled.
            case "IncludeTimeStamp":
                {
                    var includeTimeStamp = channel.IncludeTimeStamp;
                    this.triggerInvertCheck.Checked = includeTimeStamp;

                    var compoundEnabled = this.triggerRisingRadio.Checked;

                    this.triggerRisingRadio.Enabled = includeTimeStamp;
                    this.triggerLevelLabel.Enabled = includeTimeStamp && compoundEnabled;
                    this.commentText.Enabled = includeTimeStamp && compoundEnabled;
                    this.commentLink.Enabled = includeTimeStamp && compoundEnabled;

                    var partitionedEnabled = this.triggerFallingRadio.Checked;

                    this.triggerFallingRadio.Enabled = includeTimeStamp;
                    this.triggerHoldLabel.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerHoldText.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerHelpLink.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDelayLabel.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDelayText.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDocsLink.Enabled = includeTimeStamp && partitionedEnabled;
                    break;
                }
            // Sets the radios first and then reads them back, so the enable logic below sees the
            // new type. Moving the reads above the assignments would apply the previous type.
            case "TimeStampType":
                {
                    var timeStampType = channel.TimeStampType;

                    this.triggerRisingRadio.Checked = TimeStampType.Compound == timeStampType;
                    this.triggerFallingRadio.Checked = TimeStampType.Partitioned == timeStampType;

                    var includeTimeStamp = channel.IncludeTimeStamp;

                    var compoundEnabled = this.triggerRisingRadio.Checked;

                    this.triggerRisingRadio.Enabled = includeTimeStamp;
                    this.triggerLevelLabel.Enabled = includeTimeStamp && compoundEnabled;
                    this.commentText.Enabled = includeTimeStamp && compoundEnabled;
                    this.commentLink.Enabled = includeTimeStamp && compoundEnabled;

                    var partitionedEnabled = this.triggerFallingRadio.Checked;

                    this.triggerFallingRadio.Enabled = includeTimeStamp;
                    this.triggerHoldLabel.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerHoldText.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerHelpLink.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDelayLabel.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDelayText.Enabled = includeTimeStamp && partitionedEnabled;
                    this.triggerDocsLink.Enabled = includeTimeStamp && partitionedEnabled;
                    break;
                }
            case "DateTimeFormat":
                this.commentText.Text = channel.DateTimeFormat;
                break;
            case "DateFormat":
                this.triggerHoldText.Text = channel.DateFormat;
                break;
            case "TimeFormat":
                this.triggerDelayText.Text = channel.TimeFormat;
                break;
            // Both this case and LoggerOptions write the same check, so whichever change arrives
            // last decides what it shows.
            case "DoNotIncludeHeader":
                this.resetOnceCheck.Checked =
                    channel.DoNotIncludeHeader;
                break;
            case "LoggerMode":
                this.formatCombo.SelectedValue =
                    channel.LoggerMode;
                break;
            // The same bit tests as in LoadChannel: autostart shows as on when Disabled is clear,
            // and the header check follows the DoNotIncludeHeader bit.
            case "LoggerOptions":
                this.autoStartCheck.Checked = (channel.LoggerOptions & LoggerOptions.Disabled)
                    != LoggerOptions.Disabled;

                this.resetOnceCheck.Checked = (channel.LoggerOptions & LoggerOptions.DoNotIncludeHeader)
                    == LoggerOptions.DoNotIncludeHeader;
                break;
            case "AutostartIsEnabled":
                this.appendCheck.Checked =
                    channel.AutostartIsEnabled;
                break;
            // Only selection and Enabled states are recomputed; the stored counts, offsets and
            // intervals stay in their controls. The license condition matches LoadChannel, so
            // under a basic license neither Stack nor Ring enables its controls.
            case "StorageType":
                {
                    this.risingRadio.Checked =
                        channel.StorageType == StorageType.Struct;

                    var isStack =
                        channel.StorageType == StorageType.Stack &&
                        LicenseLimits.IsNotBasicLicense();
                    this.fallingRadio.Checked = isStack;
                    this.sampleLabel.Enabled = isStack;
                    this.sampleRateUpDown.Enabled = isStack;
                    this.negatedCheck.Enabled = isStack;
                    this.bufferUpDown.Enabled = isStack;
                    // The second assignment replaces the first, so the offset needs both stack
                    // storage and the manual offset flag.
                    this.bufferUpDown.Enabled = isStack && channel.UseStackStorageManualRecordByteOffset;

                    // This check requires a license that is not basic, as in LoadChannel.
                    var isRing = channel.StorageType == StorageType.Ring &&
                        LicenseLimits.IsNotBasicLicense();
                    this.manualRadio.Checked = isRing;
                    this.manualLabel.Enabled = isRing;
                    this.manualUpDown.Enabled = isRing;
                    this.logOnceCheck.Enabled = isRing;
                    this.pulseUpDown.Enabled = isRing;
                    this.pulseUpDown.Enabled = isRing && channel.UseRingStorageManualRecordByteOffset;
                    this.pulseLabel.Enabled = isRing;
                    this.datePicker.Enabled = isRing;
                    this.dateLabel.Enabled = isRing;
                    this.timeLabel.Enabled = isRing;
                    this.secondsUpDown.Enabled = isRing;
                    this.secondsLabel.Enabled = isRing;
                    this.timeFlow.Enabled = isRing;
                    this.unitLabel2.Enabled = isRing;
                    this.secondsFlow.Enabled = isRing;
                }
                break;
            case "StackStorageRecords":
                this.sampleRateUpDown.Value = channel.StackStorageRecords;
                break;
            case "StackStorageManualRecordByteOffset":
                this.bufferUpDown.Value = channel.StackStorageManualRecordByteOffset;
                break;
            // Here the offset control's Enabled state follows the manual offset flag by itself.
            case "UseStackStorageManualRecordByteOffset":
                this.negatedCheck.Checked = channel.UseStackStorageManualRecordByteOffset;
                this.bufferUpDown.Enabled = channel.UseStackStorageManualRecordByteOffset;
                break;
            case "RingStorageInterval":
                this.datePicker.Value = channel.RingStorageInterval;
                break;
            case "RingStorageIntervalInMilliseconds":
                this.secondsUpDown.Value = (decimal)channel.RingStorageIntervalInMilliseconds;
                break;
            case "RingStorageRecords":
                this.manualUpDown.Value = channel.RingStorageRecords;
                break;
            case "RingStorageManualRecordByteOffset":
                this.pulseUpDown.Value = channel.RingStorageManualRecordByteOffset;
                break;
            // Here, too, the ring offset's Enabled state follows the flag by itself.
            case "UseRingStorageManualRecordByteOffset":
                this.logOnceCheck.Checked = channel.UseRingStorageManualRecordByteOffset;
                this.pulseUpDown.Enabled = channel.UseRingStorageManualRecordByteOffset;
                break;
            case "RingStorageStartPointerOperandNumber":
                this.hoursBox.Value = channel.RingStorageStartPointerOperandNumber;
                break;
            case "RingStorageStartPointerByteNumber":
                this.minutesBox.Value = channel.RingStorageStartPointerByteNumber;
                break;
            case "RingStorageEndPointerOperandNumber":
                this.secondsBox.Value = channel.RingStorageEndPointerOperandNumber;
                break;
            case "RingStorageEndPointerByteNumber":
                this.millisecondsBox.Value = channel.RingStorageEndPointerByteNumber;
                break;
            // Same three assignments as LoadChannel, so locking a channel while it is shown
            // disables editing at once.
            case "CanEdit":
                this.settingsPanel.Enabled = channel.CanEdit;
                this.mainGrid.Enabled = channel.CanEdit;
                this.columnsPanel.Enabled = channel.CanEdit;
                break;
            // Recomputes action availability. Actions are usable only when a project is open, it
            // has at least one channel, it is not the current project, and the license is
            // fulfilled. Any(k => true) is just a test for a non-empty list. The clear button is
            // visible whenever an open project has a channel.
            case "IsLogging":
                {
                    var p = this.projectHandle.Project;

                    // A missing project counts as not locked, but the p != null term below still
                    // keeps the actions disabled.
                    var projectLocked = p == null ? false :
                        p.Project.IsCurrentProject;
                    var valid = LicensedApplication.GetLicense().IsFulfilled;

                    var up = p != null &&
                        p.Channels.Any(k => true) &&
                        (!projectLocked) &&
                        valid;

                    this.moreSplitButton.Enabled = up;
                    this.copyMenuItem.Enabled = up;
                    this.pasteMenuItem.Enabled = up;
                    this.clearButton.Visible = p != null && p.Channels.Any(k => true);
                    break;
                }
            // Same display logic as in LoadChannel, so a device info update blanks or fills all
            // eight text boxes together.
            case "DeviceInfo":
                {
                    var info =
                        channel.DeviceInfo;

                    if (info == null)
                    {
                        this.charsetText.Text = null;
                        this.suffixText.Text = null;
                        this.prefixText.Text = null;
                        this.footerText.Text = null;
                        this.separatorText.Text = null;
                        this.delimiterText.Text = null;
                        this.headerText.Text = null;
                        this.newlineText.Text = null;
                    }
                    else
                    {
                        this.charsetText.Text = info.Copyright;
                        this.suffixText.Text = info.Location;
                        this.prefixText.Text = info.ModuleName;
                        this.footerText.Text = info.ModuleSerial;
                        this.separatorText.Text = info.ModuleType;
                        this.delimiterText.Text = info.Name;
                        this.headerText.Text = info.PlantId;
                        this.newlineText.Text = info.Time.ToStringOfUICulture();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Rebuilds columnsByKey from the grid's columns, keying each column by the VariableViewModel
    /// in its Tag. Columns whose Tag is not a VariableViewModel, such as Time, are skipped. A grid
    /// with Time and three variable columns gives three entries.
    /// </summary>
    void MapColumnsToVariables()
    {
        var columns =
            this.historyGrid.Columns;

        this.columnsByKey.Clear();

        foreach (DataGridViewColumn column in columns)
        {
            var variable = column.Tag as VariableViewModel;

            if (variable == null)
                continue;

            columnsByKey.Add(variable, column);
        }
    }

    /// <summary>
    /// Attaches the form to a project view model. Setting SynchronizingObject to this form lets the
    /// view model marshal its events onto the UI thread. Channel list changes go to
    /// OnChannelsListChanged, which mirrors them into logModel.
    /// </summary>
    void SubscribeProjectEvents(
        ProjectViewModel project)
    {
        project.SynchronizingObject =
            this;
        project.PropertyChanged +=
            new PropertyChangedEventHandler(
                this.OnProjectPropertyChanged);
        project.PropertyChanging +=
            new PropertyChangingEventHandler(
                this.OnProjectPropertyChanging);
        project.Channels.ListChanged +=
            new ListChangedEventHandler(
                this.OnChannelsListChanged);
    }

    /// <summary>
    /// Undoes SubscribeProjectEvents. Removal works because delegates built from the same target
    /// and method compare equal, so these handlers match the ones added there.
    /// </summary>
    void UnsubscribeProjectEvents(
        ProjectViewModel project)
    {
        project.SynchronizingObject =
            null;
        project.PropertyChanged -=
            new PropertyChangedEventHandler(
                this.OnProjectPropertyChanged);
        project.PropertyChanging -=
            new PropertyChangingEventHandler(
                this.OnProjectPropertyChanging);
        project.Channels.ListChanged -=
            new ListChangedEventHandler(
                this.OnChannelsListChanged);
    }

    /// <summary>
    /// Mirrors the project's channel list into logModel.Items by index. Reset rebuilds every item,
    /// ItemAdded inserts at NewIndex and ItemDeleted removes at NewIndex, so both lists must stay
    /// in the same order. Other change types, such as ItemChanged or ItemMoved, leave the items as
    /// they are. Action availability is then recomputed with the same rule as the "IsLogging" case.
    /// </summary>
    void OnChannelsListChanged(object sender, ListChangedEventArgs e)
    {
        // The sender must be the channels BindingList; any other sender throws
        // InvalidCastException here.
        var channels =
            (BindingList<ChannelViewModel>)sender;

        switch (e.ListChangedType)
        {
            case ListChangedType.Reset:
                this.logModel.Items.Clear();
                foreach (var channel in channels)
                {
                    var item =
                        new LoggerPanelItem(
                            channel);

                    this.logModel.Items.Add(
                        item);
                }
                break;
            case ListChangedType.ItemAdded:
                {
                    var item =
                        new LoggerPanelItem(
                            channels[e.NewIndex]);

                    this.logModel.Items.Insert(
                        e.NewIndex,
                        item);
                    break;
                }
            // For ItemDeleted, NewIndex holds the position the removed item had.
            case ListChangedType.ItemDeleted:
                this.logModel.Items.RemoveAt(
                    e.NewIndex);
                break;
        }

        var p = this.projectHandle.Project;

        var projectLocked = p == null ? false :
            p.Project.IsCurrentProject;
        var valid = LicensedApplication.GetLicense().IsFulfilled;

        var v = p != null &&
            p.Channels.Any(k => true) &&
            (!projectLocked) &&
            valid;

        // The computed value is captured by the closure and applied later through BeginInvoke,
        // which queues the update on the form's UI thread instead of running it inside the list
        // event.
        this.BeginInvoke(
            new Action(
                delegate
                {
                    this.moreSplitButton.Enabled = v;
                    this.copyMenuItem.Enabled = v;
                    this.pasteMenuItem.Enabled = v;
                    this.clearButton.Visible = v;
                }));
    }

    /// <summary>
    /// Sets the window title to the project name followed by the application name, adds one
    /// logModel item per channel, and sets the action states. Items are appended without clearing,
    /// so logModel must be empty beforehand, as ResetActionState leaves it.
    /// </summary>
    void RefreshProjectState(
        ProjectViewModel project)
    {
        this.Text = project.Name +
             " - " +
             LorvirixApplication.Name;

        foreach (var channel in project.Channels)
            this.logModel.Items.Add(new LoggerPanelItem(channel));

        {
            var projectLocked = project == null ?
                false : project.Project.IsCurrentProject;
            var valid = LicensedApplication.GetLicense().IsFulfilled;

            var up = project != null &&
                project.Channels.Any() &&
                (!projectLocked) &&
                valid;

            this.moreSplitButton.Enabled = up;
            this.copyMenuItem.Enabled = up;
            this.pasteMenuItem.Enabled = up;
            // The clear button is hidden here, and its separator follows its visibility.
            this.clearButton.Visible = false;
            this.separatorThree.Visible = this.clearButton.Visible;
        }
    }

    /// <summary>
    /// Empties the channel list and disables or hides every project action. This is the state
    /// RefreshProjectState expects before it fills the list.
    /// </summary>
    void ResetActionState()
    {
        this.logModel.Items.Clear();

        this.moreSplitButton.Enabled = false;
        this.copyMenuItem.Enabled = false;
        this.pasteMenuItem.Enabled = false;
        this.clearButton.Visible = false;
        this.separatorThree.Visible = this.clearButton.Visible;
    }

    /// <summary>
    /// Sets the window title from the project. Without a project only the application name is
    /// shown; otherwise the title reads "&lt;project name&gt; - &lt;application name&gt;". The
    /// property name is not used, so any project property change rewrites the title.
    /// </summary>
    void OnProjectPropertyChanged(
        ProjectViewModel project,
        string propertyName)
    {
        if (project == null)
            this.Text = LorvirixApplication.Name;
        else
            this.Text = project.Name +
                 " - " +
                 LorvirixApplication.Name;
    }

    /// <summary>
    /// Subscribes to the application-level project handle, with the form as SynchronizingObject so
    /// its events reach the UI thread. Changes to the recent project paths list go to
    /// OnRecentFilesChanged.
    /// </summary>
    void SubscribeApplicationEvents()
    {
        this.projectHandle.SynchronizingObject =
            this;
        this.projectHandle.PropertyChanged +=
            new PropertyChangedEventHandler(
                this.OnProjectPropertyChanged);
        this.projectHandle.PropertyChanging +=
            new PropertyChangingEventHandler(
                this.OnProjectPropertyChanging);
        this.projectHandle.RecentProjectFilePaths.ListChanged +=
            new ListChangedEventHandler(
                this.OnRecentFilesChanged);
    }

    /// <summary>
    /// Builds a recent-file menu entry whose caption is the compacted path. The full path is kept
    /// in ToolTipText and Tag, because the caption no longer holds all of it. Clicks go to the
    /// shared OnCommandClick handler.
    /// </summary>
    ToolStripMenuItem CreateRecentFileMenuItem(
        string path)
    {
        var menuItem =
            new ToolStripMenuItem(
                PathHelper.GetCompactPath(
                    path));
        menuItem.ToolTipText = path;
        menuItem.Tag = path;
        menuItem.Click += new EventHandler(
            this.OnCommandClick);

        return menuItem;
    }
}
