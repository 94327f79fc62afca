/*
 * A list panel that lays its items out vertically and uses a new LoggerPanelItem as its default
 * template.
 */
using Lorvirix.UI.WinForms;

/// <summary>
/// Shows channels stacked vertically.
/// </summary>
sealed class ChannelListPanel : ListPanel
{
  protected override ListPanelOrientation DefaultOrientation
  {
    get { return ListPanelOrientation.Vertical; }
  }

  protected override IListPanelItem DefaultTemplateItem
  {
    get { return new LoggerPanelItem(); }
  }
}
