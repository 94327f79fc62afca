using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvirix;
using Lorvirix.Globalization;

/// <summary>
/// Localization provider that looks up translations in record sets.
/// </summary>
public sealed class LocalizationProvider : ILocalizationProvider
{
	#region Fields

	private ItemCollection sources;

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new <see cref="LocalizationProvider"/> instance.
	/// </summary>
	/// <param name="sets">A collection of localization sets that makes up the localization.</param>
	public LocalizationProvider(IEnumerable<RecordSet> sets)
	{
		Guard.DenyNull(sets, "sets", false);

		sources = new ItemCollection();

		CollectionHelper.AddRange(sources, sets);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Gets the localization sets that belong to the object.
	/// </summary>
	/// <returns>The localization sets.</returns>
	public ItemCollection GetSources()
	{
		return sources;
	}

	/// <summary>
	/// The first set holding a matching entry with a translation for toCulture wins; an entry
	/// matches by name or by description. When nothing matches, fallback itself is returned
	/// untranslated.
	/// </summary>
	public string Retrieve(string fromCulture, CultureInfo toCulture, string fallback)
	{
		SectionCollection localizationEntries;

		Guard.DenyNull(toCulture, "toCulture", false);

		foreach (RecordSet set in sources)
		{
			localizationEntries = set.GetItems();

			if (localizationEntries.Contains(fromCulture)) {
				foreach (NamedVariableSet localizationEntry in localizationEntries[fromCulture].GetEntries()) {
					if (localizationEntry.GetName() == fallback || localizationEntry.GetDescription() == fallback) {
						ItemList translations = localizationEntry.GetItems();

						if (translations.Contains(toCulture)) {
							return translations[toCulture].Label;
						}
					}
				}
			}
		}

		return fallback;
	}

	#endregion
}
