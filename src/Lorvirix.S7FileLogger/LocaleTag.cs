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

    /// <summary>
    /// Takes the culture by name; a name that no installed culture has (the text table's own tag
    /// names) gives a culture known only by that name.
    /// </summary>
    public LocaleTag(string culture, string label)
        : this(GetCulture(culture), label)
    {
    }

    private static CultureInfo GetCulture(string name)
    {
        try
        {
            return CultureInfo.GetCultureInfo(name);
        }
        catch (CultureNotFoundException)
        {
            return new NamedCulture(name);
        }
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

    /// <summary>
    /// A culture with the invariant formats whose identity is its name alone.
    /// </summary>
    private sealed class NamedCulture : CultureInfo
    {
        private string name;

        public NamedCulture(string name)
            : base(string.Empty)
        {
            this.name = name;
        }

        public override string Name
        { get { return this.name; } }

        public override string DisplayName
        { get { return this.name; } }

        public override bool Equals(object value)
        {
            NamedCulture other = value as NamedCulture;
            return other != null && other.name == this.name;
        }

        public override int GetHashCode()
        {
            return this.name.GetHashCode();
        }
    }
}
