// Stand-in for the CAD host's bridge API: a line type table entry, <LineType id="..." pattern="4 2"/>
// (dash and gap lengths in line widths; no pattern is a solid line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	public class LineTypeValue
	{
		private readonly Guid m_id;
		private readonly List<float> m_pattern;

		internal LineTypeValue(XElement element)
		{
			m_id = Xml.guid(element, "id");
			m_pattern = ((string)element.Attribute("pattern") ?? "")
				.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToList();
		}

		public Guid id() => m_id;
		public int iPatternLength() => m_pattern.Count;
		public List<float> pattern() => new List<float>(m_pattern);
	}
}
