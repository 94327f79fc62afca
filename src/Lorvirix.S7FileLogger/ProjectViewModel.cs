/*
 * Wraps a ProjectConfiguration for editing as a list of ChannelViewModel entries with a current
 * selection. The channels BindingList is the working list, and its ListChanged handler mirrors
 * each add, delete, move or reset into project.Devices, so both collections keep the same order.
 * Channels are added, copied or removed only while the license flag limit allows, and new names
 * get a trailing number one past the highest one in use. OpenProject and SaveProject pick files
 * through dialogs and load or save the configuration.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using S7FileLogger.Resources;
using Lorvirix;
using Lorvirix.ComponentModel;
using Lorvirix.Dialogs;
using Lorvirix.Globalization;

internal sealed class ProjectViewModel: ViewModel
{
	public const string CurrentChannelPropertyName = "CurrentChannel";

	// Feldvariablen
	private ChannelViewModel currentChannel;
	/// <summary>
	/// Every change to this list is copied into project.Devices by channels_ListChanged, so indexes
	/// in both collections match.
	/// </summary>
	private BindingList<ChannelViewModel> channels;
	private ProjectConfiguration project;

	// Konstruktor
	public ProjectViewModel(string name)
		: this()
	{
		// Abhängigkeitsprüfung
		Guard.DenyNullOrEmpty(name, R.ErrD_ArgNotEmpty_P1);

		// Hinzufügen der internen Eigenschaften
		this.project = new ProjectConfiguration(name);
	}
	public ProjectViewModel(ProjectConfiguration project)
		: this()
	{
		// Abhängigkeitsprüfung
		Guard.DenyNull(project, R.ErrD_ArgNotNull_P1, false);

		// Einstellen der internen Eigenschaften
		this.project = project;

		// Events are off while loading, because the devices are already in project.Devices and
		// ItemAdded would append each one a second time.
		this.channels.RaiseListChangedEvents = false;
		foreach (S7FileLoggerSettings channel in this.project.Devices)
		{
			this.channels.Add(new ChannelViewModel(this, channel));
		}
		this.channels.RaiseListChangedEvents = true;

		// Auswählen des erstens Kanal
		if (this.channels.Count != 0)
		{
			this.currentChannel = this.channels[0];
		}
	}
	private ProjectViewModel()
	{
		// Erzeugen der internen Instanzvariablen
		this.channels = new BindingList<ChannelViewModel>();
		// Both public constructors chain here, so the mirroring handler is attached before any
		// channel is added.
		this.channels.ListChanged += this.channels_ListChanged;
	}

	// Eigenschaften
	public ChannelViewModel CurrentChannel
	{
		get
		{
			return this.currentChannel;
		}
		set
		{
			// This compares references, so assigning the channel that is already current raises no
			// events.
			if (this.currentChannel != value)
			{
				this.RaisePropertyChanging(CurrentChannelPropertyName);

				this.currentChannel = value;

				this.RaisePropertyChanged(CurrentChannelPropertyName);
			}
		}
	}

	public BindingList<ChannelViewModel> Channels
	{
		get
		{
			return this.channels;
		}
	}

	[Category("General")]
	[DisplayName("Name")]
	[DefaultValue(null)]
	public string Name
	{
		get
		{
			return this.project.ProjectName;
		}
		set
		{
			// Bereinigung
			value = StringHelper.TrimToNull(value);

			// Name geändert?
			if (this.project.ProjectName != value)
			{
				// TrimToNull turns a blank input into null. A null name records an error on "Name"
				// and leaves ProjectName unchanged.
				if (value.IsNullOrEmpty())
				{
					this.SetError("Name", R.ErrD_Name);
					return;
				}
				this.ClearError("Name");

				this.RaisePropertyChanging("Name");

				// Namen umbenennen
				this.project.ProjectName = value;

				// Änderung bekanntmachen
				this.RaisePropertyChanged("Name");
			}
		}
	}

	[Browsable(false)]
	[Bindable(false)]
	public ProjectConfiguration Project
	{
		get
		{
			return this.project;
		}
	}

	// Fabriken
	public static ProjectViewModel OpenProject(string filename, string initialFilename)
	{
		// Rückgabe
		ProjectViewModel retval = null;

		// Grundüberprüfung des Dateinamens
		if (filename.IsNullOrEmpty() || !File.Exists(filename))
		{
			// Dateidialog einrichten
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.AddExtension = true;
			dlg.AutoUpgradeEnabled = true;
			dlg.CheckFileExists = true;
			dlg.DefaultExt = "*.7fl";
			dlg.Filter = LocalizationManager.Localize("DlgFN_ProjectOpen", null);
			dlg.Title = LocalizationManager.Localize("DlgTitl_ProjectOpen", null);

			// Prüfen, ob Ausgangspfad benötigt wird
			if (!initialFilename.IsNullOrEmpty())
			{
				dlg.InitialDirectory = Path.GetDirectoryName(initialFilename);
				dlg.FileName = Path.GetFileName(initialFilename);
				dlg.RestoreDirectory = true;
			}

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				filename = dlg.FileName;
			}
			else
			{
				// A cancelled dialog opens nothing, also when the given path no longer exists.
				filename = null;
			}
		}

		// If loading fails with one of the listed exception types, a warning is shown and null is
		// returned. Other exceptions propagate.
		if (!filename.IsNullOrEmpty())
		{
			try
			{
				retval = new ProjectViewModel(ProjectConfiguration.Load(filename));
			}
			catch (Exception e) when (e is NotSupportedException || e is IOException || e is UnauthorizedAccessException || e is XmlException)
			{
				MessageDialog.ShowWarning(R.ErrE_ProjectOpen);
			}
		}

		// Rückgabe
		return retval;
	}

	// Methoden
	public void AddChannel()
	{
		// AllowNew follows the limit. For example, with a limit of 4 and 4 channels, canAdd is
		// false and nothing is added.
		bool canAdd = this.channels.Count < LicenseLimits.GetFlagLimit();
		this.channels.AllowNew = canAdd;
		if (canAdd)
		{
			// Neue Einstellungen generieren
			string baseName = LocalizationManager.Localize(R.CapN_NewChannel, null);
			// The prefix is used to scan existing names, and baseName is used as a format pattern
			// that receives the free number.
			string prefix = LocalizationManager.Localize("CapN_NewChannelPrefix", null);

			// Bestimmen des ersten freien Schlüssels
			int idx = this.GetIndex(prefix);

			// Hinzufügen des neuen Kanals zur Kanalsammlung.
			ChannelViewModel channel = new ChannelViewModel(this, StringHelper.Format(baseName, idx));
			this.channels.Add(channel);
			this.CurrentChannel = channel;
		}
	}

	public void CopyChannel()
	{
		bool canAdd = this.channels.Count < LicenseLimits.GetFlagLimit();
		this.channels.AllowNew = canAdd;
		// With no current channel there is nothing to copy.
		if (canAdd && this.currentChannel != null)
		{
			// Generieren eines neuen Anzeigenamens basierend aus dem aktuellen Namen, Trennung des Nutzdaten-Teils
			string baseName = this.currentChannel.Name;
			// Only the text before the last space is kept. "Pump 2" becomes "Pump", and with "Pump
			// 2" as the highest match the copy is named "Pump 3". A name without a space stays
			// whole, so "Pump" gives "Pump 1".
			int separator = baseName.LastIndexOf(' ');
			if (separator != -1)
			{
				baseName = baseName.Substring(0, separator);
			}

			// Bestimmen des ersten freien Schlüssels
			int idx = this.GetIndex(baseName);

			// Hinzufügen des neuen Kanals zur Kanalsammlung.
			ChannelViewModel channel = new ChannelViewModel(this,
				StringHelper.Format("{0} {1}", baseName, idx));
			// The settings are copied before Add, so the ItemAdded handler sees the filled
			// channel.
			channel.CopyFrom(this.currentChannel);
			this.channels.Add(channel);
			this.CurrentChannel = channel;
		}
	}

	public void RemoveChannel()
	{
		int idx = this.channels.IndexOf(this.currentChannel);
		if (idx != -1)
		{
			this.channels.RemoveAt(idx);

			// The selection moves to the item that slid into the removed slot. If the last item
			// was removed, the previous item is selected, and an empty list selects null. For
			// example, removing index 2 of 3 selects index 1.
			if (idx < this.channels.Count)
			{
				this.CurrentChannel = this.channels[idx];
			}
			else if (idx >= this.channels.Count && this.channels.Count != 0)
			{
				idx = idx - 1;
				this.CurrentChannel = this.channels[idx];
			}
			else
			{
				this.CurrentChannel = null;
			}
		}
	}

	/// <summary>
	/// A file dialog is shown for save-as or when no path exists yet. Cancelling it returns without
	/// saving. Otherwise the project is renamed after the chosen file, so "Plant.7fl" gives
	/// "Plant".
	/// </summary>
	public void SaveProject(bool saveAs)
	{
		// Speichern auf dem Dateisystem
		if (saveAs || this.project.FilePath.IsNullOrEmpty())
		{
			// Anzeigen des Speichern-Dialogs
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.AddExtension = true;
			dlg.AutoUpgradeEnabled = true;
			dlg.DefaultExt = "*.7fl";
			dlg.FileName = this.Name;
			dlg.Filter = LocalizationManager.Localize("DlgFN_ProjectOpen", null);
			dlg.OverwritePrompt = true;
			dlg.Title = LocalizationManager.Localize("DlgTitl_ProjectSave", null);
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			this.Name = Path.GetFileNameWithoutExtension(dlg.FileName);

			this.project.Save(dlg.FileName);
		}
		else
		{
			// Speichern an den bestehenden Speicherort
			this.project.Save(this.project.FilePath);
		}
	}

	// Zeichenkette
	public override string ToString()
	{
		// Sofortige Rückgabeprüfung: Name erzwingen falls vorhanden
		if (!this.project.ProjectName.IsNullOrEmpty())
		{
			return this.project.ProjectName;
		}

		// Standard-Verhalten
		return base.ToString();
	}

	// Hilfemethoden
	private int GetNumber(ChannelViewModel channel)
	{
		return this.GetNumber(channel.Name);
	}
	/// <summary>
	/// The prefix match ignores case. Names whose tail is not a number give -1 and never raise the
	/// result, so the result is at least 1. Because only the prefix is checked, "Pumpstation 5"
	/// also counts for "Pump" and gives 6.
	/// </summary>
	private int GetIndex(string prefix)
	{
		// Rückgabe
		int index = 1;

		foreach (ChannelViewModel channel in this.channels)
		{
			// Anzeigenamen des Kanals abrufen
			string channelName = channel.Name;

			if (!channelName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}

			// Zahlenanteil extrahieren
			int number = this.GetNumber(channelName);
			if (number >= index)
			{
				index = number + 1;
			}
		}

		// Rückgabe
		return index;
	}
	/// <summary>
	/// Parses the text after the last space. "Channel 12" gives 12, while "Channel" and "Channel x"
	/// give -1.
	/// </summary>
	private int GetNumber(string name)
	{
		// Rückgabe
		int index = -1;

		int separator = name.LastIndexOf(' ');
		if (separator != -1)
		{
			// Versuch, ggf eine Nummer zu extrahieren
			int number;
			if (int.TryParse(name.Substring(separator + 1), out number))
			{
				index = number;
			}
		}

		// Rückgabe
		return index;
	}

	/// <summary>
	/// Reset rebuilds Devices from the channels in order and passes the SynchronizingObject to each
	/// channel and its variables. ItemAdded does the same for one channel and appends its settings.
	/// ItemDeleted and ItemMoved apply the same index changes to Devices. Other change types are
	/// ignored.
	/// </summary>
	private void channels_ListChanged(object sender, ListChangedEventArgs e)
	{
		var devices = this.project.Devices;

		if (e.ListChangedType == ListChangedType.Reset)
		{
			devices.Clear();
			ISynchronizeInvoke synchronization = this.SynchronizingObject;
			foreach (ChannelViewModel channel in this.channels)
			{
				channel.SynchronizingObject = synchronization;
				foreach (VariableViewModel variable in channel.Variables)
				{
					variable.SynchronizingObject = synchronization;
				}

				devices.Add(channel.Channel);
			}
		}
		else if (e.ListChangedType == ListChangedType.ItemAdded)
		{
			ISynchronizeInvoke synchronization = this.SynchronizingObject;
			ChannelViewModel channel = this.channels[e.NewIndex];
			channel.SynchronizingObject = synchronization;
			foreach (VariableViewModel variable in channel.Variables)
			{
				variable.SynchronizingObject = synchronization;
			}
			devices.Add(channel.Channel);
		}
		else if (e.ListChangedType == ListChangedType.ItemDeleted)
		{
			devices.RemoveAt(e.NewIndex);
		}
		else if (e.ListChangedType == ListChangedType.ItemMoved)
		{
			devices.RemoveAt(e.OldIndex);
			devices.Insert(e.NewIndex, this.channels[e.NewIndex].Channel);
		}
	}
}
