// Host stand-in command for 013's Excel export: opens a BCF file with XmlHandler, hands its project
// to ExcelExporter as the host does, and prints the path the user saved the workbook to.
using System;
using System.Linq;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.csharp.export_.excel;
using weldavik.format.external.bcf.protocol.xml.Handler;
using Export = weldavik.format.external.bcf.csharp.export_.dto;
using Xml = weldavik.format.external.bcf.protocol.xml.dto;

namespace Host
{
    public class BcfExcelCommand : ICommand
    {
        public string Name => "bcf-excel";

        public string Usage => "<file.bcf>   (a dialog asks where to save the .xlsx)";

        public int Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: bcf-excel " + Usage);
                return 2;
            }
            var handler = new XmlHandler();
            try
            {
                var opened = handler.OpenProject(args[0], new WorkflowHandlerNetInterface());
                if (opened.HasError)
                {
                    return BcfCommand.Print(opened);
                }
                using (var exporter = new ExcelExporter())
                {
                    string path = exporter.CreateExportFile(ToExport(opened.Result));
                    Console.WriteLine(path ?? "not saved");
                    return path == null ? 1 : 0;
                }
            }
            finally
            {
                handler.CloseProject();
            }
        }

        internal static Export.ProjectDTO ToExport(Xml.ProjectDTO project)
        {
            return new Export.ProjectDTO(project.Id, project.Name, project.Source)
            {
                Topics = project.Topics?.Select(topic => new Export.TopicDTO
                {
                    Id = topic.Id,
                    Title = topic.Title,
                    Description = topic.Description,
                    Status = topic.Status,
                    CreationDate = topic.CreationDate,
                    CreationAuthor = topic.CreationAuthor,
                    AssignedTo = topic.AssignedTo,
                    ModifiedDate = topic.ModifiedDate,
                    ModifiedAuthor = topic.ModifiedAuthor,
                    Comments = topic.Comments?.Select(comment => new Export.CommentDTO
                    {
                        Id = comment.Id,
                        CreationDate = comment.CreationDate,
                        CreationAuthor = comment.CreationAuthor,
                        ModificationDate = comment.ModificationDate,
                        ModificationAuthor = comment.ModificationAuthor,
                        Comment = comment.Comment,
                    }).ToList(),
                    ViewPoints = topic.ViewPoints?.Select(viewPoint => new Export.ViewPointDTO
                    {
                        Id = viewPoint.Id,
                        Snapshot = viewPoint.Snapshot,
                        OrthogonalCamera = viewPoint.OrthogonalCamera == null ? null : new Export.OrthogonalCameraDTO { CameraViewPoint = ToExport(viewPoint.OrthogonalCamera.CameraViewPoint) },
                        PerspectiveCamera = viewPoint.PerspectiveCamera == null ? null : new Export.PerspectiveCameraDTO { CameraViewPoint = ToExport(viewPoint.PerspectiveCamera.CameraViewPoint) },
                    }).ToList(),
                }).ToList(),
            };
        }

        private static Export.PointDTO ToExport(Xml.PointDTO point)
        {
            return point == null ? null : new Export.PointDTO { X = point.X, Y = point.Y, Z = point.Z };
        }
    }
}
