/*
 * Describes one report parameter: its name, prompt text, current and default values, and flags
 * taken from the name prefix. The factory builds these from a Crystal ParameterField, reads
 * default values from the report's DataDefinition and marks a parameter with no default values as
 * dynamic.
 */
using System.Collections.Generic;
using CrystalDecisions.Shared;
using ReportViewer.Interfaces;
using ReportViewerUI.Interfaces;

namespace ReportViewerUI.Entities
{
	public class ReportParameterField
	{
		private string m_sFieldName;
		private List<string> m_values;
		private bool m_boEnableMultipleValues;
		private bool m_boIsDynamic;
		private string m_sDescription;
		private List<string> m_defaultValues;

		public string FieldName
		{
			get
			{
				return m_sFieldName;
			}
		}

		public List<string> Values
		{
			get
			{
				return m_values;
			}
			set
			{
				this.m_values = value;
			}
		}

		public bool boMultipleValues
		{
			get
			{
				return m_boEnableMultipleValues;
			}
		}

		public bool boIsDynamic
		{
			get
			{
				return m_boIsDynamic;
			}
		}

		public string Description
		{
			get
			{
				return m_sDescription;
			}
		}

		/// <summary>
		/// Prefix checks go through ToUpper, so "sub_Costs" and "SUB_Costs" both count as
		/// sub-report parameters; the "DATA_" prefix and the two logo names are matched the same
		/// way.
		/// </summary>
		public bool boIsSubReportParameter
		{
			get
			{
				return FieldName.ToUpper().StartsWith("SUB_");
			}
		}

		public bool boIsDataReportParameter
		{
			get
			{
				return FieldName.ToUpper().StartsWith("DATA_");
			}
		}

		public bool boIsLogoReportParameter
		{
			get
			{
				return FieldName.ToUpper() == "LOGO_PATH";
			}
		}

		public bool boIsLogoSmallReportParameter
		{
			get
			{
				return FieldName.ToUpper() == "LOGO_SMALL_PATH";
			}
		}

		public List<string> DefaultValues
		{
			get
			{
				return m_defaultValues;
			}
		}

		public ReportParameterField(string sFieldName, string description, List<string> values, bool boMultipleValues, bool boIsDynamic, List<string> defaultValues)
		{
			m_sFieldName = sFieldName;
			m_sDescription = description;
			m_values = values;
			m_boEnableMultipleValues = boMultipleValues;
			m_boIsDynamic = boIsDynamic;
			m_defaultValues = defaultValues;
		}

		/// <summary>
		/// Leaves every field null or false; with a null FieldName, the name-based flags throw
		/// NullReferenceException.
		/// </summary>
		public ReportParameterField()
		{
		}
	}

	public class ReportParameterFieldsFactory : IReportParameterFieldFactory
	{
		/// <summary>
		/// Produces one field per parameter of the wrapped document, in the engine's order.
		/// </summary>
		public List<ReportParameterField> constructReportParameterFields(ICrystalReportDocument reportDocument)
		{
			List<ReportParameterField> reportParameterFields = new List<ReportParameterField>();

			foreach (ParameterField parameterField in reportDocument.ReportDoc.ParameterFields)
			{
				reportParameterFields.Add(constructReportParameterField(reportDocument, parameterField));
			}

			return reportParameterFields;
		}

		public ReportParameterField constructReportParameterField(ICrystalReportDocument reportDocument, ParameterField parameterField)
		{
			// Values and DefaultValues get separate lists from two calls, so editing Values leaves
			// DefaultValues unchanged; boIsDynamic is true when the parameter has no default
			// values.
			return new ReportParameterField(parameterField.Name, parameterField.PromptText, 
				GetDefaultValuesFromParameterField(reportDocument, parameterField.Name), parameterField.EnableAllowMultipleValue, 
				parameterField.DefaultValues.Count == 0, GetDefaultValuesFromParameterField(reportDocument, parameterField.Name));
		}

		/// <summary>
		/// Works the same way, but the caller's list becomes the current values.
		/// </summary>
		public ReportParameterField constructReportParameterField(ICrystalReportDocument reportDocument, ParameterField parameterField, List<string> value)
		{
			return new ReportParameterField(parameterField.Name, parameterField.PromptText, value, parameterField.EnableAllowMultipleValue, parameterField.DefaultValues.Count == 0, GetDefaultValuesFromParameterField(reportDocument, parameterField.Name));
		}

		private List<string> GetDefaultValuesFromParameterField(ICrystalReportDocument reportDocument, string sParamFieldName)
		{
			// Looks the parameter up by name in DataDefinition, so that name must exist there.
			var defaultValuesFromParameter = reportDocument.ReportDoc.DataDefinition.ParameterFields[sParamFieldName].DefaultValues;

			List<string> defaultValues = new List<string>();

			foreach (ParameterValue paramValue in defaultValuesFromParameter)
			{
				// Range defaults are skipped and discrete ones are kept as strings, e.g. defaults
				// "EN", "DE" and a range 1..5 give ["EN", "DE"].
				if (!paramValue.IsRange)
				{
					var discreteValue = (ParameterDiscreteValue)paramValue;
					defaultValues.Add(discreteValue.Value.ToString());
				}
			}
			return defaultValues;
		}
	}
}
