/*
 * Declares an enum whose only member is notSupported.
 */
namespace ClrLib.ContentMapper
{
    public enum CommandType
    {
        notSupported
    }
}
