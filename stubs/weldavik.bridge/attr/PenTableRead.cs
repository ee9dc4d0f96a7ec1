// Stand-in for the CAD host's bridge API: reads and writes the pen table and its value tables. A table
// "<name>" is the file <name>.xml, taken from the first of the project, user and system folders that holds
// it; tables are written into the first of these folders that is set (the project folder when there is one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace weldavik.bridge.attr
{
	public class PenTableRead
	{
		private readonly List<string> m_folders = new List<string>();
		private string m_sColourTable;
		private List<ColourValue> m_colours;
		private string m_sPenTable;
		private List<Pen> m_pens;

		public void vPathSet(string sSysPath, string sUserPath, string sProjectPath)
		{
			m_folders.Clear();
			m_folders.AddRange(new[] { sProjectPath, sUserPath, sSysPath }.Where(s => !string.IsNullOrEmpty(s)));
		}

		/// <summary>A copy of the colour table; colourNewGetAndAdd and boColourTableWrite work on the reader's own.</summary>
		public List<ColourValue> colourTableRead(string sTableName)
		{
			m_sColourTable = sTableName;
			m_colours = tableRead(sTableName, "Colour", e => new ColourValue(e));
			return m_colours == null ? null : new List<ColourValue>(m_colours);
		}

		public List<ColourValue> alphaTableRead(string sTableName) => tableRead(sTableName, "Colour", e => new ColourValue(e));

		public List<LineTypeValue> lineTypeTableRead(string sTableName) => tableRead(sTableName, "LineType", e => new LineTypeValue(e));

		public List<LineWidthValue> lineWidthTableRead(string sTableName) => tableRead(sTableName, "LineWidth", e => new LineWidthValue(e));

		/// <summary>The pen table the reader holds: penNewGetAndAdd and boPenDelete change this list.</summary>
		public List<Pen> tableRead(string sTableName)
		{
			m_sPenTable = sTableName;
			return m_pens = tableRead(sTableName, "Pen", e => new Pen(e));
		}

		public bool boColourTableWrite() => m_colours != null && boWrite(m_sColourTable, "ColourTable", m_colours.Select(c => c.toXml()));

		public bool boTableWrite(List<Pen> pens) => pens != null && boWrite(m_sPenTable, "PenTable", pens.Select(p => p.toXml()));

		/// <summary>A new pen with default values, added to the pen table read last; null before one is read.</summary>
		public Pen penNewGetAndAdd()
		{
			if (m_pens == null)
				return null;
			var pen = new Pen(Guid.NewGuid());
			m_pens.Add(pen);
			return pen;
		}

		/// <summary>A new opaque black, added to the colour table read last; null before one is read.</summary>
		public ColourValue colourNewGetAndAdd()
		{
			if (m_colours == null)
				return null;
			var colour = new ColourValue(Guid.NewGuid());
			m_colours.Add(colour);
			return colour;
		}

		public bool boPenDelete(Guid id) => m_pens != null && m_pens.RemoveAll(p => p.id() == id) > 0;

		private List<T> tableRead<T>(string sTableName, string sElement, Func<XElement, T> create)
		{
			string sFile = sTableName == null ? null
				: m_folders.Select(folder => Path.Combine(folder, sTableName + ".xml")).FirstOrDefault(File.Exists);
			if (sFile == null)
				return null;
			return XDocument.Load(sFile).Root.Elements(sElement).Select(create).ToList();
		}

		private bool boWrite(string sTableName, string sRoot, IEnumerable<XElement> entries)
		{
			if (sTableName == null || m_folders.Count == 0)
				return false;
			try
			{
				Directory.CreateDirectory(m_folders[0]);
				new XDocument(new XElement(sRoot, entries)).Save(Path.Combine(m_folders[0], sTableName + ".xml"));
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return false;
			}
		}
	}
}
