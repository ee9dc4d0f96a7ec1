/*
 * Writes the project header block at the top of the export sheet, using the rows set in
 * Configuration: project name, source, organization and creation date. Each row has a label in
 * column 1 and its value in a merged range beside it.
 */
using System;
using ClosedXML.Excel;
using weldavik.format.external.bcf.csharp.export_.dto;

namespace weldavik.format.external.bcf.csharp.export_.excel
{
    internal static class ProjectExporter
    {
        internal static void ExportProjectDetails(ProjectDTO project, IXLWorksheet worksheet)
        {
            ExportProjectName(project, worksheet);
            ExportProjectSource(project, worksheet);
            AddOrganization(worksheet);
            AddExcelCreationDate(worksheet);
        }

        /// <summary>
        /// The title row is bold 24 pt. Its label is merged over columns 1–3 and the project name
        /// over columns 4–9, and the cells holding content are filled gray.
        /// </summary>
        private static void ExportProjectName(ProjectDTO project, IXLWorksheet worksheet)
        {
            var projectRow = worksheet.Row(Configuration.ROW_PROJECT_NAME);
            projectRow.Style.Font.Bold = true;
            projectRow.Style.Font.FontSize = 24;
            projectRow.Cell(1).Value = "BCF project:";
            worksheet.Range(projectRow.RowNumber(), 1, projectRow.RowNumber(), 3).Merge();

            projectRow.Cell(4).Value = project.Name;
            worksheet.Range(projectRow.RowNumber(), 4, projectRow.RowNumber(), 9).Merge();
            projectRow.CellsUsed().Style.Fill.BackgroundColor = XLColor.Gray;
        }

        /// <summary>
        /// The label goes in column 1 and the value is merged across columns 2–8, the same layout
        /// as the organization and date rows.
        /// </summary>
        private static void ExportProjectSource(ProjectDTO project, IXLWorksheet worksheet)
        {
            var projectSourceRow = worksheet.Row(Configuration.ROW_PROJECT_SOURCE);
            projectSourceRow.Style.Font.FontSize = 11;
            projectSourceRow.Cell(1).Value = "Source";
            projectSourceRow.Cell(2).Value = project.Source;
            worksheet.Range(projectSourceRow.RowNumber(), 2, projectSourceRow.RowNumber(), 8).Merge();
        }

        private static void AddExcelCreationDate(IXLWorksheet worksheet)
        {
            var creationDateRow = worksheet.Row(Configuration.ROW_EXCEL_CREATION_DATE);
            creationDateRow.Style.Font.FontSize = 11;
            creationDateRow.Cell(1).Value = "Date";
            // Uses the local time of the export, formatted with the current culture.
            creationDateRow.Cell(2).Value = DateTime.Now.ToString();
            worksheet.Range(creationDateRow.RowNumber(), 2, creationDateRow.RowNumber(), 8).Merge();
        }

        private static void AddOrganization(IXLWorksheet worksheet)
        {
            var organizationRow = worksheet.Row(Configuration.ROW_ORGANIZATION);
            organizationRow.Style.Font.FontSize = 11;
            organizationRow.Cell(1).Value = "Organization";
            // The organization is fixed text and does not come from the project.
            organizationRow.Cell(2).Value = "Example Organization Ltd";
            worksheet.Range(organizationRow.RowNumber(), 2, organizationRow.RowNumber(), 8).Merge();
        }
    }
}
