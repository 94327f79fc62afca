using System.Globalization;
using Lorvirix;

/// <summary>
/// Immutable pairing of a culture with a display label; both are required and rejected when null.
/// </summary>
public sealed class LocaleTag
{
    private CultureInfo culture;
    private string label;

    public LocaleTag(CultureInfo culture, string label)
    {
        Guard.DenyNull(culture, "culture", false);
        Guard.DenyNull(label, "label", false);

        this.culture = culture;
        this.label = label;
    }

    public CultureInfo Culture
    { get { return this.culture; } }

    public string Label
    { get { return this.label; } }

    public override string ToString()
    {
        // Renders as "culture: label", e.g. "de-DE: Deutsch".
        return StringHelper.Format("{0}: {1}", this.culture, this.label);
    }
}
