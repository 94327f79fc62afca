internal sealed partial class RegistrySettings : Lorvirix.Configuration.RegistryBase {
    /// <summary>
    /// User-hive settings created on the first GetInstance call and shared by later calls.
    /// </summary>
    private static RegistrySettings instance;

    private RegistrySettings(Microsoft.Win32.RegistryHive hive, string keyPath) : base(hive, keyPath) {
    }

    public static RegistrySettings GetInstance() {
        if (instance == null) {
            instance = LoadUser();
        }
        return instance;
    }

    [Lorvirix.Configuration.RegistryValue]
    public string ProjectFilePath {
        get {
            // The stored value is cast to string, so null passes but a value of another type
            // throws InvalidCastException.
            return (string)base[StartupVerifier.app(-867717339)];
        }
        set {
            base[StartupVerifier.app(-867717339)] = value;
        }
    }

    public static RegistrySettings LoadMachine() {
        // Each Load method builds a new object for its hive and reads it at once; only the user
        // result is kept, through GetInstance.
        RegistrySettings settings = new RegistrySettings(Microsoft.Win32.RegistryHive.LocalMachine, StartupVerifier.app(-867717465));
        settings.Load();
        return settings;
    }

    public static RegistrySettings LoadUser() {
        RegistrySettings settings = new RegistrySettings(Microsoft.Win32.RegistryHive.CurrentUser, StartupVerifier.app(-867717535));
        settings.Load();
        return settings;
    }
}
