/*
 * Wraps a Crystal Reports ReportDocument behind an interface. Callers reach its subreports,
 * tables, parameters and data definition through it, and can export it to disk and close it.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Collections.Generic;
using ReportViewerUI.Entities.Wrapper;

namespace ReportViewerUI.Entities {
    public interface IReportDocumentWrapper {
        ReportDocument ReportDocument { get; }

        IEnumerable<IReportDocumentWrapper> Subreports { get; }

        List<ITableWrapper> Tables { get; }

        bool IsSubreport { get; }

        ParameterFields ParameterFields { get; }

        bool IsLoaded { get; }

        string Name { get; }

        DataDefinition DataDefinition { get; }

        void ExportToDisk(ExportFormatType formatType, string fileName);

        void Close();
    }
}
