/*
 * Binds the project view's WinForms controls to the project model in both directions. Control
 * events go through ApplyControlChange into the project, channel and trigger models, and trigger
 * property changes come back through ApplyTriggerToControls. List-change handlers on a channel's
 * records, triggers and variables keep the history grid rows and columns and the trigger selector
 * in step with those lists. The grid keeps a fixed layout: column 0 is the time stamp and each
 * variable column follows in list order with its variable in Tag, which record rows, deletions and
 * header updates all rely on. Commands that replace or reconfigure the project are routed through
 * RunWithWaitCursor so any running logging is stopped first.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Lorvirix;
using Lorvirix.Dialogs;
using Lorvirix.Diagnostics;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;
using Lorvirix.Globalization;
using System.Linq;
using System.Collections.Generic;

internal sealed partial class ProjectView : LorvirixView
{
	/// <summary>
	/// Binds each combo to a list from projectHandle with Name shown and Value selected;
	/// ApplyChannelControl later casts SelectedValue straight to an enum, so each list's Value must
	/// hold that enum type.
	/// </summary>
	void InitializeView()
	{
		Text = LorvirixApplication.Name;

		// Double buffering is turned on both through the property and through the control style,
		// which reduces flicker when the grid and panels repaint.
		DoubleBuffered = true;
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

		rotateCombo.DataSource = projectHandle.DeviceTypes;
		rotateCombo.DisplayMember = "Name";
		rotateCombo.ValueMember = "Value";

		sizeCombo.DataSource = projectHandle.ChannelTypes;
		sizeCombo.DisplayMember = "Name";
		sizeCombo.ValueMember = "Value";

		unitCombo.DataSource = projectHandle.DirectoryNameFormats;
		unitCombo.DisplayMember = "Name";
		unitCombo.ValueMember = "Value";

		triggerCombo.DataSource = projectHandle.FileNameFormats;
		triggerCombo.DisplayMember = "Name";
		triggerCombo.ValueMember = "Value";

		typeCombo.DataSource = projectHandle.FileFormats;
		typeCombo.DisplayMember = "Name";
		typeCombo.ValueMember = "Value";

		formatCombo.DataSource = projectHandle.LoggerModes;
		formatCombo.DisplayMember = "Name";
		formatCombo.ValueMember = "Value";

		triggerEdgeCombo.DataSource = projectHandle.AcknowledgementTypes;
		triggerEdgeCombo.DisplayMember = "Name";
		triggerEdgeCombo.ValueMember = "Value";

		// The filter combo gets plain names rather than a data source, so an item's index is its
		// only link to ChannelTextProperty; the search command casts SelectedIndex back to that
		// enum, so the list order must match the enum values.
		foreach (var channelTextProperty in projectHandle.ChannelTextProperties)
		{
			filterCombo.Items.Add(channelTextProperty.Name);
		}

		filterCombo.SelectedIndex = (int)ChannelTextProperty.Address;

		triggerTypeCombo.DataSource = projectHandle.TriggerTypes;
		triggerTypeCombo.DisplayMember = "Name";
		triggerTypeCombo.ValueMember = "Value";

		typeColumn.DataSource = projectHandle.VariableTypes;
		typeColumn.DisplayMember = "Name";
		typeColumn.ValueMember = "Value";
	}

	/// <summary>
	/// Runs callback at once when no channel of the current project is logging, or when there is no
	/// project. Otherwise it disables the form, shows the wait cursor and hands action a delegate
	/// that marshals callback onto the UI thread with Invoke.
	/// </summary>
	void RunWithWaitCursor(Action<Action> action, Action callback)
	{
		var projectIsLogging = projectHandle.Project?.Channels.Any(c => c.IsLogging) ?? false;
		if (!projectIsLogging)
		{
			callback();
			return;
		}

		Enabled = false;
		Cursor = Cursors.WaitCursor;
		UseWaitCursor = true;

		// The finally block re-enables the form and clears the wait cursor when action returns or
		// throws.
		try
		{
			action(() => Invoke(callback));
		}
		finally
		{
			Enabled = true;
			Cursor = null;
			UseWaitCursor = false;
		}
	}

	/// <summary>
	/// Sets the view as the channel's synchronizing object and attaches the view's handlers to the
	/// channel, its three lists and the triggers and variables present now; items added later are
	/// hooked up by the list-changed handlers.
	/// </summary>
	void SubscribeChannel(ChannelViewModel channel)
	{
		channel.SynchronizingObject = this;

		channel.PropertyChanged += OnProjectPropertyChanged;
		channel.PropertyChanging += OnProjectPropertyChanging;
		channel.Records.ListChanged += OnRecordsListChanged;
		channel.Triggers.ListChanged += OnTriggersListChanged;
		channel.Variables.ListChanged += OnVariablesListChanged;

		foreach (var trigger in channel.Triggers)
		{
			trigger.PropertyChanged += OnProjectPropertyChanged;
		}

		foreach (var variable in channel.Variables)
		{
			variable.PropertyChanged += OnProjectPropertyChanged;
		}
	}

	/// <summary>
	/// Mirrors SubscribeChannel handler for handler, so a channel can be swapped out without
	/// leaving the view attached to it.
	/// </summary>
	void UnsubscribeChannel(ChannelViewModel channel)
	{
		channel.SynchronizingObject = null;

		channel.PropertyChanged -= OnProjectPropertyChanged;
		channel.PropertyChanging -= OnProjectPropertyChanging;
		channel.Records.ListChanged -= OnRecordsListChanged;
		channel.Triggers.ListChanged -= OnTriggersListChanged;
		channel.Variables.ListChanged -= OnVariablesListChanged;

		foreach (var trigger in channel.Triggers)
		{
			trigger.PropertyChanged -= OnProjectPropertyChanged;
		}

		foreach (var variable in channel.Variables)
		{
			variable.PropertyChanged -= OnProjectPropertyChanged;
		}
	}

	/// <summary>
	/// The variable goes in Tag so that UpdateVariableColumn and variable deletion can find their
	/// column by reference; a disabled variable gets a hidden column.
	/// </summary>
	DataGridViewTextBoxColumn CreateVariableColumn(VariableViewModel variable)
	{
		var column = new DataGridViewTextBoxColumn();
		column.HeaderText = variable.Name;
		column.Tag = variable;
		column.Visible = variable.IsEnabled;

		return column;
	}

	/// <summary>
	/// Cell 0 holds the time stamp. Each record item goes to the first visible column after the one
	/// the item before it took, since a record holds only the enabled variables. With every column
	/// visible, item 0 goes to cell 1 and item 1 to cell 2.
	/// </summary>
	DataGridViewRow CreateRecordRow(PlcVariableCollection record)
	{
		var count = record.GetCount();
		var columns = historyGrid.Columns;
		var row = new DataGridViewRow();
		row.Tag = record;
		row.CreateCells(historyGrid);

		var cells = row.Cells;
		var channel = GetCurrentChannel();
		var timeStamp = record.TimeStamp;

		// Only Compound and Partitioned are handled; any other time stamp type leaves cell 0
		// without a value.
		switch (channel.TimeStampType)
		{
			case Lorvirix.Diagnostics.TimeStampType.Compound:
				cells[0].Value = DateTimeExtensions.ToUICultureFormat(timeStamp, channel.DateTimeFormat);
				break;
			case Lorvirix.Diagnostics.TimeStampType.Partitioned:
				cells[0].Value = String.Format("{0} {1}", DateTimeExtensions.ToUICultureFormat(timeStamp, channel.DateFormat), DateTimeExtensions.ToUICultureFormat(timeStamp, channel.TimeFormat));
				break;
		}

		// j holds the cell the previous item went to, and the inner for starts by stepping past
		// it. Example with columns 1 to 3 and column 2 hidden: item 0 goes to cell 1, item 1 skips
		// cell 2 and goes to cell 3. Items left over once j reaches cells.Count get no cell.
		var j = 0;
		for (var i = 0; i < count; ++i)
		{
			for (++j; j < cells.Count; ++j)
			{
				var cell = cells[j];

				if (columns[j].Visible)
				{
					cell.Value = record.GetItem(i).GetFormattedValue();
					break;
				}
			}
		}

		return row;
	}

	/// <summary>
	/// Unlike SubscribeChannel, this touches only the variable's own PropertyChanged event.
	/// </summary>
	void SubscribeVariable(VariableViewModel variable)
	{
		variable.SynchronizingObject = this;
		variable.PropertyChanged += OnProjectPropertyChanged;
	}

	void UnsubscribeVariable(VariableViewModel variable)
	{
		variable.SynchronizingObject = null;
		variable.PropertyChanged -= OnProjectPropertyChanged;
	}

	void HandleVariableEvent(VariableViewModel variable)
	{
	}

	void ResetViewState()
	{
	}

	/// <summary>
	/// Looks up the column whose Tag is this exact variable and stops at the first match. Only Name
	/// and IsEnabled changes are applied; rows already in the grid are not rebuilt, so a visibility
	/// change only affects where CreateRecordRow puts values in rows made afterwards.
	/// </summary>
	void UpdateVariableColumn(VariableViewModel variable, string propertyName)
	{
		var columns = historyGrid.Columns;

		foreach (DataGridViewColumn column in columns)
		{
			if (column.Tag != variable)
			{
				continue;
			}

			if (propertyName == "Name")
			{
				column.HeaderText = variable.Name;
			}
			else if (propertyName == "IsEnabled")
			{
				column.Visible = variable.IsEnabled;
			}

			break;
		}
	}

	/// <summary>
	/// Keeps one grid row per record at the same index as the record. Change types other than
	/// Reset, ItemAdded and ItemDeleted are ignored.
	/// </summary>
	void OnRecordsListChanged(object sender, ListChangedEventArgs e)
	{
		var rows = historyGrid.Rows;
		var records = (BindingList<PlcVariableCollection>) sender;

		switch (e.ListChangedType)
		{
			// Reset rebuilds every row from the list, and each row is laid out against the current
			// columns.
			case ListChangedType.Reset:
				rows.Clear();

				foreach (var record in records)
				{
					rows.Add(CreateRecordRow(record));
				}
				break;
			case ListChangedType.ItemAdded:
				{
					var record = records[e.NewIndex];
					rows.Insert(e.NewIndex, CreateRecordRow(record));
				}
				break;
			case ListChangedType.ItemDeleted:
				// For a deletion, BindingList reports the removed position in NewIndex, which is
				// also the row's index.
				rows.RemoveAt(e.NewIndex);
				break;
		}
	}

	/// <summary>
	/// Mirrors the trigger list into triggerSelector, one ServiceItemPanel per trigger at the same
	/// index.
	/// </summary>
	void OnTriggersListChanged(object sender, ListChangedEventArgs e)
	{
		TriggerViewModel trigger;
		var triggers = (BindingList<TriggerViewModel>) sender;

		switch (e.ListChangedType)
		{
			case ListChangedType.Reset:
				triggerSelector.Items.Clear();

				foreach (var iTrigger in triggers)
				{
					trigger = iTrigger;
					// Unsubscribing before subscribing keeps a trigger that shows up again, as on
					// a repeated Reset, from having its handler attached twice.
					UnsubscribeTrigger(trigger);
					var item = new ServiceItemPanel(trigger);
					triggerSelector.Items.Add(item);
					SubscribeTrigger(trigger);
				}
				break;
			case ListChangedType.ItemAdded:
				trigger = triggers[e.NewIndex];
				UnsubscribeTrigger(trigger);
				var addedItem = new ServiceItemPanel(trigger);
				triggerSelector.Items.Insert(e.NewIndex, addedItem);
				SubscribeTrigger(trigger);
				break;
			case ListChangedType.ItemDeleted:
				triggerSelector.Items.RemoveAt(e.NewIndex);
				break;
		}
	}

	/// <summary>
	/// Variable i sits in column i + 1 because column 0 is the time stamp; for example, the
	/// variable at index 2 is in column 3. MapColumnsToVariables runs after every change type,
	/// including ones the switch ignores.
	/// </summary>
	void OnVariablesListChanged(object sender, ListChangedEventArgs e)
	{
		var columns = historyGrid.Columns;
		var variables = (BindingList<VariableViewModel>) sender;

		switch (e.ListChangedType)
		{
			case ListChangedType.Reset:
				columns.Clear();
				// Reset recreates the time stamp column first so that the variable columns land
				// from index 1 on.
				columns.Add("Index", LocalizationManager.Localize("TimeStamp", null));

				foreach (var variable in variables)
				{
					UnsubscribeVariable(variable);
					columns.Add(CreateVariableColumn(variable));
					SubscribeVariable(variable);
				}
				break;
			case ListChangedType.ItemAdded:
				{
					var variable = variables[e.NewIndex];
					UnsubscribeVariable(variable);
					columns.Insert(e.NewIndex + 1, CreateVariableColumn(variable));
					SubscribeVariable(variable);
				}
				break;
			case ListChangedType.ItemDeleted:
				{
					// The deleted variable is no longer in the list, so it is taken from the Tag
					// of its column before that column is removed, which is what lets it be
					// unsubscribed.
					var variable = (VariableViewModel) columns[e.NewIndex + 1].Tag;
					UnsubscribeVariable(variable);
					columns.RemoveAt(e.NewIndex + 1);
				}
				break;
			case ListChangedType.ItemChanged:
				{
					var variable = variables[e.NewIndex];
					columnsByKey[variable].Visible = variable.IsEnabled;
				}
				break;
		}

		MapColumnsToVariables();
	}

	/// <summary>
	/// Runs validation on the enabled, visible child controls before any command, so an edited
	/// control is validated before the command acts on the model.
	/// </summary>
	void HandleCommandClick(object sender, EventArgs e)
	{
		ValidateChildren(ValidationConstraints.Enabled | ValidationConstraints.Visible);

		if (sender == deleteButton)
		{
			// New project, open project, stop logging and project settings all first stop logging
			// in the background through RunWithWaitCursor, which runs the follow-up at once if
			// nothing is logging.
			RunWithWaitCursor(projectHandle.StopLoggingInBackground, projectHandle.CreateNewProject);
		}
		else if (sender == exportSplitButton)
		{
			RunWithWaitCursor(projectHandle.StopLoggingInBackground, OpenProject);
		}
		else if (sender == refreshButton)
		{
			projectHandle.SaveProject(false);
		}
		else if (sender == addButton)
		{
			projectHandle.SaveProject(true);
		}
		else if (sender == moreSplitButton)
		{
			// moreSplitButton and copyMenuItem start every channel with the same
			// ChannelData.Siemens argument; pasteMenuItem passes ChannelData.Virtual instead.
			projectHandle.StartLoggingAllChannels(ChannelData.Siemens);
		}
		else if (sender == copyMenuItem)
		{
			projectHandle.StartLoggingAllChannels(ChannelData.Siemens);
		}
		else if (sender == pasteMenuItem)
		{
			projectHandle.StartLoggingAllChannels(ChannelData.Virtual);
		}
		else if (sender == clearButton)
		{
			RunWithWaitCursor(projectHandle.StopLoggingInBackground, UpdateControlStates);
		}
		else if (sender == browseButton)
		{
			projectHandle.Project.CurrentChannel.BrowseDirectory();
		}
		else if (sender == filterAddButton)
		{
			projectHandle.Project.CurrentChannel.AddTrigger();
		}
		else if (sender == filterRemoveButton)
		{
			projectHandle.Project.CurrentChannel.RemoveCurrentTrigger();
		}
		else if (sender == newButton)
		{
			projectHandle.Project.AddChannel();
		}
		else if (sender == saveButton)
		{
			// The current channel, if any, is asked to stop logging before the channel is removed.
			projectHandle.Project.CurrentChannel?.StopLoggingInBackground();
			projectHandle.Project.RemoveChannel();
		}
		else if (sender == exportButton)
		{
			projectHandle.Project.CopyChannel();
		}
		else if (sender == searchButton)
		{
			// The filter index is cast to ChannelTextProperty, which relies on the item order set
			// up in InitializeView.
			projectHandle.Project.CurrentChannel.ReplaceText(searchBox.Text, (ChannelTextProperty)filterCombo.SelectedIndex, sortBox.Text);
		}
		else if (sender == startButton)
		{
			ShowLicenseDialog();
		}
		else if (sender == deleteTriggerButton)
		{
			RunWithWaitCursor(projectHandle.StopLoggingInBackground, EditProjectSettings);
		}
		else if (sender == brandButton)
		{
			AboutDialog.Show();
		}
		else if (sender == encodingButton)
		{
			projectHandle.ReadCurrentDeviceInfo(ChannelData.Siemens);
		}
		else if (sender == commentLink)
		{
			toolTip.Show(triggerNoteLabel.Text, commentLink);
		}
		else if (sender == triggerHelpLink)
		{
			toolTip.Show(triggerWarnLabel.Text, triggerHelpLink);
		}
		else if (sender == triggerDocsLink)
		{
			toolTip.Show(triggerInfoLabel.Text, triggerDocsLink);
		}
		else if (sender == docsLink)
		{
			// The preview path is handed to Process.Start only if the file exists; the directory
			// branch below checks Directory.Exists in the same way.
			var path = projectHandle.Project.CurrentChannel.PreviewFilePath;

			if (File.Exists(path))
			{
				Process.Start(path);
			}
		}
		else if (sender == supportLink)
		{
			var path = projectHandle.Project.CurrentChannel.PreviewDirectoryPath;

			if (Directory.Exists(path))
			{
				Process.Start(path);
			}
		}
		else if (sender == resetLink)
		{
			toolTip.Show(hintLabel.Text, resetLink);
		}
		else if (sender == helpLink)
		{
			toolTip.Show(noteLabel.Text, helpLink);
		}
		else if (sender == moreLink)
		{
			toolTip.Show(warningLabel.Text, moreLink);
		}
		else if (sender is ToolStripMenuItem menuItem)
		{
			projectHandle.OpenProject((string)menuItem.Tag);
			CheckProjectLicense();
		}
	}

	/// <summary>
	/// Only logModel is handled at project level; it switches the current channel to the one
	/// selected.
	/// </summary>
	void ApplyProjectControl(ProjectViewModel project, object sender)
	{
		if (sender == logModel)
		{
			project.CurrentChannel = (ChannelViewModel) logModel.SelectedValue;
		}
	}

	/// <summary>
	/// Control changes reach the model only while isFillingControls is false. Channel and trigger
	/// edits are dropped while the current channel is logging.
	/// </summary>
	void ApplyControlChange(object sender, EventArgs e)
	{
		if (!isFillingControls)
		{
			var project = projectHandle.Project;

			if (project != null)
			{
				// The project-level change is applied before CurrentChannel is read, so a channel
				// switch from logModel takes effect first and the channel step then works on the
				// newly selected channel.
				ApplyProjectControl(project, sender);
				var channel = project.CurrentChannel;

				if (channel != null)
				{
					if (!channel.IsLogging)
					{
						ApplyChannelControl(channel, sender);
						// The current trigger is read after ApplyChannelControl returns, so when
						// triggerSelector changed it, the newly selected trigger is the one
						// ApplyTriggerChange receives.
						var trigger = channel.CurrentTrigger;

						if (trigger != null)
						{
							ApplyTriggerChange(trigger, sender);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a single sender control to one channel property. NumericUpDown values are decimals, and
	/// the (int) casts drop any fraction.
	/// </summary>
	void ApplyChannelControl(ChannelViewModel channel, object sender)
	{
		if (sender == pathText)
		{
			channel.Name = pathText.Text;
		}
		else if (sender == fileNameText)
		{
			channel.AddressValue = fileNameText.Text;
		}
		else if (sender == retainUpDown)
		{
			channel.Rack = (int) retainUpDown.Value;
		}
		else if (sender == maxFilesUpDown)
		{
			channel.Slot = (int) maxFilesUpDown.Value;
		}
		else if (sender == rotateCombo)
		{
			channel.DeviceType = (DeviceType) rotateCombo.SelectedValue;
		}
		else if (sender == this.sizeCombo)
		{
			channel.Type = (ChannelType) this.sizeCombo.SelectedValue;
		}
		else if (sender == countUpDown)
		{
			channel.ConnectTimeout = (int) countUpDown.Value;
		}
		else if (sender == delayUpDown)
		{
			channel.TransmitTimeout = (int) delayUpDown.Value;
		}
		else if (sender == limitUpDown)
		{
			channel.ReceiveTimeout = (int) limitUpDown.Value;
		}
		else if (sender == enableCheck)
		{
			channel.UseBreakDetection = enableCheck.Checked;
		}
		else if (sender == lowerUpDown)
		{
			channel.BreakDetectionTimeout = (int) lowerUpDown.Value;
		}
		else if (sender == resetEnabledCheck)
		{
			channel.UseLifeCounter = resetEnabledCheck.Checked;
		}
		else if (sender == resetTagText)
		{
			channel.LifeCounterAddressValue = resetTagText.Text;
		}
		else if (sender == resetTimePicker)
		{
			channel.LifeCounterInterval = resetTimePicker.Value;
		}
		else if (sender == resetValueUpDown)
		{
			channel.LifeCounterIntervalInMilliseconds = (double) resetValueUpDown.Value;
		}
		else if (sender == retryBox)
		{
			channel.EventLogRecordLimit = (int) retryBox.Value;
		}
		else if (sender == resetCheck)
		{
			channel.LogRecurringEvents = resetCheck.Checked;
		}
		else if (sender == addressBox)
		{
			channel.DirectoryPath = addressBox.Text;
		}
		else if (sender == valueBox)
		{
			channel.SubDirectoryName = valueBox.Text;
		}
		else if (sender == unitCombo)
		{
			channel.SubDirectoryNameFormat = (DirectoryNameFormat) unitCombo.SelectedValue;
		}
		else if (sender == triggerNameBox)
		{
			channel.FileName = triggerNameBox.Text;
		}
		else if (sender == triggerCombo)
		{
			channel.FileNameFormat = (FileNameFormat) triggerCombo.SelectedValue;
		}
		else if (sender == typeCombo)
		{
			// A null selection shows a warning and puts the file format back to Csv instead of
			// casting null to the enum.
			if (typeCombo.SelectedValue == null)
			{
				MessageDialog.ShowWarning(String.Format("FileFormatCastWarning", channel.Name, channel.FileFormat) + "FileFormatCast");
				channel.FileFormat = FileFormat.Csv;
			}
			else
			{
				channel.FileFormat = (FileFormat) typeCombo.SelectedValue;
			}
		}
		else if (sender == triggerInvertCheck)
		{
			// Both time stamp radios are enabled whenever time stamps are included. The Compound
			// format field and its label and link are enabled only for Compound, and the date and
			// time fields only for Partitioned. Example: included and Partitioned leaves
			// triggerHoldText and triggerDelayText enabled and commentText disabled.
			var includeTimeStamp = triggerInvertCheck.Checked;
			channel.IncludeTimeStamp = includeTimeStamp;

			var compound = (channel.TimeStampType == Lorvirix.Diagnostics.TimeStampType.Compound);
			triggerRisingRadio.Enabled = includeTimeStamp;
			triggerLevelLabel.Enabled = includeTimeStamp && compound;
			commentText.Enabled = includeTimeStamp && compound;
			commentLink.Enabled = includeTimeStamp && compound;

			var partitioned = (channel.TimeStampType == Lorvirix.Diagnostics.TimeStampType.Partitioned);
			triggerFallingRadio.Enabled = includeTimeStamp;
			triggerHoldLabel.Enabled = includeTimeStamp && partitioned;
			triggerHoldText.Enabled = includeTimeStamp && partitioned;
			this.triggerHelpLink.Enabled = includeTimeStamp && partitioned;
			triggerDelayLabel.Enabled = includeTimeStamp && partitioned;
			triggerDelayText.Enabled = includeTimeStamp && partitioned;
			triggerDocsLink.Enabled = includeTimeStamp && partitioned;
		}
		else if (sender == triggerRisingRadio || sender == triggerFallingRadio)
		{
			// Changing the radio pair raises an event on both radios, and each branch derives the
			// type from its own checked state, so both events agree. Clicking the falling radio
			// unchecks rising, which gives Partitioned, and checks falling, which also gives
			// Partitioned.
			if (sender == triggerRisingRadio)
			{
				if (triggerRisingRadio.Checked)
				{
					channel.TimeStampType = Lorvirix.Diagnostics.TimeStampType.Compound;
				}
				else
				{
					channel.TimeStampType = Lorvirix.Diagnostics.TimeStampType.Partitioned;
				}
			}
			else if (sender == triggerFallingRadio)
			{
				if (triggerFallingRadio.Checked)
				{
					channel.TimeStampType = Lorvirix.Diagnostics.TimeStampType.Partitioned;
				}
				else
				{
					channel.TimeStampType = Lorvirix.Diagnostics.TimeStampType.Compound;
				}
			}

			// Enablement is recomputed with the new type, using the same rules as the time stamp
			// checkbox above.
			var includeTimeStamp = channel.IncludeTimeStamp;

			var compound = (channel.TimeStampType == Lorvirix.Diagnostics.TimeStampType.Compound);
			triggerRisingRadio.Enabled = includeTimeStamp;
			triggerLevelLabel.Enabled = includeTimeStamp && compound;
			commentText.Enabled = includeTimeStamp && compound;
			commentLink.Enabled = includeTimeStamp && compound;

			var partitioned = (channel.TimeStampType == Lorvirix.Diagnostics.TimeStampType.Partitioned);
			triggerFallingRadio.Enabled = includeTimeStamp;
			triggerHoldLabel.Enabled = includeTimeStamp && partitioned;
			triggerHoldText.Enabled = includeTimeStamp && partitioned;
			this.triggerHelpLink.Enabled = includeTimeStamp && partitioned;
			triggerDelayLabel.Enabled = includeTimeStamp && partitioned;
			triggerDelayText.Enabled = includeTimeStamp && partitioned;
			triggerDocsLink.Enabled = includeTimeStamp && partitioned;
		}
		else if (sender == commentText)
		{
			channel.DateTimeFormat = commentText.Text;
		}
		else if (sender == triggerHoldText)
		{
			channel.DateFormat = triggerHoldText.Text;
		}
		else if (sender == triggerDelayText)
		{
			channel.TimeFormat = triggerDelayText.Text;
		}
		else if (sender == formatCombo)
		{
			channel.LoggerMode = (Lorvirix.Diagnostics.FileLoggerMode) formatCombo.SelectedValue;
		}
		else if (sender == autoStartCheck)
		{
			// The mapping is inverted: checking the box clears the Append flag and unchecking sets
			// it.
			if (autoStartCheck.Checked)
			{
				channel.LoggerOptions &= ~LoggerOptions.Append;
			}
			else
			{
				channel.LoggerOptions |= LoggerOptions.Append;
			}
		}
		else if (sender == resetOnceCheck)
		{
			// The header choice is stored both as a LoggerOptions flag and in DoNotIncludeHeader,
			// and both are set from the same checkbox state.
			if (resetOnceCheck.Checked)
			{
				channel.LoggerOptions |= LoggerOptions.DoNotIncludeHeader;
			}
			else
			{
				channel.LoggerOptions &= ~LoggerOptions.DoNotIncludeHeader;
			}

			channel.DoNotIncludeHeader = resetOnceCheck.Checked;
		}
		else if (sender == appendCheck)
		{
			channel.AutostartIsEnabled = appendCheck.Checked;
		}
		else if (sender == triggerEnabledCheck)
		{
			channel.UseAcknowledgement = triggerEnabledCheck.Checked;
		}
		else if (sender == triggerEdgeCombo)
		{
			channel.AcknowledgementType = (AcknowledgementType) triggerEdgeCombo.SelectedValue;
		}
		else if (sender == triggerTag)
		{
			channel.AcknowledgementAddressValue = triggerTag.Text;
		}
		else if (sender == risingRadio)
		{
			// Each storage radio writes only when checked, so the unchecking event from the other
			// radio in the group does not overwrite the choice; risingRadio maps to Struct,
			// fallingRadio to Stack and manualRadio to Ring.
			if (risingRadio.Checked)
			{
				channel.StorageType = StorageType.Struct;
			}
		}
		else if (sender == fallingRadio)
		{
			if (fallingRadio.Checked)
			{
				channel.StorageType = StorageType.Stack;
			}
		}
		else if (sender == sampleRateUpDown)
		{
			channel.StackStorageRecords = (int) sampleRateUpDown.Value;
		}
		else if (sender == negatedCheck)
		{
			channel.UseStackStorageManualRecordByteOffset = negatedCheck.Checked;
		}
		else if (sender == bufferUpDown)
		{
			channel.StackStorageManualRecordByteOffset = (int) bufferUpDown.Value;
		}
		else if (sender == this.manualRadio)
		{
			if (this.manualRadio.Checked)
			{
				channel.StorageType = StorageType.Ring;
			}
		}
		else if (sender == manualUpDown)
		{
			channel.RingStorageRecords = (int) manualUpDown.Value;
		}
		else if (sender == logOnceCheck)
		{
			channel.UseRingStorageManualRecordByteOffset = logOnceCheck.Checked;
		}
		else if (sender == pulseUpDown)
		{
			channel.RingStorageManualRecordByteOffset = (int) pulseUpDown.Value;
		}
		else if (sender == datePicker)
		{
			channel.RingStorageInterval = datePicker.Value;
		}
		else if (sender == secondsUpDown)
		{
			channel.RingStorageIntervalInMilliseconds = (double) secondsUpDown.Value;
		}
		else if (sender == hoursBox)
		{
			channel.RingStorageStartPointerOperandNumber = (int) hoursBox.Value;
		}
		else if (sender == minutesBox)
		{
			channel.RingStorageStartPointerByteNumber = (int) minutesBox.Value;
		}
		else if (sender == secondsBox)
		{
			channel.RingStorageEndPointerOperandNumber = (int) secondsBox.Value;
		}
		else if (sender == millisecondsBox)
		{
			channel.RingStorageEndPointerByteNumber = (int) millisecondsBox.Value;
		}

		// This test is a separate if, not part of the chain above, so it is checked on every call.
		if (sender == triggerSelector)
		{
			channel.CurrentTrigger = (TriggerViewModel) triggerSelector.SelectedValue;
		}
	}

	/// <summary>
	/// Copies the trigger property named by propertyName into its controls; assigning a
	/// NumericUpDown a value outside its Minimum to Maximum range throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	void ApplyTriggerToControls(TriggerViewModel trigger, string propertyName)
	{
		if (propertyName == nameof(TriggerViewModel.IsEnabled))
		{
			enabledCheck.Checked = trigger.IsEnabled;
		}
		else if (propertyName == nameof(TriggerViewModel.ControlsLogging))
		{
			verboseCheck.Checked = trigger.ControlsLogging;
		}
		else if (propertyName == nameof(TriggerViewModel.ControlsFileCreation))
		{
			fileCreationCheck.Checked = trigger.ControlsFileCreation;
		}
		else if (propertyName == nameof(TriggerViewModel.Name))
		{
			triggerNameText.Text = trigger.Name;
		}
		else if (propertyName == nameof(TriggerViewModel.IsInfinite))
		{
			// The checkbox shows the inverse of IsInfinite, and the duration inputs are enabled
			// only when the trigger is not infinite.
			infiniteCheck.Checked = !trigger.IsInfinite;
			durationPicker.Enabled = infiniteCheck.Checked;
			durationCaption.Enabled = infiniteCheck.Checked;
			durationMsUpDown.Enabled = infiniteCheck.Checked;
			durationUnitLabel.Enabled = infiniteCheck.Checked;
		}
		else if (propertyName == nameof(TriggerViewModel.Duration))
		{
			durationPicker.Value = trigger.Duration;
		}
		else if (propertyName == nameof(TriggerViewModel.UseRunCount))
		{
			useRunCountCheck.Checked = trigger.UseRunCount;
			runCountUpDown.Enabled = useRunCountCheck.Checked;
			runCountLabel.Enabled = useRunCountCheck.Checked;
		}
		else if (propertyName == nameof(TriggerViewModel.RunCount))
		{
			runCountUpDown.Value = trigger.RunCount;
		}
		else if (propertyName == nameof(TriggerViewModel.DurationInMilliseconds))
		{
			durationMsUpDown.Value = (decimal) trigger.DurationInMilliseconds;
		}
		else if (propertyName == nameof(TriggerViewModel.StartTrigger))
		{
			startTriggerCombo.SelectedItem = trigger.StartTrigger;

			// Which label text is used depends on whether the start trigger equals the default
			// start trigger; the stop branch below works the same way.
			if (trigger.StartTrigger == TriggerViewModel.DefaultStartTrigger())
			{
				startLabel.Text = LocalizationManager.Localize("ProjectStartButton.Text", null);
			}
			else
			{
				startLabel.Text = LocalizationManager.Localize("ChannelStartButton.Text", null);
			}
		}
		else if (propertyName == nameof(TriggerViewModel.StopTrigger))
		{
			stopTriggerCombo.SelectedItem = trigger.StopTrigger;

			if (trigger.StopTrigger == TriggerViewModel.DefaultStopTrigger())
			{
				stopLabel.Text = LocalizationManager.Localize("ProjectStopButton.Text", null);
			}
			else
			{
				stopLabel.Text = LocalizationManager.Localize("ChannelStopButton.Text", null);
			}
		}
		else if (propertyName == nameof(TriggerViewModel.Type))
		{
			triggerTypeCombo.SelectedValue = trigger.Type;

			// Interval inputs are shown for every type. Address inputs are hidden only for
			// Interval, and the address hint is also hidden for ValueChange.
			intervalCaption.Visible = true;
			intervalPicker.Visible = true;
			intervalUnitLabel.Visible = true;
			intervalMsUpDown.Visible = true;
			intervalMsLabel.Visible = true;

			var visible = (trigger.Type != TriggerType.Interval);
			addressCaption.Visible = visible;
			addressText.Visible = visible;
			browseAddressButton.Visible = visible;
			addressHintLabel.Visible = visible && (trigger.Type != TriggerType.ValueChange);

			var flag = (trigger.Type == TriggerType.Flag);
			flagRadio.Checked = flag;
			flagRadio.Enabled = flag;
			flagRadio.Visible = flag;
			flagHighRadio.Enabled = flag;
			flagHighRadio.Visible = flag;
			flagLowRadio.Enabled = flag;
			flagLowRadio.Visible = flag;
			autoResetCheck.Enabled = flag;
			autoResetCheck.Visible = flag;

			// For a non-flag type the row holding the flag controls is made absolute with a height
			// of zero, which collapses it; for Flag it goes back to AutoSize.
			var row = detailLayout.GetRow(flagRadio);
			var rowStyle = detailLayout.RowStyles[row];

			if (flag)
			{
				rowStyle.SizeType = SizeType.AutoSize;
			}
			else
			{
				rowStyle.SizeType = SizeType.Absolute;
				rowStyle.Height = 0;
			}

			var conditional = (trigger.Type == TriggerType.Conditional);
			invertedCheck.Checked = trigger.IsNegated;
			invertedCheck.Visible = conditional;
			equalsCheck.Visible = conditional;
			equalsUpDown.Visible = conditional;
			equalsLabel.Visible = conditional;

			conditionalRadio.Visible = conditional;
			greaterCheck.Visible = conditional;
			greaterEqualsCheck.Visible = conditional;
			greaterUpDown.Visible = conditional;
			greaterLabel.Visible = conditional;
			lowerCheck.Visible = conditional;
			lowerEqualsCheck.Visible = conditional;
			lowerLimitUpDown.Visible = conditional;
			lowerCaption.Visible = conditional;
		}
		else if (propertyName == nameof(TriggerViewModel.Interval))
		{
			intervalPicker.Value = trigger.Interval;
		}
		else if (propertyName == nameof(TriggerViewModel.IntervalInMilliseconds))
		{
			intervalMsUpDown.Value = (decimal) trigger.IntervalInMilliseconds;
		}
		else if (propertyName == nameof(TriggerViewModel.AddressValue))
		{
			addressText.Text = trigger.AddressValue;
		}
		else if (propertyName == nameof(TriggerViewModel.IsNegated))
		{
			invertedCheck.Checked = trigger.IsNegated;
		}
		else if (propertyName == nameof(TriggerViewModel.FlagCondition))
		{
			flagHighRadio.Checked = trigger.Type == TriggerType.Flag && trigger.FlagCondition;
			flagLowRadio.Checked = trigger.Type == TriggerType.Flag && !trigger.FlagCondition;
		}
		else if (propertyName == nameof(TriggerViewModel.AutoReset))
		{
			autoResetCheck.Checked = trigger.AutoReset;
		}
		else if (propertyName == nameof(TriggerViewModel.IsEqualsConditionEnabled))
		{
			equalsCheck.Checked = trigger.IsEqualsConditionEnabled;
			equalsUpDown.Enabled = trigger.IsEqualsConditionEnabled;
			equalsLabel.Enabled = trigger.IsEqualsConditionEnabled;
		}
		else if (propertyName == nameof(TriggerViewModel.EqualsCondition))
		{
			equalsUpDown.Value = trigger.EqualsCondition;
		}
		else if (propertyName == nameof(TriggerViewModel.GreaterCondition))
		{
			greaterUpDown.Value = trigger.GreaterCondition;
		}
		else if (propertyName == nameof(TriggerViewModel.LowerCondition))
		{
			lowerLimitUpDown.Value = trigger.LowerCondition;
		}
		else if (propertyName == nameof(TriggerViewModel.IsGreaterConditionEnabled))
		{
			greaterCheck.Checked = trigger.IsGreaterConditionEnabled;
		}
		else if (propertyName == nameof(TriggerViewModel.IsGreaterEqualsConditionEnabled))
		{
			greaterEqualsCheck.Checked = trigger.IsGreaterEqualsConditionEnabled;
		}
		else if (propertyName == nameof(TriggerViewModel.IsLowerConditionEnabled))
		{
			lowerCheck.Checked = trigger.IsLowerConditionEnabled;
		}
		else if (propertyName == nameof(TriggerViewModel.IsLowerEqualsConditionEnabled))
		{
			lowerEqualsCheck.Checked = trigger.IsLowerEqualsConditionEnabled;
		}

		// This tail runs for every property name. The method only ever sets conditionalRadio to
		// checked, and does so when any of the four comparison conditions is enabled; once
		// checked, it is not cleared here.
		if (!conditionalRadio.Checked)
		{
			conditionalRadio.Checked = (trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled || trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled);
		}

		// A limit field is enabled only when one of its two comparisons is on. Example: with only
		// IsLowerEqualsConditionEnabled true, lowerLimitUpDown and lowerCaption are enabled while
		// greaterUpDown and greaterLabel are disabled.
		greaterCheck.Enabled = conditionalRadio.Checked;
		greaterEqualsCheck.Enabled = conditionalRadio.Checked;
		greaterUpDown.Enabled = (trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled);
		greaterLabel.Enabled = (trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled);
		lowerCheck.Enabled = conditionalRadio.Checked;
		lowerEqualsCheck.Enabled = conditionalRadio.Checked;
		lowerLimitUpDown.Enabled = (trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled);
		lowerCaption.Enabled = (trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled);
	}
}
