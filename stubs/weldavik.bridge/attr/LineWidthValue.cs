// Stand-in for the CAD host's bridge API: a line width table entry, <LineWidth id="..." width="0.25"/> (mm).
using System;
using System.Globalization;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	public class LineWidthValue
	{
		private readonly Guid m_id;
		private readonly double m_width;

		internal LineWidthValue(XElement element)
		{
			m_id = Xml.guid(element, "id");
			m_width = double.Parse((string)element.Attribute("width") ?? "0", CultureInfo.InvariantCulture);
		}

		public Guid id() => m_id;
		public double dLineWidth() => m_width;
	}
}
