/*
 * A WinForms view for editing the triggers of a project, with the controls in a detail panel
 * mapped to one TriggerViewModel at a time. The constructor prepares the grids, subscribes to
 * settings and service status changes, and shows or hides features according to the license.
 * ShowTrigger copies a trigger into the controls and derives each control's visibility and enabled
 * state from the trigger's type and flags. ApplyTriggerChange works in the other direction,
 * writing the value of a single changed control back into the trigger. ClearTriggerView returns
 * every detail control to a blank, disabled state, and SubscribeTrigger and UnsubscribeTrigger
 * attach the view to a trigger's PropertyChanged event and detach it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

internal sealed partial class ProjectView : LorvirixView
{
	bool isFillingControls;
	/// <summary>
	/// Maps each variable view model to its grid column; it starts empty in the constructor.
	/// </summary>
	Dictionary<VariableViewModel, DataGridViewColumn> columnsByKey;

	/// <summary>
	/// Initializes a new instance of the <see cref="ProjectView"/> class.
	/// </summary>
	public ProjectView()
	{
		InitializeComponent();
		InitializeView();
		this.SubscribeApplicationEvents();
		mainGrid.SetDoubleBuffered(true);
		historyGrid.SetDoubleBuffered(true);
		dataGrid.SetDoubleBuffered(true);
		// UpdateProgress runs whenever any value in the shared settings instance changes.
		ObservableSettings.GetInstance().AddAnyChanged(UpdateProgress);
		progressBar.Visible = false;
		statusLabel.Text = LocalizationManager.Localize("Ready", null);
		columnsByKey = new Dictionary<VariableViewModel, DataGridViewColumn>();
		// The brand button is hidden when the license sets UseNoBranding.
		brandButton.Visible = !LicensedApplication.GetLicense().UseNoBranding;
		// The reset group and all of its controls are shown only for an advanced license or
		// higher. The file creation check uses the separate HasAdvancedLicense test.
		bool hasAdvancedLicense = LicenseLimits.HasAdvancedLicenseOrHigher();
		resetGroup.Visible = hasAdvancedLicense;
		resetEnabledCheck.Visible = hasAdvancedLicense;
		resetTagText.Visible = hasAdvancedLicense;
		resetBrowseButton.Visible = hasAdvancedLicense;
		resetUnitLabel.Visible = hasAdvancedLicense;
		resetTimePicker.Visible = hasAdvancedLicense;
		resetTimeLabel.Visible = hasAdvancedLicense;
		resetValueUpDown.Visible = hasAdvancedLicense;
		resetValueLabel.Visible = hasAdvancedLicense;
		fileCreationCheck.Visible = LicenseLimits.HasAdvancedLicense();
		// RefreshViews runs each time the service launcher reports a status change.
		ServiceLauncher.StatusChanged += RefreshViews;
	}

	/// <summary>
	/// Writes the current value of the control that changed into the trigger. Each branch handles
	/// one control and returns, so at most one property is updated per call, and a control that
	/// matches no branch changes nothing.
	/// </summary>
	void ApplyTriggerChange(TriggerViewModel trigger, object control)
	{
		if (control == enabledCheck)
		{
			trigger.IsEnabled = enabledCheck.Checked;
			return;
		}
		if (control == verboseCheck)
		{
			trigger.ControlsLogging = verboseCheck.Checked;
			return;
		}
		if (control == fileCreationCheck)
		{
			trigger.ControlsFileCreation = fileCreationCheck.Checked;
			return;
		}
		if (control == triggerNameText)
		{
			trigger.Name = triggerNameText.Text;
			return;
		}
		if (control == infiniteCheck)
		{
			// The checkbox has inverted meaning: checked means the duration is limited, so
			// IsInfinite is stored as its negation. ShowTrigger applies the same inversion when
			// filling the controls.
			trigger.IsInfinite = !infiniteCheck.Checked;
			return;
		}
		if (control == durationPicker)
		{
			trigger.Duration = durationPicker.Value;
			return;
		}
		if (control == durationMsUpDown)
		{
			trigger.DurationInMilliseconds = (double)durationMsUpDown.Value;
			return;
		}
		if (control == useRunCountCheck)
		{
			trigger.UseRunCount = useRunCountCheck.Checked;
			return;
		}
		if (control == runCountUpDown)
		{
			trigger.RunCount = (int)runCountUpDown.Value;
			return;
		}
		if (control == startTriggerCombo)
		{
			TriggerViewModel startTrigger = startTriggerCombo.SelectedItem as TriggerViewModel;
			// A null selection can occur while the combo's DataSource is being replaced or
			// cleared, and it is ignored.
			if (startTrigger == null)
			{
				return;
			}
			// Follows the StartTrigger chain from the chosen trigger until it reaches null or the
			// default start trigger. If the chain comes back to the trigger being edited, the
			// choice would make it wait on itself. Example: A starts after B, and B is now set to
			// start after A; the loop finds A.StartTrigger == B, which is the trigger being
			// edited, so the choice is circular. Choosing the trigger itself needs no check
			// because ShowTrigger leaves it out of the list.
			bool isCircular = false;
			TriggerViewModel current = startTrigger.StartTrigger;
			while (current != null && current != TriggerViewModel.DefaultStartTrigger())
			{
				if (current == trigger)
				{
					isCircular = true;
					break;
				}
				current = current.StartTrigger;
			}
			if (isCircular)
			{
				MessageDialog.ShowInformation(this, "CircularStartTrigger");
				// Puts the combo back on the trigger's existing start trigger, which leaves the
				// model unchanged.
				startTriggerCombo.SelectedItem = trigger.StartTrigger;
				return;
			}
			trigger.StartTriggerId = startTrigger.Id;
			return;
		}
		if (control == stopTriggerCombo)
		{
			TriggerViewModel stopTrigger = stopTriggerCombo.SelectedItem as TriggerViewModel;
			if (stopTrigger == null)
			{
				return;
			}
			trigger.StopTriggerId = stopTrigger.Id;
			return;
		}
		// The null test is needed because unboxing a null SelectedValue to TriggerType would
		// throw.
		if (control == triggerTypeCombo && triggerTypeCombo.SelectedValue != null)
		{
			trigger.Type = (TriggerType)triggerTypeCombo.SelectedValue;
			return;
		}
		if (control == intervalPicker)
		{
			trigger.Interval = intervalPicker.Value;
			return;
		}
		if (control == intervalMsUpDown)
		{
			trigger.IntervalInMilliseconds = (double)intervalMsUpDown.Value;
			return;
		}
		// These two controls have no model property to update here.
		if (control == addressText || control == flagRadio)
		{
			return;
		}
		if (control == invertedCheck)
		{
			trigger.IsNegated = invertedCheck.Checked;
			return;
		}
		if (control == flagHighRadio)
		{
			// Both flag radios write the same property: high checked gives true, low checked gives
			// false. The two radios change together, so their events agree on the final value.
			trigger.FlagCondition = flagHighRadio.Checked;
			return;
		}
		if (control == flagLowRadio)
		{
			trigger.FlagCondition = !flagLowRadio.Checked;
			return;
		}
		if (control == autoResetCheck)
		{
			trigger.AutoReset = autoResetCheck.Checked;
			return;
		}
		if (control == equalsCheck)
		{
			trigger.IsEqualsConditionEnabled = equalsCheck.Checked;
			return;
		}
		if (control == equalsUpDown)
		{
			trigger.EqualsCondition = (int)equalsUpDown.Value;
			return;
		}
		// This radio only enables or disables the greater and lower controls and leaves the
		// trigger unchanged.
		if (control == conditionalRadio)
		{
			greaterCheck.Enabled = conditionalRadio.Checked;
			greaterEqualsCheck.Enabled = conditionalRadio.Checked;
			greaterUpDown.Enabled = conditionalRadio.Checked;
			greaterLabel.Enabled = conditionalRadio.Checked;
			lowerCheck.Enabled = conditionalRadio.Checked;
			lowerEqualsCheck.Enabled = conditionalRadio.Checked;
			lowerLimitUpDown.Enabled = conditionalRadio.Checked;
			lowerCaption.Enabled = conditionalRadio.Checked;
			return;
		}
		// The strict and inclusive checkboxes are kept consistent. Unchecking "greater" also
		// unchecks "greater or equal", and checking "greater or equal" also checks "greater". The
		// lower pair follows the same rule.
		if (control == greaterCheck)
		{
			trigger.IsGreaterConditionEnabled = greaterCheck.Checked;
			if (!greaterCheck.Checked)
			{
				greaterEqualsCheck.Checked = false;
			}
		}
		else if (control == greaterEqualsCheck)
		{
			trigger.IsGreaterEqualsConditionEnabled = greaterEqualsCheck.Checked;
			if (greaterEqualsCheck.Checked)
			{
				greaterCheck.Checked = true;
			}
		}
		else if (control == lowerCheck)
		{
			trigger.IsLowerConditionEnabled = lowerCheck.Checked;
			if (!lowerCheck.Checked)
			{
				lowerEqualsCheck.Checked = false;
			}
		}
		else if (control == lowerEqualsCheck)
		{
			trigger.IsLowerEqualsConditionEnabled = lowerEqualsCheck.Checked;
			if (lowerEqualsCheck.Checked)
			{
				lowerCheck.Checked = true;
			}
		}
		else if (control == greaterUpDown)
		{
			// The casts from decimal to int drop any fractional part.
			trigger.GreaterCondition = (int)greaterUpDown.Value;
		}
		else if (control == lowerLimitUpDown)
		{
			trigger.LowerCondition = (int)lowerLimitUpDown.Value;
		}
	}

	void SubscribeTrigger(TriggerViewModel trigger)
	{
		// UnsubscribeTrigger must reverse both assignments so the trigger no longer holds a
		// reference to this view or calls into it.
		trigger.SynchronizingObject = this;
		trigger.PropertyChanged += OnProjectPropertyChanged;
	}

	void UnsubscribeTrigger(TriggerViewModel trigger)
	{
		trigger.SynchronizingObject = null;
		trigger.PropertyChanged -= OnProjectPropertyChanged;
	}

	/// <summary>
	/// Fills every detail control from the trigger and enables the panel. Control states are taken
	/// from the trigger's own fields, so this method does not depend on any earlier UI state.
	/// </summary>
	void ShowTrigger(TriggerViewModel trigger)
	{
		filterRemoveButton.Enabled = true;
		triggerSelector.SelectedValue = trigger;
		detailLayout.Enabled = true;
		enabledCheck.Checked = trigger.IsEnabled;
		verboseCheck.Checked = trigger.ControlsLogging;
		fileCreationCheck.Checked = trigger.ControlsFileCreation;
		triggerNameText.Text = trigger.Name;
		infiniteCheck.Checked = !trigger.IsInfinite;
		durationPicker.Enabled = infiniteCheck.Checked;
		durationPicker.Value = trigger.Duration;
		durationCaption.Enabled = infiniteCheck.Checked;
		durationMsUpDown.Enabled = infiniteCheck.Checked;
		durationMsUpDown.Value = (decimal)trigger.DurationInMilliseconds;
		durationUnitLabel.Enabled = infiniteCheck.Checked;
		useRunCountCheck.Checked = trigger.UseRunCount;
		runCountUpDown.Enabled = useRunCountCheck.Checked;
		runCountUpDown.Value = trigger.RunCount;
		runCountLabel.Enabled = useRunCountCheck.Checked;

		// The start choices are the default start trigger followed by every trigger in the
		// collection except this one, so a trigger can never be offered as its own start trigger.
		List<TriggerViewModel> startTriggers = new List<TriggerViewModel>();
		startTriggers.Add(TriggerViewModel.DefaultStartTrigger());
		foreach (TriggerViewModel other in trigger.Triggers)
		{
			if (other == trigger)
			{
				continue;
			}
			startTriggers.Add(other);
		}
		// The change handler is detached while the list is replaced and the selection restored.
		// Assigning a DataSource selects the first item, and with the handler attached that
		// temporary selection would be written back into the trigger.
		startTriggerCombo.SelectedValueChanged -= OnControlChanged;
		startTriggerCombo.DisplayMember = "Name";
		startTriggerCombo.DataSource = startTriggers.ToArray();
		startTriggerCombo.SelectedItem = trigger.StartTrigger;
		startTriggerCombo.SelectedValueChanged += OnControlChanged;
		// The label is chosen by comparing the trigger's start trigger with the default instance
		// by reference.
		if (trigger.StartTrigger == TriggerViewModel.DefaultStartTrigger())
		{
			startLabel.Text = LocalizationManager.Localize("StartImmediately", null);
		}
		else
		{
			startLabel.Text = LocalizationManager.Localize("StartAfterTrigger", null);
		}

		// The stop choices are built the same way, with the default stop trigger in first place.
		List<TriggerViewModel> stopTriggers = new List<TriggerViewModel>();
		stopTriggers.Add(TriggerViewModel.DefaultStopTrigger());
		foreach (TriggerViewModel other in trigger.Triggers)
		{
			if (other == trigger)
			{
				continue;
			}
			stopTriggers.Add(other);
		}
		stopTriggerCombo.SelectedValueChanged -= OnControlChanged;
		stopTriggerCombo.DisplayMember = "Name";
		stopTriggerCombo.DataSource = stopTriggers.ToArray();
		stopTriggerCombo.SelectedItem = trigger.StopTrigger;
		stopTriggerCombo.SelectedValueChanged += OnControlChanged;
		if (trigger.StopTrigger == TriggerViewModel.DefaultStopTrigger())
		{
			stopLabel.Text = LocalizationManager.Localize("StopNever", null);
		}
		else
		{
			stopLabel.Text = LocalizationManager.Localize("StopAfterTrigger", null);
		}

		// The interval controls are shown for every trigger type.
		triggerTypeCombo.SelectedValue = trigger.Type;
		intervalCaption.Visible = true;
		intervalPicker.Value = trigger.Interval;
		intervalPicker.Visible = true;
		intervalUnitLabel.Visible = true;
		intervalMsUpDown.Value = (decimal)trigger.IntervalInMilliseconds;
		intervalMsUpDown.Visible = true;
		intervalMsLabel.Visible = true;

		// Address controls appear for every type except Interval.
		bool hasAddress = trigger.Type != TriggerType.Interval;
		addressCaption.Visible = hasAddress;
		addressText.Text = trigger.AddressValue;
		addressText.Visible = hasAddress;
		browseAddressButton.Visible = hasAddress;
		addressHintLabel.Visible = hasAddress;

		bool isFlag = trigger.Type == TriggerType.Flag;
		bool isConditional = trigger.Type == TriggerType.Conditional;
		flagRadio.Checked = isFlag;
		flagRadio.Enabled = isFlag;
		flagRadio.Visible = isFlag;
		flagHighRadio.Checked = isFlag && trigger.FlagCondition;
		flagHighRadio.Enabled = isFlag;
		flagHighRadio.Visible = isFlag;
		flagLowRadio.Checked = isFlag && !trigger.FlagCondition;
		flagLowRadio.Enabled = isFlag;
		flagLowRadio.Visible = isFlag;
		autoResetCheck.Checked = trigger.AutoReset;
		autoResetCheck.Enabled = isFlag;
		autoResetCheck.Visible = isFlag;

		// When the trigger is not a flag, its row is collapsed to zero height so the hidden flag
		// controls leave no gap; for a flag trigger the row sizes to its content.
		RowStyle flagRowStyle = detailLayout.RowStyles[detailLayout.GetRow(flagRadio)];
		if (isFlag)
		{
			flagRowStyle.SizeType = SizeType.AutoSize;
		}
		else
		{
			flagRowStyle.SizeType = SizeType.Absolute;
			flagRowStyle.Height = 0f;
		}

		invertedCheck.Visible = isConditional;
		invertedCheck.Checked = trigger.IsNegated;
		equalsCheck.Checked = trigger.IsEqualsConditionEnabled;
		equalsCheck.Visible = isConditional;
		equalsUpDown.Enabled = trigger.IsEqualsConditionEnabled;
		equalsUpDown.Visible = isConditional;
		equalsUpDown.Value = trigger.EqualsCondition;
		equalsLabel.Enabled = trigger.IsEqualsConditionEnabled;
		equalsLabel.Visible = isConditional;

		// The conditional radio is checked when any of the four range conditions is enabled.
		conditionalRadio.Checked = trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled || trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled;
		conditionalRadio.Visible = isConditional;
		greaterCheck.Checked = trigger.IsGreaterConditionEnabled;
		greaterCheck.Visible = isConditional;
		greaterEqualsCheck.Checked = trigger.IsGreaterEqualsConditionEnabled;
		greaterEqualsCheck.Visible = isConditional;
		// Each limit box is enabled when either its strict or its inclusive condition is on.
		greaterUpDown.Enabled = trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled;
		greaterUpDown.Visible = isConditional;
		greaterUpDown.Value = trigger.GreaterCondition;
		greaterLabel.Enabled = trigger.IsGreaterConditionEnabled || trigger.IsGreaterEqualsConditionEnabled;
		greaterLabel.Visible = isConditional;
		lowerCheck.Checked = trigger.IsLowerConditionEnabled;
		lowerCheck.Visible = isConditional;
		lowerEqualsCheck.Checked = trigger.IsLowerEqualsConditionEnabled;
		lowerEqualsCheck.Visible = isConditional;
		lowerLimitUpDown.Enabled = trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled;
		lowerLimitUpDown.Visible = isConditional;
		lowerLimitUpDown.Value = trigger.LowerCondition;
		lowerCaption.Enabled = trigger.IsLowerConditionEnabled || trigger.IsLowerEqualsConditionEnabled;
		lowerCaption.Visible = isConditional;
	}

	/// <summary>
	/// Resets every detail control to an empty, hidden or disabled state and disables the panel,
	/// leaving no trigger selected.
	/// </summary>
	void ClearTriggerView()
	{
		filterRemoveButton.Enabled = false;
		triggerSelector.SelectedValue = null;
		detailLayout.Enabled = false;
		enabledCheck.Checked = false;
		triggerNameText.Text = null;
		infiniteCheck.Checked = false;
		durationPicker.Enabled = false;
		// The date pickers use MinDate as their empty value, and the numeric boxes use zero.
		durationPicker.Value = durationPicker.MinDate;
		durationCaption.Enabled = false;
		durationMsUpDown.Enabled = false;
		durationMsUpDown.Value = decimal.Zero;
		durationUnitLabel.Enabled = false;
		useRunCountCheck.Checked = false;
		runCountUpDown.Enabled = false;
		// The run count resets to one rather than zero.
		runCountUpDown.Value = decimal.One;
		runCountLabel.Enabled = false;
		// The combo handlers stay attached here. Any resulting change yields a null selection,
		// which ApplyTriggerChange's combo branches ignore.
		startTriggerCombo.DataSource = null;
		stopTriggerCombo.DataSource = null;
		// The type combo falls back to Interval, the type whose layout hides the address controls.
		triggerTypeCombo.SelectedValue = TriggerType.Interval;
		intervalCaption.Visible = false;
		intervalPicker.Value = intervalPicker.MinDate;
		intervalPicker.Visible = false;
		intervalUnitLabel.Visible = false;
		intervalMsUpDown.Value = decimal.Zero;
		intervalMsUpDown.Visible = false;
		intervalMsLabel.Visible = false;
		addressCaption.Visible = false;
		addressText.Text = null;
		addressText.Visible = false;
		browseAddressButton.Visible = false;
		addressHintLabel.Visible = false;
		flagRadio.Checked = false;
		flagRadio.Enabled = false;
		flagRadio.Visible = false;
		flagHighRadio.Checked = false;
		flagHighRadio.Enabled = false;
		flagHighRadio.Visible = false;
		flagLowRadio.Checked = false;
		flagLowRadio.Enabled = false;
		flagLowRadio.Visible = false;
		autoResetCheck.Checked = false;
		autoResetCheck.Enabled = false;
		autoResetCheck.Visible = false;
		invertedCheck.Visible = false;
		invertedCheck.Checked = false;
		equalsCheck.Checked = false;
		equalsCheck.Visible = false;
		equalsUpDown.Enabled = false;
		equalsUpDown.Visible = false;
		equalsUpDown.Value = decimal.Zero;
		equalsLabel.Enabled = false;
		equalsLabel.Visible = false;
		conditionalRadio.Checked = false;
		conditionalRadio.Visible = false;
		greaterCheck.Checked = false;
		greaterCheck.Enabled = false;
		greaterCheck.Visible = false;
		greaterEqualsCheck.Checked = false;
		greaterEqualsCheck.Enabled = false;
		greaterEqualsCheck.Visible = false;
		greaterUpDown.Enabled = false;
		greaterUpDown.Visible = false;
		greaterUpDown.Value = decimal.Zero;
		greaterLabel.Enabled = false;
		greaterLabel.Visible = false;
		lowerCheck.Checked = false;
		lowerCheck.Enabled = false;
		lowerCheck.Visible = false;
		lowerEqualsCheck.Checked = false;
		lowerEqualsCheck.Enabled = false;
		lowerEqualsCheck.Visible = false;
		lowerLimitUpDown.Enabled = false;
		lowerLimitUpDown.Visible = false;
		lowerLimitUpDown.Value = decimal.Zero;
		lowerCaption.Enabled = false;
		lowerCaption.Visible = false;
	}
}
