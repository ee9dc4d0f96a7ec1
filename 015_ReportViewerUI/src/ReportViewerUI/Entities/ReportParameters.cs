/*
 * Manages the parameter fields of one Crystal Reports document and writes values into its
 * parameter definitions. LoadParameters must run first: it binds the document, and each category
 * property (sub-report, data, logo) asks the parameter field factory again for fresh fields.
 * Assigning ParameterFields does not replace the stored list; it pushes each field's values into
 * the definition of the same name. SetSubReportParameters turns sub-report check states into
 * "True" or "False" values. It matches each parameter name, with "SUB_" removed, against
 * sub-report file names.
 */
using ReportViewer.Interfaces;
using ReportViewerUI.Configuration;
using ReportViewerUI.Interfaces;
using ReportViewerUI.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ReportViewerUI.Entities
{
    public class ReportParameters : IReportParameters
    {
        #region Properties

        /// <summary>
        /// Replaced by LoadParameters with the document's own list; the setter of ParameterFields
        /// leaves it untouched.
        /// </summary>
        private List<ReportParameterField> m_parameterFields;
        private ICrystalReportDocument m_reportDocument;
        private IReportParameterFieldFactory m_parameterFieldFactory;
        private ILocalizationService m_resourceManager;

        public List<ReportParameterField> ParameterFields
        {
            get => m_parameterFields;
            set
            {
                // Each field's values are applied to every definition whose name matches exactly.
                foreach (var reportParameterField in value)
                {
                    SetCurrentValuesForParameterField(m_reportDocument, reportParameterField.Values, reportParameterField.FieldName);
                }
            }
        }

        public IEnumerable<string> SubReportParameterNames => 
            SubReportParameters.Select(p => p.FieldName.Replace("SUB_", ""));

        public IEnumerable<ReportParameterField> SubReportParameters =>
            getAllParameters().Where(p => p.boIsSubReportParameter);

        /// <summary>
        /// ToList takes a snapshot, while SubReportParameters stays lazy and calls the factory
        /// again on each enumeration.
        /// </summary>
        public IEnumerable<ReportParameterField> DataParameters => getAllParameters().Where(p => p.boIsDataReportParameter).ToList();

        public ReportParameterField LogoParameter => getAllParameters().FirstOrDefault(p => p.boIsLogoReportParameter);
        public ReportParameterField LogoSmallParameter => getAllParameters().FirstOrDefault(p => p.boIsLogoSmallReportParameter);
        #endregion

        #region Constructor
        public ReportParameters(IReportParameterFieldFactory parameterFieldFactory, ILocalizationService resourceManager)
        {
            m_parameterFieldFactory = parameterFieldFactory;
            m_resourceManager = resourceManager;
            m_parameterFields = new List<ReportParameterField>();
        }
        #endregion

        #region Methods

        private void SetCurrentValuesForParameterField(ICrystalReportDocument reportDocument, List<string> paramList, string sParamFieldName)
        {
            // Every value becomes a discrete value, added in list order; an empty list applies an
            // empty set of values.
            var discreteParameter = new ParameterValues();
            foreach (var param in paramList)
            {
                var currentValue = new ParameterDiscreteValue();
                currentValue.Value = param.ToString();
                discreteParameter.Add(currentValue);
            }
            foreach (ParameterFieldDefinition paramField in reportDocument.ReportDoc.DataDefinition.ParameterFields)
            {
                // A name with no matching definition changes nothing in the document.
                if ((paramField.Name != sParamFieldName))
                    continue;

                paramField.ApplyCurrentValues(discreteParameter);
            }
        }

        public void LoadParameters(ICrystalReportDocument reportDocument)
        {
            if (reportDocument == null)
            {
                throw new ArgumentNullException(nameof(reportDocument));
            }
            m_parameterFields = new List<ReportParameterField>();
            m_reportDocument = reportDocument;
            // The list comes from the document itself, not from the factory that the category
            // properties use.
            m_parameterFields = m_reportDocument.ParameterFields;
        }

       
        public IEnumerable<ReportParameterField> SetSubReportParameters(Dictionary<ReportConfigInfos, bool> checkedSubReports)
        {
            var parametersWithValues = new List<ReportParameterField>();
            var subReportParameters = SubReportParameters;
            // This check enumerates the sub-report parameters once, and the loop below enumerates
            // them again, calling the factory each time.
            findNotExistingSubReportWhenParameterExist(checkedSubReports, subReportParameters);
            foreach (var sParameterField in subReportParameters)
            {
                // Dynamic parameters get no entry in the result.
                if (sParameterField.boIsDynamic)
                {
                    continue;
                }

                // For example, parameter "SUB_Details" with an entry whose FileName is "Details"
                // mapped to true gives {"True"}, while no matching entry gives {"False"}.
                var valueFromKeyValuePair = getRelatedValueFromKeyValuePair(checkedSubReports, sParameterField.FieldName);
                // The new field copies the name, description, multiple-values flag, dynamic flag
                // and defaults, and carries the computed value.
                var paramWithValue = new ReportParameterField(sParameterField.FieldName, sParameterField.Description, valueFromKeyValuePair, sParameterField.boMultipleValues, sParameterField.boIsDynamic, sParameterField.DefaultValues);
                parametersWithValues.Add(paramWithValue);
            }
            return parametersWithValues;
        }

        public void SetDataParameters(List<ReportParameterField> dataParameters)
        {
            // Applied through the ParameterFields setter, so the values go into the document and
            // the stored list stays as it was.
            ParameterFields = dataParameters;
        }

        private void findNotExistingSubReportWhenParameterExist(Dictionary<ReportConfigInfos, bool> checkedSubReports, IEnumerable<ReportParameterField> subReportParameters)
        {
            foreach (var checkedSubReport in checkedSubReports)
            {
                var countOfParametersWithSearchedValues = subReportParameters.Select(s => s.FieldName == checkedSubReport.Key.FileName).Count();
                // Select keeps one element per parameter, so the count is zero only when the
                // document has no sub-report parameters and at least one sub-report was passed.
                if (countOfParametersWithSearchedValues == 0)
                {
                    throw new FormatException(string.Format(m_resourceManager.GetString("ERROR_PARAMETERS_NOT_FOUND_IN_CHECKED_SUBREPORTS"), checkedSubReport.Key.FileName));
                }
            }
        }

        private List<string> getRelatedValueFromKeyValuePair(Dictionary<ReportConfigInfos, bool> checkedSubReports, string searchName)
        {
            // When this flag is set on the document, every sub-report parameter gets "True"
            // whatever the check states are.
            if (m_reportDocument.isEnabledCustomerReportForCurrentPurpose)
                return new List<string>{"True"};

            var relatedKeyValuePair = getRelatedKeyValuePair(checkedSubReports, searchName.Replace("SUB_", ""));
            var boolValue = relatedKeyValuePair.Value ? "True" : "False";
            return new List<string>{boolValue};
        }

        private KeyValuePair<ReportConfigInfos, bool> getRelatedKeyValuePair(Dictionary<ReportConfigInfos, bool> checkedSubReports, string searchName)
        {
            foreach (var checkedSubReport in checkedSubReports)
            {
                if (checkedSubReport.Key.FileName == searchName)
                {
                    return checkedSubReport;
                }
            }
            // Unmatched names fall back to a pair holding false, so their parameters get "False".
            return new KeyValuePair<ReportConfigInfos, bool>(new ReportConfigInfos(), false);
        }

        private IEnumerable<ReportParameterField> getAllParameters()
        {
            if (m_reportDocument == null)
            {
                // Thrown when any category property is read before LoadParameters.
                throw new ArgumentNullException("reportDoc");
            }
            return m_parameterFieldFactory.constructReportParameterFields(m_reportDocument);
        }

        public void SetPathOfLogoParameter(string pathOfLogo)
        {
            // Writes to the definition named "LOGO_PATH"; LoadParameters must run first, otherwise
            // accessing the null document throws.
            SetCurrentValuesForParameterField(m_reportDocument, new List<string>{pathOfLogo}, "LOGO_PATH");
        }

        public void SetPathOfLogoSmallParameter(string pathOfLogo)
        {
            // Same as the logo setter, but targets "LOGO_SMALL_PATH".
            SetCurrentValuesForParameterField(m_reportDocument, new List<string> { pathOfLogo }, "LOGO_SMALL_PATH");
        }
        #endregion
    }
}
