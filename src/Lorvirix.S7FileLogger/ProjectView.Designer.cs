using System.Windows.Forms;
using Lorvirix.UI.WinForms;

internal sealed partial class ProjectView : LorvirixView
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectView));
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
        this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.mainSplitter = new System.Windows.Forms.SplitContainer();
        this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
        this.titleLabel = new System.Windows.Forms.Label();
        this.mainToolStrip = new System.Windows.Forms.ToolStrip();
        this.newButton = new System.Windows.Forms.ToolStripButton();
        this.saveButton = new System.Windows.Forms.ToolStripButton();
        this.separatorFour = new System.Windows.Forms.ToolStripSeparator();
        this.exportButton = new System.Windows.Forms.ToolStripButton();
        this.mainTabs = new System.Windows.Forms.TabControl();
        this.settingsTab = new System.Windows.Forms.TabPage();
        this.settingsPanel = new System.Windows.Forms.Panel();
        this.resetGroup = new System.Windows.Forms.GroupBox();
        this.resetLayout = new System.Windows.Forms.TableLayoutPanel();
        this.resetEnabledCheck = new System.Windows.Forms.CheckBox();
        this.resetTagText = new System.Windows.Forms.TextBox();
        this.resetBrowseButton = new System.Windows.Forms.Button();
        this.resetValueUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.resetValueLabel = new System.Windows.Forms.Label();
        this.resetUnitLabel = new System.Windows.Forms.Label();
        this.resetTimePicker = new System.Windows.Forms.DateTimePicker();
        this.resetTimeLabel = new System.Windows.Forms.Label();
        this.conditionGroup = new System.Windows.Forms.GroupBox();
        this.conditionLayout = new System.Windows.Forms.TableLayoutPanel();
        this.conditionLabel = new System.Windows.Forms.Label();
        this.intervalLabel = new System.Windows.Forms.Label();
        this.countUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.durationLabel = new System.Windows.Forms.Label();
        this.delayUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.thresholdLabel = new System.Windows.Forms.Label();
        this.limitUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.operatorLabel = new System.Windows.Forms.Label();
        this.valueLabel = new System.Windows.Forms.Label();
        this.enableCheck = new System.Windows.Forms.CheckBox();
        this.lowerUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.lowerLabel = new System.Windows.Forms.Label();
        this.pathGroup = new System.Windows.Forms.GroupBox();
        this.pathLayout = new System.Windows.Forms.TableLayoutPanel();
        this.pathLabel = new System.Windows.Forms.Label();
        this.fileNameLabel = new System.Windows.Forms.Label();
        this.rotateLabel = new System.Windows.Forms.Label();
        this.sizeLabel = new System.Windows.Forms.Label();
        this.pathText = new System.Windows.Forms.TextBox();
        this.fileNameText = new System.Windows.Forms.TextBox();
        this.rotateCombo = new System.Windows.Forms.ComboBox();
        this.sizeCombo = new System.Windows.Forms.ComboBox();
        this.retainLabel = new System.Windows.Forms.Label();
        this.retainUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.maxFilesLabel = new System.Windows.Forms.Label();
        this.maxFilesUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.bottomLayout = new System.Windows.Forms.TableLayoutPanel();
        this.headerText = new System.Windows.Forms.TextBox();
        this.footerText = new System.Windows.Forms.TextBox();
        this.separatorText = new System.Windows.Forms.TextBox();
        this.prefixText = new System.Windows.Forms.TextBox();
        this.suffixText = new System.Windows.Forms.TextBox();
        this.headerLabel = new System.Windows.Forms.Label();
        this.footerLabel = new System.Windows.Forms.Label();
        this.separatorLabel = new System.Windows.Forms.Label();
        this.delimiterText = new System.Windows.Forms.TextBox();
        this.prefixLabel = new System.Windows.Forms.Label();
        this.suffixLabel = new System.Windows.Forms.Label();
        this.quoteLabel = new System.Windows.Forms.Label();
        this.encodingLabel = new System.Windows.Forms.Label();
        this.newlineLabel = new System.Windows.Forms.Label();
        this.newlineText = new System.Windows.Forms.TextBox();
        this.charsetText = new System.Windows.Forms.TextBox();
        this.encodingButton = new System.Windows.Forms.Button();
        this.triggerTab = new System.Windows.Forms.TabPage();
        this.toolbarLayout = new System.Windows.Forms.TableLayoutPanel();
        this.mainGrid = new Lorvirix.UI.WinForms.LorvirixDataGridView();
        this.addressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.browseColumn = new System.Windows.Forms.DataGridViewButtonColumn();
        this.searchToolStrip = new System.Windows.Forms.ToolStrip();
        this.searchLabel = new System.Windows.Forms.ToolStripLabel();
        this.searchBox = new System.Windows.Forms.ToolStripTextBox();
        this.filterLabel = new System.Windows.Forms.ToolStripLabel();
        this.filterCombo = new System.Windows.Forms.ToolStripComboBox();
        this.sortLabel = new System.Windows.Forms.ToolStripLabel();
        this.sortBox = new System.Windows.Forms.ToolStripTextBox();
        this.searchButton = new System.Windows.Forms.ToolStripButton();
        this.columnsTab = new System.Windows.Forms.TabPage();
        this.columnsPanel = new System.Windows.Forms.Panel();
        this.detailTabs = new System.Windows.Forms.TabControl();
        this.generalTab = new System.Windows.Forms.TabPage();
        this.optionsLayout = new System.Windows.Forms.TableLayoutPanel();
        this.optionsGroup = new System.Windows.Forms.GroupBox();
        this.optionsGridLayout = new System.Windows.Forms.TableLayoutPanel();
        this.triggerNoteLabel = new System.Windows.Forms.Label();
        this.autoStartCheck = new System.Windows.Forms.CheckBox();
        this.triggerInvertCheck = new System.Windows.Forms.CheckBox();
        this.triggerRisingRadio = new System.Windows.Forms.RadioButton();
        this.triggerFallingRadio = new System.Windows.Forms.RadioButton();
        this.triggerLevelLabel = new System.Windows.Forms.Label();
        this.commentText = new System.Windows.Forms.TextBox();
        this.triggerHoldLabel = new System.Windows.Forms.Label();
        this.triggerHoldText = new System.Windows.Forms.TextBox();
        this.triggerDelayLabel = new System.Windows.Forms.Label();
        this.triggerDelayText = new System.Windows.Forms.TextBox();
        this.commentLink = new System.Windows.Forms.LinkLabel();
        this.triggerHelpLink = new System.Windows.Forms.LinkLabel();
        this.triggerDocsLink = new System.Windows.Forms.LinkLabel();
        this.triggerWarnLabel = new System.Windows.Forms.Label();
        this.triggerInfoLabel = new System.Windows.Forms.Label();
        this.resetOnceCheck = new System.Windows.Forms.CheckBox();
        this.fileGroup = new System.Windows.Forms.GroupBox();
        this.fileLayout = new System.Windows.Forms.TableLayoutPanel();
        this.formatCombo = new System.Windows.Forms.ComboBox();
        this.formatLabel = new System.Windows.Forms.Label();
        this.appendCheck = new System.Windows.Forms.CheckBox();
        this.advancedGroup = new System.Windows.Forms.GroupBox();
        this.advancedLayout = new System.Windows.Forms.TableLayoutPanel();
        this.retryLabel = new System.Windows.Forms.Label();
        this.retryBox = new System.Windows.Forms.NumericUpDown();
        this.resetCheck = new System.Windows.Forms.CheckBox();
        this.triggerGroup = new System.Windows.Forms.GroupBox();
        this.triggerGridLayout = new System.Windows.Forms.TableLayoutPanel();
        this.triggerEnabledCheck = new System.Windows.Forms.CheckBox();
        this.triggerTag = new System.Windows.Forms.TextBox();
        this.triggerBrowseButton = new System.Windows.Forms.Button();
        this.triggerTagLabel = new System.Windows.Forms.Label();
        this.triggerEdgeCombo = new System.Windows.Forms.ComboBox();
        this.filterTab = new System.Windows.Forms.TabPage();
        this.conditionTypeLayout = new System.Windows.Forms.TableLayoutPanel();
        this.risingRadio = new System.Windows.Forms.RadioButton();
        this.dataLayout = new System.Windows.Forms.TableLayoutPanel();
        this.sampleRateUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.bufferUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.sampleLabel = new System.Windows.Forms.Label();
        this.negatedCheck = new System.Windows.Forms.CheckBox();
        this.fallingRadio = new System.Windows.Forms.RadioButton();
        this.manualRadio = new System.Windows.Forms.RadioButton();
        this.numericLayout = new System.Windows.Forms.TableLayoutPanel();
        this.manualUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.manualLabel = new System.Windows.Forms.Label();
        this.secondsFlow = new System.Windows.Forms.FlowLayoutPanel();
        this.secondsCaption = new System.Windows.Forms.Label();
        this.secondsBox = new System.Windows.Forms.NumericUpDown();
        this.millisecondsLabel = new System.Windows.Forms.Label();
        this.millisecondsBox = new System.Windows.Forms.NumericUpDown();
        this.timeLabel = new System.Windows.Forms.Label();
        this.secondsUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.datePicker = new System.Windows.Forms.DateTimePicker();
        this.pulseLabel = new System.Windows.Forms.Label();
        this.dateLabel = new System.Windows.Forms.Label();
        this.secondsLabel = new System.Windows.Forms.Label();
        this.timeFlow = new System.Windows.Forms.FlowLayoutPanel();
        this.hoursLabel = new System.Windows.Forms.Label();
        this.hoursBox = new System.Windows.Forms.NumericUpDown();
        this.minutesLabel = new System.Windows.Forms.Label();
        this.minutesBox = new System.Windows.Forms.NumericUpDown();
        this.unitLabel2 = new System.Windows.Forms.Label();
        this.logOnceCheck = new System.Windows.Forms.CheckBox();
        this.pulseUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.resetLink = new System.Windows.Forms.LinkLabel();
        this.helpLink = new System.Windows.Forms.LinkLabel();
        this.moreLink = new System.Windows.Forms.LinkLabel();
        this.hintLabel = new System.Windows.Forms.Label();
        this.noteLabel = new System.Windows.Forms.Label();
        this.warningLabel = new System.Windows.Forms.Label();
        this.advancedTab = new System.Windows.Forms.TabPage();
        this.filterSplitter = new System.Windows.Forms.SplitContainer();
        this.filterLayout = new System.Windows.Forms.TableLayoutPanel();
        this.filterToolStrip = new System.Windows.Forms.ToolStrip();
        this.filterAddButton = new System.Windows.Forms.ToolStripButton();
        this.filterRemoveButton = new System.Windows.Forms.ToolStripButton();
        this.detailLayout = new System.Windows.Forms.TableLayoutPanel();
        this.enabledCheck = new System.Windows.Forms.CheckBox();
        this.triggerNameText = new System.Windows.Forms.TextBox();
        this.stopLabel = new System.Windows.Forms.Label();
        this.stopCaptionLabel = new System.Windows.Forms.Label();
        this.triggerTypeCombo = new System.Windows.Forms.ComboBox();
        this.intervalCaption = new System.Windows.Forms.Label();
        this.intervalPicker = new System.Windows.Forms.DateTimePicker();
        this.intervalUnitLabel = new System.Windows.Forms.Label();
        this.intervalMsUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.intervalMsLabel = new System.Windows.Forms.Label();
        this.addressCaption = new System.Windows.Forms.Label();
        this.addressText = new System.Windows.Forms.TextBox();
        this.addressHintLabel = new System.Windows.Forms.Label();
        this.equalsUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.flagRadio = new System.Windows.Forms.RadioButton();
        this.equalsCheck = new System.Windows.Forms.RadioButton();
        this.conditionPanel = new System.Windows.Forms.Panel();
        this.flagHighRadio = new System.Windows.Forms.RadioButton();
        this.flagLowRadio = new System.Windows.Forms.RadioButton();
        this.autoResetCheck = new System.Windows.Forms.CheckBox();
        this.conditionalRadio = new System.Windows.Forms.RadioButton();
        this.rangeLayout = new System.Windows.Forms.TableLayoutPanel();
        this.lowerCaption = new System.Windows.Forms.Label();
        this.greaterLabel = new System.Windows.Forms.Label();
        this.greaterCheck = new System.Windows.Forms.CheckBox();
        this.greaterEqualsCheck = new System.Windows.Forms.CheckBox();
        this.greaterUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.lowerCheck = new System.Windows.Forms.CheckBox();
        this.lowerEqualsCheck = new System.Windows.Forms.CheckBox();
        this.lowerLimitUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.equalsLabel = new System.Windows.Forms.Label();
        this.stopTriggerCombo = new System.Windows.Forms.ComboBox();
        this.browseAddressButton = new System.Windows.Forms.Button();
        this.startLabel = new System.Windows.Forms.Label();
        this.startTriggerCombo = new System.Windows.Forms.ComboBox();
        this.infiniteCheck = new System.Windows.Forms.CheckBox();
        this.durationPicker = new System.Windows.Forms.DateTimePicker();
        this.durationCaption = new System.Windows.Forms.Label();
        this.durationMsUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.durationUnitLabel = new System.Windows.Forms.Label();
        this.verboseCheck = new System.Windows.Forms.CheckBox();
        this.fileCreationCheck = new System.Windows.Forms.CheckBox();
        this.invertedCheck = new System.Windows.Forms.CheckBox();
        this.useRunCountCheck = new System.Windows.Forms.CheckBox();
        this.runCountUpDown = new Lorvirix.UI.WinForms.LorvirixNumericUpDown();
        this.runCountLabel = new System.Windows.Forms.Label();
        this.startGroup = new System.Windows.Forms.GroupBox();
        this.triggerLayout = new System.Windows.Forms.TableLayoutPanel();
        this.addressLabel = new System.Windows.Forms.Label();
        this.addressBox = new System.Windows.Forms.TextBox();
        this.browseButton = new System.Windows.Forms.Button();
        this.unitLabel = new System.Windows.Forms.Label();
        this.unitCombo = new System.Windows.Forms.ComboBox();
        this.valueBox = new System.Windows.Forms.TextBox();
        this.supportLink = new System.Windows.Forms.LinkLabel();
        this.stopGroup = new System.Windows.Forms.GroupBox();
        this.startLayout = new System.Windows.Forms.TableLayoutPanel();
        this.triggerLabel = new System.Windows.Forms.Label();
        this.triggerCombo = new System.Windows.Forms.ComboBox();
        this.typeCombo = new System.Windows.Forms.ComboBox();
        this.typeLabel = new System.Windows.Forms.Label();
        this.triggerNameBox = new System.Windows.Forms.TextBox();
        this.docsLink = new System.Windows.Forms.LinkLabel();
        this.historyTab = new System.Windows.Forms.TabPage();
        this.historyGrid = new System.Windows.Forms.DataGridView();
        this.dataTab = new System.Windows.Forms.TabPage();
        this.dataGrid = new Lorvirix.UI.WinForms.LorvirixDataGridView();
        this.secondaryToolStrip = new System.Windows.Forms.ToolStrip();
        this.deleteButton = new System.Windows.Forms.ToolStripButton();
        this.exportSplitButton = new System.Windows.Forms.ToolStripSplitButton();
        this.separatorOne = new System.Windows.Forms.ToolStripSeparator();
        this.refreshButton = new System.Windows.Forms.ToolStripButton();
        this.addButton = new System.Windows.Forms.ToolStripButton();
        this.separatorTwo = new System.Windows.Forms.ToolStripSeparator();
        this.moreSplitButton = new System.Windows.Forms.ToolStripSplitButton();
        this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separatorThree = new System.Windows.Forms.ToolStripSeparator();
        this.clearButton = new System.Windows.Forms.ToolStripButton();
        this.brandButton = new System.Windows.Forms.ToolStripButton();
        this.deleteTriggerButton = new System.Windows.Forms.ToolStripButton();
        this.startButton = new System.Windows.Forms.ToolStripButton();
        this.refreshTimer = new System.Windows.Forms.Timer(this.components);
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.formatColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.moveColumn = new System.Windows.Forms.DataGridViewButtonColumn();
        this.pollTimer = new System.Windows.Forms.Timer(this.components);
        this.logModel = new ChannelListPanel();
        this.enabledColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.lengthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.deleteColumn = new System.Windows.Forms.DataGridViewButtonColumn();
        this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.triggerSelector = new VerticalListPanel();
        this.commentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.unitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.minColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.maxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.scaleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.offsetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.fileTarget = new AddressPopup();
        this.historyModel = new FormatPopup();
        this.tagPicker = new PlcAddressPopup();
        this.projectHandle = new LoggerViewModel();
        this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
        this.toolStripContainer.ContentPanel.SuspendLayout();
        this.toolStripContainer.TopToolStripPanel.SuspendLayout();
        this.toolStripContainer.SuspendLayout();
        this.statusStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).BeginInit();
        this.mainSplitter.Panel1.SuspendLayout();
        this.mainSplitter.Panel2.SuspendLayout();
        this.mainSplitter.SuspendLayout();
        this.rootLayout.SuspendLayout();
        this.mainToolStrip.SuspendLayout();
        this.mainTabs.SuspendLayout();
        this.settingsTab.SuspendLayout();
        this.settingsPanel.SuspendLayout();
        this.resetGroup.SuspendLayout();
        this.resetLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resetValueUpDown)).BeginInit();
        this.conditionGroup.SuspendLayout();
        this.conditionLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.countUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.delayUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lowerUpDown)).BeginInit();
        this.pathGroup.SuspendLayout();
        this.pathLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.retainUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.maxFilesUpDown)).BeginInit();
        this.bottomPanel.SuspendLayout();
        this.bottomLayout.SuspendLayout();
        this.triggerTab.SuspendLayout();
        this.toolbarLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
        this.searchToolStrip.SuspendLayout();
        this.columnsTab.SuspendLayout();
        this.columnsPanel.SuspendLayout();
        this.detailTabs.SuspendLayout();
        this.generalTab.SuspendLayout();
        this.optionsLayout.SuspendLayout();
        this.optionsGroup.SuspendLayout();
        this.optionsGridLayout.SuspendLayout();
        this.fileGroup.SuspendLayout();
        this.fileLayout.SuspendLayout();
        this.advancedGroup.SuspendLayout();
        this.advancedLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.retryBox)).BeginInit();
        this.triggerGroup.SuspendLayout();
        this.triggerGridLayout.SuspendLayout();
        this.filterTab.SuspendLayout();
        this.conditionTypeLayout.SuspendLayout();
        this.dataLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.sampleRateUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.bufferUpDown)).BeginInit();
        this.numericLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.manualUpDown)).BeginInit();
        this.secondsFlow.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.secondsBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.millisecondsBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.secondsUpDown)).BeginInit();
        this.timeFlow.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.hoursBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.minutesBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pulseUpDown)).BeginInit();
        this.advancedTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.filterSplitter)).BeginInit();
        this.filterSplitter.Panel1.SuspendLayout();
        this.filterSplitter.Panel2.SuspendLayout();
        this.filterSplitter.SuspendLayout();
        this.filterLayout.SuspendLayout();
        this.filterToolStrip.SuspendLayout();
        this.detailLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.intervalMsUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.equalsUpDown)).BeginInit();
        this.conditionPanel.SuspendLayout();
        this.rangeLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.greaterUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lowerLimitUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.durationMsUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.runCountUpDown)).BeginInit();
        this.startGroup.SuspendLayout();
        this.triggerLayout.SuspendLayout();
        this.stopGroup.SuspendLayout();
        this.startLayout.SuspendLayout();
        this.historyTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).BeginInit();
        this.dataTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
        this.secondaryToolStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).BeginInit();
        this.SuspendLayout();
        // 
        // toolStripContainer
        // 
        // 
        // toolStripContainer.BottomToolStripPanel
        // 
        this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
        // 
        // toolStripContainer.ContentPanel
        // 
        this.toolStripContainer.ContentPanel.Controls.Add(this.mainSplitter);
        resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
        resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
        this.toolStripContainer.Name = "toolStripContainer";
        // 
        // toolStripContainer.TopToolStripPanel
        // 
        this.toolStripContainer.TopToolStripPanel.Controls.Add(this.secondaryToolStrip);
        // 
        // statusStrip
        // 
        resources.ApplyResources(this.statusStrip, "statusStrip");
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.progressBar,
        this.statusLabel});
        this.statusStrip.Name = "statusStrip";
        // 
        // progressBar
        // 
        this.progressBar.Name = "progressBar";
        resources.ApplyResources(this.progressBar, "progressBar");
        // 
        // statusLabel
        // 
        this.statusLabel.Name = "statusLabel";
        resources.ApplyResources(this.statusLabel, "statusLabel");
        // 
        // mainSplitter
        // 
        resources.ApplyResources(this.mainSplitter, "mainSplitter");
        this.mainSplitter.Name = "mainSplitter";
        // 
        // mainSplitter.Panel1
        // 
        this.mainSplitter.Panel1.Controls.Add(this.rootLayout);
        // 
        // mainSplitter.Panel2
        // 
        this.mainSplitter.Panel2.Controls.Add(this.mainTabs);
        this.mainSplitter.TabStop = false;
        // 
        // rootLayout
        // 
        resources.ApplyResources(this.rootLayout, "rootLayout");
        this.rootLayout.Controls.Add(this.titleLabel, 0, 0);
        this.rootLayout.Controls.Add(this.logModel, 0, 2);
        this.rootLayout.Controls.Add(this.mainToolStrip, 0, 1);
        this.rootLayout.Name = "rootLayout";
        // 
        // titleLabel
        // 
        this.titleLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
        resources.ApplyResources(this.titleLabel, "titleLabel");
        this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
        this.titleLabel.Name = "titleLabel";
        // 
        // mainToolStrip
        // 
        this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.newButton,
        this.saveButton,
        this.separatorFour,
        this.exportButton});
        resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
        this.mainToolStrip.Name = "mainToolStrip";
        this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        // 
        // newButton
        // 
        this.newButton.Image = ImageResources.GetBlank16x16();
        resources.ApplyResources(this.newButton, "newButton");
        this.newButton.Name = "newButton";
        this.newButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // saveButton
        // 
        this.saveButton.Image = ImageResources.GetS7penPink();
        resources.ApplyResources(this.saveButton, "saveButton");
        this.saveButton.Name = "saveButton";
        this.saveButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // separatorFour
        // 
        this.separatorFour.Name = "separatorFour";
        resources.ApplyResources(this.separatorFour, "separatorFour");
        // 
        // exportButton
        // 
        this.exportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.exportButton.Image = ImageResources.GetS7penDarkblue();
        resources.ApplyResources(this.exportButton, "exportButton");
        this.exportButton.Name = "exportButton";
        this.exportButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // mainTabs
        // 
        this.mainTabs.Controls.Add(this.settingsTab);
        this.mainTabs.Controls.Add(this.triggerTab);
        this.mainTabs.Controls.Add(this.columnsTab);
        this.mainTabs.Controls.Add(this.historyTab);
        this.mainTabs.Controls.Add(this.dataTab);
        resources.ApplyResources(this.mainTabs, "mainTabs");
        this.mainTabs.Name = "mainTabs";
        this.mainTabs.SelectedIndex = 0;
        // 
        // settingsTab
        // 
        this.settingsTab.Controls.Add(this.settingsPanel);
        resources.ApplyResources(this.settingsTab, "settingsTab");
        this.settingsTab.Name = "settingsTab";
        this.settingsTab.UseVisualStyleBackColor = true;
        // 
        // settingsPanel
        // 
        resources.ApplyResources(this.settingsPanel, "settingsPanel");
        this.settingsPanel.Controls.Add(this.resetGroup);
        this.settingsPanel.Controls.Add(this.conditionGroup);
        this.settingsPanel.Controls.Add(this.pathGroup);
        this.settingsPanel.Name = "settingsPanel";
        // 
        // resetGroup
        // 
        this.resetGroup.Controls.Add(this.resetLayout);
        resources.ApplyResources(this.resetGroup, "resetGroup");
        this.resetGroup.Name = "resetGroup";
        this.resetGroup.TabStop = false;
        // 
        // resetLayout
        // 
        resources.ApplyResources(this.resetLayout, "resetLayout");
        this.resetLayout.Controls.Add(this.resetEnabledCheck, 0, 0);
        this.resetLayout.Controls.Add(this.resetTagText, 1, 0);
        this.resetLayout.Controls.Add(this.resetBrowseButton, 2, 0);
        this.resetLayout.Controls.Add(this.resetValueUpDown, 6, 0);
        this.resetLayout.Controls.Add(this.resetValueLabel, 7, 0);
        this.resetLayout.Controls.Add(this.resetUnitLabel, 3, 0);
        this.resetLayout.Controls.Add(this.resetTimePicker, 4, 0);
        this.resetLayout.Controls.Add(this.resetTimeLabel, 5, 0);
        this.resetLayout.Name = "resetLayout";
        // 
        // resetEnabledCheck
        // 
        resources.ApplyResources(this.resetEnabledCheck, "resetEnabledCheck");
        this.resetEnabledCheck.Name = "resetEnabledCheck";
        this.resetEnabledCheck.UseVisualStyleBackColor = true;
        this.resetEnabledCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // resetTagText
        // 
        resources.ApplyResources(this.resetTagText, "resetTagText");
        this.resetTagText.Name = "resetTagText";
        this.resetTagText.TextChanged += new System.EventHandler(this.OnControlChanged);
        this.resetTagText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateLifeCounterAddress);
        this.resetTagText.Validated += new System.EventHandler(this.ApplyLifeCounterAddress);
        // 
        // resetBrowseButton
        // 
        resources.ApplyResources(this.resetBrowseButton, "resetBrowseButton");
        this.resetBrowseButton.Name = "resetBrowseButton";
        this.resetBrowseButton.UseVisualStyleBackColor = true;
        this.resetBrowseButton.Click += new System.EventHandler(this.ShowLifeCounterMenu);
        // 
        // resetValueUpDown
        // 
        resources.ApplyResources(this.resetValueUpDown, "resetValueUpDown");
        this.resetValueUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.resetValueUpDown.Name = "resetValueUpDown";
        this.resetValueUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // resetValueLabel
        // 
        resources.ApplyResources(this.resetValueLabel, "resetValueLabel");
        this.resetValueLabel.Name = "resetValueLabel";
        // 
        // resetUnitLabel
        // 
        resources.ApplyResources(this.resetUnitLabel, "resetUnitLabel");
        this.resetUnitLabel.Name = "resetUnitLabel";
        // 
        // resetTimePicker
        // 
        resources.ApplyResources(this.resetTimePicker, "resetTimePicker");
        this.resetTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.resetTimePicker.Name = "resetTimePicker";
        this.resetTimePicker.ShowUpDown = true;
        this.resetTimePicker.Value = new System.DateTime(2013, 6, 24, 0, 0, 1, 0);
        this.resetTimePicker.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // resetTimeLabel
        // 
        resources.ApplyResources(this.resetTimeLabel, "resetTimeLabel");
        this.resetTimeLabel.Name = "resetTimeLabel";
        // 
        // conditionGroup
        // 
        resources.ApplyResources(this.conditionGroup, "conditionGroup");
        this.conditionGroup.Controls.Add(this.conditionLayout);
        this.conditionGroup.Name = "conditionGroup";
        this.conditionGroup.TabStop = false;
        // 
        // conditionLayout
        // 
        resources.ApplyResources(this.conditionLayout, "conditionLayout");
        this.conditionLayout.Controls.Add(this.conditionLabel, 2, 0);
        this.conditionLayout.Controls.Add(this.intervalLabel, 0, 0);
        this.conditionLayout.Controls.Add(this.countUpDown, 1, 0);
        this.conditionLayout.Controls.Add(this.durationLabel, 4, 0);
        this.conditionLayout.Controls.Add(this.delayUpDown, 5, 0);
        this.conditionLayout.Controls.Add(this.thresholdLabel, 8, 0);
        this.conditionLayout.Controls.Add(this.limitUpDown, 9, 0);
        this.conditionLayout.Controls.Add(this.operatorLabel, 6, 0);
        this.conditionLayout.Controls.Add(this.valueLabel, 10, 0);
        this.conditionLayout.Controls.Add(this.enableCheck, 0, 1);
        this.conditionLayout.Controls.Add(this.lowerUpDown, 1, 1);
        this.conditionLayout.Controls.Add(this.lowerLabel, 2, 1);
        this.conditionLayout.Name = "conditionLayout";
        // 
        // conditionLabel
        // 
        resources.ApplyResources(this.conditionLabel, "conditionLabel");
        this.conditionLabel.Name = "conditionLabel";
        // 
        // intervalLabel
        // 
        resources.ApplyResources(this.intervalLabel, "intervalLabel");
        this.intervalLabel.Name = "intervalLabel";
        // 
        // countUpDown
        // 
        resources.ApplyResources(this.countUpDown, "countUpDown");
        this.countUpDown.Maximum = new decimal(new int[] {
        3600000,
        0,
        0,
        0});
        this.countUpDown.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.countUpDown.Name = "countUpDown";
        this.countUpDown.Value = new decimal(new int[] {
        5000,
        0,
        0,
        0});
        this.countUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // durationLabel
        // 
        resources.ApplyResources(this.durationLabel, "durationLabel");
        this.durationLabel.Name = "durationLabel";
        // 
        // delayUpDown
        // 
        resources.ApplyResources(this.delayUpDown, "delayUpDown");
        this.delayUpDown.Maximum = new decimal(new int[] {
        3600000,
        0,
        0,
        0});
        this.delayUpDown.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.delayUpDown.Name = "delayUpDown";
        this.delayUpDown.Value = new decimal(new int[] {
        5000,
        0,
        0,
        0});
        this.delayUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // thresholdLabel
        // 
        resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
        this.thresholdLabel.Name = "thresholdLabel";
        // 
        // limitUpDown
        // 
        resources.ApplyResources(this.limitUpDown, "limitUpDown");
        this.limitUpDown.Maximum = new decimal(new int[] {
        3600000,
        0,
        0,
        0});
        this.limitUpDown.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.limitUpDown.Name = "limitUpDown";
        this.limitUpDown.Value = new decimal(new int[] {
        5000,
        0,
        0,
        0});
        this.limitUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // operatorLabel
        // 
        resources.ApplyResources(this.operatorLabel, "operatorLabel");
        this.operatorLabel.Name = "operatorLabel";
        // 
        // valueLabel
        // 
        resources.ApplyResources(this.valueLabel, "valueLabel");
        this.valueLabel.Name = "valueLabel";
        // 
        // enableCheck
        // 
        resources.ApplyResources(this.enableCheck, "enableCheck");
        this.enableCheck.Name = "enableCheck";
        this.enableCheck.UseVisualStyleBackColor = true;
        this.enableCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // lowerUpDown
        // 
        resources.ApplyResources(this.lowerUpDown, "lowerUpDown");
        this.lowerUpDown.Maximum = new decimal(new int[] {
        3600000,
        0,
        0,
        0});
        this.lowerUpDown.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.lowerUpDown.Name = "lowerUpDown";
        this.lowerUpDown.Value = new decimal(new int[] {
        5000,
        0,
        0,
        0});
        this.lowerUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // lowerLabel
        // 
        resources.ApplyResources(this.lowerLabel, "lowerLabel");
        this.lowerLabel.Name = "lowerLabel";
        // 
        // pathGroup
        // 
        resources.ApplyResources(this.pathGroup, "pathGroup");
        this.pathGroup.Controls.Add(this.pathLayout);
        this.pathGroup.Name = "pathGroup";
        this.pathGroup.TabStop = false;
        // 
        // pathLayout
        // 
        resources.ApplyResources(this.pathLayout, "pathLayout");
        this.pathLayout.Controls.Add(this.pathLabel, 0, 0);
        this.pathLayout.Controls.Add(this.fileNameLabel, 0, 6);
        this.pathLayout.Controls.Add(this.rotateLabel, 0, 7);
        this.pathLayout.Controls.Add(this.sizeLabel, 0, 2);
        this.pathLayout.Controls.Add(this.pathText, 1, 0);
        this.pathLayout.Controls.Add(this.fileNameText, 1, 2);
        this.pathLayout.Controls.Add(this.rotateCombo, 1, 6);
        this.pathLayout.Controls.Add(this.sizeCombo, 1, 7);
        this.pathLayout.Controls.Add(this.retainLabel, 0, 3);
        this.pathLayout.Controls.Add(this.retainUpDown, 1, 3);
        this.pathLayout.Controls.Add(this.maxFilesLabel, 0, 4);
        this.pathLayout.Controls.Add(this.maxFilesUpDown, 1, 4);
        this.pathLayout.Controls.Add(this.bottomPanel, 3, 0);
        this.pathLayout.Controls.Add(this.encodingButton, 1, 8);
        this.pathLayout.Name = "pathLayout";
        // 
        // pathLabel
        // 
        resources.ApplyResources(this.pathLabel, "pathLabel");
        this.pathLabel.Name = "pathLabel";
        // 
        // fileNameLabel
        // 
        resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
        this.fileNameLabel.Name = "fileNameLabel";
        // 
        // rotateLabel
        // 
        resources.ApplyResources(this.rotateLabel, "rotateLabel");
        this.rotateLabel.Name = "rotateLabel";
        // 
        // sizeLabel
        // 
        resources.ApplyResources(this.sizeLabel, "sizeLabel");
        this.sizeLabel.Name = "sizeLabel";
        // 
        // pathText
        // 
        resources.ApplyResources(this.pathText, "pathText");
        this.pathText.Name = "pathText";
        this.pathText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // fileNameText
        // 
        resources.ApplyResources(this.fileNameText, "fileNameText");
        this.fileNameText.Name = "fileNameText";
        this.fileNameText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // rotateCombo
        // 
        resources.ApplyResources(this.rotateCombo, "rotateCombo");
        this.rotateCombo.DisplayMember = "Index";
        this.rotateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.rotateCombo.FormattingEnabled = true;
        this.rotateCombo.Name = "rotateCombo";
        this.rotateCombo.ValueMember = "Index";
        this.rotateCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // sizeCombo
        // 
        resources.ApplyResources(this.sizeCombo, "sizeCombo");
        this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sizeCombo.FormattingEnabled = true;
        this.sizeCombo.Name = "sizeCombo";
        this.sizeCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // retainLabel
        // 
        resources.ApplyResources(this.retainLabel, "retainLabel");
        this.retainLabel.Name = "retainLabel";
        // 
        // retainUpDown
        // 
        resources.ApplyResources(this.retainUpDown, "retainUpDown");
        this.retainUpDown.Maximum = new decimal(new int[] {
        4,
        0,
        0,
        0});
        this.retainUpDown.Name = "retainUpDown";
        this.retainUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // maxFilesLabel
        // 
        resources.ApplyResources(this.maxFilesLabel, "maxFilesLabel");
        this.maxFilesLabel.Name = "maxFilesLabel";
        // 
        // maxFilesUpDown
        // 
        resources.ApplyResources(this.maxFilesUpDown, "maxFilesUpDown");
        this.maxFilesUpDown.Maximum = new decimal(new int[] {
        32,
        0,
        0,
        0});
        this.maxFilesUpDown.Name = "maxFilesUpDown";
        this.maxFilesUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // bottomPanel
        // 
        resources.ApplyResources(this.bottomPanel, "bottomPanel");
        this.bottomPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.bottomPanel.Controls.Add(this.bottomLayout);
        this.bottomPanel.Name = "bottomPanel";
        this.pathLayout.SetRowSpan(this.bottomPanel, 9);
        // 
        // bottomLayout
        // 
        resources.ApplyResources(this.bottomLayout, "bottomLayout");
        this.bottomLayout.Controls.Add(this.headerText, 1, 8);
        this.bottomLayout.Controls.Add(this.footerText, 1, 6);
        this.bottomLayout.Controls.Add(this.separatorText, 1, 5);
        this.bottomLayout.Controls.Add(this.prefixText, 1, 4);
        this.bottomLayout.Controls.Add(this.suffixText, 1, 2);
        this.bottomLayout.Controls.Add(this.headerLabel, 0, 2);
        this.bottomLayout.Controls.Add(this.footerLabel, 0, 0);
        this.bottomLayout.Controls.Add(this.separatorLabel, 0, 1);
        this.bottomLayout.Controls.Add(this.delimiterText, 1, 1);
        this.bottomLayout.Controls.Add(this.prefixLabel, 0, 4);
        this.bottomLayout.Controls.Add(this.suffixLabel, 0, 5);
        this.bottomLayout.Controls.Add(this.quoteLabel, 0, 6);
        this.bottomLayout.Controls.Add(this.encodingLabel, 0, 8);
        this.bottomLayout.Controls.Add(this.newlineLabel, 0, 9);
        this.bottomLayout.Controls.Add(this.newlineText, 1, 9);
        this.bottomLayout.Controls.Add(this.charsetText, 1, 10);
        this.bottomLayout.Name = "bottomLayout";
        // 
        // headerText
        // 
        this.headerText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.headerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.headerText, "headerText");
        this.headerText.Name = "headerText";
        this.headerText.ReadOnly = true;
        // 
        // footerText
        // 
        this.footerText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.footerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.footerText, "footerText");
        this.footerText.Name = "footerText";
        this.footerText.ReadOnly = true;
        // 
        // separatorText
        // 
        this.separatorText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.separatorText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.separatorText, "separatorText");
        this.separatorText.Name = "separatorText";
        this.separatorText.ReadOnly = true;
        // 
        // prefixText
        // 
        this.prefixText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.prefixText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.prefixText, "prefixText");
        this.prefixText.Name = "prefixText";
        this.prefixText.ReadOnly = true;
        // 
        // suffixText
        // 
        this.suffixText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.suffixText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.suffixText, "suffixText");
        this.suffixText.Name = "suffixText";
        this.suffixText.ReadOnly = true;
        // 
        // headerLabel
        // 
        resources.ApplyResources(this.headerLabel, "headerLabel");
        this.headerLabel.Name = "headerLabel";
        // 
        // footerLabel
        // 
        this.bottomLayout.SetColumnSpan(this.footerLabel, 2);
        resources.ApplyResources(this.footerLabel, "footerLabel");
        this.footerLabel.Name = "footerLabel";
        // 
        // separatorLabel
        // 
        resources.ApplyResources(this.separatorLabel, "separatorLabel");
        this.separatorLabel.Name = "separatorLabel";
        // 
        // delimiterText
        // 
        this.delimiterText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.delimiterText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.delimiterText, "delimiterText");
        this.delimiterText.Name = "delimiterText";
        this.delimiterText.ReadOnly = true;
        // 
        // prefixLabel
        // 
        resources.ApplyResources(this.prefixLabel, "prefixLabel");
        this.prefixLabel.Name = "prefixLabel";
        // 
        // suffixLabel
        // 
        resources.ApplyResources(this.suffixLabel, "suffixLabel");
        this.suffixLabel.Name = "suffixLabel";
        // 
        // quoteLabel
        // 
        resources.ApplyResources(this.quoteLabel, "quoteLabel");
        this.quoteLabel.Name = "quoteLabel";
        // 
        // encodingLabel
        // 
        resources.ApplyResources(this.encodingLabel, "encodingLabel");
        this.encodingLabel.Name = "encodingLabel";
        // 
        // newlineLabel
        // 
        resources.ApplyResources(this.newlineLabel, "newlineLabel");
        this.newlineLabel.Name = "newlineLabel";
        // 
        // newlineText
        // 
        this.newlineText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.newlineText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.newlineText, "newlineText");
        this.newlineText.Name = "newlineText";
        this.newlineText.ReadOnly = true;
        // 
        // charsetText
        // 
        this.charsetText.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.charsetText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.charsetText, "charsetText");
        this.charsetText.ForeColor = System.Drawing.Color.Silver;
        this.charsetText.Name = "charsetText";
        this.charsetText.ReadOnly = true;
        // 
        // encodingButton
        // 
        resources.ApplyResources(this.encodingButton, "encodingButton");
        this.encodingButton.Name = "encodingButton";
        this.encodingButton.UseVisualStyleBackColor = true;
        this.encodingButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // triggerTab
        // 
        this.triggerTab.Controls.Add(this.toolbarLayout);
        resources.ApplyResources(this.triggerTab, "triggerTab");
        this.triggerTab.Name = "triggerTab";
        this.triggerTab.UseVisualStyleBackColor = true;
        // 
        // toolbarLayout
        // 
        resources.ApplyResources(this.toolbarLayout, "toolbarLayout");
        this.toolbarLayout.Controls.Add(this.mainGrid, 0, 1);
        this.toolbarLayout.Controls.Add(this.searchToolStrip, 0, 0);
        this.toolbarLayout.Name = "toolbarLayout";
        // 
        // mainGrid
        // 
        this.mainGrid.AllowDrop = true;
        this.mainGrid.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
        this.mainGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        this.mainGrid.AutoGenerateColumns = false;
        this.mainGrid.BackgroundColor = System.Drawing.SystemColors.Window;
        this.mainGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.mainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.mainGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.enabledColumn,
        this.nameColumn,
        this.typeColumn,
        this.addressColumn,
        this.lengthColumn,
        this.browseColumn,
        this.deleteColumn});
        this.mainGrid.DataSource = this.mainBindingSource;
        resources.ApplyResources(this.mainGrid, "mainGrid");
        this.mainGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.mainGrid.GridColor = System.Drawing.Color.White;
        this.mainGrid.Name = "mainGrid";
        this.mainGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
        this.mainGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
        this.mainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.mainGrid.VirtualMode = true;
        this.mainGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellClick);
        this.mainGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ClearRowError);
        this.mainGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ValidateGridCell);
        this.mainGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellEnter);
        this.mainGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.OnGridDataError);
        this.mainGrid.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellChanged);
        this.mainGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.OnRowPostPaint);
        this.mainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnGridDragDrop);
        this.mainGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnGridPreviewKeyDown);
        // 
        // addressColumn
        // 
        this.addressColumn.DataPropertyName = "Length";
        resources.ApplyResources(this.addressColumn, "addressColumn");
        this.addressColumn.Name = "addressColumn";
        // 
        // browseColumn
        // 
        this.browseColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.browseColumn, "browseColumn");
        this.browseColumn.Name = "browseColumn";
        this.browseColumn.Text = "...";
        this.browseColumn.UseColumnTextForButtonValue = true;
        // 
        // searchToolStrip
        // 
        this.searchToolStrip.BackColor = System.Drawing.SystemColors.Control;
        this.searchToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.searchToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.searchLabel,
        this.searchBox,
        this.filterLabel,
        this.filterCombo,
        this.sortLabel,
        this.sortBox,
        this.searchButton});
        resources.ApplyResources(this.searchToolStrip, "searchToolStrip");
        this.searchToolStrip.Name = "searchToolStrip";
        this.searchToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        // 
        // searchLabel
        // 
        this.searchLabel.Name = "searchLabel";
        resources.ApplyResources(this.searchLabel, "searchLabel");
        // 
        // searchBox
        // 
        this.searchBox.Name = "searchBox";
        resources.ApplyResources(this.searchBox, "searchBox");
        // 
        // filterLabel
        // 
        this.filterLabel.Name = "filterLabel";
        resources.ApplyResources(this.filterLabel, "filterLabel");
        // 
        // filterCombo
        // 
        this.filterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.filterCombo.Name = "filterCombo";
        resources.ApplyResources(this.filterCombo, "filterCombo");
        // 
        // sortLabel
        // 
        this.sortLabel.Name = "sortLabel";
        resources.ApplyResources(this.sortLabel, "sortLabel");
        // 
        // sortBox
        // 
        this.sortBox.Name = "sortBox";
        resources.ApplyResources(this.sortBox, "sortBox");
        // 
        // searchButton
        // 
        this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.searchButton.Image = ImageResources.GetS7penDarkred();
        resources.ApplyResources(this.searchButton, "searchButton");
        this.searchButton.Name = "searchButton";
        this.searchButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // columnsTab
        // 
        this.columnsTab.Controls.Add(this.columnsPanel);
        resources.ApplyResources(this.columnsTab, "columnsTab");
        this.columnsTab.Name = "columnsTab";
        this.columnsTab.UseVisualStyleBackColor = true;
        // 
        // columnsPanel
        // 
        resources.ApplyResources(this.columnsPanel, "columnsPanel");
        this.columnsPanel.Controls.Add(this.detailTabs);
        this.columnsPanel.Controls.Add(this.startGroup);
        this.columnsPanel.Controls.Add(this.stopGroup);
        this.columnsPanel.Name = "columnsPanel";
        // 
        // detailTabs
        // 
        resources.ApplyResources(this.detailTabs, "detailTabs");
        this.detailTabs.Controls.Add(this.generalTab);
        this.detailTabs.Controls.Add(this.filterTab);
        this.detailTabs.Controls.Add(this.advancedTab);
        this.detailTabs.Name = "detailTabs";
        this.detailTabs.SelectedIndex = 0;
        // 
        // generalTab
        // 
        this.generalTab.Controls.Add(this.optionsLayout);
        resources.ApplyResources(this.generalTab, "generalTab");
        this.generalTab.Name = "generalTab";
        this.generalTab.UseVisualStyleBackColor = true;
        // 
        // optionsLayout
        // 
        resources.ApplyResources(this.optionsLayout, "optionsLayout");
        this.optionsLayout.Controls.Add(this.optionsGroup, 0, 1);
        this.optionsLayout.Controls.Add(this.fileGroup, 0, 0);
        this.optionsLayout.Controls.Add(this.advancedGroup, 0, 2);
        this.optionsLayout.Controls.Add(this.triggerGroup, 0, 3);
        this.optionsLayout.Name = "optionsLayout";
        // 
        // optionsGroup
        // 
        resources.ApplyResources(this.optionsGroup, "optionsGroup");
        this.optionsGroup.Controls.Add(this.optionsGridLayout);
        this.optionsGroup.Name = "optionsGroup";
        this.optionsGroup.TabStop = false;
        // 
        // optionsGridLayout
        // 
        resources.ApplyResources(this.optionsGridLayout, "optionsGridLayout");
        this.optionsGridLayout.Controls.Add(this.triggerNoteLabel, 0, 5);
        this.optionsGridLayout.Controls.Add(this.autoStartCheck, 1, 1);
        this.optionsGridLayout.Controls.Add(this.triggerInvertCheck, 1, 3);
        this.optionsGridLayout.Controls.Add(this.triggerRisingRadio, 2, 4);
        this.optionsGridLayout.Controls.Add(this.triggerFallingRadio, 2, 6);
        this.optionsGridLayout.Controls.Add(this.triggerLevelLabel, 2, 5);
        this.optionsGridLayout.Controls.Add(this.commentText, 3, 5);
        this.optionsGridLayout.Controls.Add(this.triggerHoldLabel, 2, 7);
        this.optionsGridLayout.Controls.Add(this.triggerHoldText, 3, 7);
        this.optionsGridLayout.Controls.Add(this.triggerDelayLabel, 2, 8);
        this.optionsGridLayout.Controls.Add(this.triggerDelayText, 3, 8);
        this.optionsGridLayout.Controls.Add(this.commentLink, 4, 5);
        this.optionsGridLayout.Controls.Add(this.triggerHelpLink, 4, 7);
        this.optionsGridLayout.Controls.Add(this.triggerDocsLink, 4, 8);
        this.optionsGridLayout.Controls.Add(this.triggerWarnLabel, 0, 7);
        this.optionsGridLayout.Controls.Add(this.triggerInfoLabel, 0, 8);
        this.optionsGridLayout.Controls.Add(this.resetOnceCheck, 1, 10);
        this.optionsGridLayout.Name = "optionsGridLayout";
        // 
        // triggerNoteLabel
        // 
        resources.ApplyResources(this.triggerNoteLabel, "triggerNoteLabel");
        this.triggerNoteLabel.AutoEllipsis = true;
        this.triggerNoteLabel.Name = "triggerNoteLabel";
        // 
        // autoStartCheck
        // 
        resources.ApplyResources(this.autoStartCheck, "autoStartCheck");
        this.optionsGridLayout.SetColumnSpan(this.autoStartCheck, 3);
        this.autoStartCheck.Name = "autoStartCheck";
        this.autoStartCheck.UseVisualStyleBackColor = true;
        this.autoStartCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerInvertCheck
        // 
        resources.ApplyResources(this.triggerInvertCheck, "triggerInvertCheck");
        this.optionsGridLayout.SetColumnSpan(this.triggerInvertCheck, 2);
        this.triggerInvertCheck.Name = "triggerInvertCheck";
        this.triggerInvertCheck.UseVisualStyleBackColor = true;
        this.triggerInvertCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerRisingRadio
        // 
        resources.ApplyResources(this.triggerRisingRadio, "triggerRisingRadio");
        this.triggerRisingRadio.Name = "triggerRisingRadio";
        this.triggerRisingRadio.TabStop = true;
        this.triggerRisingRadio.UseVisualStyleBackColor = true;
        this.triggerRisingRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerFallingRadio
        // 
        resources.ApplyResources(this.triggerFallingRadio, "triggerFallingRadio");
        this.triggerFallingRadio.Name = "triggerFallingRadio";
        this.triggerFallingRadio.TabStop = true;
        this.triggerFallingRadio.UseVisualStyleBackColor = true;
        this.triggerFallingRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerLevelLabel
        // 
        resources.ApplyResources(this.triggerLevelLabel, "triggerLevelLabel");
        this.triggerLevelLabel.Name = "triggerLevelLabel";
        // 
        // commentText
        // 
        resources.ApplyResources(this.commentText, "commentText");
        this.commentText.Name = "commentText";
        this.commentText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerHoldLabel
        // 
        resources.ApplyResources(this.triggerHoldLabel, "triggerHoldLabel");
        this.triggerHoldLabel.Name = "triggerHoldLabel";
        // 
        // triggerHoldText
        // 
        resources.ApplyResources(this.triggerHoldText, "triggerHoldText");
        this.triggerHoldText.Name = "triggerHoldText";
        this.triggerHoldText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerDelayLabel
        // 
        resources.ApplyResources(this.triggerDelayLabel, "triggerDelayLabel");
        this.triggerDelayLabel.Name = "triggerDelayLabel";
        // 
        // triggerDelayText
        // 
        resources.ApplyResources(this.triggerDelayText, "triggerDelayText");
        this.triggerDelayText.Name = "triggerDelayText";
        this.triggerDelayText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // commentLink
        // 
        resources.ApplyResources(this.commentLink, "commentLink");
        this.commentLink.Name = "commentLink";
        this.commentLink.TabStop = true;
        this.commentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // triggerHelpLink
        // 
        resources.ApplyResources(this.triggerHelpLink, "triggerHelpLink");
        this.triggerHelpLink.Name = "triggerHelpLink";
        this.triggerHelpLink.TabStop = true;
        this.triggerHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // triggerDocsLink
        // 
        resources.ApplyResources(this.triggerDocsLink, "triggerDocsLink");
        this.triggerDocsLink.Name = "triggerDocsLink";
        this.triggerDocsLink.TabStop = true;
        this.triggerDocsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // triggerWarnLabel
        // 
        resources.ApplyResources(this.triggerWarnLabel, "triggerWarnLabel");
        this.triggerWarnLabel.AutoEllipsis = true;
        this.triggerWarnLabel.Name = "triggerWarnLabel";
        // 
        // triggerInfoLabel
        // 
        resources.ApplyResources(this.triggerInfoLabel, "triggerInfoLabel");
        this.triggerInfoLabel.AutoEllipsis = true;
        this.triggerInfoLabel.Name = "triggerInfoLabel";
        // 
        // resetOnceCheck
        // 
        resources.ApplyResources(this.resetOnceCheck, "resetOnceCheck");
        this.optionsGridLayout.SetColumnSpan(this.resetOnceCheck, 3);
        this.resetOnceCheck.Name = "resetOnceCheck";
        this.resetOnceCheck.UseVisualStyleBackColor = true;
        this.resetOnceCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // fileGroup
        // 
        resources.ApplyResources(this.fileGroup, "fileGroup");
        this.fileGroup.Controls.Add(this.fileLayout);
        this.fileGroup.Name = "fileGroup";
        this.fileGroup.TabStop = false;
        // 
        // fileLayout
        // 
        resources.ApplyResources(this.fileLayout, "fileLayout");
        this.fileLayout.Controls.Add(this.formatCombo, 1, 1);
        this.fileLayout.Controls.Add(this.formatLabel, 0, 1);
        this.fileLayout.Controls.Add(this.appendCheck, 1, 2);
        this.fileLayout.Name = "fileLayout";
        // 
        // formatCombo
        // 
        resources.ApplyResources(this.formatCombo, "formatCombo");
        this.formatCombo.DisplayMember = "Index";
        this.formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.formatCombo.FormattingEnabled = true;
        this.formatCombo.Name = "formatCombo";
        this.formatCombo.ValueMember = "Index";
        this.formatCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // formatLabel
        // 
        resources.ApplyResources(this.formatLabel, "formatLabel");
        this.formatLabel.Name = "formatLabel";
        // 
        // appendCheck
        // 
        resources.ApplyResources(this.appendCheck, "appendCheck");
        this.appendCheck.Name = "appendCheck";
        this.appendCheck.UseVisualStyleBackColor = true;
        this.appendCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // advancedGroup
        // 
        resources.ApplyResources(this.advancedGroup, "advancedGroup");
        this.advancedGroup.Controls.Add(this.advancedLayout);
        this.advancedGroup.Name = "advancedGroup";
        this.advancedGroup.TabStop = false;
        // 
        // advancedLayout
        // 
        resources.ApplyResources(this.advancedLayout, "advancedLayout");
        this.advancedLayout.Controls.Add(this.retryLabel, 0, 1);
        this.advancedLayout.Controls.Add(this.retryBox, 1, 1);
        this.advancedLayout.Controls.Add(this.resetCheck, 3, 1);
        this.advancedLayout.Name = "advancedLayout";
        // 
        // retryLabel
        // 
        resources.ApplyResources(this.retryLabel, "retryLabel");
        this.retryLabel.Name = "retryLabel";
        // 
        // retryBox
        // 
        resources.ApplyResources(this.retryBox, "retryBox");
        this.retryBox.Maximum = new decimal(new int[] {
        10000,
        0,
        0,
        0});
        this.retryBox.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.retryBox.Name = "retryBox";
        this.retryBox.Value = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.retryBox.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // resetCheck
        // 
        resources.ApplyResources(this.resetCheck, "resetCheck");
        this.resetCheck.Name = "resetCheck";
        this.resetCheck.UseVisualStyleBackColor = true;
        this.resetCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerGroup
        // 
        resources.ApplyResources(this.triggerGroup, "triggerGroup");
        this.triggerGroup.Controls.Add(this.triggerGridLayout);
        this.triggerGroup.Name = "triggerGroup";
        this.triggerGroup.TabStop = false;
        // 
        // triggerGridLayout
        // 
        resources.ApplyResources(this.triggerGridLayout, "triggerGridLayout");
        this.triggerGridLayout.Controls.Add(this.triggerEnabledCheck, 0, 1);
        this.triggerGridLayout.Controls.Add(this.triggerTag, 1, 1);
        this.triggerGridLayout.Controls.Add(this.triggerBrowseButton, 2, 1);
        this.triggerGridLayout.Controls.Add(this.triggerTagLabel, 4, 1);
        this.triggerGridLayout.Controls.Add(this.triggerEdgeCombo, 5, 1);
        this.triggerGridLayout.Name = "triggerGridLayout";
        // 
        // triggerEnabledCheck
        // 
        resources.ApplyResources(this.triggerEnabledCheck, "triggerEnabledCheck");
        this.triggerEnabledCheck.Name = "triggerEnabledCheck";
        this.triggerEnabledCheck.UseVisualStyleBackColor = true;
        this.triggerEnabledCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerTag
        // 
        resources.ApplyResources(this.triggerTag, "triggerTag");
        this.triggerTag.Name = "triggerTag";
        this.triggerTag.TextChanged += new System.EventHandler(this.OnControlChanged);
        this.triggerTag.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateAcknowledgementAddress);
        this.triggerTag.Validated += new System.EventHandler(this.ApplyAcknowledgementAddress);
        // 
        // triggerBrowseButton
        // 
        resources.ApplyResources(this.triggerBrowseButton, "triggerBrowseButton");
        this.triggerBrowseButton.Name = "triggerBrowseButton";
        this.triggerBrowseButton.UseVisualStyleBackColor = true;
        this.triggerBrowseButton.Click += new System.EventHandler(this.ShowAcknowledgementMenu);
        // 
        // triggerTagLabel
        // 
        resources.ApplyResources(this.triggerTagLabel, "triggerTagLabel");
        this.triggerTagLabel.Name = "triggerTagLabel";
        // 
        // triggerEdgeCombo
        // 
        resources.ApplyResources(this.triggerEdgeCombo, "triggerEdgeCombo");
        this.triggerEdgeCombo.DisplayMember = "Index";
        this.triggerEdgeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.triggerEdgeCombo.FormattingEnabled = true;
        this.triggerEdgeCombo.Name = "triggerEdgeCombo";
        this.triggerEdgeCombo.ValueMember = "Index";
        this.triggerEdgeCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // filterTab
        // 
        this.filterTab.Controls.Add(this.conditionTypeLayout);
        resources.ApplyResources(this.filterTab, "filterTab");
        this.filterTab.Name = "filterTab";
        this.filterTab.UseVisualStyleBackColor = true;
        // 
        // conditionTypeLayout
        // 
        resources.ApplyResources(this.conditionTypeLayout, "conditionTypeLayout");
        this.conditionTypeLayout.Controls.Add(this.risingRadio, 0, 0);
        this.conditionTypeLayout.Controls.Add(this.dataLayout, 1, 3);
        this.conditionTypeLayout.Controls.Add(this.fallingRadio, 0, 2);
        this.conditionTypeLayout.Controls.Add(this.manualRadio, 0, 5);
        this.conditionTypeLayout.Controls.Add(this.numericLayout, 1, 6);
        this.conditionTypeLayout.Controls.Add(this.resetLink, 2, 0);
        this.conditionTypeLayout.Controls.Add(this.helpLink, 2, 2);
        this.conditionTypeLayout.Controls.Add(this.moreLink, 2, 5);
        this.conditionTypeLayout.Controls.Add(this.hintLabel, 3, 0);
        this.conditionTypeLayout.Controls.Add(this.noteLabel, 3, 2);
        this.conditionTypeLayout.Controls.Add(this.warningLabel, 3, 5);
        this.conditionTypeLayout.Name = "conditionTypeLayout";
        // 
        // risingRadio
        // 
        resources.ApplyResources(this.risingRadio, "risingRadio");
        this.conditionTypeLayout.SetColumnSpan(this.risingRadio, 2);
        this.risingRadio.Name = "risingRadio";
        this.risingRadio.TabStop = true;
        this.risingRadio.UseVisualStyleBackColor = true;
        this.risingRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // dataLayout
        // 
        resources.ApplyResources(this.dataLayout, "dataLayout");
        this.conditionTypeLayout.SetColumnSpan(this.dataLayout, 3);
        this.dataLayout.Controls.Add(this.sampleRateUpDown, 1, 0);
        this.dataLayout.Controls.Add(this.bufferUpDown, 1, 1);
        this.dataLayout.Controls.Add(this.sampleLabel, 0, 0);
        this.dataLayout.Controls.Add(this.negatedCheck, 0, 1);
        this.dataLayout.Name = "dataLayout";
        // 
        // sampleRateUpDown
        // 
        resources.ApplyResources(this.sampleRateUpDown, "sampleRateUpDown");
        this.sampleRateUpDown.Maximum = new decimal(new int[] {
        1024,
        0,
        0,
        0});
        this.sampleRateUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.sampleRateUpDown.Name = "sampleRateUpDown";
        this.sampleRateUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.sampleRateUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // bufferUpDown
        // 
        resources.ApplyResources(this.bufferUpDown, "bufferUpDown");
        this.bufferUpDown.Maximum = new decimal(new int[] {
        1024,
        0,
        0,
        0});
        this.bufferUpDown.Name = "bufferUpDown";
        this.bufferUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // sampleLabel
        // 
        resources.ApplyResources(this.sampleLabel, "sampleLabel");
        this.sampleLabel.Name = "sampleLabel";
        // 
        // negatedCheck
        // 
        resources.ApplyResources(this.negatedCheck, "negatedCheck");
        this.negatedCheck.Name = "negatedCheck";
        this.negatedCheck.UseVisualStyleBackColor = true;
        this.negatedCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // fallingRadio
        // 
        resources.ApplyResources(this.fallingRadio, "fallingRadio");
        this.conditionTypeLayout.SetColumnSpan(this.fallingRadio, 2);
        this.fallingRadio.Name = "fallingRadio";
        this.fallingRadio.TabStop = true;
        this.fallingRadio.UseVisualStyleBackColor = true;
        this.fallingRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // manualRadio
        // 
        resources.ApplyResources(this.manualRadio, "manualRadio");
        this.conditionTypeLayout.SetColumnSpan(this.manualRadio, 2);
        this.manualRadio.Name = "manualRadio";
        this.manualRadio.TabStop = true;
        this.manualRadio.UseVisualStyleBackColor = true;
        this.manualRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // numericLayout
        // 
        resources.ApplyResources(this.numericLayout, "numericLayout");
        this.conditionTypeLayout.SetColumnSpan(this.numericLayout, 3);
        this.numericLayout.Controls.Add(this.manualUpDown, 1, 0);
        this.numericLayout.Controls.Add(this.manualLabel, 0, 0);
        this.numericLayout.Controls.Add(this.secondsFlow, 1, 6);
        this.numericLayout.Controls.Add(this.timeLabel, 4, 3);
        this.numericLayout.Controls.Add(this.secondsUpDown, 3, 3);
        this.numericLayout.Controls.Add(this.datePicker, 1, 3);
        this.numericLayout.Controls.Add(this.pulseLabel, 0, 3);
        this.numericLayout.Controls.Add(this.dateLabel, 2, 3);
        this.numericLayout.Controls.Add(this.secondsLabel, 0, 5);
        this.numericLayout.Controls.Add(this.timeFlow, 1, 5);
        this.numericLayout.Controls.Add(this.unitLabel2, 0, 6);
        this.numericLayout.Controls.Add(this.logOnceCheck, 0, 1);
        this.numericLayout.Controls.Add(this.pulseUpDown, 1, 1);
        this.numericLayout.Name = "numericLayout";
        // 
        // manualUpDown
        // 
        resources.ApplyResources(this.manualUpDown, "manualUpDown");
        this.manualUpDown.Maximum = new decimal(new int[] {
        1024,
        0,
        0,
        0});
        this.manualUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.manualUpDown.Name = "manualUpDown";
        this.manualUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.manualUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // manualLabel
        // 
        resources.ApplyResources(this.manualLabel, "manualLabel");
        this.manualLabel.Name = "manualLabel";
        // 
        // secondsFlow
        // 
        resources.ApplyResources(this.secondsFlow, "secondsFlow");
        this.numericLayout.SetColumnSpan(this.secondsFlow, 5);
        this.secondsFlow.Controls.Add(this.secondsCaption);
        this.secondsFlow.Controls.Add(this.secondsBox);
        this.secondsFlow.Controls.Add(this.millisecondsLabel);
        this.secondsFlow.Controls.Add(this.millisecondsBox);
        this.secondsFlow.Name = "secondsFlow";
        // 
        // secondsCaption
        // 
        resources.ApplyResources(this.secondsCaption, "secondsCaption");
        this.secondsCaption.Name = "secondsCaption";
        // 
        // secondsBox
        // 
        resources.ApplyResources(this.secondsBox, "secondsBox");
        this.secondsBox.Maximum = new decimal(new int[] {
        65535,
        0,
        0,
        0});
        this.secondsBox.Name = "secondsBox";
        this.secondsBox.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // millisecondsLabel
        // 
        resources.ApplyResources(this.millisecondsLabel, "millisecondsLabel");
        this.millisecondsLabel.Name = "millisecondsLabel";
        // 
        // millisecondsBox
        // 
        resources.ApplyResources(this.millisecondsBox, "millisecondsBox");
        this.millisecondsBox.Maximum = new decimal(new int[] {
        65535,
        0,
        0,
        0});
        this.millisecondsBox.Name = "millisecondsBox";
        this.millisecondsBox.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // timeLabel
        // 
        resources.ApplyResources(this.timeLabel, "timeLabel");
        this.timeLabel.Name = "timeLabel";
        // 
        // secondsUpDown
        // 
        resources.ApplyResources(this.secondsUpDown, "secondsUpDown");
        this.secondsUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.secondsUpDown.Name = "secondsUpDown";
        this.secondsUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // datePicker
        // 
        resources.ApplyResources(this.datePicker, "datePicker");
        this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.datePicker.Name = "datePicker";
        this.datePicker.ShowUpDown = true;
        this.datePicker.Value = new System.DateTime(2013, 6, 24, 0, 0, 1, 0);
        this.datePicker.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // pulseLabel
        // 
        resources.ApplyResources(this.pulseLabel, "pulseLabel");
        this.pulseLabel.Name = "pulseLabel";
        // 
        // dateLabel
        // 
        resources.ApplyResources(this.dateLabel, "dateLabel");
        this.dateLabel.Name = "dateLabel";
        // 
        // secondsLabel
        // 
        resources.ApplyResources(this.secondsLabel, "secondsLabel");
        this.secondsLabel.Name = "secondsLabel";
        // 
        // timeFlow
        // 
        resources.ApplyResources(this.timeFlow, "timeFlow");
        this.numericLayout.SetColumnSpan(this.timeFlow, 5);
        this.timeFlow.Controls.Add(this.hoursLabel);
        this.timeFlow.Controls.Add(this.hoursBox);
        this.timeFlow.Controls.Add(this.minutesLabel);
        this.timeFlow.Controls.Add(this.minutesBox);
        this.timeFlow.Name = "timeFlow";
        // 
        // hoursLabel
        // 
        resources.ApplyResources(this.hoursLabel, "hoursLabel");
        this.hoursLabel.Name = "hoursLabel";
        // 
        // hoursBox
        // 
        resources.ApplyResources(this.hoursBox, "hoursBox");
        this.hoursBox.Maximum = new decimal(new int[] {
        65535,
        0,
        0,
        0});
        this.hoursBox.Name = "hoursBox";
        this.hoursBox.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // minutesLabel
        // 
        resources.ApplyResources(this.minutesLabel, "minutesLabel");
        this.minutesLabel.Name = "minutesLabel";
        // 
        // minutesBox
        // 
        resources.ApplyResources(this.minutesBox, "minutesBox");
        this.minutesBox.Maximum = new decimal(new int[] {
        65535,
        0,
        0,
        0});
        this.minutesBox.Name = "minutesBox";
        this.minutesBox.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // unitLabel2
        // 
        resources.ApplyResources(this.unitLabel2, "unitLabel2");
        this.unitLabel2.Name = "unitLabel2";
        // 
        // logOnceCheck
        // 
        resources.ApplyResources(this.logOnceCheck, "logOnceCheck");
        this.logOnceCheck.Name = "logOnceCheck";
        this.logOnceCheck.UseVisualStyleBackColor = true;
        this.logOnceCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // pulseUpDown
        // 
        resources.ApplyResources(this.pulseUpDown, "pulseUpDown");
        this.pulseUpDown.Maximum = new decimal(new int[] {
        1024,
        0,
        0,
        0});
        this.pulseUpDown.Name = "pulseUpDown";
        this.pulseUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // resetLink
        // 
        resources.ApplyResources(this.resetLink, "resetLink");
        this.resetLink.Name = "resetLink";
        this.resetLink.TabStop = true;
        this.resetLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // helpLink
        // 
        resources.ApplyResources(this.helpLink, "helpLink");
        this.helpLink.Name = "helpLink";
        this.helpLink.TabStop = true;
        this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // moreLink
        // 
        resources.ApplyResources(this.moreLink, "moreLink");
        this.moreLink.Name = "moreLink";
        this.moreLink.TabStop = true;
        this.moreLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // hintLabel
        // 
        resources.ApplyResources(this.hintLabel, "hintLabel");
        this.hintLabel.AutoEllipsis = true;
        this.hintLabel.Name = "hintLabel";
        // 
        // noteLabel
        // 
        resources.ApplyResources(this.noteLabel, "noteLabel");
        this.noteLabel.AutoEllipsis = true;
        this.noteLabel.Name = "noteLabel";
        // 
        // warningLabel
        // 
        resources.ApplyResources(this.warningLabel, "warningLabel");
        this.warningLabel.AutoEllipsis = true;
        this.warningLabel.Name = "warningLabel";
        // 
        // advancedTab
        // 
        this.advancedTab.Controls.Add(this.filterSplitter);
        resources.ApplyResources(this.advancedTab, "advancedTab");
        this.advancedTab.Name = "advancedTab";
        this.advancedTab.UseVisualStyleBackColor = true;
        // 
        // filterSplitter
        // 
        resources.ApplyResources(this.filterSplitter, "filterSplitter");
        this.filterSplitter.Name = "filterSplitter";
        // 
        // filterSplitter.Panel1
        // 
        this.filterSplitter.Panel1.Controls.Add(this.filterLayout);
        // 
        // filterSplitter.Panel2
        // 
        this.filterSplitter.Panel2.Controls.Add(this.detailLayout);
        // 
        // filterLayout
        // 
        resources.ApplyResources(this.filterLayout, "filterLayout");
        this.filterLayout.Controls.Add(this.filterToolStrip, 0, 0);
        this.filterLayout.Controls.Add(this.triggerSelector, 0, 1);
        this.filterLayout.Name = "filterLayout";
        // 
        // filterToolStrip
        // 
        this.filterToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.filterToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.filterAddButton,
        this.filterRemoveButton});
        resources.ApplyResources(this.filterToolStrip, "filterToolStrip");
        this.filterToolStrip.Name = "filterToolStrip";
        this.filterToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        // 
        // filterAddButton
        // 
        this.filterAddButton.Image = ImageResources.GetBlank16x16();
        resources.ApplyResources(this.filterAddButton, "filterAddButton");
        this.filterAddButton.Name = "filterAddButton";
        this.filterAddButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // filterRemoveButton
        // 
        this.filterRemoveButton.Image = ImageResources.GetS7penPink();
        resources.ApplyResources(this.filterRemoveButton, "filterRemoveButton");
        this.filterRemoveButton.Name = "filterRemoveButton";
        this.filterRemoveButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // detailLayout
        // 
        resources.ApplyResources(this.detailLayout, "detailLayout");
        this.detailLayout.Controls.Add(this.enabledCheck, 0, 0);
        this.detailLayout.Controls.Add(this.triggerNameText, 1, 0);
        this.detailLayout.Controls.Add(this.stopLabel, 1, 8);
        this.detailLayout.Controls.Add(this.stopCaptionLabel, 1, 10);
        this.detailLayout.Controls.Add(this.triggerTypeCombo, 2, 10);
        this.detailLayout.Controls.Add(this.intervalCaption, 1, 11);
        this.detailLayout.Controls.Add(this.intervalPicker, 2, 11);
        this.detailLayout.Controls.Add(this.intervalUnitLabel, 3, 11);
        this.detailLayout.Controls.Add(this.intervalMsUpDown, 4, 11);
        this.detailLayout.Controls.Add(this.intervalMsLabel, 5, 11);
        this.detailLayout.Controls.Add(this.addressCaption, 1, 13);
        this.detailLayout.Controls.Add(this.addressText, 2, 13);
        this.detailLayout.Controls.Add(this.addressHintLabel, 4, 13);
        this.detailLayout.Controls.Add(this.equalsUpDown, 2, 17);
        this.detailLayout.Controls.Add(this.flagRadio, 1, 14);
        this.detailLayout.Controls.Add(this.equalsCheck, 1, 17);
        this.detailLayout.Controls.Add(this.conditionPanel, 2, 14);
        this.detailLayout.Controls.Add(this.autoResetCheck, 5, 14);
        this.detailLayout.Controls.Add(this.conditionalRadio, 1, 18);
        this.detailLayout.Controls.Add(this.rangeLayout, 2, 18);
        this.detailLayout.Controls.Add(this.equalsLabel, 3, 17);
        this.detailLayout.Controls.Add(this.stopTriggerCombo, 2, 8);
        this.detailLayout.Controls.Add(this.browseAddressButton, 3, 13);
        this.detailLayout.Controls.Add(this.startLabel, 1, 4);
        this.detailLayout.Controls.Add(this.startTriggerCombo, 2, 4);
        this.detailLayout.Controls.Add(this.infiniteCheck, 1, 5);
        this.detailLayout.Controls.Add(this.durationPicker, 2, 5);
        this.detailLayout.Controls.Add(this.durationCaption, 3, 5);
        this.detailLayout.Controls.Add(this.durationMsUpDown, 4, 5);
        this.detailLayout.Controls.Add(this.durationUnitLabel, 5, 5);
        this.detailLayout.Controls.Add(this.verboseCheck, 1, 1);
        this.detailLayout.Controls.Add(this.fileCreationCheck, 1, 2);
        this.detailLayout.Controls.Add(this.invertedCheck, 2, 15);
        this.detailLayout.Controls.Add(this.useRunCountCheck, 1, 6);
        this.detailLayout.Controls.Add(this.runCountUpDown, 2, 6);
        this.detailLayout.Controls.Add(this.runCountLabel, 3, 6);
        this.detailLayout.Name = "detailLayout";
        // 
        // enabledCheck
        // 
        resources.ApplyResources(this.enabledCheck, "enabledCheck");
        this.enabledCheck.Name = "enabledCheck";
        this.enabledCheck.UseVisualStyleBackColor = true;
        this.enabledCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // triggerNameText
        // 
        resources.ApplyResources(this.triggerNameText, "triggerNameText");
        this.detailLayout.SetColumnSpan(this.triggerNameText, 5);
        this.triggerNameText.Name = "triggerNameText";
        this.triggerNameText.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // stopLabel
        // 
        resources.ApplyResources(this.stopLabel, "stopLabel");
        this.stopLabel.Name = "stopLabel";
        // 
        // stopCaptionLabel
        // 
        resources.ApplyResources(this.stopCaptionLabel, "stopCaptionLabel");
        this.stopCaptionLabel.Name = "stopCaptionLabel";
        // 
        // triggerTypeCombo
        // 
        resources.ApplyResources(this.triggerTypeCombo, "triggerTypeCombo");
        this.detailLayout.SetColumnSpan(this.triggerTypeCombo, 3);
        this.triggerTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.triggerTypeCombo.FormattingEnabled = true;
        this.triggerTypeCombo.Name = "triggerTypeCombo";
        this.triggerTypeCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // intervalCaption
        // 
        resources.ApplyResources(this.intervalCaption, "intervalCaption");
        this.intervalCaption.Name = "intervalCaption";
        // 
        // intervalPicker
        // 
        resources.ApplyResources(this.intervalPicker, "intervalPicker");
        this.intervalPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.intervalPicker.Name = "intervalPicker";
        this.intervalPicker.ShowUpDown = true;
        this.intervalPicker.Value = new System.DateTime(2013, 6, 24, 0, 0, 1, 0);
        this.intervalPicker.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // intervalUnitLabel
        // 
        resources.ApplyResources(this.intervalUnitLabel, "intervalUnitLabel");
        this.intervalUnitLabel.Name = "intervalUnitLabel";
        // 
        // intervalMsUpDown
        // 
        resources.ApplyResources(this.intervalMsUpDown, "intervalMsUpDown");
        this.intervalMsUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.intervalMsUpDown.Name = "intervalMsUpDown";
        this.intervalMsUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // intervalMsLabel
        // 
        resources.ApplyResources(this.intervalMsLabel, "intervalMsLabel");
        this.intervalMsLabel.Name = "intervalMsLabel";
        // 
        // addressCaption
        // 
        resources.ApplyResources(this.addressCaption, "addressCaption");
        this.addressCaption.Name = "addressCaption";
        // 
        // addressText
        // 
        resources.ApplyResources(this.addressText, "addressText");
        this.addressText.Name = "addressText";
        this.addressText.TextChanged += new System.EventHandler(this.OnControlChanged);
        this.addressText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTriggerAddress);
        this.addressText.Validated += new System.EventHandler(this.ApplyTriggerAddress);
        // 
        // addressHintLabel
        // 
        resources.ApplyResources(this.addressHintLabel, "addressHintLabel");
        this.detailLayout.SetColumnSpan(this.addressHintLabel, 2);
        this.addressHintLabel.Name = "addressHintLabel";
        // 
        // equalsUpDown
        // 
        resources.ApplyResources(this.equalsUpDown, "equalsUpDown");
        this.equalsUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.equalsUpDown.Name = "equalsUpDown";
        this.equalsUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // flagRadio
        // 
        resources.ApplyResources(this.flagRadio, "flagRadio");
        this.flagRadio.Name = "flagRadio";
        this.flagRadio.TabStop = true;
        this.flagRadio.UseVisualStyleBackColor = true;
        this.flagRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // equalsCheck
        // 
        resources.ApplyResources(this.equalsCheck, "equalsCheck");
        this.equalsCheck.Name = "equalsCheck";
        this.equalsCheck.TabStop = true;
        this.equalsCheck.UseVisualStyleBackColor = true;
        this.equalsCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // conditionPanel
        // 
        resources.ApplyResources(this.conditionPanel, "conditionPanel");
        this.detailLayout.SetColumnSpan(this.conditionPanel, 3);
        this.conditionPanel.Controls.Add(this.flagHighRadio);
        this.conditionPanel.Controls.Add(this.flagLowRadio);
        this.conditionPanel.Name = "conditionPanel";
        // 
        // flagHighRadio
        // 
        resources.ApplyResources(this.flagHighRadio, "flagHighRadio");
        this.flagHighRadio.Name = "flagHighRadio";
        this.flagHighRadio.TabStop = true;
        this.flagHighRadio.UseVisualStyleBackColor = true;
        this.flagHighRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // flagLowRadio
        // 
        resources.ApplyResources(this.flagLowRadio, "flagLowRadio");
        this.flagLowRadio.Name = "flagLowRadio";
        this.flagLowRadio.TabStop = true;
        this.flagLowRadio.UseVisualStyleBackColor = true;
        this.flagLowRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // autoResetCheck
        // 
        resources.ApplyResources(this.autoResetCheck, "autoResetCheck");
        this.autoResetCheck.Name = "autoResetCheck";
        this.autoResetCheck.UseVisualStyleBackColor = true;
        this.autoResetCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // conditionalRadio
        // 
        resources.ApplyResources(this.conditionalRadio, "conditionalRadio");
        this.conditionalRadio.Name = "conditionalRadio";
        this.conditionalRadio.TabStop = true;
        this.conditionalRadio.UseVisualStyleBackColor = true;
        this.conditionalRadio.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // rangeLayout
        // 
        resources.ApplyResources(this.rangeLayout, "rangeLayout");
        this.detailLayout.SetColumnSpan(this.rangeLayout, 4);
        this.rangeLayout.Controls.Add(this.lowerCaption, 3, 1);
        this.rangeLayout.Controls.Add(this.greaterLabel, 3, 0);
        this.rangeLayout.Controls.Add(this.greaterCheck, 0, 0);
        this.rangeLayout.Controls.Add(this.greaterEqualsCheck, 1, 0);
        this.rangeLayout.Controls.Add(this.greaterUpDown, 2, 0);
        this.rangeLayout.Controls.Add(this.lowerCheck, 0, 1);
        this.rangeLayout.Controls.Add(this.lowerEqualsCheck, 1, 1);
        this.rangeLayout.Controls.Add(this.lowerLimitUpDown, 2, 1);
        this.rangeLayout.Name = "rangeLayout";
        // 
        // lowerCaption
        // 
        resources.ApplyResources(this.lowerCaption, "lowerCaption");
        this.lowerCaption.Name = "lowerCaption";
        // 
        // greaterLabel
        // 
        resources.ApplyResources(this.greaterLabel, "greaterLabel");
        this.greaterLabel.Name = "greaterLabel";
        // 
        // greaterCheck
        // 
        resources.ApplyResources(this.greaterCheck, "greaterCheck");
        this.greaterCheck.Name = "greaterCheck";
        this.greaterCheck.UseVisualStyleBackColor = true;
        this.greaterCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // greaterEqualsCheck
        // 
        resources.ApplyResources(this.greaterEqualsCheck, "greaterEqualsCheck");
        this.greaterEqualsCheck.Name = "greaterEqualsCheck";
        this.greaterEqualsCheck.UseVisualStyleBackColor = true;
        this.greaterEqualsCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // greaterUpDown
        // 
        resources.ApplyResources(this.greaterUpDown, "greaterUpDown");
        this.greaterUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.greaterUpDown.Name = "greaterUpDown";
        this.greaterUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // lowerCheck
        // 
        resources.ApplyResources(this.lowerCheck, "lowerCheck");
        this.lowerCheck.Name = "lowerCheck";
        this.lowerCheck.UseVisualStyleBackColor = true;
        this.lowerCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // lowerEqualsCheck
        // 
        resources.ApplyResources(this.lowerEqualsCheck, "lowerEqualsCheck");
        this.lowerEqualsCheck.Name = "lowerEqualsCheck";
        this.lowerEqualsCheck.UseVisualStyleBackColor = true;
        this.lowerEqualsCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // lowerLimitUpDown
        // 
        resources.ApplyResources(this.lowerLimitUpDown, "lowerLimitUpDown");
        this.lowerLimitUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.lowerLimitUpDown.Name = "lowerLimitUpDown";
        this.lowerLimitUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // equalsLabel
        // 
        resources.ApplyResources(this.equalsLabel, "equalsLabel");
        this.equalsLabel.Name = "equalsLabel";
        // 
        // stopTriggerCombo
        // 
        resources.ApplyResources(this.stopTriggerCombo, "stopTriggerCombo");
        this.detailLayout.SetColumnSpan(this.stopTriggerCombo, 3);
        this.stopTriggerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.stopTriggerCombo.FormattingEnabled = true;
        this.stopTriggerCombo.Name = "stopTriggerCombo";
        this.stopTriggerCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // browseAddressButton
        // 
        resources.ApplyResources(this.browseAddressButton, "browseAddressButton");
        this.browseAddressButton.Name = "browseAddressButton";
        this.browseAddressButton.UseVisualStyleBackColor = true;
        this.browseAddressButton.Click += new System.EventHandler(this.ShowTriggerAddressMenu);
        // 
        // startLabel
        // 
        resources.ApplyResources(this.startLabel, "startLabel");
        this.startLabel.Name = "startLabel";
        // 
        // startTriggerCombo
        // 
        resources.ApplyResources(this.startTriggerCombo, "startTriggerCombo");
        this.detailLayout.SetColumnSpan(this.startTriggerCombo, 3);
        this.startTriggerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.startTriggerCombo.FormattingEnabled = true;
        this.startTriggerCombo.Name = "startTriggerCombo";
        this.startTriggerCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // infiniteCheck
        // 
        resources.ApplyResources(this.infiniteCheck, "infiniteCheck");
        this.infiniteCheck.Name = "infiniteCheck";
        this.infiniteCheck.UseVisualStyleBackColor = true;
        this.infiniteCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // durationPicker
        // 
        resources.ApplyResources(this.durationPicker, "durationPicker");
        this.durationPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.durationPicker.Name = "durationPicker";
        this.durationPicker.ShowUpDown = true;
        this.durationPicker.Value = new System.DateTime(2013, 6, 24, 0, 5, 0, 0);
        this.durationPicker.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // durationCaption
        // 
        resources.ApplyResources(this.durationCaption, "durationCaption");
        this.durationCaption.Name = "durationCaption";
        // 
        // durationMsUpDown
        // 
        resources.ApplyResources(this.durationMsUpDown, "durationMsUpDown");
        this.durationMsUpDown.Maximum = new decimal(new int[] {
        86400000,
        0,
        0,
        0});
        this.durationMsUpDown.Name = "durationMsUpDown";
        this.durationMsUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // durationUnitLabel
        // 
        resources.ApplyResources(this.durationUnitLabel, "durationUnitLabel");
        this.durationUnitLabel.Name = "durationUnitLabel";
        // 
        // verboseCheck
        // 
        resources.ApplyResources(this.verboseCheck, "verboseCheck");
        this.detailLayout.SetColumnSpan(this.verboseCheck, 2);
        this.verboseCheck.Name = "verboseCheck";
        this.verboseCheck.UseVisualStyleBackColor = true;
        this.verboseCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // fileCreationCheck
        // 
        resources.ApplyResources(this.fileCreationCheck, "fileCreationCheck");
        this.detailLayout.SetColumnSpan(this.fileCreationCheck, 2);
        this.fileCreationCheck.Name = "fileCreationCheck";
        this.fileCreationCheck.UseVisualStyleBackColor = true;
        this.fileCreationCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // invertedCheck
        // 
        resources.ApplyResources(this.invertedCheck, "invertedCheck");
        this.invertedCheck.Name = "invertedCheck";
        this.invertedCheck.UseVisualStyleBackColor = true;
        this.invertedCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // useRunCountCheck
        // 
        resources.ApplyResources(this.useRunCountCheck, "useRunCountCheck");
        this.useRunCountCheck.Name = "useRunCountCheck";
        this.useRunCountCheck.UseVisualStyleBackColor = true;
        this.useRunCountCheck.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // runCountUpDown
        // 
        resources.ApplyResources(this.runCountUpDown, "runCountUpDown");
        this.runCountUpDown.Maximum = new decimal(new int[] {
        32000,
        0,
        0,
        0});
        this.runCountUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.runCountUpDown.Name = "runCountUpDown";
        this.runCountUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.runCountUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // runCountLabel
        // 
        resources.ApplyResources(this.runCountLabel, "runCountLabel");
        this.detailLayout.SetColumnSpan(this.runCountLabel, 2);
        this.runCountLabel.Name = "runCountLabel";
        // 
        // startGroup
        // 
        resources.ApplyResources(this.startGroup, "startGroup");
        this.startGroup.Controls.Add(this.triggerLayout);
        this.startGroup.Name = "startGroup";
        this.startGroup.TabStop = false;
        // 
        // triggerLayout
        // 
        resources.ApplyResources(this.triggerLayout, "triggerLayout");
        this.triggerLayout.Controls.Add(this.addressLabel, 0, 0);
        this.triggerLayout.Controls.Add(this.addressBox, 1, 0);
        this.triggerLayout.Controls.Add(this.browseButton, 5, 0);
        this.triggerLayout.Controls.Add(this.unitLabel, 0, 1);
        this.triggerLayout.Controls.Add(this.unitCombo, 1, 1);
        this.triggerLayout.Controls.Add(this.valueBox, 3, 1);
        this.triggerLayout.Controls.Add(this.supportLink, 1, 2);
        this.triggerLayout.Name = "triggerLayout";
        // 
        // addressLabel
        // 
        resources.ApplyResources(this.addressLabel, "addressLabel");
        this.addressLabel.Name = "addressLabel";
        // 
        // addressBox
        // 
        resources.ApplyResources(this.addressBox, "addressBox");
        this.triggerLayout.SetColumnSpan(this.addressBox, 3);
        this.addressBox.Name = "addressBox";
        this.addressBox.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // browseButton
        // 
        resources.ApplyResources(this.browseButton, "browseButton");
        this.browseButton.Name = "browseButton";
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // unitLabel
        // 
        resources.ApplyResources(this.unitLabel, "unitLabel");
        this.unitLabel.Name = "unitLabel";
        // 
        // unitCombo
        // 
        resources.ApplyResources(this.unitCombo, "unitCombo");
        this.unitCombo.DisplayMember = "Index";
        this.unitCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.unitCombo.FormattingEnabled = true;
        this.unitCombo.Name = "unitCombo";
        this.unitCombo.ValueMember = "Index";
        this.unitCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // valueBox
        // 
        resources.ApplyResources(this.valueBox, "valueBox");
        this.triggerLayout.SetColumnSpan(this.valueBox, 3);
        this.valueBox.Name = "valueBox";
        this.valueBox.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // supportLink
        // 
        resources.ApplyResources(this.supportLink, "supportLink");
        this.triggerLayout.SetColumnSpan(this.supportLink, 3);
        this.supportLink.Name = "supportLink";
        this.supportLink.TabStop = true;
        this.supportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // stopGroup
        // 
        resources.ApplyResources(this.stopGroup, "stopGroup");
        this.stopGroup.Controls.Add(this.startLayout);
        this.stopGroup.Name = "stopGroup";
        this.stopGroup.TabStop = false;
        // 
        // startLayout
        // 
        resources.ApplyResources(this.startLayout, "startLayout");
        this.startLayout.Controls.Add(this.triggerLabel, 0, 0);
        this.startLayout.Controls.Add(this.triggerCombo, 1, 0);
        this.startLayout.Controls.Add(this.typeCombo, 1, 1);
        this.startLayout.Controls.Add(this.typeLabel, 0, 1);
        this.startLayout.Controls.Add(this.triggerNameBox, 2, 0);
        this.startLayout.Controls.Add(this.docsLink, 1, 2);
        this.startLayout.Name = "startLayout";
        // 
        // triggerLabel
        // 
        resources.ApplyResources(this.triggerLabel, "triggerLabel");
        this.triggerLabel.Name = "triggerLabel";
        // 
        // triggerCombo
        // 
        resources.ApplyResources(this.triggerCombo, "triggerCombo");
        this.triggerCombo.DisplayMember = "Index";
        this.triggerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.triggerCombo.FormattingEnabled = true;
        this.triggerCombo.Name = "triggerCombo";
        this.triggerCombo.ValueMember = "Index";
        this.triggerCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // typeCombo
        // 
        resources.ApplyResources(this.typeCombo, "typeCombo");
        this.typeCombo.DisplayMember = "Index";
        this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.typeCombo.FormattingEnabled = true;
        this.typeCombo.Name = "typeCombo";
        this.typeCombo.ValueMember = "Index";
        this.typeCombo.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // typeLabel
        // 
        resources.ApplyResources(this.typeLabel, "typeLabel");
        this.typeLabel.Name = "typeLabel";
        // 
        // triggerNameBox
        // 
        resources.ApplyResources(this.triggerNameBox, "triggerNameBox");
        this.triggerNameBox.Name = "triggerNameBox";
        this.triggerNameBox.TextChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // docsLink
        // 
        resources.ApplyResources(this.docsLink, "docsLink");
        this.startLayout.SetColumnSpan(this.docsLink, 2);
        this.docsLink.Name = "docsLink";
        this.docsLink.TabStop = true;
        this.docsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCommandClick);
        // 
        // historyTab
        // 
        this.historyTab.Controls.Add(this.historyGrid);
        resources.ApplyResources(this.historyTab, "historyTab");
        this.historyTab.Name = "historyTab";
        this.historyTab.UseVisualStyleBackColor = true;
        // 
        // historyGrid
        // 
        this.historyGrid.AllowUserToAddRows = false;
        this.historyGrid.AllowUserToDeleteRows = false;
        this.historyGrid.AllowUserToResizeRows = false;
        dataGridViewCellStyle3.BackColor = System.Drawing.Color.Lavender;
        this.historyGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
        this.historyGrid.BackgroundColor = System.Drawing.SystemColors.Window;
        this.historyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.historyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        resources.ApplyResources(this.historyGrid, "historyGrid");
        this.historyGrid.Name = "historyGrid";
        this.historyGrid.ReadOnly = true;
        this.historyGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.historyGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.historyGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.FormatVariableCell);
        // 
        // dataTab
        // 
        this.dataTab.Controls.Add(this.dataGrid);
        resources.ApplyResources(this.dataTab, "dataTab");
        this.dataTab.Name = "dataTab";
        this.dataTab.UseVisualStyleBackColor = true;
        // 
        // dataGrid
        // 
        this.dataGrid.AllowUserToAddRows = false;
        this.dataGrid.AllowUserToDeleteRows = false;
        this.dataGrid.AllowUserToResizeRows = false;
        dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
        this.dataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
        this.dataGrid.AutoGenerateColumns = false;
        this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
        this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.commentColumn,
        this.unitColumn,
        this.minColumn,
        this.maxColumn,
        this.scaleColumn,
        this.offsetColumn});
        this.dataGrid.DataSource = this.dataBindingSource;
        resources.ApplyResources(this.dataGrid, "dataGrid");
        this.dataGrid.GridColor = System.Drawing.Color.White;
        this.dataGrid.Name = "dataGrid";
        this.dataGrid.ReadOnly = true;
        this.dataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
        this.dataGrid.RowsDefaultCellStyle = dataGridViewCellStyle5;
        this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        // 
        // secondaryToolStrip
        // 
        resources.ApplyResources(this.secondaryToolStrip, "secondaryToolStrip");
        this.secondaryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.deleteButton,
        this.exportSplitButton,
        this.separatorOne,
        this.refreshButton,
        this.addButton,
        this.separatorTwo,
        this.moreSplitButton,
        this.separatorThree,
        this.clearButton,
        this.brandButton,
        this.deleteTriggerButton,
        this.startButton});
        this.secondaryToolStrip.Name = "secondaryToolStrip";
        this.secondaryToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        this.secondaryToolStrip.Stretch = true;
        // 
        // deleteButton
        // 
        this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.deleteButton.Image = ImageResources.GetS7penLightblue();
        resources.ApplyResources(this.deleteButton, "deleteButton");
        this.deleteButton.Name = "deleteButton";
        this.deleteButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // exportSplitButton
        // 
        this.exportSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.exportSplitButton.Image = ImageResources.GetS7penLightred();
        resources.ApplyResources(this.exportSplitButton, "exportSplitButton");
        this.exportSplitButton.Name = "exportSplitButton";
        this.exportSplitButton.ButtonClick += new System.EventHandler(this.OnCommandClick);
        // 
        // separatorOne
        // 
        this.separatorOne.Name = "separatorOne";
        resources.ApplyResources(this.separatorOne, "separatorOne");
        // 
        // refreshButton
        // 
        this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.refreshButton.Image = ImageResources.GetS7penRed();
        resources.ApplyResources(this.refreshButton, "refreshButton");
        this.refreshButton.Name = "refreshButton";
        this.refreshButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // addButton
        // 
        this.addButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.addButton.Image = ImageResources.GetS7penTurquoise();
        resources.ApplyResources(this.addButton, "addButton");
        this.addButton.Name = "addButton";
        this.addButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // separatorTwo
        // 
        this.separatorTwo.Name = "separatorTwo";
        resources.ApplyResources(this.separatorTwo, "separatorTwo");
        // 
        // moreSplitButton
        // 
        this.moreSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.copyMenuItem,
        this.pasteMenuItem});
        this.moreSplitButton.Image = ImageResources.GetS7penYellowgreen();
        resources.ApplyResources(this.moreSplitButton, "moreSplitButton");
        this.moreSplitButton.Name = "moreSplitButton";
        this.moreSplitButton.ButtonClick += new System.EventHandler(this.OnCommandClick);
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Image = ImageResources.GetS7penYellowgreen();
        this.copyMenuItem.Name = "copyMenuItem";
        resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
        this.copyMenuItem.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Image = ImageResources.GetBitmap24();
        this.pasteMenuItem.Name = "pasteMenuItem";
        resources.ApplyResources(this.pasteMenuItem, "pasteMenuItem");
        this.pasteMenuItem.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // separatorThree
        // 
        this.separatorThree.Name = "separatorThree";
        resources.ApplyResources(this.separatorThree, "separatorThree");
        // 
        // clearButton
        // 
        this.clearButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.clearButton.Image = ImageResources.GetBitmap25();
        resources.ApplyResources(this.clearButton, "clearButton");
        this.clearButton.Name = "clearButton";
        this.clearButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // brandButton
        // 
        this.brandButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.brandButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.brandButton.Image = ImageResources.GetA03();
        resources.ApplyResources(this.brandButton, "brandButton");
        this.brandButton.Name = "brandButton";
        this.brandButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // deleteTriggerButton
        // 
        this.deleteTriggerButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.deleteTriggerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.deleteTriggerButton.Image = ImageResources.GetS7penYellow();
        resources.ApplyResources(this.deleteTriggerButton, "deleteTriggerButton");
        this.deleteTriggerButton.Name = "deleteTriggerButton";
        this.deleteTriggerButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // startButton
        // 
        this.startButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.startButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.startButton.Image = ImageResources.GetS7penInformation();
        resources.ApplyResources(this.startButton, "startButton");
        this.startButton.Name = "startButton";
        this.startButton.Click += new System.EventHandler(this.OnCommandClick);
        // 
        // refreshTimer
        // 
        this.refreshTimer.Enabled = true;
        this.refreshTimer.Interval = 2000;
        this.refreshTimer.Tick += new System.EventHandler(this.ResetStatusText);
        // 
        // toolTip
        // 
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        // 
        // formatColumn
        // 
        this.formatColumn.DataPropertyName = "Channel";
        resources.ApplyResources(this.formatColumn, "formatColumn");
        this.formatColumn.Name = "formatColumn";
        // 
        // moveColumn
        // 
        this.moveColumn.DataPropertyName = "Ignore";
        resources.ApplyResources(this.moveColumn, "moveColumn");
        this.moveColumn.Name = "moveColumn";
        // 
        // pollTimer
        // 
        this.pollTimer.Enabled = true;
        this.pollTimer.Interval = 600000;
        this.pollTimer.Tick += new System.EventHandler(this.RefreshDisplay);
        // 
        // logModel
        // 
        resources.ApplyResources(this.logModel, "logModel");
        this.logModel.BackColor = System.Drawing.SystemColors.Window;
        this.logModel.DataSource = null;
        this.logModel.Name = "logModel";
        this.logModel.Orientation = Lorvirix.UI.WinForms.ListPanelOrientation.Vertical;
        this.logModel.SelectedItem = null;
        this.logModel.SelectedValue = null;
        this.logModel.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // enabledColumn
        // 
        this.enabledColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.enabledColumn.DataPropertyName = "IsEnabled";
        resources.ApplyResources(this.enabledColumn, "enabledColumn");
        this.enabledColumn.Name = "enabledColumn";
        // 
        // nameColumn
        // 
        this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.nameColumn.DataPropertyName = "Name";
        resources.ApplyResources(this.nameColumn, "nameColumn");
        this.nameColumn.Name = "nameColumn";
        // 
        // typeColumn
        // 
        this.typeColumn.DataPropertyName = "Type";
        resources.ApplyResources(this.typeColumn, "typeColumn");
        this.typeColumn.Name = "typeColumn";
        // 
        // lengthColumn
        // 
        this.lengthColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.lengthColumn.DataPropertyName = "Address";
        resources.ApplyResources(this.lengthColumn, "lengthColumn");
        this.lengthColumn.Name = "lengthColumn";
        // 
        // deleteColumn
        // 
        this.deleteColumn.DataPropertyName = "Format";
        resources.ApplyResources(this.deleteColumn, "deleteColumn");
        this.deleteColumn.Name = "deleteColumn";
        // 
        // mainBindingSource
        // 
        this.mainBindingSource.DataMember = "Variables";
        this.mainBindingSource.DataSource = typeof(ChannelViewModel);
        // 
        // triggerSelector
        // 
        resources.ApplyResources(this.triggerSelector, "triggerSelector");
        this.triggerSelector.BackColor = System.Drawing.SystemColors.Window;
        this.triggerSelector.DataSource = null;
        this.triggerSelector.Name = "triggerSelector";
        this.triggerSelector.Orientation = Lorvirix.UI.WinForms.ListPanelOrientation.Vertical;
        this.triggerSelector.SelectedItem = null;
        this.triggerSelector.SelectedValue = null;
        this.triggerSelector.SelectedValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // commentColumn
        // 
        this.commentColumn.DataPropertyName = "TimeStamp";
        dataGridViewCellStyle6.Format = "G";
        dataGridViewCellStyle6.NullValue = null;
        this.commentColumn.DefaultCellStyle = dataGridViewCellStyle6;
        resources.ApplyResources(this.commentColumn, "commentColumn");
        this.commentColumn.Name = "commentColumn";
        this.commentColumn.ReadOnly = true;
        // 
        // unitColumn
        // 
        this.unitColumn.DataPropertyName = "Type";
        resources.ApplyResources(this.unitColumn, "unitColumn");
        this.unitColumn.Name = "unitColumn";
        this.unitColumn.ReadOnly = true;
        // 
        // minColumn
        // 
        this.minColumn.DataPropertyName = "Source";
        resources.ApplyResources(this.minColumn, "minColumn");
        this.minColumn.Name = "minColumn";
        this.minColumn.ReadOnly = true;
        // 
        // maxColumn
        // 
        this.maxColumn.DataPropertyName = "Message";
        resources.ApplyResources(this.maxColumn, "maxColumn");
        this.maxColumn.Name = "maxColumn";
        this.maxColumn.ReadOnly = true;
        // 
        // scaleColumn
        // 
        this.scaleColumn.DataPropertyName = "EventID";
        resources.ApplyResources(this.scaleColumn, "scaleColumn");
        this.scaleColumn.Name = "scaleColumn";
        this.scaleColumn.ReadOnly = true;
        // 
        // offsetColumn
        // 
        this.offsetColumn.DataPropertyName = "Variable";
        resources.ApplyResources(this.offsetColumn, "offsetColumn");
        this.offsetColumn.Name = "offsetColumn";
        this.offsetColumn.ReadOnly = true;
        // 
        // dataBindingSource
        // 
        this.dataBindingSource.DataMember = "Records";
        this.dataBindingSource.DataSource = typeof(ChannelViewModel);
        // 
        // fileTarget
        // 
        resources.ApplyResources(this.fileTarget, "fileTarget");
        this.fileTarget.IsTransparent = false;
        this.fileTarget.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        this.fileTarget.Name = "fileTarget";
        // 
        // historyModel
        // 
        resources.ApplyResources(this.historyModel, "historyModel");
        this.historyModel.IsTransparent = false;
        this.historyModel.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        this.historyModel.Name = "historyModel";
        // 
        // tagPicker
        // 
        resources.ApplyResources(this.tagPicker, "tagPicker");
        this.tagPicker.IsTransparent = false;
        this.tagPicker.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        this.tagPicker.Name = "tagPicker";
        this.tagPicker.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.OnAddressMenuClosed);
        // 
        // projectHandle
        // 
        this.projectHandle.Project = null;
        // 
        // ProjectView
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.toolStripContainer);
        this.Name = "ProjectView";
        this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
        this.toolStripContainer.BottomToolStripPanel.PerformLayout();
        this.toolStripContainer.ContentPanel.ResumeLayout(false);
        this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
        this.toolStripContainer.TopToolStripPanel.PerformLayout();
        this.toolStripContainer.ResumeLayout(false);
        this.toolStripContainer.PerformLayout();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.mainSplitter.Panel1.ResumeLayout(false);
        this.mainSplitter.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).EndInit();
        this.mainSplitter.ResumeLayout(false);
        this.rootLayout.ResumeLayout(false);
        this.rootLayout.PerformLayout();
        this.mainToolStrip.ResumeLayout(false);
        this.mainToolStrip.PerformLayout();
        this.mainTabs.ResumeLayout(false);
        this.settingsTab.ResumeLayout(false);
        this.settingsTab.PerformLayout();
        this.settingsPanel.ResumeLayout(false);
        this.settingsPanel.PerformLayout();
        this.resetGroup.ResumeLayout(false);
        this.resetLayout.ResumeLayout(false);
        this.resetLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resetValueUpDown)).EndInit();
        this.conditionGroup.ResumeLayout(false);
        this.conditionGroup.PerformLayout();
        this.conditionLayout.ResumeLayout(false);
        this.conditionLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.countUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.delayUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lowerUpDown)).EndInit();
        this.pathGroup.ResumeLayout(false);
        this.pathGroup.PerformLayout();
        this.pathLayout.ResumeLayout(false);
        this.pathLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.retainUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.maxFilesUpDown)).EndInit();
        this.bottomPanel.ResumeLayout(false);
        this.bottomPanel.PerformLayout();
        this.bottomLayout.ResumeLayout(false);
        this.bottomLayout.PerformLayout();
        this.triggerTab.ResumeLayout(false);
        this.toolbarLayout.ResumeLayout(false);
        this.toolbarLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
        this.searchToolStrip.ResumeLayout(false);
        this.searchToolStrip.PerformLayout();
        this.columnsTab.ResumeLayout(false);
        this.columnsTab.PerformLayout();
        this.columnsPanel.ResumeLayout(false);
        this.columnsPanel.PerformLayout();
        this.detailTabs.ResumeLayout(false);
        this.generalTab.ResumeLayout(false);
        this.generalTab.PerformLayout();
        this.optionsLayout.ResumeLayout(false);
        this.optionsLayout.PerformLayout();
        this.optionsGroup.ResumeLayout(false);
        this.optionsGroup.PerformLayout();
        this.optionsGridLayout.ResumeLayout(false);
        this.optionsGridLayout.PerformLayout();
        this.fileGroup.ResumeLayout(false);
        this.fileGroup.PerformLayout();
        this.fileLayout.ResumeLayout(false);
        this.fileLayout.PerformLayout();
        this.advancedGroup.ResumeLayout(false);
        this.advancedGroup.PerformLayout();
        this.advancedLayout.ResumeLayout(false);
        this.advancedLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.retryBox)).EndInit();
        this.triggerGroup.ResumeLayout(false);
        this.triggerGroup.PerformLayout();
        this.triggerGridLayout.ResumeLayout(false);
        this.triggerGridLayout.PerformLayout();
        this.filterTab.ResumeLayout(false);
        this.conditionTypeLayout.ResumeLayout(false);
        this.conditionTypeLayout.PerformLayout();
        this.dataLayout.ResumeLayout(false);
        this.dataLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.sampleRateUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.bufferUpDown)).EndInit();
        this.numericLayout.ResumeLayout(false);
        this.numericLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.manualUpDown)).EndInit();
        this.secondsFlow.ResumeLayout(false);
        this.secondsFlow.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.secondsBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.millisecondsBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.secondsUpDown)).EndInit();
        this.timeFlow.ResumeLayout(false);
        this.timeFlow.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.hoursBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.minutesBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pulseUpDown)).EndInit();
        this.advancedTab.ResumeLayout(false);
        this.filterSplitter.Panel1.ResumeLayout(false);
        this.filterSplitter.Panel2.ResumeLayout(false);
        this.filterSplitter.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.filterSplitter)).EndInit();
        this.filterSplitter.ResumeLayout(false);
        this.filterLayout.ResumeLayout(false);
        this.filterLayout.PerformLayout();
        this.filterToolStrip.ResumeLayout(false);
        this.filterToolStrip.PerformLayout();
        this.detailLayout.ResumeLayout(false);
        this.detailLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.intervalMsUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.equalsUpDown)).EndInit();
        this.conditionPanel.ResumeLayout(false);
        this.conditionPanel.PerformLayout();
        this.rangeLayout.ResumeLayout(false);
        this.rangeLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.greaterUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lowerLimitUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.durationMsUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.runCountUpDown)).EndInit();
        this.startGroup.ResumeLayout(false);
        this.startGroup.PerformLayout();
        this.triggerLayout.ResumeLayout(false);
        this.triggerLayout.PerformLayout();
        this.stopGroup.ResumeLayout(false);
        this.stopGroup.PerformLayout();
        this.startLayout.ResumeLayout(false);
        this.startLayout.PerformLayout();
        this.historyTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).EndInit();
        this.dataTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
        this.secondaryToolStrip.ResumeLayout(false);
        this.secondaryToolStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).EndInit();
        this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStripContainer toolStripContainer;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripProgressBar progressBar;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.SplitContainer mainSplitter;
    private System.Windows.Forms.TableLayoutPanel rootLayout;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.ToolStrip mainToolStrip;
    private System.Windows.Forms.ToolStripButton newButton;
    private System.Windows.Forms.ToolStripButton saveButton;
    private System.Windows.Forms.ToolStripSeparator separatorFour;
    private System.Windows.Forms.ToolStripButton exportButton;
    private System.Windows.Forms.TabControl mainTabs;
    private System.Windows.Forms.TabPage settingsTab;
    private System.Windows.Forms.Panel settingsPanel;
    private System.Windows.Forms.GroupBox resetGroup;
    private System.Windows.Forms.TableLayoutPanel resetLayout;
    private System.Windows.Forms.CheckBox resetEnabledCheck;
    private System.Windows.Forms.TextBox resetTagText;
    private System.Windows.Forms.Button resetBrowseButton;
    private LorvirixNumericUpDown resetValueUpDown;
    private System.Windows.Forms.Label resetValueLabel;
    private System.Windows.Forms.Label resetUnitLabel;
    private System.Windows.Forms.DateTimePicker resetTimePicker;
    private System.Windows.Forms.Label resetTimeLabel;
    private System.Windows.Forms.GroupBox conditionGroup;
    private System.Windows.Forms.TableLayoutPanel conditionLayout;
    private System.Windows.Forms.Label conditionLabel;
    private System.Windows.Forms.Label intervalLabel;
    private LorvirixNumericUpDown countUpDown;
    private System.Windows.Forms.Label durationLabel;
    private LorvirixNumericUpDown delayUpDown;
    private System.Windows.Forms.Label thresholdLabel;
    private LorvirixNumericUpDown limitUpDown;
    private System.Windows.Forms.Label operatorLabel;
    private System.Windows.Forms.Label valueLabel;
    private System.Windows.Forms.CheckBox enableCheck;
    private LorvirixNumericUpDown lowerUpDown;
    private System.Windows.Forms.Label lowerLabel;
    private System.Windows.Forms.GroupBox pathGroup;
    private System.Windows.Forms.TableLayoutPanel pathLayout;
    private System.Windows.Forms.Label pathLabel;
    private System.Windows.Forms.Label fileNameLabel;
    private System.Windows.Forms.Label rotateLabel;
    private System.Windows.Forms.Label sizeLabel;
    private System.Windows.Forms.TextBox pathText;
    private System.Windows.Forms.TextBox fileNameText;
    private System.Windows.Forms.ComboBox rotateCombo;
    private System.Windows.Forms.ComboBox sizeCombo;
    private System.Windows.Forms.Label retainLabel;
    private LorvirixNumericUpDown retainUpDown;
    private System.Windows.Forms.Label maxFilesLabel;
    private LorvirixNumericUpDown maxFilesUpDown;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.TableLayoutPanel bottomLayout;
    private System.Windows.Forms.TextBox headerText;
    private System.Windows.Forms.TextBox footerText;
    private System.Windows.Forms.TextBox separatorText;
    private System.Windows.Forms.TextBox prefixText;
    private System.Windows.Forms.TextBox suffixText;
    private System.Windows.Forms.Label headerLabel;
    private System.Windows.Forms.Label footerLabel;
    private System.Windows.Forms.Label separatorLabel;
    private System.Windows.Forms.TextBox delimiterText;
    private System.Windows.Forms.Label prefixLabel;
    private System.Windows.Forms.Label suffixLabel;
    private System.Windows.Forms.Label quoteLabel;
    private System.Windows.Forms.Label encodingLabel;
    private System.Windows.Forms.Label newlineLabel;
    private System.Windows.Forms.TextBox newlineText;
    private System.Windows.Forms.TextBox charsetText;
    private System.Windows.Forms.Button encodingButton;
    private System.Windows.Forms.TabPage triggerTab;
    private System.Windows.Forms.TableLayoutPanel toolbarLayout;
    private LorvirixDataGridView mainGrid;
    private System.Windows.Forms.DataGridViewTextBoxColumn addressColumn;
    private System.Windows.Forms.DataGridViewButtonColumn browseColumn;
    private System.Windows.Forms.ToolStrip searchToolStrip;
    private System.Windows.Forms.ToolStripLabel searchLabel;
    private System.Windows.Forms.ToolStripTextBox searchBox;
    private System.Windows.Forms.ToolStripLabel filterLabel;
    private System.Windows.Forms.ToolStripComboBox filterCombo;
    private System.Windows.Forms.ToolStripLabel sortLabel;
    private System.Windows.Forms.ToolStripTextBox sortBox;
    private System.Windows.Forms.ToolStripButton searchButton;
    private System.Windows.Forms.TabPage columnsTab;
    private System.Windows.Forms.Panel columnsPanel;
    private System.Windows.Forms.TabControl detailTabs;
    private System.Windows.Forms.TabPage generalTab;
    private System.Windows.Forms.TableLayoutPanel optionsLayout;
    private System.Windows.Forms.GroupBox optionsGroup;
    private System.Windows.Forms.TableLayoutPanel optionsGridLayout;
    private System.Windows.Forms.Label triggerNoteLabel;
    private System.Windows.Forms.CheckBox autoStartCheck;
    private System.Windows.Forms.CheckBox triggerInvertCheck;
    private System.Windows.Forms.RadioButton triggerRisingRadio;
    private System.Windows.Forms.RadioButton triggerFallingRadio;
    private System.Windows.Forms.Label triggerLevelLabel;
    private System.Windows.Forms.TextBox commentText;
    private System.Windows.Forms.Label triggerHoldLabel;
    private System.Windows.Forms.TextBox triggerHoldText;
    private System.Windows.Forms.Label triggerDelayLabel;
    private System.Windows.Forms.TextBox triggerDelayText;
    private System.Windows.Forms.LinkLabel commentLink;
    private System.Windows.Forms.LinkLabel triggerHelpLink;
    private System.Windows.Forms.LinkLabel triggerDocsLink;
    private System.Windows.Forms.Label triggerWarnLabel;
    private System.Windows.Forms.Label triggerInfoLabel;
    private System.Windows.Forms.CheckBox resetOnceCheck;
    private System.Windows.Forms.GroupBox fileGroup;
    private System.Windows.Forms.TableLayoutPanel fileLayout;
    private System.Windows.Forms.ComboBox formatCombo;
    private System.Windows.Forms.Label formatLabel;
    private System.Windows.Forms.CheckBox appendCheck;
    private System.Windows.Forms.GroupBox advancedGroup;
    private System.Windows.Forms.TableLayoutPanel advancedLayout;
    private System.Windows.Forms.Label retryLabel;
    private System.Windows.Forms.NumericUpDown retryBox;
    private System.Windows.Forms.CheckBox resetCheck;
    private System.Windows.Forms.GroupBox triggerGroup;
    private System.Windows.Forms.TableLayoutPanel triggerGridLayout;
    private System.Windows.Forms.CheckBox triggerEnabledCheck;
    private System.Windows.Forms.TextBox triggerTag;
    private System.Windows.Forms.Button triggerBrowseButton;
    private System.Windows.Forms.Label triggerTagLabel;
    private System.Windows.Forms.ComboBox triggerEdgeCombo;
    private System.Windows.Forms.TabPage filterTab;
    private System.Windows.Forms.TableLayoutPanel conditionTypeLayout;
    private System.Windows.Forms.RadioButton risingRadio;
    private System.Windows.Forms.TableLayoutPanel dataLayout;
    private LorvirixNumericUpDown sampleRateUpDown;
    private LorvirixNumericUpDown bufferUpDown;
    private System.Windows.Forms.Label sampleLabel;
    private System.Windows.Forms.CheckBox negatedCheck;
    private System.Windows.Forms.RadioButton fallingRadio;
    private System.Windows.Forms.RadioButton manualRadio;
    private System.Windows.Forms.TableLayoutPanel numericLayout;
    private LorvirixNumericUpDown manualUpDown;
    private System.Windows.Forms.Label manualLabel;
    private System.Windows.Forms.FlowLayoutPanel secondsFlow;
    private System.Windows.Forms.Label secondsCaption;
    private System.Windows.Forms.NumericUpDown secondsBox;
    private System.Windows.Forms.Label millisecondsLabel;
    private System.Windows.Forms.NumericUpDown millisecondsBox;
    private System.Windows.Forms.Label timeLabel;
    private LorvirixNumericUpDown secondsUpDown;
    private System.Windows.Forms.DateTimePicker datePicker;
    private System.Windows.Forms.Label pulseLabel;
    private System.Windows.Forms.Label dateLabel;
    private System.Windows.Forms.Label secondsLabel;
    private System.Windows.Forms.FlowLayoutPanel timeFlow;
    private System.Windows.Forms.Label hoursLabel;
    private System.Windows.Forms.NumericUpDown hoursBox;
    private System.Windows.Forms.Label minutesLabel;
    private System.Windows.Forms.NumericUpDown minutesBox;
    private System.Windows.Forms.Label unitLabel2;
    private System.Windows.Forms.CheckBox logOnceCheck;
    private LorvirixNumericUpDown pulseUpDown;
    private System.Windows.Forms.LinkLabel resetLink;
    private System.Windows.Forms.LinkLabel helpLink;
    private System.Windows.Forms.LinkLabel moreLink;
    private System.Windows.Forms.Label hintLabel;
    private System.Windows.Forms.Label noteLabel;
    private System.Windows.Forms.Label warningLabel;
    private System.Windows.Forms.TabPage advancedTab;
    private System.Windows.Forms.SplitContainer filterSplitter;
    private System.Windows.Forms.TableLayoutPanel filterLayout;
    private System.Windows.Forms.ToolStrip filterToolStrip;
    private System.Windows.Forms.ToolStripButton filterAddButton;
    private System.Windows.Forms.ToolStripButton filterRemoveButton;
    private System.Windows.Forms.TableLayoutPanel detailLayout;
    private System.Windows.Forms.CheckBox enabledCheck;
    private System.Windows.Forms.TextBox triggerNameText;
    private System.Windows.Forms.Label stopLabel;
    private System.Windows.Forms.Label stopCaptionLabel;
    private System.Windows.Forms.ComboBox triggerTypeCombo;
    private System.Windows.Forms.Label intervalCaption;
    private System.Windows.Forms.DateTimePicker intervalPicker;
    private System.Windows.Forms.Label intervalUnitLabel;
    private LorvirixNumericUpDown intervalMsUpDown;
    private System.Windows.Forms.Label intervalMsLabel;
    private System.Windows.Forms.Label addressCaption;
    private System.Windows.Forms.TextBox addressText;
    private System.Windows.Forms.Label addressHintLabel;
    private LorvirixNumericUpDown equalsUpDown;
    private System.Windows.Forms.RadioButton flagRadio;
    private System.Windows.Forms.RadioButton equalsCheck;
    private System.Windows.Forms.Panel conditionPanel;
    private System.Windows.Forms.RadioButton flagHighRadio;
    private System.Windows.Forms.RadioButton flagLowRadio;
    private System.Windows.Forms.CheckBox autoResetCheck;
    private System.Windows.Forms.RadioButton conditionalRadio;
    private System.Windows.Forms.TableLayoutPanel rangeLayout;
    private System.Windows.Forms.Label lowerCaption;
    private System.Windows.Forms.Label greaterLabel;
    private System.Windows.Forms.CheckBox greaterCheck;
    private System.Windows.Forms.CheckBox greaterEqualsCheck;
    private LorvirixNumericUpDown greaterUpDown;
    private System.Windows.Forms.CheckBox lowerCheck;
    private System.Windows.Forms.CheckBox lowerEqualsCheck;
    private LorvirixNumericUpDown lowerLimitUpDown;
    private System.Windows.Forms.Label equalsLabel;
    private System.Windows.Forms.ComboBox stopTriggerCombo;
    private System.Windows.Forms.Button browseAddressButton;
    private System.Windows.Forms.Label startLabel;
    private System.Windows.Forms.ComboBox startTriggerCombo;
    private System.Windows.Forms.CheckBox infiniteCheck;
    private System.Windows.Forms.DateTimePicker durationPicker;
    private System.Windows.Forms.Label durationCaption;
    private LorvirixNumericUpDown durationMsUpDown;
    private System.Windows.Forms.Label durationUnitLabel;
    private System.Windows.Forms.CheckBox verboseCheck;
    private System.Windows.Forms.CheckBox fileCreationCheck;
    private System.Windows.Forms.CheckBox invertedCheck;
    private System.Windows.Forms.CheckBox useRunCountCheck;
    private LorvirixNumericUpDown runCountUpDown;
    private System.Windows.Forms.Label runCountLabel;
    private System.Windows.Forms.GroupBox startGroup;
    private System.Windows.Forms.TableLayoutPanel triggerLayout;
    private System.Windows.Forms.Label addressLabel;
    private System.Windows.Forms.TextBox addressBox;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.Label unitLabel;
    private System.Windows.Forms.ComboBox unitCombo;
    private System.Windows.Forms.TextBox valueBox;
    private System.Windows.Forms.LinkLabel supportLink;
    private System.Windows.Forms.GroupBox stopGroup;
    private System.Windows.Forms.TableLayoutPanel startLayout;
    private System.Windows.Forms.Label triggerLabel;
    private System.Windows.Forms.ComboBox triggerCombo;
    private System.Windows.Forms.ComboBox typeCombo;
    private System.Windows.Forms.Label typeLabel;
    private System.Windows.Forms.TextBox triggerNameBox;
    private System.Windows.Forms.LinkLabel docsLink;
    private System.Windows.Forms.TabPage historyTab;
    private System.Windows.Forms.DataGridView historyGrid;
    private System.Windows.Forms.TabPage dataTab;
    private LorvirixDataGridView dataGrid;
    private System.Windows.Forms.ToolStrip secondaryToolStrip;
    private System.Windows.Forms.ToolStripButton deleteButton;
    private System.Windows.Forms.ToolStripSplitButton exportSplitButton;
    private System.Windows.Forms.ToolStripSeparator separatorOne;
    private System.Windows.Forms.ToolStripButton refreshButton;
    private System.Windows.Forms.ToolStripButton addButton;
    private System.Windows.Forms.ToolStripSeparator separatorTwo;
    private System.Windows.Forms.ToolStripSplitButton moreSplitButton;
    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
    private System.Windows.Forms.ToolStripSeparator separatorThree;
    private System.Windows.Forms.ToolStripButton clearButton;
    private System.Windows.Forms.ToolStripButton brandButton;
    private System.Windows.Forms.ToolStripButton deleteTriggerButton;
    private System.Windows.Forms.ToolStripButton startButton;
    private System.Windows.Forms.Timer refreshTimer;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.DataGridViewComboBoxColumn formatColumn;
    private System.Windows.Forms.DataGridViewButtonColumn moveColumn;
    private System.Windows.Forms.Timer pollTimer;
    private ChannelListPanel logModel;
    private System.Windows.Forms.DataGridViewCheckBoxColumn enabledColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
    private System.Windows.Forms.DataGridViewComboBoxColumn typeColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn lengthColumn;
    private System.Windows.Forms.DataGridViewButtonColumn deleteColumn;
    private System.Windows.Forms.BindingSource mainBindingSource;
    private VerticalListPanel triggerSelector;
    private System.Windows.Forms.DataGridViewTextBoxColumn commentColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn unitColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn minColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn maxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn scaleColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn offsetColumn;
    private System.Windows.Forms.BindingSource dataBindingSource;
    private AddressPopup fileTarget;
    private FormatPopup historyModel;
    private PlcAddressPopup tagPicker;
    private LoggerViewModel projectHandle;
}
