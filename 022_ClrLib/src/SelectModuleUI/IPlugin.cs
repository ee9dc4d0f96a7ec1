namespace ClrLib.SelectModuleUI
{
    /// <summary>
    /// A module offered for selection: its name and a late-bound call into the object behind it.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }
        object Invoke(string sMethod, object[] arguments);
    }
}
