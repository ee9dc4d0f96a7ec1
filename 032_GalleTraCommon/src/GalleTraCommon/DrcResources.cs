using System;
using System.Collections.Generic;
using System.IO;

namespace GalleTraCommon
{
    /// <summary>
    /// The texts of the field program by their resource ids. The host hands in its resource handle;
    /// the texts are the program's English ones (DrcResources.txt, "id TAB text" per line).
    /// </summary>
    public class DrcResources
    {
        private static readonly Dictionary<uint, string> Texts = Load();

        public DrcResources(IntPtr resources)
        {
            Handle = resources;
        }

        public IntPtr Handle { get; }

        /// <summary>
        /// An unknown id gives "#" and the id, so a missing text is seen in the window.
        /// </summary>
        public string GetString(uint id)
        {
            return Texts.TryGetValue(id, out var text) ? text : "#" + id;
        }

        private static Dictionary<uint, string> Load()
        {
            var texts = new Dictionary<uint, string>();
            using (var reader = new StreamReader(typeof(DrcResources).Assembly.GetManifestResourceStream("GalleTraCommon.DrcResources.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var tab = line.IndexOf('\t');
                    if (tab > 0)
                        texts[uint.Parse(line.Substring(0, tab))] = line.Substring(tab + 1).Replace("\\n", Environment.NewLine);
                }
            }
            return texts;
        }
    }
}
