using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Lorvirix.S7FileLogger
{
    /// <summary>
    /// The user's settings of the program (language, event log, main window, recent projects),
    /// kept as an XML file in the user's application data folder.
    /// </summary>
    public sealed class ApplicationSettings
    {
        private static ApplicationSettings current;

        public ApplicationSettings()
        {
            this.MainViewWindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The settings of the current user, loaded on first use.
        /// </summary>
        public static ApplicationSettings Current
        {
            get
            {
                if (current == null)
                {
                    current = Load();
                }
                return current;
            }
        }

        /// <summary>
        /// The file the settings are kept in.
        /// </summary>
        private static string FilePath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(Path.Combine(Path.Combine(folder, "ExampleVendor"), "S7FileLogger"), "ApplicationSettings.xml");
            }
        }

        /// <summary>
        /// The culture name of the user interface; null or empty keeps the default language.
        /// </summary>
        public string Language { get; set; }

        public EventLogTarget EventLogTarget { get; set; }

        public string EventLogDirectoryPath { get; set; }

        public Point MainViewLocation { get; set; }

        public Size MainViewSize { get; set; }

        public FormWindowState MainViewWindowState { get; set; }

        public string[] RecentProjectFilePaths { get; set; }

        public string RecentProjectFilePath { get; set; }

        public void Save()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(ApplicationSettings)).Serialize(writer, this);
            }
        }

        private static ApplicationSettings Load()
        {
            string path = FilePath;
            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    return (ApplicationSettings)new XmlSerializer(typeof(ApplicationSettings)).Deserialize(reader);
                }
            }
            return new ApplicationSettings();
        }
    }
}
