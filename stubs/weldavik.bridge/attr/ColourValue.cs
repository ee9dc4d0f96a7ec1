// Stand-in for the CAD host's bridge API: a colour table entry, <Colour id="..." a="255" r="0" g="0" b="0"/>.
using System;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	public class ColourValue
	{
		private readonly Guid m_id;
		private int m_a, m_r, m_g, m_b;

		internal ColourValue(Guid id)
		{
			m_id = id;
			m_a = 255;
		}

		internal ColourValue(XElement element)
		{
			m_id = Xml.guid(element, "id");
			m_a = Xml.integer(element, "a", 255);
			m_r = Xml.integer(element, "r", 0);
			m_g = Xml.integer(element, "g", 0);
			m_b = Xml.integer(element, "b", 0);
		}

		public Guid id() => m_id;
		public int iAlpha() => m_a;
		public int iRed() => m_r;
		public int iGreen() => m_g;
		public int iBlue() => m_b;

		public void vFromArgbSet(int a, int r, int g, int b)
		{
			m_a = a;
			m_r = r;
			m_g = g;
			m_b = b;
		}

		internal XElement toXml() => new XElement("Colour", new XAttribute("id", m_id),
			new XAttribute("a", m_a), new XAttribute("r", m_r), new XAttribute("g", m_g), new XAttribute("b", m_b));
	}
}
