// Stand-in for the Crystal Reports export: writes the rows of a report (kind, name, value) as a file of the
// chosen format. Each format is written in its plainest valid form; Word gets Rich Text, which it opens.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	internal static class Export
	{
		internal static void Write(ExportFormatType format, string fileName, List<string[]> rows)
		{
			switch (format)
			{
				case ExportFormatType.PortableDocFormat:
					File.WriteAllBytes(fileName, Pdf(rows));
					break;
				case ExportFormatType.HTML40:
					File.WriteAllText(fileName, "<html><body><table>" + string.Concat(rows.Select(r =>
						"<tr>" + string.Concat(r.Select(c => "<td>" + WebUtility.HtmlEncode(c) + "</td>")) + "</tr>")) + "</table></body></html>");
					break;
				case ExportFormatType.RichText:
				// Crystal Reports exports WordForWindows as a .doc Word document. Here it falls
				// through to the RichText case and gets output identical to RichText.
				case ExportFormatType.WordForWindows:
					File.WriteAllText(fileName, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 " +
						string.Concat(rows.Select(r => string.Join(@"\tab ", r.Select(Rtf)) + @"\par ")) + "}");
					break;
				case ExportFormatType.CharacterSeparatedValues:
					File.WriteAllLines(fileName, rows.Select(r => string.Join(",", r.Select(c => "\"" + c.Replace("\"", "\"\"") + "\""))));
					break;
				// Crystal Reports exports Excel as a binary .xls workbook, not as the text written
				// here.
				case ExportFormatType.Excel:
					// Excel's XML spreadsheet format.
					File.WriteAllText(fileName, "<?xml version=\"1.0\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" " +
						"xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Report\"><Table>" +
						Cells(rows, "<Row>", "<Cell><Data ss:Type=\"String\">", "</Data></Cell>", "</Row>") + "</Table></Worksheet></Workbook>");
					break;
				case ExportFormatType.ExcelWorkbook:
					Xlsx(fileName, rows);
					break;
			}
		}

		private static string Cells(List<string[]> rows, string rowStart, string cellStart, string cellEnd, string rowEnd) =>
			string.Concat(rows.Select(r => rowStart + string.Concat(r.Select(c => cellStart + SecurityElement.Escape(c) + cellEnd)) + rowEnd));

		private static string Rtf(string text) =>
			string.Concat(text.Select(c => c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (int)c + "?" : c.ToString()));

		private static void Xlsx(string fileName, List<string[]> rows)
		{
			const string rels = "http://schemas.openxmlformats.org/package/2006/relationships";
			const string officeRels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
			const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
			var parts = new Dictionary<string, string>
			{
				["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
					"<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
					"<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
					"<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
					"<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
				["_rels/.rels"] = "<Relationships xmlns=\"" + rels + "\"><Relationship Id=\"rId1\" Type=\"" + officeRels +
					"/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
				["xl/workbook.xml"] = "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + officeRels +
					"\"><sheets><sheet name=\"Report\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
				["xl/_rels/workbook.xml.rels"] = "<Relationships xmlns=\"" + rels + "\"><Relationship Id=\"rId1\" Type=\"" + officeRels +
					"/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
				["xl/worksheets/sheet1.xml"] = "<worksheet xmlns=\"" + main + "\"><sheetData>" +
					Cells(rows, "<row>", "<c t=\"inlineStr\"><is><t>", "</t></is></c>", "</row>") + "</sheetData></worksheet>"
			};
			using (var zip = new ZipArchive(File.Create(fileName), ZipArchiveMode.Create))
			{
				foreach (var part in parts)
				{
					using (var writer = new StreamWriter(zip.CreateEntry(part.Key).Open(), new UTF8Encoding(false)))
						writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + part.Value);
				}
			}
		}

		/// <summary>
		/// One A4 page in Helvetica, a line for each row.
		/// </summary>
		private static byte[] Pdf(List<string[]> rows)
		{
			var latin1 = Encoding.GetEncoding(28591);
			// Text starts at y 810, and each row first steps down 14 points, so row n sits at 810
			// - 14n. Only 57 rows land on the 842-point page, and later rows fall below it rather
			// than going to a new page as Crystal Reports would.
			var content = "BT /F1 10 Tf 40 810 Td 14 TL\n" + string.Concat(rows.Select(r =>
				"(" + string.Join("   ", r).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n")) + "ET";
			var objects = new[]
			{
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
				"<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
			};
			var pdf = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(latin1.GetByteCount(pdf.ToString()));
				pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
			}
			int xref = latin1.GetByteCount(pdf.ToString());
			pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
			offsets.ForEach(o => pdf.Append(o.ToString("D10")).Append(" 00000 n \n"));
			pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			return latin1.GetBytes(pdf.ToString());
		}
	}
}
