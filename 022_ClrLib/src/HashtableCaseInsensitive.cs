using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace ClrLib
{
    /// <summary>
    /// String-keyed table that ignores the case of keys and keeps them in insertion order. A
    /// missing key reads as null. Keys is live: removing a key from it, or clearing it, removes
    /// the values too. A key keeps the spelling it was first stored with.
    /// </summary>
    public class HashtableCaseInsensitive
    {
        private readonly Hashtable m_table = new Hashtable(StringComparer.OrdinalIgnoreCase);

        public HashtableCaseInsensitive()
        {
            Keys = new KeyList(this);
        }

        public KeyList Keys { get; }

        public object this[string key]
        {
            get { return m_table[key]; }
            set
            {
                if (!m_table.ContainsKey(key))
                {
                    Keys.Add(key);
                }
                m_table[key] = value;
            }
        }

        public class KeyList : Collection<string>
        {
            private readonly HashtableCaseInsensitive m_owner;

            internal KeyList(HashtableCaseInsensitive owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Removes the key in any case spelling, with its value.
            /// </summary>
            public new bool Remove(string key)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (string.Equals(this[i], key, StringComparison.OrdinalIgnoreCase))
                    {
                        RemoveAt(i);
                        return true;
                    }
                }
                return false;
            }

            protected override void RemoveItem(int index)
            {
                m_owner.m_table.Remove(this[index]);
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                m_owner.m_table.Clear();
                base.ClearItems();
            }
        }
    }
}
