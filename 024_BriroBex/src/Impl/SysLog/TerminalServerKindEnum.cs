namespace BriroBex.Impl.SysLog
{
    /// <summary>
    /// The values of TerminalServerInformation.Kind that IsTerminalServer gives; 0 is neither.
    /// </summary>
    internal static class TerminalServerKindEnum
    {
        internal const int Server = 1;
        internal const int Client = 2;
    }
}
