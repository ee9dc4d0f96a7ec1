namespace ClrLib.ContentMapper
{
    /// <summary>
    /// How an item differs from the version it is compared with.
    /// </summary>
    public enum DifType
    {
        None,
        Added,
        Changes,
        Deleted
    }
}
