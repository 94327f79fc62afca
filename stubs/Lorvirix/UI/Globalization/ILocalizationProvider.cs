// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Globalization;

namespace Lorvirix.Globalization
{
    /// <summary>
    /// A source of translations. Returns the translation of <paramref name="text"/> in
    /// <paramref name="culture"/>, or <paramref name="text"/> itself when it has none.
    /// </summary>
    public interface ILocalizationProvider
    {
        string Retrieve(string group, CultureInfo culture, string text);
    }
}
