/*
 * Converts the update enums to and from text, and holds the values that describe one update query.
 * The parse helpers wrap Enum.TryParse and ignore case. The ToString extensions map each defined
 * member to its name and throw for any other value.
 */
using System;

namespace Updater
{
    public static class EnvironmentExtensions
    {
        /// <summary>
        /// A call written as environment.ToString() binds to the enum's own instance ToString,
        /// because instance methods take precedence over extension methods. This method is reached
        /// only through a static call such as EnvironmentExtensions.ToString(value). The same holds
        /// for the other two ToString extensions.
        /// </summary>
        public static string ToString(this Environment environment)
        {
            return environment switch
                   {
                           Environment.Production => "Production"
                         , Environment.Test => "Test"
                         , Environment.InternalFileServer => "InternalFileServer"
                         , _ => throw new ArgumentOutOfRangeException(nameof(environment), environment, null)
                  };
        }

        /// <summary>
        /// Matching ignores case, so "test" yields Environment.Test. Enum.TryParse also accepts
        /// numeric text: "1" gives Test, and "7" succeeds with an undefined value that the ToString
        /// extension above would reject.
        /// </summary>
        public static bool TryParseEnvironment(string value, out Environment environment)
        {
            return Enum.TryParse(value, true, out environment);
        }
    }

    public static class LanguageExtensions
    {
        public static string ToString(this Language language)
        {
            return language switch
                   {
                           Language.INT => "INT"
                         , Language.GER => "GER"
                         , Language.NED => "NED"
                         , Language.AUT => "AUT"
                         , Language.CHE => "CHE"
                         , Language.NOR => "NOR"
                         , Language.CZE => "CZE"
                         , Language.ITA => "ITA"
                         , Language.POL => "POL"
                         , _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                  };
        }

        public static bool TryParseLanguage(string value, out Language language)
        {
            return Enum.TryParse(value, true, out language);
        }
    }

    public static class ChannelExtensions
    {
        public static string ToString(this Channel channel)
        {
            return channel switch
            {
                Channel.Regular => "Regular",
                Channel.Preview => "Preview",
                Channel.Internal => "Internal",
                _ => throw new ArgumentOutOfRangeException(nameof(channel), channel, null),
            };
        }

        public static bool TryParseChannel(string value, out Channel channel)
        {
            return Enum.TryParse(value, true, out channel);
        }
    }

    /// <summary>
    /// This is a value type, so assigning or passing it copies every field. A default instance has
    /// a null Version, Channel.Regular, Language.INT and Environment.Production.
    /// </summary>
    public struct UpdateQueryInfo
    {
        public string RemoteSetupFilePath { get; set; }
        public string ProductNameHtml { get; set; }
        public Version Version { get; set; }
        public string Install { get; set; }
        public Channel Channel { get; set; }
        public Language Language { get; set; }
        public Environment Environment { get; set; }
        public int SizeInMB { get; set; }

        public override string ToString()
        {
            // SizeInMB and Environment are not part of this text. A null Version prints as
            // nothing, while the null strings print as "null".
            return
                    $"RemoteSetupFilePath: {RemoteSetupFilePath ?? "null"}," +
                    $"ProductName: {ProductNameHtml ?? "null"}, " +
                    $"Version: {Version}," +
                    $"Install: {Install ?? "null"}, " +
                    $"Channel: {Channel.ToString()}, " +
                    $"Language: {Language.ToString()}";
        }
    }

    public enum Channel { Regular = 0, Preview = 1, Internal = 2 }

    public enum Environment
    {
        Production = 0,
        Test = 1,
        InternalFileServer = 2
    }
}
