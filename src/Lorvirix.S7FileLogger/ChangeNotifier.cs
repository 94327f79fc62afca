/// <summary>
/// Abstract base that keeps one changed event behind add and remove methods. Refresh defers to the
/// subclass's OnRefresh. RaiseChanged fires the event with empty arguments through the overridable
/// OnChanged. ValueEventArgs carries a single value of any type.
/// </summary>
internal abstract class ChangeNotifier : ObservedItem {
    private event System.EventHandler changed;

    protected abstract void OnRefresh();

    public void AddChangedHandler(System.EventHandler handler) {
        changed += handler;
    }

    public void RemoveChangedHandler(System.EventHandler handler) {
        changed -= handler;
    }

    public void Refresh() {
        OnRefresh();
    }

    protected virtual void OnChanged(System.EventArgs e) {
        // The delegate is copied to a local first, so a handler removed between the null check and
        // the call cannot leave a null to invoke.
        System.EventHandler handler = changed;
        if (handler != null) {
            handler(this, e);
        }
    }

    protected void RaiseChanged() {
        OnChanged(System.EventArgs.Empty);
    }
}

internal sealed class ValueEventArgs<T> : System.EventArgs {
    private T value;

    public ValueEventArgs(T value) {
        this.value = value;
    }

    public T GetValue() {
        return value;
    }
}
