/*
 * List panel laid out vertically; each read of its default template item creates a new
 * ServiceItemPanel.
 */
using Lorvirix.UI.WinForms;

internal sealed class VerticalListPanel : ListPanel
{
    protected override ListPanelOrientation DefaultOrientation
    {
        get { return ListPanelOrientation.Vertical; }
    }

    protected override IListPanelItem DefaultTemplateItem
    {
        get { return new ServiceItemPanel(); }
    }
}
