/// <summary>
/// Keyed collection of trigger configurations looked up by their Id; a null item is rejected when
/// its key is taken.
/// </summary>
internal sealed class IdentifiedCollection : System.Collections.ObjectModel.KeyedCollection<System.Guid, TriggerConfig> {
    protected override System.Guid GetKeyForItem(TriggerConfig item) {
        Lorvirix.Guard.DenyNull(item, StartupVerifier.app(-867750269), false);
        return item.Id;
    }
}
