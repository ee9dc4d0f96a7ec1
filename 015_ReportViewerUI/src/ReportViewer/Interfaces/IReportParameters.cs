/*
 * Holds the parameter fields of a report document and sets their values. Values come from which
 * subreports are switched on, from data values, and from the paths of the full-size and small
 * logo.
 */
using ReportViewerUI.Configuration;
using ReportViewerUI.Entities;
using System.Collections.Generic;

namespace ReportViewer.Interfaces {
    public interface IReportParameters {
        void LoadParameters(ICrystalReportDocument reportDocument);

        List<ReportParameterField> ParameterFields { get; set; }

        IEnumerable<string> SubReportParameterNames { get; }

        IEnumerable<ReportParameterField> SubReportParameters { get; }

        /// <summary>
        /// Takes the checked state of each subreport and returns the parameter fields that result.
        /// </summary>
        IEnumerable<ReportParameterField> SetSubReportParameters(Dictionary<ReportConfigInfos, bool> checkedSubReports);

        void SetDataParameters(List<ReportParameterField> dataParameters);

        void SetPathOfLogoParameter(string pathOfLogo);

        void SetPathOfLogoSmallParameter(string pathOfLogo);
    }
}
