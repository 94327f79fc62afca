/*
 * Binds the project view to its view models: it reacts to property changes on the logger, project,
 * channel, trigger and variable models, keeps event subscriptions in step with whichever objects
 * are current, and keeps toolbar buttons, grids and the status bar in line with project, license
 * and logging state. Subscriptions follow a fixed order: the changing handler releases the old
 * project, channel or trigger while they are still reachable, and the changed handler subscribes
 * and loads their replacements. The address boxes, the shared tag picker and the variable grid
 * write edits back into the current channel or trigger. Closing, disposing and license checks stop
 * background logging and remove the handlers registered on shared objects.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;
using Lorvirix.S7FileLogger;
using Lorvirix.UI.WinForms;

internal sealed partial class ProjectView : Lorvirix.UI.WinForms.LorvirixView
{
    /// <summary>
    /// Releases every subscription from the innermost objects outward: each variable, then its
    /// channel, then the project, and finally the handle's own events and the recent-files list, so
    /// no model keeps calling into a closed view.
    /// </summary>
    private void DetachProjectEvents()
    {
        var project = this.projectHandle.Project;
        if (project != null)
        {
            foreach (ChannelViewModel channel in project.Channels)
            {
                foreach (VariableViewModel variable in channel.Variables)
                    UnsubscribeVariable(variable);
                UnsubscribeChannel(channel);
            }
            UnsubscribeProjectEvents(project);
        }

        this.projectHandle.SynchronizingObject = null;
        this.projectHandle.PropertyChanged -= OnProjectPropertyChanged;
        this.projectHandle.PropertyChanging -= OnProjectPropertyChanging;
        this.projectHandle.RecentProjectFilePaths.ListChanged -= OnRecentFilesChanged;
    }

    /// <summary>
    /// Handles one property change from any model in the tree. Changes cascade: a new project
    /// forces a channel reload, and a channel reload forces a trigger reload, so replacing the
    /// project refreshes every level beneath it.
    /// </summary>
    private void OnProjectPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Controls filled from the model here do not write back to it.
        var wasFillingControls = this.isFillingControls;
        this.isFillingControls = true;

        bool projectChanged = sender is LoggerViewModel && e.PropertyName == LoggerViewModel.ProjectPropertyName;

        ProjectViewModel project = this.projectHandle.Project;
        var channelChanged = sender is ProjectViewModel && e.PropertyName == ProjectViewModel.CurrentChannelPropertyName;

        // The current channel and trigger are read before any reload runs, so the code below works
        // on the objects that became current with this change.
        var currentChannel = project?.CurrentChannel;
        if (projectChanged && project != null)
        {
            SubscribeProjectEvents(project);
            RefreshProjectState(project);
            channelChanged = true;
        }

        // Only project-level properties are forwarded here; the project-changed case above has
        // already refreshed the whole project state.
        if (sender is ProjectViewModel)
            OnProjectPropertyChanged(project, e.PropertyName);

        TriggerViewModel currentTrigger = currentChannel != null ? currentChannel.CurrentTrigger : null;
        var triggerChanged = sender is ChannelViewModel && e.PropertyName == ChannelViewModel.CurrentTriggerPropertyName;

        // A variable change uses the sending variable; any other change falls back to the
        // channel's current variable.
        var variable = sender as VariableViewModel ?? (currentChannel != null ? currentChannel.CurrentVariable : null);

        if (channelChanged)
        {
            if (currentChannel == null)
                ClearChannel();
            else
            {
                SubscribeChannel(currentChannel);
                LoadChannel(currentChannel);
            }
            triggerChanged = true;
        }

        if (sender is ChannelViewModel)
            UpdateChannelField(currentChannel, e.PropertyName);

        if (triggerChanged)
        {
            if (currentTrigger == null)
                ClearTriggerView();
            else
            {
                SubscribeTrigger(currentTrigger);
                ShowTrigger(currentTrigger);
            }
        }

        if (sender is TriggerViewModel)
            ApplyTriggerToControls(currentTrigger, e.PropertyName);

        if (sender is VariableViewModel)
            UpdateVariableColumn(variable, e.PropertyName);

        // Runs on every change, so the Save buttons always reflect the final state after the
        // cascade above.
        UpdateSaveButtons((ViewModel)sender, e.PropertyName);

        this.isFillingControls = wasFillingControls;
    }

    /// <summary>
    /// Mirrors the changed handler but runs before the value is replaced, while the old project,
    /// channel and trigger are still reachable through their properties, so their handlers can be
    /// removed. The matching subscribe calls happen in OnProjectPropertyChanged.
    /// </summary>
    private void OnProjectPropertyChanging(object sender, PropertyChangingEventArgs e)
    {
        this.isFillingControls = true;

        bool projectChanging = sender is LoggerViewModel && e.PropertyName == LoggerViewModel.ProjectPropertyName;

        var project = this.projectHandle.Project;
        bool channelChanging = sender is ProjectViewModel && e.PropertyName == ProjectViewModel.CurrentChannelPropertyName;

        var currentChannel = project?.CurrentChannel;
        bool triggerChanging = sender is ChannelViewModel && e.PropertyName == ChannelViewModel.CurrentTriggerPropertyName;
        var currentTrigger = currentChannel?.CurrentTrigger;

        // Releasing the old project also releases its current channel, hence channelChanging is
        // forced on.
        if (projectChanging && project != null)
        {
            UnsubscribeProjectEvents(project);

            channelChanging = true;
        }

        // Action state is reset on any project switch, including when no project was loaded
        // before.
        if (projectChanging)
            ResetActionState();

        if (channelChanging)
        {
            if (currentChannel != null)
                UnsubscribeChannel(currentChannel);
        }

        // A new channel brings a new current trigger, so the shown one is released as well.
        if ((triggerChanging || channelChanging) && currentTrigger != null)
            UnsubscribeTrigger(currentTrigger);

        // The Save buttons stay off during the switch; UpdateSaveButtons enables them again once
        // the change completes.
        DisableSaveButtons();

        // Unlike the changed handler, this one always ends with the flag cleared rather than
        // restoring an earlier value.
        this.isFillingControls = false;
    }

    /// <summary>
    /// Keeps the export split button's drop-down items in step with the recent-files list, index
    /// for index. A reset rebuilds every item, an addition inserts at the same position and a
    /// deletion removes the item at the reported index; any other change type leaves the menu as it
    /// is.
    /// </summary>
    private void OnRecentFilesChanged(object sender, ListChangedEventArgs e)
    {
        var items = this.exportSplitButton.DropDownItems;

        var filePaths = (BindingList<string>)sender;
        switch (e.ListChangedType)
        {
        case ListChangedType.Reset:
            items.Clear();
            foreach (var recentProjectFilePath in filePaths)
                items.Add(CreateRecentFileMenuItem(recentProjectFilePath));
            return;

        case ListChangedType.ItemAdded:
            items.Insert(e.NewIndex, CreateRecentFileMenuItem(filePaths[e.NewIndex]));
            return;

        case ListChangedType.ItemDeleted:
            items.RemoveAt(e.NewIndex);
            return;
        }
    }

    private void DisableSaveButtons()
    {
        this.refreshButton.Enabled =
        this.addButton.Enabled = false;
    }

    /// <summary>
    /// Both Save buttons are enabled only when a project is loaded, that project is not the current
    /// one reported by its model, and the license is fulfilled; otherwise both are disabled.
    /// </summary>
    private void UpdateSaveButtons(ViewModel sender, string propertyName)
    {
        var project = this.projectHandle.Project;

        var projectVolatile = project != null && project.Project.IsCurrentProject;
        var checkLicenses = LicensedApplication.GetLicense().IsFulfilled;
        var enabled = project != null && !projectVolatile && checkLicenses;
        this.refreshButton.Enabled =
        this.addButton.Enabled = enabled;
    }

    /// <summary>
    /// Position and size are stored only in the Normal state, so the bounds of a maximized or
    /// minimized window never overwrite the restored bounds; the window state itself is always
    /// saved.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
        var settings = ((MainApplication)LorvirixApplication.Root).Settings;
        if (this.WindowState == FormWindowState.Normal)
        {
            settings.MainViewLocation = this.Location;
            settings.MainViewSize = this.Size;
        }
        settings.MainViewWindowState = this.WindowState;

        this.projectHandle.SaveRecentProjects();

        base.OnClosed(e);
    }

    /// <summary>
    /// When a channel is still logging, the first close is cancelled and the window is hidden.
    /// Logging is stopped in the background, then Close runs again; once no channel is running,
    /// that second pass lets the form close.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        // The base handler runs first, so a cancel it requests skips the teardown below.
        base.OnClosing(e);

        if (!e.Cancel)
        {
            ObservableSettings.GetInstance().RemoveAnyChanged(UpdateProgress);
            DetachProjectEvents();

            var channels = this.projectHandle.Project?.Channels;
            if (channels != null && channels.Any(IsChannelRunning))
            {
                e.Cancel = true;
                this.Visible = false;

                RunWithWaitCursor(this.projectHandle.StopLoggingInBackground, Close);
            }
        }
    }

    /// <summary>
    /// Each link's tool tip takes the text of its matching label, which is read once the form has
    /// loaded.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.toolTip.SetToolTip(this.commentLink, this.triggerNoteLabel.Text);
        this.toolTip.SetToolTip(this.triggerHelpLink, this.triggerWarnLabel.Text);
        this.toolTip.SetToolTip(this.triggerDocsLink, this.triggerInfoLabel.Text);
        this.toolTip.SetToolTip(this.resetLink, this.hintLabel.Text);
        this.toolTip.SetToolTip(this.helpLink, this.noteLabel.Text);
        this.toolTip.SetToolTip(this.moreLink, this.warningLabel.Text);
    }

    /// <summary>
    /// Each shortcut works only while its matching toolbar control is enabled or visible, so the
    /// keyboard cannot start an action the toolbar currently blocks. Returning true marks the key
    /// as handled; any other key goes to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message m, Keys keyData)
    {
        if (keyData == (Keys.N | Keys.Control) && this.deleteButton.Enabled)
        {
            this.projectHandle.CreateNewProject();
            return true;
        }

        if (keyData == (Keys.O | Keys.Control) && this.exportSplitButton.Enabled)
        {
            // Null is passed as the path; the license check then runs against whatever project was
            // opened.
            this.projectHandle.OpenProject(null);
            CheckProjectLicense();
            return true;
        }

        if (keyData == (Keys.S | Keys.Control) && this.refreshButton.Enabled)
        {
            this.projectHandle.SaveProject(false);
            return true;
        }

        if (keyData == (Keys.S | Keys.Shift| Keys.Control) && this.addButton.Enabled)
        {
            this.projectHandle.SaveProject(true);
            return true;
        }

        // F5 starts every channel with Siemens data, Alt+F5 starts every channel with virtual
        // data, and Shift+F5 stops logging and then refreshes the control states.
        if (keyData == Keys.F5 && this.moreSplitButton.Enabled)
        {
            this.projectHandle.StartLoggingAllChannels(ChannelData.Siemens);
            return true;
        }

        if (keyData == (Keys.F5 | Keys.Alt) && this.pasteMenuItem.Enabled)
        {
            this.projectHandle.StartLoggingAllChannels(ChannelData.Virtual);
            return true;
        }

        if (keyData == (Keys.F5 | Keys.Shift) && this.clearButton.Visible)
        {
            RunWithWaitCursor(this.projectHandle.StopLoggingInBackground, UpdateControlStates);
            return true;
        }

        return base.ProcessCmdKey(ref m, keyData);
    }

    /// <summary>
    /// Each getter yields null as soon as any link in the handle, project, channel and trigger
    /// chain is missing.
    /// </summary>
    private ProjectViewModel GetProject() => this.projectHandle?.Project;

    private ChannelViewModel GetCurrentChannel() => this.GetProject()?.CurrentChannel;

    private TriggerViewModel GetCurrentTrigger() => this.GetCurrentChannel()?.CurrentTrigger;

    /// <summary>
    /// A single tag picker serves three address fields. Its Tag, set by the Show methods, says
    /// which field the picked address belongs to. If the matching channel or trigger is gone by the
    /// time the menu closes, nothing is written back.
    /// </summary>
    private void OnAddressMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        var target = this.tagPicker.Tag as string;
        if (target == LifeCounterAddressTargetName)
        {
            var channel = GetCurrentChannel();
            if (channel != null)
                channel.LifeCounterAddress = this.tagPicker.Address;
            return;
        }

        if (target == AcknowledgementAddressTargetName)
        {
            var channel = GetCurrentChannel();
            if (channel != null)
                channel.AcknowledgementAddress = this.tagPicker.Address;
            return;
        }

        if (target == TriggerAddressTargetName)
        {
            var trigger = GetCurrentTrigger();
            if (trigger != null)
                trigger.Address = this.tagPicker.Address;
        }
    }

    /// <summary>
    /// The picker opens at the browse button's lower-left corner: the button location is converted
    /// to screen coordinates through its parent, then moved down by the button height.
    /// </summary>
    private void ShowTriggerAddressMenu(object sender, EventArgs _)
    {
        var trigger = GetCurrentTrigger();
        if (trigger != null)
        {
            this.tagPicker.Address = trigger.Address;
            // No raw type is set for a trigger address, unlike the acknowledgement menu, which
            // sets Bit.
            this.tagPicker.RawType = default(PlcRawType?);

            var point = this.browseAddressButton.Location;
            point = this.browseAddressButton.Parent.PointToScreen(point);
            point.Y += this.browseAddressButton.Height;

            this.tagPicker.Tag = TriggerAddressTargetName;
            this.tagPicker.Show(point);
        }
    }

    /// <summary>
    /// Applies the typed life-counter address only when a channel is selected, that channel is not
    /// logging, and the text parses. The box is then refilled from the channel's own value text.
    /// Text that does not parse is left as typed, and the model is not changed.
    /// </summary>
    private void ApplyLifeCounterAddress(object sender, EventArgs _)
    {
        var project = this.projectHandle.Project;
        if (project != null)
        {
            var channel = project.CurrentChannel;
            if (channel != null && !channel.IsLogging && PlcAddress.TryParse(this.resetTagText.Text, out var address))
            {
                channel.LifeCounterAddress = address;
                this.resetTagText.Text = channel.LifeCounterAddressValue;
            }
        }
    }

    private void ValidateLifeCounterAddress(object sender, CancelEventArgs e)
    {
        // Cancelling keeps focus in the box until the text parses; a hidden, disabled or empty box
        // holds nothing, so the window can still close.
        e.Cancel = this.resetTagText.Visible && this.resetTagText.Enabled && this.resetTagText.Text.Length != 0 && !PlcAddress.TryParse(this.resetTagText.Text, out _);
    }

    private void ShowLifeCounterMenu(object sender, EventArgs _)
    {
        var channel = this.GetCurrentChannel();
        if (channel != null)
        {
            this.tagPicker.Address = channel.LifeCounterAddress;
            this.tagPicker.RawType = default(PlcRawType?);

            var point = this.resetBrowseButton.Location;
            point = this.resetBrowseButton.Parent.PointToScreen(point);
            point.Y += this.resetBrowseButton.Height;

            this.tagPicker.Tag = LifeCounterAddressTargetName;
            this.tagPicker.Show(point);
        }
    }

    /// <summary>
    /// Follows the same rule as the life-counter box: nothing changes while the channel is logging
    /// or when the text does not parse, and after a write the box shows the channel's
    /// acknowledgement value text.
    /// </summary>
    private void ApplyAcknowledgementAddress(object sender, EventArgs _)
    {
        var project = this.projectHandle.Project;
        if (project != null)
        {
            var channel = project.CurrentChannel;
            if (channel != null && !channel.IsLogging && PlcAddress.TryParse(this.triggerTag.Text, out var address))
            {
                channel.AcknowledgementAddress = address;
                this.triggerTag.Text = channel.AcknowledgementAddressValue;
            }
        }
    }

    /// <summary>
    /// Applies the same focus rule as ValidateLifeCounterAddress, but to the acknowledgement box.
    /// </summary>
    private void ValidateAcknowledgementAddress(object sender, CancelEventArgs e)
    {
        e.Cancel = this.triggerTag.Visible && this.triggerTag.Enabled && this.triggerTag.Text.Length != 0 && !PlcAddress.TryParse(this.triggerTag.Text, out _);
    }

    private void ShowAcknowledgementMenu(object sender, EventArgs _)
    {
        var channel = this.GetCurrentChannel();
        if (channel != null)
        {
            this.tagPicker.Address = channel.AcknowledgementAddress;
            // Acknowledgement addresses are opened with the Bit raw type, while the other two
            // picker targets clear it.
            this.tagPicker.RawType = PlcRawType.Bit;

            var point = this.triggerBrowseButton.Location;
            point = this.triggerBrowseButton.Parent.PointToScreen(point);
            point.Y += this.triggerBrowseButton.Height;

            this.tagPicker.Tag = AcknowledgementAddressTargetName;
            this.tagPicker.Show(point);
        }
    }

    /// <summary>
    /// Can be raised from any thread. A call whose sender is not this form is re-posted to the UI
    /// thread with the form itself as sender, so only that second call touches the controls.
    /// </summary>
    private void UpdateProgress(object sender, EventArgs e)
    {
        if (sender != this)
        {
            this.BeginInvoke(new Action(() => UpdateProgress(this, e)));
            return;
        }

        var progress = ObservableSettings.GetInstance();
        this.progressBar.Maximum = (int)progress.GetMaximum();
        this.progressBar.Value = (int)progress.GetNumber();
        // The bar is shown only while the progress value is non-zero.
        this.progressBar.Visible = this.progressBar.Value != 0;

        var label = progress.GetLabel();
        var detail = progress.GetText();

        // The status text joins label and detail when both are present: label "Saving" with detail
        // "3/10" gives "Saving [3/10]". If only one is present, it is shown alone; if both are
        // empty, the localized "Ready" is shown.
        var text = string.Empty;
        if (!EnumerableExtensions.IsNullOrEmpty(label) && !EnumerableExtensions.IsNullOrEmpty(detail))
            text = StringHelper.Format("{0} [{1}]", label, detail);
        else if (!EnumerableExtensions.IsNullOrEmpty(label))
            text = label;
        else if (!EnumerableExtensions.IsNullOrEmpty(detail))
            text = detail;
        else
            text = LocalizationManager.Localize("Ready", null);

        this.statusLabel.Text = text;

        // Update repaints the status strip right away instead of waiting for the next paint
        // message.
        this.statusStrip.Update();
    }

    private void ResetStatusText(object sender, EventArgs _)
    {
        this.statusLabel.Text = LocalizationManager.Localize("Ready", null);
        this.statusStrip.Update();
    }

    /// <summary>
    /// History rows carry a variable collection in their Tag, and columns carry a variable model. A
    /// cell is formatted only when its column's variable appears in its row's collection; otherwise
    /// the grid's default formatting applies.
    /// </summary>
    private void FormatVariableCell(object sender, DataGridViewCellFormattingEventArgs e)
    {
        var record = this.historyGrid.Rows[e.RowIndex].Tag as PlcVariableCollection;
        var variableModel = this.historyGrid.Columns[e.ColumnIndex].Tag as VariableViewModel;
        var variable = variableModel != null ? variableModel.Variable : null;
        var index = record != null ? record.IndexOfTag(variable) : -1;
        if (record != null && index != -1)
        {
            var value = record.GetItem(index).GetFormattedValue();
            // Long values are cut for display: a 6000-character value shows its first 5000
            // characters followed by an ellipsis.
            if (value.Length > 5000)
                value = value.Substring(0, 5000) + "…";

            e.Value = value;
            e.FormattingApplied = true;
        }
    }

    /// <summary>
    /// The reload is queued onto the UI thread with BeginInvoke, so this handler can be raised from
    /// another thread.
    /// </summary>
    private void RefreshViews(object sender, EventArgs e)
    {
        this.BeginInvoke(new Action(Reload));
    }

    /// <summary>
    /// A trigger address is written only when a current channel exists, that channel is not
    /// logging, it has a current trigger, and the text parses; the box is then refilled from the
    /// trigger's value text.
    /// </summary>
    private void ApplyTriggerAddress(object sender, EventArgs _)
    {
        var project = this.projectHandle.Project;
        if (project != null)
        {
            var channel = project.CurrentChannel;
            if (channel != null && !channel.IsLogging)
            {
                var trigger = channel.CurrentTrigger;
                if (trigger != null && PlcAddress.TryParse(this.addressText.Text, out var address))
                {
                    trigger.Address = address;
                    this.addressText.Text = trigger.AddressValue;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same focus rule as the other address boxes, here to the trigger address text.
    /// </summary>
    private void ValidateTriggerAddress(object sender, CancelEventArgs e)
    {
        e.Cancel = this.addressText.Visible && this.addressText.Enabled && this.addressText.Text.Length != 0 && !PlcAddress.TryParse(this.addressText.Text, out _);
    }

    /// <summary>
    /// Header clicks report -1 as their index and are ignored. Both popups get the clicked variable
    /// before either is shown, and the one that opens depends on the column, placed just below the
    /// clicked cell.
    /// </summary>
    private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex != -1 &&
            e.RowIndex != -1)
        {
            var dataGridView = this.mainGrid;

            var columns = dataGridView.Columns;
            var column = columns[e.ColumnIndex];

            var rows = dataGridView.Rows;
            var row = rows[e.RowIndex];
            // The placeholder new row has no bound item, so clicking it opens nothing.
            var variable = (VariableViewModel)row.DataBoundItem;
            if (variable == null)
                return;

            this.fileTarget.Variable = variable;
            this.historyModel.Variable = variable;

            var point = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true).Location;
            point = dataGridView.PointToScreen(point);
            point.Y += dataGridView.RowTemplate.Height;

            if (column == this.browseColumn)
            {
                this.fileTarget.Show(point);
                return;
            }

            if (column == this.deleteColumn)
            {
                this.historyModel.Show(point);
                return;
            }
        }
    }

    /// <summary>
    /// Clears the row's error text, which ValidateGridCell may have set.
    /// </summary>
    private void ClearRowError(object sender, DataGridViewCellEventArgs e)
    {
        var columns = this.mainGrid.Columns;
        var ignored = columns[e.ColumnIndex];

        this.mainGrid.Rows[e.RowIndex].ErrorText = null;
    }

    /// <summary>
    /// Checks an edited cell before it is committed; setting Cancel keeps the user in the cell, and
    /// the row shows the error text. Only two columns are checked, and any other column's value is
    /// accepted as typed.
    /// </summary>
    private void ValidateGridCell(object sender, DataGridViewCellValidatingEventArgs e)
    {
        var dataGridView = this.mainGrid;

        var columns = dataGridView.Columns;
        var column = columns[e.ColumnIndex];

        // The length column must hold text that parses as a PLC address.
        if (column == this.lengthColumn)
        {
            if (!PlcAddress.TryParse(e.FormattedValue.ToString(), out _))
            {
                dataGridView.Rows[e.RowIndex].ErrorText = Lorvirix.Globalization.LocalizationManager.Localize("xy40QcZ/GN2+Tf8jfK059Ek+Thw640", null);
                e.Cancel = true;
                return;
            }

            return;
        }

        // The address column takes a whole number. It may be left blank, except for string
        // variables: for those an empty value fails int.TryParse and is rejected.
        if (column == this.addressColumn)
        {
            var variable = dataGridView.Rows[e.RowIndex].DataBoundItem as VariableViewModel;
            if (variable == null)
                return;

            var value = 0;

            var formattedValue = e.FormattedValue.ToString();
            if (StringHelper.TrimToNull(formattedValue) != null || variable.Type == VariableType.String)
            {
                if (!int.TryParse(formattedValue, out value))
                {
                    dataGridView.Rows[e.RowIndex].ErrorText = Lorvirix.Globalization.LocalizationManager.Localize("bZfj0iMONgd2TwEdrQFjMstln46u640", null);
                    e.Cancel = true;
                    return;
                }

                // A string variable accepts 0 to 254, so 300 is rejected here. A variable that
                // supports a length accepts 0 to 65535.
                if (variable.Type == VariableType.String)
                {
                    if (value < 0 ||
                        value > 254)
                    {
                        dataGridView.Rows[e.RowIndex].ErrorText = Lorvirix.Globalization.LocalizationManager.Localize("339rfR/dBOKIe6QZQXg1aPy+th/Y40", null);
                        e.Cancel = true;
                        return;
                    }
                }

                if (variable.SupportsLength)
                {
                    if (value < 0 ||
                        value > 65535)
                    {
                        dataGridView.Rows[e.RowIndex].ErrorText = Lorvirix.Globalization.LocalizationManager.Localize("81fVKCVxAHqAcCKCeOr/X/Ju4trV40", null);
                        e.Cancel = true;
                        return;
                    }
                }
            }

            return;
        }

        return;
    }

    /// <summary>
    /// Entering a cell refreshes the row's read-only state; the placeholder new row has no bound
    /// item and is skipped.
    /// </summary>
    private void OnGridCellEnter(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex != -1)
        {
            var row = this.mainGrid.Rows[e.RowIndex];
            if (row.DataBoundItem != null)
                UpdateReadOnlyState(row);
        }
    }

    /// <summary>
    /// Handling this event, even with an empty body, stops the DataGridView from showing its
    /// default error dialog for data errors.
    /// </summary>
    private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    /// <summary>
    /// Reorders variables by dropping dragged rows onto a row header. Items are moved in the bound
    /// list, not in the grid rows. Afterwards, the moved rows are selected again and the current
    /// cell follows the item that was current before the drag.
    /// </summary>
    private void OnGridDragDrop(object sender, DragEventArgs e)
    {
        var clientPoint = this.mainGrid.PointToClient(new Point(e.X, e.Y));

        var hitTest = this.mainGrid.HitTest(clientPoint.X, clientPoint.Y);
        if (hitTest.Type == DataGridViewHitTestType.RowHeader)
        {
            var currentRow = this.mainGrid.CurrentRow;
            var currentData = currentRow.DataBoundItem;

            var rows = (DataGridViewRow[])e.Data.GetData(typeof(DataGridViewRow[]));
            var movedRows = new DataGridViewRow[rows.Length];
            Array.Copy(rows, movedRows, rows.Length);

            // Nothing is moved when the drop lands on or below the new-row placeholder, but the
            // selection is still reset below.
            if (this.mainGrid.NewRowIndex > hitTest.RowIndex)
            {
                var data = (IList)this.mainGrid.DataSource;
                var gridRows = this.mainGrid.Rows;
                // Moving down walks the dragged rows forward and moving up walks them backward.
                // With each item re-inserted at the target index, this order keeps the dragged
                // items in their original relative order.
                if (rows[0].Index < hitTest.RowIndex)
                {
                    for (var rowIndex = 0; rowIndex < rows.Length; rowIndex++)
                    {
                        var row = rows[rowIndex];
                        var value = data[row.Index];
                        data.RemoveAt(row.Index);
                        data.Insert(hitTest.RowIndex, value);

                        // Records the grid row that now shows the moved item, so it can be
                        // selected again after the move.
                        movedRows[rowIndex] = gridRows[hitTest.RowIndex];

                        if (value == currentData)
                            currentRow = gridRows[hitTest.RowIndex];
                    }
                }
                else
                {
                    for (var rowIndex = rows.Length - 1; rowIndex >= 0; rowIndex--)
                    {
                        var row = rows[rowIndex];
                        var value = data[row.Index];
                        data.RemoveAt(row.Index);
                        data.Insert(hitTest.RowIndex, value);

                        movedRows[rowIndex] = gridRows[hitTest.RowIndex];

                        if (value == currentData)
                            currentRow = gridRows[hitTest.RowIndex];
                    }
                }
            }

            this.mainGrid.UnselectAll();
            this.mainGrid.CurrentCell = currentRow.Cells[0];
            for (var rowIndex = 0; rowIndex < movedRows.Length; rowIndex++)
                movedRows[rowIndex].Selected = true;
        }
    }

    /// <summary>
    /// Tab on the last column or Return on the last row appends a new variable to the current
    /// channel. The pending edit of the current cell is cancelled before the variable is added.
    /// </summary>
    private void OnGridPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        var dataGridView = this.mainGrid;

        var currentRow = dataGridView.CurrentRow;
        var currentCell = dataGridView.CurrentCell;

        var isCurrentRowLast = currentRow != null && currentRow.Index == (dataGridView.Rows.Count - 1);
        var isCurrentColumnLast = currentCell != null && currentCell.ColumnIndex == (dataGridView.Columns.Count - 1);

        var isTabKeyLastColumn = e.KeyCode == Keys.Tab && isCurrentColumnLast;
        var isReturnKeyLastRow = e.KeyCode == Keys.Return && isCurrentRowLast;

        if (isTabKeyLastColumn ||
            isReturnKeyLastRow)
        {
            var channel = this.projectHandle.Project.CurrentChannel;
            if (channel != null)
            {
                dataGridView.CancelEdit();

                dataGridView.EndEdit();
                channel.AddVariable();
            }
        }
    }

    private void OnGridCellChanged(object sender, DataGridViewCellEventArgs e)
    {
    }

    /// <summary>
    /// The read-only state is refreshed after each row is painted as well as on cell entry, so rows
    /// whose variable changed type pick up the right state without being entered.
    /// </summary>
    private void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        if (e.RowIndex != -1)
        {
            var row = this.mainGrid.Rows[e.RowIndex];
            if (row.DataBoundItem != null)
                UpdateReadOnlyState(row);
        }
    }

    private void OnControlChanged(object sender, EventArgs e)
    {
        this.ApplyControlChange(sender, e);
    }

    private void OnCommandClick(object sender, EventArgs e)
    {
        this.HandleCommandClick(sender, e);
    }

    /// <summary>
    /// The license check is queued onto the UI thread. CheckLicenseExpiry is conditional on
    /// RELEASE, so in other builds this queues an empty action.
    /// </summary>
    private void RefreshDisplay(object sender, EventArgs e)
    {
        this.BeginInvoke(new Action(() => CheckLicenseExpiry()));
    }

    /// <summary>
    /// After the license dialog returns OK and the user agrees, a new application instance is
    /// started and the current one exits.
    /// </summary>
    private void ShowLicenseDialog()
    {
        if (LicenseDialog.Show(null, null, null, default(ProductRetailer?), null) == LicenseDialogResult.OK)
        {
            if (MessageDialog.ShowQuestion(this, "Restart the application now to apply the license?") == MessageDialogResult.Yes)
            {
                LorvirixApplication.Start(Array.Empty<string>());
                LorvirixApplication.Current.Exit();
            }
        }
    }

    private void UpdateReadOnlyState(DataGridViewRow row)
    {
        // Make the Length cell read only whenever the variable does not support a length.

        var cellStyle = this.mainGrid.DefaultCellStyle;

        var variable = (VariableViewModel)row.DataBoundItem;
        var cell = row.Cells[this.addressColumn.Index];
        cell.ReadOnly = !variable.SupportsLength;
        if (cell.ReadOnly)
            cell.Style.ForeColor = SystemColors.GrayText;
        else
            cell.Style.ForeColor = cellStyle.ForeColor;
    }

    /// <summary>
    /// The Save buttons follow the same rule as UpdateSaveButtons. The channel start buttons also
    /// need at least one channel in the project.
    /// </summary>
    private void UpdateChannelControls()
    {
        var project = this.projectHandle.Project;

        var projectVolatile = project != null && project.Project.IsCurrentProject;
        var checkLicenses = LicensedApplication.GetLicense().IsFulfilled;
        var enabled = project != null && !projectVolatile && checkLicenses;
        this.refreshButton.Enabled =
        this.addButton.Enabled = enabled;

        // Any channel enables the channel buttons.
        var anyChannel = project != null && project.Channels.Any();

        enabled = anyChannel && !projectVolatile && checkLicenses;
        this.moreSplitButton.Enabled =
        this.copyMenuItem.Enabled =
        this.pasteMenuItem.Enabled = enabled;
    }

    /// <summary>
    /// Applies the same enable rules as UpdateChannelControls, then asks each logger panel item in
    /// the log list to refresh its own buttons; other item types are skipped.
    /// </summary>
    private void UpdateControlStates()
    {
        var project = this.projectHandle.Project;

        var projectVolatile = project != null && project.Project.IsCurrentProject;
        var checkLicenses = LicensedApplication.GetLicense().IsFulfilled;
        var enabled = project != null && !projectVolatile && checkLicenses;
        this.refreshButton.Enabled =
        this.addButton.Enabled = enabled;

        // Channel toolbar buttons

        var anyChannel = project != null && project.Channels.Any();

        enabled = anyChannel && !projectVolatile && checkLicenses;
        this.moreSplitButton.Enabled =
        this.copyMenuItem.Enabled =
        this.pasteMenuItem.Enabled = enabled;

        foreach (IListPanelItem item in this.logModel.Items)
        {
            var channelListPanelItem = item as LoggerPanelItem;
            if (channelListPanelItem != null)
                channelListPanelItem.UpdateButtonStates();
        }
    }

    /// <summary>
    /// Calls to this method are compiled in only when RELEASE is defined, and the same holds for
    /// CheckInstanceLimit. Logging is stopped when the license or its support has expired, unless
    /// the instance limit is exceeded, which CheckInstanceLimit handles.
    /// </summary>
    [Conditional("RELEASE")]
    private void CheckLicenseExpiry()
    {
        // Check: application validity

        var lic = LicensedApplication.GetLicense();
        if (lic.IsExpired ||
            lic.IsSupportExpired)
        {
            // The poll timer is paused while the stop is requested, and the finally block turns it
            // back on even if that call throws.
            this.pollTimer.Enabled = false;
            try
            {
                if (!lic.HasMaxInstancesExceeded)
                    this.RunWithWaitCursor(this.projectHandle.StopLoggingInBackground, RefreshAll);
            }
            finally
            {
                this.pollTimer.Enabled = true;
            }
        }
    }

    /// <summary>
    /// When too many instances are running, logging is stopped and a load warning is shown;
    /// otherwise only the channel controls are refreshed.
    /// </summary>
    [Conditional("RELEASE")]
    private void CheckInstanceLimit()
    {
        // Check: application validity

        if (LicensedApplication.GetLicense().HasMaxInstancesExceeded)
        {
            this.RunWithWaitCursor(this.projectHandle.StopLoggingInBackground, ShowLoadWarning);
            return;
        }

        UpdateChannelControls();
    }

    /// <summary>
    /// A loaded project that its model reports as the current project has its logging stopped and
    /// gets an unload warning; in every other case the control states are refreshed.
    /// </summary>
    private void CheckProjectLicense()
    {
        if (this.projectHandle.Project?.Project.IsCurrentProject == true)
        {
            this.RunWithWaitCursor(this.projectHandle.StopLoggingInBackground, ShowUnloadWarning);
            return;
        }

        UpdateControlStates();
    }

    /// <summary>
    /// The static StatusChanged event is unsubscribed first. A static event holds a reference to
    /// its handlers, so leaving the subscription in place would keep this form reachable and
    /// RefreshViews callable after disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        ServiceLauncher.StatusChanged -= RefreshViews;
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
