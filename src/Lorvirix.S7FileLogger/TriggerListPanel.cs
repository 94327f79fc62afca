using Lorvirix.UI.WinForms;

/// <summary>
/// Shows triggers stacked vertically.
/// </summary>
sealed class TriggerListPanel : ListPanel
{
  protected override ListPanelOrientation DefaultOrientation
  {
    get { return ListPanelOrientation.Vertical; }
  }

  protected override IListPanelItem DefaultTemplateItem
  {
    // Each read returns a new template item.
    get { return new LoggerPanelItem(); }
  }
}
