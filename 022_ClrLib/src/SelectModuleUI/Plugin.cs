/*
 * Wraps a plugin object, typed as mapper or importer, and calls its public methods by name through
 * reflection.
 */
using System;

namespace ClrLib.SelectModuleUI
{
    public class Plugin:IPlugin
    {
        public Object Interface { get; set; }
        public enum TypeEnum : int { MAPPER = 0, IMPORTER = 1 };
        public TypeEnum Type { get; set; }
        public string Name
        {
            get
            {
                // Takes the assembly's simple name, the part of FullName before the first comma.
                return Interface.GetType().Assembly.FullName.Split(new char[] { ',' })[0];
            }            
        }
        public object Invoke(string sMethod, Object[] arguments)
        {
            System.Reflection.MethodInfo mi = Interface.GetType().GetMethod(sMethod);
            return mi.Invoke(Interface, arguments);
        }

        public Plugin()
        {
        }        
    }
}
