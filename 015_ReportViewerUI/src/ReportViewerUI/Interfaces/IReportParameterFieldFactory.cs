/*
 * Builds ReportParameterField objects from a report document's Crystal parameter fields, either
 * all at once or one field at a time.
 */
using System.Collections.Generic;
using ReportViewer.Interfaces;
using ReportViewerUI.Entities;

namespace ReportViewerUI.Interfaces {
    public interface IReportParameterFieldFactory {
        List<ReportParameterField> constructReportParameterFields(ICrystalReportDocument reportDocument);

        ReportParameterField constructReportParameterField(ICrystalReportDocument reportDocument,
                                                           CrystalDecisions.Shared.ParameterField parameterField);

        /// <summary>
        /// This overload also takes a list of string values for the field.
        /// </summary>
        ReportParameterField constructReportParameterField(ICrystalReportDocument reportDocument,
                                                           CrystalDecisions.Shared.ParameterField parameterField,
                                                           List<string> value);
    }
}
