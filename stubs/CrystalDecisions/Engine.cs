// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine); the engine itself is not
// rebuilt. A ".rpt" here is a plain XML file that holds what the viewer sets and reads:
//   <Report>
//     <Parameter Name="SUB_Frontpage" Prompt="Front page" Multiple="false"><Default>True</Default></Parameter>
//     <Table Name="ElpCircuits_txt" Location="ElpCircuits.txt" />
//     <Subreport Name="Frontpage"> (parameters, tables) </Subreport>
//   </Report>
// ExportToDisk writes the report's name, its parameters with their current values, its tables and its
// sub-reports in the chosen format (Export.cs).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		public ReportDocument()
		{
			DataDefinition = new DataDefinition(ParameterFields);
		}

		public string Name { get; private set; }
		public bool IsLoaded { get; private set; }
		public bool IsSubreport { get; private set; }
		public ParameterFields ParameterFields { get; } = new ParameterFields();
		public DataDefinition DataDefinition { get; }
		public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();
		public Database Database { get; } = new Database();

		/// <summary>
		/// The file is read whole at once, so it is never held open, whichever method is given.
		/// </summary>
		public void Load(string filename, OpenReportMethod openMethod)
		{
			Read(XDocument.Load(filename).Root, Path.GetFileNameWithoutExtension(filename), false);
		}

		private void Read(XElement report, string name, bool isSubreport)
		{
			Name = name;
			IsSubreport = isSubreport;
			foreach (var p in report.Elements("Parameter"))
			{
				var field = new ParameterField
				{
					Name = (string)p.Attribute("Name"),
					PromptText = (string)p.Attribute("Prompt"),
					EnableAllowMultipleValue = (bool?)p.Attribute("Multiple") ?? false
				};
				field.DefaultValues.AddRange(p.Elements("Default").Select(d => new ParameterDiscreteValue { Value = d.Value }));
				ParameterFields.Add(field);
			}
			Database.Tables.AddRange(report.Elements("Table").Select(t => new Table((string)t.Attribute("Name"), (string)t.Attribute("Location"))));
			foreach (var s in report.Elements("Subreport"))
			{
				var subreport = new ReportDocument();
				subreport.Read(s, (string)s.Attribute("Name"), true);
				Subreports.Add(subreport);
			}
			IsLoaded = true;
		}

		/// <summary>
		/// One row (kind, name, value) for the report, each parameter, each table, then each sub-report's rows.
		/// </summary>
		internal IEnumerable<string[]> Rows()
		{
			yield return new[] { IsSubreport ? "Subreport" : "Report", Name, "" };
			foreach (var p in ParameterFields)
				yield return new[] { "Parameter", p.Name, string.Join(", ", p.CurrentValues.OfType<ParameterDiscreteValue>().Select(v => v.Value)) };
			foreach (var t in Database.Tables)
				yield return new[] { "Table", t.Name, t.Location };
			foreach (var row in Subreports.SelectMany(s => s.Rows()))
				yield return row;
		}

		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			Export.Write(formatType, fileName, Rows().ToList());
		}

		public void Close()
		{
			Subreports.ForEach(s => s.Close());
			IsLoaded = false;
		}
	}

	public class DataDefinition
	{
		internal DataDefinition(ParameterFields fields)
		{
			ParameterFields = new ParameterFieldDefinitions(fields);
		}

		public ParameterFieldDefinitions ParameterFields { get; }
	}

	/// <summary>
	/// The report's parameters seen as definitions; a value applied to a definition is the field's current value.
	/// </summary>
	public class ParameterFieldDefinitions : IEnumerable<ParameterFieldDefinition>
	{
		private readonly ParameterFields m_fields;

		internal ParameterFieldDefinitions(ParameterFields fields)
		{
			m_fields = fields;
		}

		public ParameterFieldDefinition this[string name] => new ParameterFieldDefinition(m_fields.First(f => f.Name == name));

		public IEnumerator<ParameterFieldDefinition> GetEnumerator() =>
			m_fields.Select(f => new ParameterFieldDefinition(f)).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class ParameterFieldDefinition
	{
		private readonly ParameterField m_field;

		internal ParameterFieldDefinition(ParameterField field)
		{
			m_field = field;
		}

		public string Name => m_field.Name;

		public ParameterValues DefaultValues => m_field.DefaultValues;

		public void ApplyCurrentValues(ParameterValues currentValues)
		{
			m_field.CurrentValues = currentValues;
		}
	}

	public class Database
	{
		public List<Table> Tables { get; } = new List<Table>();
	}

	public class Table
	{
		internal Table(string name, string location)
		{
			Name = name;
			Location = location;
		}

		public string Name { get; }
		public string Location { get; }
	}
}
