namespace Definition.Entities
{
    /// <summary>
    /// Where a definition comes from: BASE is held in memory only, Product is the system folder,
    /// Installation the user folder and Complete the project folder. A higher level sees the lower ones.
    /// </summary>
    public enum Level
    {
        BASE,
        Product,
        Installation,
        Complete
    }
}
