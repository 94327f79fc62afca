using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.S7FileLogger;
using Xunit;

// The main window built and driven through one channel's start and stop.
[Collection("UiParts")]
public class MainWindowTests
{
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    private static bool WaitFor(Func<bool> condition, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            if (condition())
                return true;
            Thread.Sleep(100);
        }
        return condition();
    }

    // Opens the main window on a thread of its own and waits until it is shown.
    private static ProjectView OpenWindow(out Thread ui)
    {
        // The window reads its settings through the root application.
        if (!(LorvirixApplication.Root is MainApplication))
            new MainApplication();

        ProjectView view = null;
        Exception failure = null;
        ManualResetEvent shown = new ManualResetEvent(false);
        ui = new Thread(() =>
        {
            try
            {
                view = new ProjectView();
                view.Shown += (sender, e) => shown.Set();
                System.Windows.Forms.Application.Run(view);
            }
            catch (Exception e)
            {
                failure = e;
                shown.Set();
            }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(shown.WaitOne(TimeSpan.FromSeconds(60)), "the window did not open");
        Assert.Null(failure);
        return view;
    }

    // Runs a test on the shown main window, then closes the window and checks that it closed.
    private static void WithWindow(Action<ProjectView> test)
    {
        Thread ui;
        ProjectView view = OpenWindow(out ui);
        try
        {
            test(view);
        }
        finally
        {
            view.Invoke(new Action(view.Close));
            ui.Join(TimeSpan.FromSeconds(30));
        }
        Assert.False(ui.IsAlive, "the window did not close");
    }

    [Fact]
    public void WindowStartsAndStopsOneChannel()
    {
        string directory = Path.Combine(Path.GetTempPath(), "S7FileLoggerWindow" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(directory);

        Thread ui;
        ProjectView view = OpenWindow(out ui);
        try
        {
            // Mono lays a tool strip text box out at its given width.
            Assert.True(Field<ToolStripTextBox>(view, "searchBox").Width > 0, "the find box has no width");

            LoggerViewModel handle = Field<LoggerViewModel>(view, "projectHandle");
            ChannelViewModel channel = null;
            view.Invoke(new Action(() =>
            {
                // A new project with one channel, one variable and an interval trigger.
                handle.CreateNewProject();
                handle.Project.AddChannel();
                channel = handle.Project.CurrentChannel;
                channel.DirectoryPath = directory;
                // The variable goes into the list the shown grid is bound to (its first row
                // while the new-row line is current: Mono's grid must cope).
                Assert.Same(channel.Variables, Field<BindingSource>(view, "mainBindingSource").DataSource);
                channel.AddVariable();
                Lorvirix.UI.WinForms.LorvirixDataGridView grid = Field<Lorvirix.UI.WinForms.LorvirixDataGridView>(view, "mainGrid");
                Assert.Equal(2, grid.Rows.Count);

                // A name typed into the grid's new-row line becomes a variable in a row of its
                // own, followed by a new empty new-row line.
                Field<TabControl>(view, "mainTabs").SelectedTab = Field<TabPage>(view, "triggerTab");
                grid.CurrentCell = grid[1, grid.NewRowIndex];
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EditingControl.Text = "Typed";
                Assert.True(grid.EndEdit());
                Assert.Equal(2, channel.Variables.Count);
                Assert.Equal("Typed", channel.Variables[1].Name);
                Assert.Same(channel.Variables[1], grid.Rows[1].DataBoundItem);
                Assert.Equal(3, grid.Rows.Count);
                channel.AddTrigger();
                channel.CurrentTrigger.Type = TriggerType.Interval;
                channel.CurrentTrigger.IntervalInMilliseconds = 200;
            }));
            Assert.NotNull(channel);
            Assert.Equal(2, channel.Variables.Count);

            // Start all (virtual PLC) from its menu item.
            view.Invoke(new Action(() => Field<ToolStripMenuItem>(view, "pasteMenuItem").PerformClick()));
            Assert.True(WaitFor(() => channel.IsLogging, 30), "the channel did not start");
            Assert.True(WaitFor(() => channel.Records.Count > 0, 30), "no records were shown");
            Assert.True(WaitFor(() => Directory.GetFiles(directory, "*.csv", SearchOption.AllDirectories)
                .Any(f => new FileInfo(f).Length > 0), 30), "no CSV file was written");

            // Stop all.
            view.Invoke(new Action(() => Field<ToolStripButton>(view, "clearButton").PerformClick()));
            Assert.True(WaitFor(() => !channel.IsLogging, 30), "the channel did not stop");
        }
        finally
        {
            if (view != null && view.IsHandleCreated)
                view.Invoke(new Action(view.Close));
            ui.Join(TimeSpan.FromSeconds(30));
            try
            {
                Directory.Delete(directory, true);
            }
            catch (IOException)
            {
            }
        }
        Assert.False(ui.IsAlive, "the window did not close");
    }

    [Fact]
    public void SwitchingLoggersKeepsTheWindow()
    {
        WithWindow(view =>
        {
            view.Invoke(new Action(() =>
            {
                LoggerViewModel handle = Field<LoggerViewModel>(view, "projectHandle");
                handle.CreateNewProject();
                handle.Project.AddChannel();
                ChannelViewModel one = handle.Project.CurrentChannel;
                one.AddVariable();
                handle.Project.AddChannel();
                for (int i = 0; i < 3; i++)
                    handle.Project.CurrentChannel.AddVariable();
                Field<TabControl>(view, "mainTabs").SelectedTab = Field<TabPage>(view, "triggerTab");
                Lorvirix.UI.WinForms.LorvirixDataGridView grid = Field<Lorvirix.UI.WinForms.LorvirixDataGridView>(view, "mainGrid");

                // The current row, the third variable's, is not in the other logger's list.
                grid.CurrentCell = grid[1, 2];
                handle.Project.CurrentChannel = one;
                Assert.Equal(2, grid.Rows.Count);
            }));
        });
    }

    [Fact]
    public void ALoggersDeleteButtonRemovesThatLogger()
    {
        WithWindow(view =>
        {
            view.Invoke(new Action(() =>
            {
                LoggerViewModel handle = Field<LoggerViewModel>(view, "projectHandle");
                handle.CreateNewProject();
                handle.Project.AddChannel();
                ChannelViewModel one = handle.Project.CurrentChannel;
                handle.Project.AddChannel();
                ChannelViewModel two = handle.Project.CurrentChannel;
                LoggerPanelItem item = Field<ChannelListPanel>(view, "logModel").Items.OfType<LoggerPanelItem>().Single(i => i.Value == one);
                Field<Button>(item, "_serviceDelete").PerformClick();
                Assert.Equal(new[] { two }, handle.Project.Channels);
            }));
        });
    }

    [Fact]
    public void SettingsDialogAppliesThePoolingOnOkOnly()
    {
        WithWindow(view =>
        {
            ProjectViewModel project = null;
            view.Invoke(new Action(() =>
            {
                Field<LoggerViewModel>(view, "projectHandle").CreateNewProject();
                project = Field<LoggerViewModel>(view, "projectHandle").Project;
            }));
            bool usePool = project.Project.UsePool;
            MethodInfo edit = typeof(ProjectView).GetMethod("EditProjectSettings", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (string button in new[] { "cancelButton", "saveButton" })
            {
                ManualResetEvent edited = new ManualResetEvent(false);
                view.BeginInvoke(new Action(() => { edit.Invoke(view, null); edited.Set(); }));
                Form dialog = null;
                Assert.True(WaitFor(() =>
                {
                    try
                    {
                        dialog = System.Windows.Forms.Application.OpenForms.OfType<ServiceSettingsForm>().FirstOrDefault(f => f.Visible);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    return dialog != null;
                }, 30), "the settings did not open");
                dialog.Invoke(new Action(() =>
                {
                    // The hint shows its own text with the installation state.
                    Assert.StartsWith("Runs a local service instance. ", Field<Label>(dialog, "hintLabel").Text);
                    Field<CheckBox>(dialog, "enablePoolingCheckBox").Checked = !usePool;
                    Field<Button>(dialog, button).PerformClick();
                }));
                Assert.True(edited.WaitOne(TimeSpan.FromSeconds(30)), "the settings did not close");
                Assert.Equal(button == "saveButton" ? !usePool : usePool, project.Project.UsePool);
            }
        });
    }

    [Fact]
    public void RecordRowsSkipTheColumnsOfDisabledVariables()
    {
        WithWindow(view =>
        {
            view.Invoke(new Action(() =>
            {
                LoggerViewModel handle = Field<LoggerViewModel>(view, "projectHandle");
                handle.CreateNewProject();
                handle.Project.AddChannel();
                ChannelViewModel channel = handle.Project.CurrentChannel;
                for (int i = 0; i < 4; i++)
                    channel.AddVariable();
                channel.Variables[1].IsEnabled = false;

                // A record holds the enabled variables only.
                LoggedVariable[] enabled = channel.Variables.Where(v => v.IsEnabled).Select(v => v.Variable).ToArray();
                PlcVariableCollection record = new PlcVariableCollection(new PlcDeviceHost(), enabled, new object[] { true, false, true });
                channel.Records.Add(record);
                DataGridViewRow row = Field<DataGridView>(view, "historyGrid").Rows[0];
                Assert.Equal(record.GetItem(1).GetFormattedValue(), row.Cells[3].Value);
                Assert.Equal(record.GetItem(2).GetFormattedValue(), row.Cells[4].Value);
            }));
        });
    }

    [Fact]
    public void RecentFilesMenuKeepsTheListsOrder()
    {
        WithWindow(view =>
        {
            view.Invoke(new Action(() =>
            {
                BindingList<string> paths = Field<LoggerViewModel>(view, "projectHandle").RecentProjectFilePaths;
                ToolStripItemCollection items = Field<ToolStripSplitButton>(view, "exportSplitButton").DropDownItems;
                paths.Add("/tmp/second.7fl");
                paths.Insert(0, "/tmp/first.7fl");
                Assert.Equal(paths, items.Cast<ToolStripItem>().Select(i => (string)i.Tag));
            }));
        });
    }

    [Fact]
    public void AnUnreadableRecentProjectIsWarnedOfAndANewProjectStarts()
    {
        if (!(LorvirixApplication.Root is MainApplication))
            new MainApplication();
        // A file as the program saves it: its version is the hidden text, which does not parse.
        string path = Path.Combine(Path.GetTempPath(), "S7FileLoggerRecent" + Guid.NewGuid().ToString("N") + ".7fl");
        new ProjectConfiguration("Plant").Save(path);
        ApplicationSettings settings = ((MainApplication)LorvirixApplication.Root).Settings;
        settings.RecentProjectFilePath = path;

        // The warning box comes up while the window is shown and is answered here.
        bool warned = false;
        Thread dismiss = new Thread(() => warned = WaitFor(() =>
        {
            try
            {
                Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is ProjectView) && f.IsHandleCreated);
                if (box != null)
                    box.Invoke(new Action(box.Close));
                return box != null;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }, 60));
        dismiss.Start();
        Thread ui;
        ProjectView view = OpenWindow(out ui);
        try
        {
            dismiss.Join();
            Assert.True(warned, "no warning was shown");
            ProjectViewModel project = Field<LoggerViewModel>(view, "projectHandle").Project;
            Assert.NotNull(project);
            Assert.Null(project.Project.FilePath);
        }
        finally
        {
            settings.RecentProjectFilePath = null;
            view.Invoke(new Action(view.Close));
            ui.Join(TimeSpan.FromSeconds(30));
            File.Delete(path);
        }
    }

    [Fact]
    public void ADamagedProjectFileIsWarnedOfAndOpensNothing()
    {
        if (!(LorvirixApplication.Root is MainApplication))
            new MainApplication();
        string path = Path.Combine(Path.GetTempPath(), "S7FileLoggerDamaged" + Guid.NewGuid().ToString("N") + ".7fl");

        // The warning box is answered here, once for a file that is no XML and once for XML
        // without the project's root.
        int closed = 0;
        Thread dismiss = new Thread(() => WaitFor(() =>
        {
            try
            {
                Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && f.Visible);
                if (box != null)
                {
                    box.Invoke(new Action(box.Close));
                    closed++;
                }
            }
            catch (InvalidOperationException)
            {
            }
            return closed == 2;
        }, 60));
        dismiss.Start();
        try
        {
            foreach (string text in new[] { "not a project", "<other />" })
            {
                File.WriteAllText(path, text);
                Assert.Null(ProjectViewModel.OpenProject(path, null));
            }
        }
        finally
        {
            dismiss.Join();
            File.Delete(path);
        }
        Assert.Equal(2, closed);
    }
}
