/*
 * Describes one Crystal report as the viewer handles it: a wrapped engine document, its names,
 * data tables and parameter fields, and which subreports are checked. Load and Close bracket its
 * use, and the update methods take subreport and data-value selections from the UI into its
 * parameters.
 */
using System.Collections.Generic;
using ReportViewerUI.Configuration;
using ReportViewerUI.Entities;

namespace ReportViewer.Interfaces {
    public interface ICrystalReportDocument {
        IReportDocumentWrapper ReportDoc { get; }

        string Name { get; }

        string sFullName { get; }

        bool isEnabledCustomerReportForCurrentPurpose { get; }

        List<string> SubReportsNames { get; }

        List<IReportTable> DataTables { get; }

        List<ReportParameterField> ParameterFields { get; }

        /// <summary>
        /// ReportConfigInfos does not override Equals or GetHashCode, so keys here match only the
        /// same instances.
        /// </summary>
        Dictionary<ReportConfigInfos, bool> SubReportsChecked { get; set; }

        void Load();

        void Close();

        void Export();
        void ExportToPdf();

        void UpdateOrAddSubReportParameters(Dictionary<ReportConfigInfos, bool> dicWithNamesFromUi);

        void SetSubReportParameters();

        void UpdateDataParameters(List<ReportParameterField> dataParameters);
    }
}
