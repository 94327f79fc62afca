namespace S7FileLogger.Resources
{
    /// <summary>
    /// Texts of the project's messages and captions.
    /// </summary>
    internal static class R
    {
        public const string CapN_NewChannel = "Logger {0}";
        public const string ErrD_ArgNotEmpty_P1 = "name";
        public const string ErrD_ArgNotNull_P1 = "project";
        public const string ErrD_DatatypeVar = "value";
        public const string ErrD_Name = "The name must not be empty.";
        public const string ErrE_ProjectOpen = "The project file could not be opened.";
    }
}
