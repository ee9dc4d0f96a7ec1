/*
 * Exports a one-topic project to an Excel workbook and reads it back with ClosedXML to check where
 * the exporter puts things. The exporter asks for its target through a save dialog, which
 * Bcf.SaveDialog answers with a path in a temp folder; cell positions come from the exporter's
 * Configuration constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using ClrLib;
using weldavik.format.external.bcf.csharp.export_.dto;
using weldavik.format.external.bcf.csharp.export_.excel;
using Xunit;

public class ExcelExporterTests
{
    [Fact]
    public void WorkbookHasATopicRowWithCommentsSnapshotAndCamera()
    {
        var project = new ProjectDTO("p1", "Bridge", "bridge.bcf")
        {
            Topics = new List<TopicDTO>
            {
                new TopicDTO
                {
                    Title = "Crack",
                    Status = "Open",
                    CreationAuthor = "ada",
                    Comments = new List<CommentDTO> { new CommentDTO { CreationAuthor = "bo", Comment = "Seen on site" } },
                    ViewPoints = new List<ViewPointDTO>
                    {
                        new ViewPointDTO { Snapshot = Bcf.Png(), PerspectiveCamera = new PerspectiveCameraDTO { CameraViewPoint = new PointDTO { X = 1.234, Y = 2, Z = -3.5 } } },
                    },
                },
            },
        };
        using (var dir = new TempDir())
        using (var exporter = new ExcelExporter())
        {
            string file = Path.Combine(dir.Path, "bridge.xlsx");

            // CreateExportFile returns the path chosen in the dialog.
            string saved = Bcf.SaveDialog(file, null, () => exporter.CreateExportFile(project));

            Assert.Equal(file, saved);
            using (var workbook = new XLWorkbook(file))
            {
                var sheet = workbook.Worksheet(Configuration.SHEET_NAME);
                // The project name is expected in row 1, column 4.
                Assert.Equal("Bridge", sheet.Cell(1, 4).GetString());
                var row = sheet.Row(Configuration.FIRST_TOPIC_ROW);
                Assert.Equal(("Crack", "Open"), (row.Cell(Configuration.TOPIC_TITLE_COLUMN).GetString(), row.Cell(Configuration.TOPIC_STATUS_COLUMN).GetString()));
                // Only the end of the comments cell is checked: ": " followed by the comment text.
                Assert.EndsWith(": Seen on site", row.Cell(Configuration.TOPIC_COMMENTS_COLUMN).GetString());
                // Coordinates are rounded to two decimals with trailing zeros dropped, so 1.234
                // gives 1.23 and 2 stays 2; carriage returns and outer blanks are removed so the
                // line break form does not matter.
                Assert.Equal("X: 1.23\nY: 2\nZ: -3.5", row.Cell(Configuration.TOPIC_CAMERA_POSITION_COLUMN).GetString().Replace("\r", "").Trim());
                var picture = sheet.Pictures.Single();
                // The snapshot is the sheet's only picture, anchored in the snapshot column of the
                // topic row.
                Assert.Equal((Configuration.FIRST_TOPIC_ROW, Configuration.TOPIC_SNAPSHOT_COLUMN), (picture.TopLeftCell.Address.RowNumber, picture.TopLeftCell.Address.ColumnNumber));
            }
        }
    }
}
