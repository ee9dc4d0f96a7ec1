using System.Drawing;

namespace ClrLib.Util
{
    public static class ResourcesGetter
    {
        /// <summary>
        /// The product's icon file was not shipped; the system's application icon stands in.
        /// </summary>
        public static Icon WeldavikIcon
        {
            get { return SystemIcons.Application; }
        }
    }
}
