/// <summary>
/// Base that gives each new object a fresh random Guid as its Id, which subclasses can replace
/// through SetId.
/// </summary>
internal abstract class IdentifiedObject : IdentifiedItem {
    private System.Guid id;

    protected IdentifiedObject() {
        id = System.Guid.NewGuid();
    }

    public System.Guid Id {
        get { return id; }
    }

    protected void SetId(System.Guid value) {
        id = value;
    }
}
