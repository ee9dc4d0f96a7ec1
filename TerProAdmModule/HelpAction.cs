namespace TerProAdmModule
{
    /// <summary>
    /// Asks the host to show the help page for a key; true when it was shown.
    /// </summary>
    public delegate bool HelpAction(string helpKey);
}
