/*
 * Adapts a Crystal Reports ReportDocument to IReportDocumentWrapper, passing properties and calls
 * straight through to the engine object.
 */
using System.Collections.Generic;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ReportViewerUI.Entities.Wrapper;

namespace ReportViewerUI.Entities
{
	public class ReportDocumentWrapper : IReportDocumentWrapper
	{
		public ReportDocumentWrapper(ReportDocument reportDocument)
		{
			ReportDocument = reportDocument;
		}

		public ReportDocument ReportDocument { get; }

		/// <summary>
		/// Builds a new list on every read, with one wrapper per engine subreport, so callers get
		/// fresh wrapper objects each time.
		/// </summary>
		public IEnumerable<IReportDocumentWrapper> Subreports
		{
			get
			{
				var reportDocumentWrappers = new List<ReportDocumentWrapper>();

				foreach (var subReport in ReportDocument.Subreports.Cast<ReportDocument>())
				{
					reportDocumentWrappers.Add(new ReportDocumentWrapper(subReport));
				}

				return reportDocumentWrappers;
			}
		}

		/// <summary>
		/// Also rebuilt on each read, with one TableWrapper per table in the document's database,
		/// so every read walks the whole table collection.
		/// </summary>
		public List<ITableWrapper> Tables
		{
			get
			{
				List<ITableWrapper> tables = new List<ITableWrapper>();

				foreach (Table table in ReportDocument.Database.Tables)
				{
					tables.Add(new TableWrapper(table));
				}

				return tables;
			}
		}

		public bool IsSubreport
		{
			get { return ReportDocument.IsSubreport; }
		}

		public ParameterFields ParameterFields
		{
			get { return ReportDocument.ParameterFields; }
		}

		public DataDefinition DataDefinition
		{
			get { return ReportDocument.DataDefinition; }
		}

		public bool IsLoaded
		{
			get { return ReportDocument.IsLoaded; }
		}

		public string Name
		{
			get { return ReportDocument.Name; }
		}

		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			ReportDocument.ExportToDisk(formatType, fileName);
		}

		public void Close()
		{
			ReportDocument.Close();
		}
	}
}
