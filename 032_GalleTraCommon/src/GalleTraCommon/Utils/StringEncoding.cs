using System.Linq;
using System.Text;

namespace GalleTraCommon.Utils
{
    public static class StringEncoding
    {
        /// <summary>
        /// Mends text whose UTF-8 bytes were read as single-byte characters ("MÃ¤rke" becomes
        /// "Märke"); any other text comes back as it is.
        /// </summary>
        public static string Recode(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Any(c => c > 0xFF) || text.All(c => c < 0x80))
                return text;
            try
            {
                var utf8 = new UTF8Encoding(false, true);
                return utf8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
            }
            catch (DecoderFallbackException)
            {
                return text;
            }
        }
    }
}
