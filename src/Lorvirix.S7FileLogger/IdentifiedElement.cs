using System;
using System.Xml.Linq;
using Lorvirix;
using Lorvirix.S7FileLogger;

/// <summary>
/// Base class for identified elements that are stored as XML.
/// </summary>
abstract partial class IdentifiedElement : IdentifiedObject
{
    #region Constructors

    protected IdentifiedElement()
    {
    }

    protected
    IdentifiedElement(XElement element)
        : this()
    {
        Initialize(element);
    }

    #endregion

    protected abstract string ElementName { get; }

    public virtual XElement ToXElement()
    {
        // A null, empty or whitespace element name falls back to the runtime type name.
        var name = ElementName?.Trim();
        if (name?.Length == 0)
            name = null;

        return new XElement(name ?? GetType().Name,
            new XAttribute(Constants.IdAttributeName, Id.ToString(Constants.GuidFormat).ToUpper()));
    }

    void Initialize(XElement element)
    {
        Guard.DenyNull(element, nameof(element), false);

        // An element with no id attribute keeps the id that the parameterless constructor
        // assigned. An id that is not a valid Guid throws.
        var attribute = element.Attribute(Constants.IdAttributeName);
        if (attribute != null)
            SetId(new Guid(attribute.Value));
    }
}
