/*
 * Turns an argument array of /key value pairs into a table that callers query by key, storing
 * "true" for a key that has no value.
 */
using System;
using System.Collections;

namespace ClrLib {

   public class CmdArgs{ /* args are on the form: /key value /key2 value2 
                         where key and key2 are command line argument parameters */

      private Hashtable m_map = new Hashtable();

     /// <summary>
     /// Holds each key until a value or the next key arrives, and a repeated key makes
     /// Hashtable.Add throw. "/a 1 /b /c" gives a=1, b=true and c=true, and values with no key
     /// before them are dropped.
     /// </summary>
     public CmdArgs(string[] args){
		     string sKey = String.Empty;
			    int index = 0;
			    foreach(string sArg in args){
				    index++;
				    if(sArg.StartsWith("/")) { // is key
					    if(index == args.Length)
						    m_map.Add(sArg.Substring(1), "true");
					    if( sKey != String.Empty )
						    m_map.Add( sKey, "true");
						    sKey = sArg.Substring(1);
				    } else
				    if (sKey != String.Empty) {//value
						    m_map.Add(sKey, sArg);
						    sKey = String.Empty;
				    }
			    }
		    }

      public bool IsEmpty() { return m_map.Keys.Count == 0; }

		public bool boContains(string key) { return m_map.ContainsKey(key); }

		public string sGetValue(string key) { return m_map[key] as string; }

        public override string ToString() {
            string s = String.Empty;
			    foreach(string key in m_map.Keys )
         s = s + "\n" + key + " - "  + m_map[key];
			    return s;
		    }
        }
    }
