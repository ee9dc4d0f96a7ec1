// Stand-in for the CAD host's bridge API: a pen table entry, <Pen id="..." name="" colour="..." alpha="..."
// width="..." type="..." endCap="0" join="0"/>; the value ids point into the colour, alpha, line width and line
// type tables (the empty id is the default value).
using System;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	public class Pen
	{
		private readonly Guid m_id;
		private readonly string m_sName;
		private Guid m_colId, m_alphaId, m_lwId, m_ltId;
		private readonly int m_iEndCap, m_iJoin;

		internal Pen(Guid id)
		{
			m_id = id;
			m_sName = "";
		}

		internal Pen(XElement element)
		{
			m_id = Xml.guid(element, "id");
			m_sName = (string)element.Attribute("name") ?? "";
			m_colId = Xml.guid(element, "colour");
			m_alphaId = Xml.guid(element, "alpha");
			m_lwId = Xml.guid(element, "width");
			m_ltId = Xml.guid(element, "type");
			m_iEndCap = Xml.integer(element, "endCap", 0);
			m_iJoin = Xml.integer(element, "join", 0);
		}

		public Guid id() => m_id;
		public string sName() => m_sName;
		public Guid colId() => m_colId;
		public Guid alphaId() => m_alphaId;
		public Guid lwId() => m_lwId;
		public Guid ltId() => m_ltId;
		public int iEndCap() => m_iEndCap;
		public int iJoin() => m_iJoin;

		public void vColIdSet(Guid id) => m_colId = id;
		public void vAlphaIdSet(Guid id) => m_alphaId = id;
		public void vLwIdSet(Guid id) => m_lwId = id;
		public void vLtIdSet(Guid id) => m_ltId = id;

		internal XElement toXml() => new XElement("Pen", new XAttribute("id", m_id), new XAttribute("name", m_sName),
			new XAttribute("colour", m_colId), new XAttribute("alpha", m_alphaId), new XAttribute("width", m_lwId),
			new XAttribute("type", m_ltId), new XAttribute("endCap", m_iEndCap), new XAttribute("join", m_iJoin));
	}
}
