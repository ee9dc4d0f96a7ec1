/*
 * Writes a list of export topics into a ClosedXML worksheet as a bordered table: a styled header
 * row first, then one block per topic starting at Configuration.FIRST_TOPIC_ROW. A topic's own
 * fields and comments, plus the row height and border, go on the block's first row. Each viewpoint
 * takes its own row for its snapshot and camera position, so a block spans as many rows as the
 * topic has viewpoints, and at least one. The row counter is passed by ref through ExportTopic,
 * ExportSnapshot and ExportViewPoint, and ExportTopics moves it past the last row used. Some
 * column widths are fitted once all rows are written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using weldavik.format.external.bcf.csharp.export_.dto;

namespace weldavik.format.external.bcf.csharp.export_.excel
{
	internal static class TopicExporter
	{
		/// <summary>
		/// Headers are written even when topics is null; in that case the method returns before the
		/// final width pass.
		/// </summary>
		internal static void ExportTopics(IList<TopicDTO> topics, IXLWorksheet worksheet)
		{
			SetupTopicHeaders(worksheet);

			if (topics == null)
			{
				return;
			}

			int row = Configuration.FIRST_TOPIC_ROW;
			foreach (var topic in topics)
			{
				ExportTopic(topic, ref row, worksheet);
				// ExportTopic leaves row on the last row the topic used, so this starts the next
				// topic just below it. A topic at row 5 with three viewpoints ends at 7 and the
				// next starts at 8; with no viewpoints, the next one starts at 6.
				row++;
			}

			ConfigureColumnWidths(worksheet);
		}

		private static void SetupTopicHeaders(IXLWorksheet worksheet)
		{
			var headerRow = worksheet.Row(Configuration.ROW_TOPIC_HEADERS);
			headerRow.Cell(Configuration.TOPIC_TITLE_COLUMN).Value = "Title";
			headerRow.Cell(Configuration.TOPIC_CREATED_BY_COLUMN).Value = "Created by";
			headerRow.Cell(Configuration.TOPIC_CREATED_WHEN_COLUMN).Value = "Created when";
			headerRow.Cell(Configuration.TOPIC_STATUS_COLUMN).Value = "Status";
			headerRow.Cell(Configuration.TOPIC_DESCRIPTION_COLUMN).Value = "Description";
			headerRow.Cell(Configuration.TOPIC_COMMENTS_COLUMN).Value = "Comments";
			headerRow.Cell(Configuration.TOPIC_SNAPSHOT_COLUMN).Value = "Snapshot";
			headerRow.Cell(Configuration.TOPIC_CAMERA_POSITION_COLUMN).Value = "Camera Position";
			headerRow.Cell(Configuration.TOPIC_ASSIGNED_TO_COLUMN).Value = "Assigned to";
			// CellsUsed covers only the header cells filled above, so the border and fill stop at
			// the last header.
			AddTopicListBorder(headerRow.CellsUsed());
			headerRow.CellsUsed().Style.Fill.BackgroundColor = XLColor.LightBlue;
			// This fit sees only header text. Title and description are then fixed at 50,
			// overriding it, and ConfigureColumnWidths refits several columns after the data is
			// written.
			worksheet.Columns(Configuration.TOPIC_FIRST_COLUMN, Configuration.TOPIC_LAST_COLUMN).AdjustToContents();
			worksheet.Columns(Configuration.TOPIC_FIRST_COLUMN, Configuration.TOPIC_LAST_COLUMN).Style.Alignment.SetVertical(XLAlignmentVerticalValues.Top);
			worksheet.Columns(Configuration.TOPIC_FIRST_COLUMN, Configuration.TOPIC_LAST_COLUMN).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Left);
			worksheet.Column(Configuration.TOPIC_TITLE_COLUMN).Width = 50;
			worksheet.Column(Configuration.TOPIC_DESCRIPTION_COLUMN).Width = 50;
		}

		private static void ExportTopic(TopicDTO topic, ref int currentRowId, IXLWorksheet worksheet)
		{
			var row = worksheet.Row(currentRowId);
			row.Cell(Configuration.TOPIC_TITLE_COLUMN).Value = topic.Title;
			row.Cell(Configuration.TOPIC_TITLE_COLUMN).Style.Alignment.WrapText = true;
			row.Cell(Configuration.TOPIC_CREATED_BY_COLUMN).Value = topic.CreationAuthor;
			row.Cell(Configuration.TOPIC_CREATED_WHEN_COLUMN).Value = topic.CreationDate;
			row.Cell(Configuration.TOPIC_STATUS_COLUMN).Value = topic.Status;
			row.Cell(Configuration.TOPIC_DESCRIPTION_COLUMN).Value = topic.Description;
			row.Cell(Configuration.TOPIC_DESCRIPTION_COLUMN).Style.Alignment.WrapText = true;
			row.Cell(Configuration.TOPIC_ASSIGNED_TO_COLUMN).Value = topic.AssignedTo;
			// Advances currentRowId by one row per viewpoint. The two calls below still use the
			// first row captured above, so later viewpoint rows get no comment text, height or
			// border from them.
			ExportSnapshot(topic, ref currentRowId, worksheet);
			ExportComments(topic, row, worksheet);
			SetRowHeightAndBorder(row);
		}

		private static void ExportSnapshot(TopicDTO topic, ref int currentRowId, IXLWorksheet worksheet)
		{
			// A null or empty viewpoint list leaves currentRowId unchanged, so the topic occupies
			// a single row.
			if (topic.ViewPoints == null || !topic.ViewPoints.Any())
			{
				return;
			}

			var startRowId = currentRowId;
			foreach (var viewpoint in topic.ViewPoints)
			{
				ExportViewPoint(viewpoint, ref currentRowId, worksheet);
			}

			if (currentRowId > startRowId)
			{
				// The loop leaves the counter one past the last viewpoint row; stepping back makes
				// it the last row used, and ExportTopics then increments it.
				currentRowId--;
			}
		}

		/// <summary>
		/// One row per viewpoint: its snapshot in column 7, scaled to the 75 point (100 pixel) row
		/// height, and its camera position in column 8.
		/// </summary>
		private static void ExportViewPoint(ViewPointDTO viewPoint, ref int currentRowId, IXLWorksheet worksheet)
		{
			var row = worksheet.Row(currentRowId);
			if (viewPoint.Snapshot != null && viewPoint.Snapshot.Length > 0)
			{
				// The picture is read from a stream over the snapshot bytes and anchored at the
				// snapshot cell of this viewpoint's row.
				var picture = worksheet.AddPicture(new MemoryStream(viewPoint.Snapshot)).MoveTo(row.Cell(Configuration.TOPIC_SNAPSHOT_COLUMN));
				// Scaling by 96 over the original height makes each snapshot 96 pixels tall, with
				// width scaled alike; a 480-pixel-high image gets factor 0.2.
				picture.Scale(96.0 / picture.OriginalHeight);
			}
			// A missing or empty snapshot still gets its camera text and its own row.
			AddCameraPositionIfExist(row, viewPoint);
			currentRowId++;
		}

		private static void AddCameraPositionIfExist(IXLRow row, ViewPointDTO viewpoint)
		{
			var cameraPosition = GetCameraViewPoint(viewpoint);
			if (cameraPosition == null)
			{
				return;
			}

			var cameraPositionText = new System.Text.StringBuilder();
			// Each coordinate is rounded to two decimals on its own line, so 12.3456 becomes "X:
			// 12.35"; AppendLine leaves a trailing newline in the cell.
			cameraPositionText.AppendLine($"X: {Math.Round(cameraPosition.X, 2)}");
			cameraPositionText.AppendLine($"Y: {Math.Round(cameraPosition.Y, 2)}");
			cameraPositionText.AppendLine($"Z: {Math.Round(cameraPosition.Z, 2)}");
			row.Cell(Configuration.TOPIC_CAMERA_POSITION_COLUMN).Value = cameraPositionText.ToString();
		}

		private static PointDTO GetCameraViewPoint(ViewPointDTO viewPoint)
		{
			// An orthogonal camera wins when both are set. If it exists but has no point, null is
			// returned without checking the perspective camera.
			if (viewPoint.OrthogonalCamera != null)
			{
				return viewPoint.OrthogonalCamera.CameraViewPoint;
			}

			return viewPoint.PerspectiveCamera?.CameraViewPoint;
		}

		private static void SetRowHeightAndBorder(IXLRow row)
		{
			row.Style.Font.FontSize = 10;
			// Height is in points and fixed, whatever the length of the wrapped text.
			row.Height = 75;
			AddTopicListBorder(row.Cells(Configuration.TOPIC_FIRST_COLUMN, Configuration.TOPIC_LAST_COLUMN));
		}

		private static void AddTopicListBorder(IXLCells cells)
		{
			// The range gets a thick edge around it and thin lines between its cells.
			cells.Style.Border.OutsideBorder = XLBorderStyleValues.Thick;
			cells.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
		}

		private static void ExportComments(TopicDTO topic, IXLRow row, IXLWorksheet worksheet)
		{
			// A null list and an empty list both leave the comments cell untouched.
			if (topic.Comments == null)
			{
				return;
			}

			if (!topic.Comments.Any())
			{
				return;
			}

			var commentCell = row.Cell(Configuration.TOPIC_COMMENTS_COLUMN);
			commentCell.Style.Alignment.WrapText = true;
			// Each comment becomes one line of author, creation date and text. The interpolated
			// date uses the current culture's format.
			commentCell.Value = string.Join(Environment.NewLine, topic.Comments.Select(com => $"{com.CreationAuthor}, {com.CreationDate}: {com.Comment}"));
		}

		private static void ConfigureColumnWidths(IXLWorksheet worksheet)
		{
			worksheet.Column(Configuration.TOPIC_CREATED_WHEN_COLUMN).AdjustToContents();
			// Fitted to the written dates, plus 2 units of margin.
			worksheet.Column(Configuration.TOPIC_CREATED_WHEN_COLUMN).Width += 2;

			worksheet.Column(Configuration.TOPIC_ASSIGNED_TO_COLUMN).AdjustToContents();

			worksheet.Column(Configuration.TOPIC_SNAPSHOT_COLUMN).AdjustToContents();
			// Fitted, then widened by 4 units.
			worksheet.Column(Configuration.TOPIC_SNAPSHOT_COLUMN).Width += 4;

			// Fixed width of 70; comment text wraps within it.
			worksheet.Column(Configuration.TOPIC_COMMENTS_COLUMN).Width = 70;
		}
	}
}
