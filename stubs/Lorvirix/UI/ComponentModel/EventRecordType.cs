// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
namespace Lorvirix.ComponentModel
{
    /// <summary>Severity of an event record.</summary>
    public enum EventRecordType
    {
        Information = 0,
        Warning,
        Error
    }
}
