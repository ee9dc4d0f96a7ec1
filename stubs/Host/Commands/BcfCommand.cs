// Host stand-in command for 013's BCF files: creates XmlHandler the way the host does and opens,
// creates, saves, updates or reads extensions with it, printing each result as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.Handler;

namespace Host
{
    public class BcfCommand : ICommand
    {
        public string Name => "bcf";

        public string Usage => "open <file.bcf> | create <new.bcf> <snapshot.png> <extensionsFileOrFolder> <title>"
            + " | save-as <file.bcf> [extensionsFileOrFolder] (a dialog asks for type and name) | update <file.bcf> <newTopicTitle>"
            + " | extensions <extensionsFileOrFolder>";

        public int Run(string[] args)
        {
            var handler = new XmlHandler();
            var progress = new WorkflowHandlerNetInterface();
            try
            {
                switch (args.Length > 1 ? args[0] : null)
                {
                    case "open":
                        return Print(handler.OpenProject(args[1], progress));
                    case "create":
                        var project = new ProjectDTO("3.0") { Id = Guid.NewGuid().ToString(), Topics = new List<TopicDTO>() };
                        project.Topics.Add(NewTopic(project, args[4], File.ReadAllBytes(args[2])));
                        return Print(handler.CreateProject(project, args[3], args[1], progress));
                    case "save-as":
                        var opened = handler.OpenProject(args[1], progress);
                        return opened.HasError ? Print(opened)
                            : Print(handler.AddProject(opened.Result, args.Length > 2 ? args[2] : null, Path.GetDirectoryName(Path.GetFullPath(args[1])), progress));
                    case "update":
                        var toUpdate = handler.OpenProject(args[1], progress);
                        if (toUpdate.HasError)
                            return Print(toUpdate);
                        toUpdate.Result.Topics = toUpdate.Result.Topics ?? new List<TopicDTO>();
                        toUpdate.Result.Topics.Add(NewTopic(toUpdate.Result, args[2], null));
                        return Print(handler.UpdateProject(toUpdate.Result, progress));
                    case "extensions":
                        return Print(handler.GetExtensions(args[1]));
                    default:
                        Console.Error.WriteLine("usage: bcf " + Usage);
                        return 2;
                }
            }
            finally
            {
                handler.CloseProject();
            }
        }

        /// <summary>
        /// A topic as the host makes it from its view: a comment, and with a snapshot a viewpoint
        /// of the current camera with the selected component.
        /// </summary>
        internal static TopicDTO NewTopic(ProjectDTO project, string title, byte[] snapshot)
        {
            var topic = new TopicDTO
            {
                Id = Guid.NewGuid().ToString(),
                ParentProject = project,
                Title = title,
                Type = "Issue",
                Status = "Open",
                CreationDate = DateTime.Now,
                CreationAuthor = Environment.UserName,
                Labels = new List<string>(),
                ReferenceLinks = new List<string>(),
                ViewPoints = new List<ViewPointDTO>(),
                Comments = new List<CommentDTO>(),
            };
            var comment = new CommentDTO { Id = Guid.NewGuid().ToString(), CreationDate = topic.CreationDate, CreationAuthor = topic.CreationAuthor, Comment = "Found in the model." };
            if (snapshot != null)
            {
                var viewPoint = new ViewPointDTO
                {
                    Id = Guid.NewGuid().ToString(),
                    Snapshot = snapshot,
                    PerspectiveCamera = new PerspectiveCameraDTO
                    {
                        CameraViewPoint = new PointDTO { X = 10, Y = -20, Z = 15 },
                        CameraDirection = new VectorDTO { X = -0.4, Y = 0.8, Z = -0.45 },
                        CameraUpVector = new VectorDTO { X = 0, Y = 0, Z = 1 },
                        FieldOfView = 60,
                        AspectRatio = 1.5,
                    },
                    SelectedComponents = new List<ComponentDTO> { new ComponentDTO { IfcGuid = "2O2Fr$t4X7Zf8NOew3FLOH", OriginatingSystem = "Weldavik" } },
                };
                topic.ViewPoints.Add(viewPoint);
                comment.ViewPointId = viewPoint.Id;
            }
            topic.Comments.Add(comment);
            return topic;
        }

        /// <summary>
        /// The result as JSON (binary data as its length), then its errors; 1 when there are errors.
        /// </summary>
        internal static int Print<T>(ResultDTO<T> result)
        {
            if (result == null)
            {
                Console.WriteLine("cancelled");
                return 1;
            }
            Console.WriteLine(ToJson(result.Result));
            foreach (var error in result.Error ?? new List<ErrorDTO>())
            {
                Console.WriteLine($"error: {error.Message} {error.Exception?.Message}");
            }
            return result.HasError ? 1 : 0;
        }

        internal static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                Converters = { new BytesAsLength() },
            });
        }

        private class BytesAsLength : JsonConverter<byte[]>
        {
            public override void WriteJson(JsonWriter writer, byte[] value, JsonSerializer serializer)
            {
                writer.WriteValue($"{value.Length} bytes");
            }

            public override byte[] ReadJson(JsonReader reader, Type objectType, byte[] existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
