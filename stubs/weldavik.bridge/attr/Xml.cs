// Stand-in for the CAD host's bridge API: reading the attributes of the table files.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	internal static class Xml
	{
		internal static Guid guid(XElement element, string sName)
		{
			string value = (string)element.Attribute(sName);
			return string.IsNullOrEmpty(value) ? Guid.Empty : Guid.Parse(value);
		}

		internal static int integer(XElement element, string sName, int iDefault)
		{
			string value = (string)element.Attribute(sName);
			return value == null ? iDefault : int.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
