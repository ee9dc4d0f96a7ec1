// Stand-in for CrystalDecisions.Shared: the parameter classes and the export and open options that the
// report engine stand-in (Engine.cs) uses.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
	public enum OpenReportMethod { OpenReportByDefault, OpenReportByTempCopy }

	public enum ExportFormatType
	{
		/// <summary>
		/// This enum has fewer members than the Crystal Reports enum, in another order, so the
		/// numeric values differ.
		/// </summary>
		NoFormat, CharacterSeparatedValues, WordForWindows, HTML40, PortableDocFormat, RichText, Excel, ExcelWorkbook
	}

	public abstract class ParameterValue
	{
		public abstract bool IsRange { get; }
	}

	public class ParameterDiscreteValue : ParameterValue
	{
		public object Value { get; set; }

		public override bool IsRange => false;
	}

	public class ParameterValues : List<ParameterValue>
	{
	}

	public class ParameterField
	{
		public string Name { get; set; }
		public string PromptText { get; set; }
		public bool EnableAllowMultipleValue { get; set; }
		public ParameterValues DefaultValues { get; } = new ParameterValues();
		public ParameterValues CurrentValues { get; set; } = new ParameterValues();
	}

	public class ParameterFields : List<ParameterField>
	{
	}
}
