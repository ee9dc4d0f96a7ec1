/*
 * Wraps a Crystal Reports .rpt file for the viewer. Load opens the file through the engine, lets
 * the report-parameters object read its parameters, points the two logo parameters at files from
 * the directories service, and seeds SubReportsChecked from the config service for the current
 * purpose. The UI can then merge its sub-report choices with UpdateOrAddSubReportParameters and
 * push them with SetSubReportParameters before exporting. Data tables and sub-report documents are
 * derived from ReportDoc on demand, so Load or the wrapper constructor must run before they are
 * read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ReportViewer.Interfaces;
using ReportViewerUI.Configuration;
using ReportViewerUI.Entities.Wrapper;
using ReportViewerUI.Interfaces;
using ReportViewerUI.Services;
using ReportViewerUI.Services.Interfaces;
using ReportViewerUI.UI;

namespace ReportViewerUI.Entities
{
	internal class CrystalReportDocument : ICrystalReportDocument
	{
		/// <summary>
		/// Path or name the report was created from; Name and sFullName strip it with Path, e.g.
		/// "reports/custom_invoice_a.rpt" gives "custom_invoice_a" and "custom_invoice_a.rpt".
		/// </summary>
		private string m_sName;

		private IReportParameters m_reportParameters;
		private IDirectoriesService m_directories;
		/// <summary>
		/// Built once on the first read of SubReports and then reused.
		/// </summary>
		private List<ICrystalReportDocument> m_subReports;
		private List<ReportParameterField> m_reportParameterFields;
		private IConfigService m_configService;
		private IReportParameterFieldFactory m_parameterFieldFactory;
		private ILocalizationService m_resourceManager;
		private IFileSelector m_fileSelector;
		/// <summary>
		/// Purpose key shared by the config lookup, the custom-report prefix check and every
		/// sub-report document created here.
		/// </summary>
		private string m_purpose;

		public IReportDocumentWrapper ReportDoc { get; private set; }

		#region Properties
		public string Name
		{
			get
			{
				return Path.GetFileNameWithoutExtension(m_sName);
			}
		}

		public string sFullName
		{
			get { return Path.GetFileName(m_sName); }
		}

		public List<string> SubReportsNames
		{
			get
			{
				return SubReports.Select(x => x.Name).ToList();
			}
		}

		/// <summary>
		/// True when the file name begins with "custom_" followed by the purpose, compared
		/// case-sensitively: purpose "invoice" matches "custom_invoice_a.rpt" but not
		/// "Custom_invoice_a.rpt".
		/// </summary>
		public bool isEnabledCustomerReportForCurrentPurpose
		{
			get { return this.sFullName.StartsWith("custom_" + m_purpose); }
		}

		/// <summary>
		/// Creates the child documents on first access; ReportDoc must be set, since initSubReports
		/// enumerates ReportDoc.Subreports.
		/// </summary>
		private List<ICrystalReportDocument> SubReports
		{
			get
			{
				if (m_subReports == null)
				{
					initSubReports();
				}
				return m_subReports;
			}
		}

		private List<ICrystalReportDocument> initSubReports()
		{
			m_subReports = new List<ICrystalReportDocument>();

			foreach (IReportDocumentWrapper reportDoc in ReportDoc.Subreports)
			{
				// Each child reuses this document's services and purpose but gets its own
				// ReportParameters instance, so it does not share parameter state with the parent.
				var iCrystalReportDocument = 
					new CrystalReportDocument(reportDoc, m_directories, new ReportParameters(new ReportParameterFieldsFactory(), m_resourceManager), m_configService, m_resourceManager, m_fileSelector,
						m_purpose);
				m_subReports.Add(iCrystalReportDocument);
			}
			return m_subReports;
		}

		/// <summary>
		/// Maps sub-report config entries to whether they are checked; rebuilt by
		/// InitialSetEnabledSubReports on each Load and edited by UpdateOrAddSubReportParameters.
		/// </summary>
		public Dictionary<ReportConfigInfos, bool> SubReportsChecked { get; set; }

		public List<IReportTable> DataTables
		{
			get
			{
				// Tables without a name are dropped and only the first table per name is kept,
				// e.g. A, A, B becomes A, B.
				var tables = from p in ReportDoc.Tables
							 where p.Name != null
							 group p by p.Name into grp
							 select grp.FirstOrDefault();

				var reportDataTables = tables.Select(table => new ReportTable(table)).ToList<IReportTable>();

				// A subreport, or a document with no subreport collection, contributes only its
				// own tables.
				if (ReportDoc.IsSubreport || ReportDoc.Subreports == null)
				{
					return reportDataTables;
				}

				foreach (IReportDocumentWrapper subReport in ReportDoc.Subreports)
				{
					List<IReportTable> subReportsDataTables = GetDataTablesFromReport(subReport);
					// Subreport tables are appended only when no table of that name is listed yet,
					// so main tables A, B plus a subreport with B, C give A, B, C.
					reportDataTables.AddRange(
						subReportsDataTables.Where(
							subReportTable => !reportDataTables.Any(t => t.Name == subReportTable.Name)));
				}

				return reportDataTables;
			}
		}

		/// <summary>
		/// Applies the same collection rule as DataTables to any wrapper, recursing into nested
		/// subreports until a document reports IsSubreport.
		/// </summary>
		private List<IReportTable> GetDataTablesFromReport(IReportDocumentWrapper reportDocument)
		{
			var tables = from p in reportDocument.Tables
						 where p.Name != null
						 group p by p.Name into grp
						 select grp.FirstOrDefault();

			var reportDataTables = tables.Select(table => new ReportTable(table)).ToList<IReportTable>();

			if (reportDocument.IsSubreport || reportDocument.Subreports == null)
			{
				return reportDataTables;
			}

			foreach (IReportDocumentWrapper subReport in reportDocument.Subreports)
			{
				List<IReportTable> subReportsDataTables = GetDataTablesFromReport(subReport);
				reportDataTables.AddRange(
					subReportsDataTables.Where(subReportTable => !reportDataTables.Any(t => t.Name == subReportTable.Name)));
			}

			return reportDataTables;
		}

		public List<ReportParameterField> ParameterFields
		{
			get
			{
				// A new list is built from ReportDoc on every read, so changes to a returned list
				// do not carry over to the next read.
				m_reportParameterFields = new List<ReportParameterField>();

				foreach (ParameterField parameterField in ReportDoc.ParameterFields)
				{
					ReportParameterField reportParameterField = m_parameterFieldFactory.constructReportParameterField(this, parameterField);
					m_reportParameterFields.Add(reportParameterField);
				}

				return m_reportParameterFields;
			}
			set
			{
				// Assigning hands the list to the report-parameters object; the getter above keeps
				// reading ReportDoc and does not return the assigned list.
				m_reportParameters.ParameterFields = value;
			}
		}
		#endregion

		/// <summary>
		/// Leaves ReportDoc null; Load must be called to open the file named by reportFileName.
		/// </summary>
		public CrystalReportDocument(string reportFileName, IDirectoriesService directories, IReportParameters reportParameters, IConfigService configService, ILocalizationService resourceManager, IFileSelector fileSelector, string purpose)
		{
			SetupInstance(reportFileName, directories, reportParameters, configService, resourceManager, fileSelector, purpose);
		}

		/// <summary>
		/// Used for sub-reports: the wrapper is already open, so ReportDoc is set here and its Name
		/// becomes the stored name.
		/// </summary>
		public CrystalReportDocument(IReportDocumentWrapper reportDocument, IDirectoriesService directories, IReportParameters reportParameters, IConfigService configService, ILocalizationService resourceManager, IFileSelector fileSelector, string purpose)
		{
			ReportDoc = reportDocument;
			SetupInstance(reportDocument.Name, directories, reportParameters, configService, resourceManager, fileSelector, purpose);
		}

		private void SetupInstance(string reportFileName, IDirectoriesService directories, IReportParameters reportParameters, IConfigService configService, ILocalizationService resourceManager, IFileSelector fileSelector, string purpose)
		{
			m_sName = reportFileName;
			m_directories = directories;
			m_reportParameters = reportParameters;
			m_configService = configService;
			m_resourceManager = resourceManager;
			m_fileSelector = fileSelector;
			SubReportsChecked = new Dictionary<ReportConfigInfos, bool>();
			m_parameterFieldFactory = new ReportParameterFieldsFactory();
			m_purpose = purpose;
		}

		/// <summary>
		/// The document is opened before its parameters are read, and a missing logo file throws
		/// before the sub-report selection is rebuilt.
		/// </summary>
		public void Load()
		{
			ReportDoc = TryInitReportDocument(m_sName);
			m_reportParameters.LoadParameters(this);
			SetLogoPathParameters();
			InitialSetEnabledSubReports();
		}

		private IReportDocumentWrapper TryInitReportDocument(string reportFilePath)
		{
			try
			{
				return LoadReportDocument(reportFilePath);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// A null path gives ArgumentNullException and a blank or missing file gives
		/// FileNotFoundException, both before the engine is used; the engine then loads from a
		/// temporary copy of the file.
		/// </summary>
		private IReportDocumentWrapper LoadReportDocument(string reportFilePath)
		{
			if (reportFilePath == null)
			{
				throw new ArgumentNullException("reportFilePath is null.");
			}

			ThrowExceptionIfNotFound(reportFilePath, reportFilePath);

			var reportDocument = new ReportDocument();
			reportDocument.Load(reportFilePath, OpenReportMethod.OpenReportByTempCopy);
			return new ReportDocumentWrapper(reportDocument);
		}

		private void SetLogoPathParameters()
		{
			SetFrontPageLogoParameter();
			SetLogoSmallParameter();
		}

		private void SetFrontPageLogoParameter()
		{
			string logoPath = m_directories.GetLogoPath();
			// The second argument only names the file in the error message; the path is what is
			// checked.
			ThrowExceptionIfNotFound(logoPath, "Logo_Frontpage.bmp");
			m_reportParameters.SetPathOfLogoParameter(logoPath);
		}

		private void SetLogoSmallParameter()
		{
			string logoPath = m_directories.GetLogoSmallPath();
			ThrowExceptionIfNotFound(logoPath, "Logo_7x2.bmp");
			m_reportParameters.SetPathOfLogoSmallParameter(logoPath);
		}

		private void ThrowExceptionIfNotFound(string filePath, string fileName)
		{
			// Blank paths fail here without touching the file system; the message is the localized
			// ERROR_FILE_NOT_FOUND text followed by the given name.
			if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
			{
				throw new FileNotFoundException(m_resourceManager.GetString("ERROR_FILE_NOT_FOUND") + fileName);
			}
		}

		private void InitialSetEnabledSubReports()
		{
			SubReportsChecked.Clear();

			IEnumerable<ReportConfigInfos> subReportNamesFromConfigFile = m_configService.GetSubReportsOfReport(m_purpose, sFullName);

			// With no config entries for this report, the map stays empty.
			if (subReportNamesFromConfigFile == null)
			{
				return;
			}

			IEnumerable<string> paramSubReportsNames = m_reportParameters.SubReportParameterNames;

			foreach (ReportConfigInfos subReportInReportConfig in subReportNamesFromConfigFile)
			{
				// Exact, case-sensitive comparison of the configured file name with the sub-report
				// parameter names held by the report-parameters object.
				bool boSubReportExistsInReportFile = paramSubReportsNames.Any(r => r == subReportInReportConfig.FileName);
				if (!boSubReportExistsInReportFile)
				{
					// The warning blocks until it is dismissed but does not stop the loop.
					MessageBox.Show("SubReport from Config " + subReportInReportConfig.FileName + " not found in ReportViewerConfigFile. Is this intended?", "Error in ReportViewerConfig");
				}

				// Custom reports for this purpose keep every config entry, even unmatched ones;
				// other reports keep only matched entries. Adding two equal keys throws
				// ArgumentException.
				if (isEnabledCustomerReportForCurrentPurpose || boSubReportExistsInReportFile)
				{
					bool boIsEnabled = SubReportIsEnabledInitialy(subReportInReportConfig);
					SubReportsChecked.Add(subReportInReportConfig, boIsEnabled);
				}
			}
		}

		/// <summary>
		/// An entry starts checked only when it is shown in the UI and its file name contains
		/// "frontpage" in any case, e.g. "Sub_FrontPage.rpt" is checked and "Sub_Costs.rpt" is not.
		/// </summary>
		private bool SubReportIsEnabledInitialy(ReportConfigInfos reportConfigInfo)
		{
			if (!reportConfigInfo.ShowReportInUI)
			{
				return false;
			}

			return reportConfigInfo.FileName.ToLower().Contains("frontpage");
		}

		public void UpdateOrAddSubReportParameters(Dictionary<ReportConfigInfos, bool> dicWithNamesFromUi)
		{
			// Deferred query: each Contains call re-reads the current keys, so an entry added
			// earlier in the loop counts as existing for a later one with the same FileName.
			IEnumerable<string> existingFileNames = SubReportsChecked.Keys.Select(s => s.FileName);

			foreach (var subReportInfo in dicWithNamesFromUi)
			{
				UpdateOrAddSubReportParameter(existingFileNames, subReportInfo);
			}
		}

		private void UpdateOrAddSubReportParameter(IEnumerable<string> existingFileNames, KeyValuePair<ReportConfigInfos, bool> subReportInfo)
		{
			// Entries are matched by FileName rather than by key equality, so a UI entry replaces
			// the stored one even when it is a different ReportConfigInfos instance.
			var currentDicEntry = SubReportsChecked.FirstOrDefault(s => s.Key.FileName == subReportInfo.Key.FileName);
			if (existingFileNames.Contains(subReportInfo.Key.FileName))
			{
				ReplaceExistingSubReportParameterWithNewOne(subReportInfo, currentDicEntry);
			}
			else
			{
				subReportInfo = addNewSubReportParameter(subReportInfo);
			}
		}

		private void ReplaceExistingSubReportParameterWithNewOne(KeyValuePair<ReportConfigInfos, bool> subReportInfo, KeyValuePair<ReportConfigInfos, bool> currentDicEntry)
		{
			// Removing and re-adding swaps in the UI's key object as well as its value, e.g. a
			// stored frontpage.rpt=true becomes the UI's frontpage.rpt=false.
			SubReportsChecked.Remove(currentDicEntry.Key);
			SubReportsChecked.Add(subReportInfo.Key, subReportInfo.Value);
		}

		private KeyValuePair<ReportConfigInfos, bool> addNewSubReportParameter(KeyValuePair<ReportConfigInfos, bool> subReportInfo)
		{
			SubReportsChecked.Add(subReportInfo.Key, subReportInfo.Value);
			return subReportInfo;
		}

		/// <summary>
		/// Sends the current checked map to the report-parameters object and assigns the result
		/// through ParameterFields, so UI choices must be merged before this call.
		/// </summary>
		public void SetSubReportParameters()
		{
			ParameterFields = m_reportParameters.SetSubReportParameters(SubReportsChecked).ToList();
		}

		public void UpdateDataParameters(List<ReportParameterField> dataParameters)
		{
			m_reportParameters.SetDataParameters(dataParameters);
		}

		public void Close()
		{
			// Does nothing before the document is opened or once the engine reports it as not
			// loaded.
			if (ReportDoc != null && ReportDoc.IsLoaded)
			{
				ReportDoc.Close();
			}
		}

		public void Export()
		{
			ExportToProjectFolder("Microsoft Excel (97-2003)|*.xls|Microsoft Excel Data Only|*.xlsx|Microsoft Word (97-2003)|*.doc|Rich Text Format (RTF)|*.rtf|PDF|*.pdf|HTML|*.html",
				m_resourceManager.GetString("EXPORT_TITLE"));
		}

		public void ExportToPdf()
		{
			ExportToProjectFolder("PDF|*.pdf", m_resourceManager.GetString("EXPORT_TO_PDF_TITLE"));
		}

		/// <summary>
		/// A blank path from the selector counts as cancelled; an extension with no mapped format
		/// exports nothing and shows no message.
		/// </summary>
		private void ExportToProjectFolder(string filter, string title)
		{
			string fileName = m_fileSelector.GetFileSavePath(filter, title);
			if (string.IsNullOrWhiteSpace(fileName))
			{
				return;
			}

			ExportFormatType formatType = GetExportFormatType(Path.GetExtension(fileName));

			if (formatType != ExportFormatType.NoFormat)
			{
				ExportToFileFormat(formatType, fileName);
			}
		}

		private void ExportToFileFormat(ExportFormatType formatType, string fileName)
		{
			try
			{
				ReportDoc.ExportToDisk(formatType, fileName);
			}
			catch (IOException)
			{
				MessageBox.Show(m_resourceManager.GetString("EXPORT_IOEXCEPTION_MESSAGE"), m_resourceManager.GetString("EXPORT_IOEXCEPTION_MESSAGE_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// For file format descriptions see http://msdn.microsoft.com/en-us/library/ms226024(v=sql.110).aspx
		/// </summary>
		private ExportFormatType GetExportFormatType(string fileExtension)
		{
			// Matching is exact and case-sensitive, so ".PDF" maps to NoFormat.
			switch (fileExtension)
			{
				case ".csv":
					return ExportFormatType.CharacterSeparatedValues;
				case ".doc":
					return ExportFormatType.WordForWindows;
				case ".html":
					return ExportFormatType.HTML40;
				case ".pdf":
					return ExportFormatType.PortableDocFormat;
				case ".rtf":
					return ExportFormatType.RichText;
				case ".xls":
					return ExportFormatType.Excel;
				case ".xlsx":
					return ExportFormatType.ExcelWorkbook;
				default:
					return ExportFormatType.NoFormat;
			}
		}
	}
}
