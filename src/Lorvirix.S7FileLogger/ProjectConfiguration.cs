using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Globalization;

using System;
using System.IO;
using System.Xml.Linq;

/// <summary>
/// Represents a logging configuration document that is an external XML file of version 2.0 or 2.1.
/// </summary>
internal sealed class ProjectConfiguration : IdentifiedElement
{
	#region Fields

	private ChannelSettingsList devices;
	private string filePath;

	private string projectName;

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new <see cref="ProjectConfiguration"/> instance that is a new configuration document.
	/// </summary>
	/// <param name="projectName">The project name of the new configuration document.</param>
	public ProjectConfiguration(string projectName)
	{
		Initialize(projectName);
	}

	private ProjectConfiguration(XElement element) : base(element)
	{
		Initialize(element);
	}

	#endregion

	#region Properties

	private static string RootElementName
	{
		// Names are looked up by numeric key at run time; changing a key changes the XML names
		// read and written.
		get { return StartupVerifier.GetString(-867734083); }
	}

	private static string VersionAttributeName
	{
		get { return StartupVerifier.GetString(-867721302); }
	}

	private static string ProjectNameAttributeName
	{
		get { return StartupVerifier.GetString(-867731121); }
	}

	private static string FileVersion
	{
		get { return StartupVerifier.GetString(-867721378); }
	}

	private static string PoolingAttributeName
	{
		get { return StartupVerifier.GetString(-867721392); }
	}

	private static string DevicesElementName
	{
		get { return StartupVerifier.GetString(-867735879); }
	}

	/// <summary>
	/// Gets a collection of devices from the logging configuration document.
	/// </summary>
	/// <value>A collection of devices.</value>
	public ChannelSettingsList Devices
	{
		get
		{
			return devices;
		}
	}

	/// <summary>
	/// Gets or sets the project name of the logging configuration document.
	/// </summary>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="value"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="ArgumentException">
	/// <paramref name="value"/> is the empty string ("").
	/// </exception>
	/// <value>The project name.</value>
	public string ProjectName
	{
		get
		{
			return projectName;
		}
		set
		{
			Guard.DenyNullOrEmpty(value, "value");

			projectName = value.Trim();
		}
	}

	public string FilePath
	{
		get
		{
			return filePath;
		}
	}

	/// <summary>
	/// Gets a value determining whether the configuration document is the project file of the running service.
	/// </summary>
	/// <value><see langword="true"/> if the configuration document is the project file of the running service, otherwise <see langword="false"/>.</value>
	public bool IsCurrentProject
	{
		get
		{
			if (String.IsNullOrEmpty(filePath)) {
				return false;
			}

			string currentFilePath = RegistrySettings.LoadMachine().ProjectFilePath;

			if (String.IsNullOrEmpty(currentFilePath)) {
				return false;
			}

			if (! ServiceLauncher.IsRunning) {
				return false;
			}

			return String.Equals(filePath, currentFilePath, StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// This writes a static setting on PlcDeviceConnection, so it affects every connection in the
	/// process, not just this project.
	/// </summary>
	public bool UsePool
	{
		get
		{
			return PlcDeviceConnection.UsePool;
		}
		set
		{
			PlcDeviceConnection.UsePool = value;
		}
	}

	protected override string ElementName
	{
		get
		{
			return RootElementName;
		}
	}

	#endregion

	#region Methods

	/// <exception cref="ArgumentNullException">
	/// <paramref name="fileName"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="DirectoryNotFoundException">
	/// The directory specified by <paramref name="fileName"/> is invalid (for example, it is on an unmapped drive).
	/// </exception>
	/// <exception cref="FileNotFoundException">The specified file does not exist.</exception>
	/// <exception cref="NotSupportedException">The file version is not supported.</exception>
	public static ProjectConfiguration Load(string fileName)
	{
		ProjectConfiguration result = null;

		ObservableSettings.GetInstance().SetLabel(StringHelper.Format(LocalizationManager.Localize("Loading file: {0}", null), new object[] { Path.GetFileNameWithoutExtension(fileName) }));

		try {
			XElement element = XDocument.Load(fileName).Element(RootElementName);
			Version version;

			// Only versions 2.0 through 2.1 inclusive are accepted; 2.1.1 compares above 2.1 and is
			// rejected, as is a version text that does not parse or a missing root or version attribute.
			if (!Version.TryParse(element?.Attribute(VersionAttributeName)?.Value, out version) || version < new Version(2, 0) || version > new Version(2, 1)) {
				throw new NotSupportedException();
			}

			result = new ProjectConfiguration(element);
			result.filePath = fileName;
		} finally {
			// Also on an exception, so the progress label set above does not stay visible.
			ObservableSettings.GetInstance().Reset();
		}

		return result;
	}

	public void Save(string fileName)
	{
		ObservableSettings.GetInstance().SetLabel(StringHelper.Format("Saving file: {0}", new object[] { Path.GetFileNameWithoutExtension(fileName) }));

		XDocument xdocument = new XDocument(new object[] { ToXElement() });
		xdocument.Save(fileName);

		filePath = fileName;

		ObservableSettings.GetInstance().Reset();
	}

	public override XElement ToXElement()
	{
		XElement result = base.ToXElement();

		result.Add(new XAttribute(ProjectNameAttributeName, projectName), new XAttribute(VersionAttributeName, FileVersion));

		// The pooling attribute is written only when true, and Initialize reads it with the
		// current value as default, so an absent attribute keeps whatever pooling state was
		// already set.
		if (UsePool) {
			result.Add(new XAttribute(PoolingAttributeName, UsePool));
		}

		XElement setsElement = new XElement(DevicesElementName);

		foreach (S7FileLoggerSettings device in devices) {
			setsElement.Add(device.ToXElement());
		}

		result.Add(setsElement);

		return result;
	}

	private void Initialize(XElement element)
	{
		// This resets UsePool to false before the attribute is read, so the loaded file decides
		// pooling, not a previously loaded project.
		Initialize(element.Attribute(ProjectNameAttributeName).Value);
		UsePool = element.AttributeValue(PoolingAttributeName, UsePool);

		foreach (XElement setElement in element.Element(DevicesElementName).Elements()) {
			devices.Add(new S7FileLoggerSettings(this, setElement));
		}
	}

	private void Initialize(string projectName)
	{
		// Whitespace-only names become null and are rejected by the guard; stored names are always
		// trimmed.
		projectName = StringHelper.TrimToNull(projectName);

		Guard.DenyNullOrEmpty(projectName, "connectionSettingsProvider00");

		this.projectName = projectName;
		devices = new ChannelSettingsList();
		UsePool = false;
	}

	#endregion
}
