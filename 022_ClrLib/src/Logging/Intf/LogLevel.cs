namespace ClrLib.Logging.Intf
{
    /// <summary>
    /// Rising severity: a logger set to one level writes that level and all above it.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }
}
