// Stand-in for ABP's ExtensibleObject.

namespace Volo.Abp.ObjectExtending;

public class ExtensibleObject
{
    public Dictionary<string, object> ExtraProperties { get; } = new();
}
