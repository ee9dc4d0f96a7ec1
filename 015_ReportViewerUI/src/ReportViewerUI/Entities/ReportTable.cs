/*
 * Presents a report table's name and location as a file name, a resource flag, a source type and,
 * for XML tables, the XML file to load.
 */
using System;
using ReportViewer.Interfaces;
using ReportViewerUI.Entities.Wrapper;

namespace ReportViewerUI.Entities
{
	internal class ReportTable : IReportTable
	{
		private readonly ITableWrapper m_tableWrapper;

		public string Name
		{
			get
			{
				return m_tableWrapper.Name;
			}
		}

		public string FileName
		{
			get
			{
				// Replaces every "_txt", e.g. "orders_txt" gives "orders.txt".
				return this.Name.Replace("_txt", ".txt");
			}
		}

		public bool IsRessourceTable
		{
			get
			{
				return Name.StartsWith("ddsexplng_");
			}
		}

		public ReportTableDataSourceType Type
		{
			get
			{
				// Case-sensitive: only a location ending in lowercase ".txt" counts as text, and
				// everything else is treated as XML.
				if (m_tableWrapper.Location.EndsWith(".txt"))
				{
					return ReportTableDataSourceType.txt;
				}
				else
				{
					return ReportTableDataSourceType.xml;
				}
			}
		}

		public ReportTable(ITableWrapper table)
		{
			m_tableWrapper = table;
		}

		/// <summary>
		/// Text tables give null; XML table names match in any case, and an unlisted name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string ReportFileToLoad
		{
			get
			{
				if (Type != ReportTableDataSourceType.xml)
				{
					return null;
				}

				switch (Name.ToLower())
				{
					case "product":
						return "CrProducts.xml";
					case "project":
						return "CrProject.xml";
					case "translationstrings":
						return "CrTranslationStrings.xml";
					default:
						throw new ArgumentOutOfRangeException("Import of table with name " + this.Name + " not implemented");
				}
			}
		}
	}
}
