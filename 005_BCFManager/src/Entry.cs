/*
 * Label with active flag; GetDictionariesDelegate fills uint-keyed dictionaries of these.
 */
namespace BCF_Manager
{
    public class Entry
    {
        public string label = "";
        public bool active = true;
        public Entry(string label, bool active)
        {
            this.label = label;
            this.active = active;
        }
    }
}
