/*
 * Builds an Excel workbook for a project, fills one sheet with the project header and its topics,
 * and asks the user where to save it. One save dialog is created per exporter and released in
 * Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;
using ClrLib;
using weldavik.format.external.bcf.csharp.export_.dto;
using ClrLib.Interfaces;


namespace weldavik.format.external.bcf.csharp.export_.excel
{
    public sealed class ExcelExporter : IDisposable
    {
        private readonly IWeldavikSaveFileDialog m_weldavikSaveFileDialog;

        public ExcelExporter()
        {
            m_weldavikSaveFileDialog = new WeldavikSaveFileDialog();
        }

        /// <summary>
        /// Returns null if the user cancels or the save fails; otherwise returns the saved path. A
        /// relative path from the dialog is resolved against the current directory, while an
        /// absolute one comes back unchanged. The workbook is disposed once saving is done.
        /// </summary>
        public string CreateExportFile(ProjectDTO project)
        {
            using (var workBook = new XLWorkbook())
            {
                var worksheet = workBook.Worksheets.Add(Configuration.SHEET_NAME);

                ProjectExporter.ExportProjectDetails(project, worksheet);
                TopicExporter.ExportTopics(project.Topics, worksheet);

                var savedWorkBookPath = SaveExportFile(workBook, project);
                if (string.IsNullOrWhiteSpace(savedWorkBookPath))
                {
                    return null;
                }
                return Path.Combine(Directory.GetCurrentDirectory(), savedWorkBookPath);
            }
        }

        /// <summary>
        /// Offers "&lt;project name&gt;_export.xlsx" in the current directory as the default. Any
        /// exception while showing the dialog or saving becomes null, so callers see a failure the
        /// same way as a cancel.
        /// </summary>
        private string SaveExportFile(XLWorkbook workbook, ProjectDTO project)
        {
            m_weldavikSaveFileDialog.FileName = Configuration.GetWorkBookFileName(project);
            m_weldavikSaveFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
            m_weldavikSaveFileDialog.DefaultExt = ".xlsx";
            m_weldavikSaveFileDialog.Filter = "EXCEL|*.xlsx";

            try
            {
                if (m_weldavikSaveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                workbook.SaveAs(m_weldavikSaveFileDialog.FileName);
                return m_weldavikSaveFileDialog.FileName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            m_weldavikSaveFileDialog.Dispose();
        }
    }
}
