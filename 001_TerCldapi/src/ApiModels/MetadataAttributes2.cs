/*
 * Data contracts exchanged with the cloud API: 3D model parts and their offsets, model update
 * requests and per-file workflow statuses, road-database contracts and user tokens, partition and
 * general tags, patch jobs and their responses, and project size metadata. Most derive from
 * BaseEntity and have empty constructors. Enum-valued properties are either nullable and marked
 * with SafeEnumConverter, or plain WorkflowStatus values that default to Scheduled.
 * PatchResponseData instead keeps its status as a string and filters it in the setter.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using TerCldapi.Utils.Json;
namespace TerCldapi.ApiModels
{
    public class MapOffset : BaseEntity
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public MapOffset()
			:base()
		{
        }
    }
    public class ModelPart3d : BaseEntity
    {
        public string fileId { get; set; }
        public string type { get; set; }
        public string coordinateSystem { get; set; }
        public string description { get; set; }
        public string logicalId { get; set; }
        public MapOffset offset { get; set; }

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public ModelPart3d()
			:base()
		{
        }
    }
    public class ModelParts3d
    {
        public List<ModelPart3d> modelParts;
        public ModelParts3d()
        {
            // Created here, so a freshly constructed ModelParts3d can be added to without a null
            // check.
            modelParts = new List<ModelPart3d>();
		}
	}
    public class ModelsUpdate : BaseEntity {
        public string updateId { get; set; }
        public string jobId { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public ModelsUpdate()
			: base()
		{
		}
    }
	public class FileUpdateStatus : BaseEntity
    {
        public string fileId { get; set; }
        /// <summary>
        /// WorkflowStatus.Scheduled is 0, so a FileUpdateStatus that never gets a status assigned
        /// reports Scheduled.
        /// </summary>
        public WorkflowStatus status { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public FileUpdateStatus()
			: base()
		{
		}
	}
	public class ModelUpdateStatus : BaseEntity
    {
        public WorkflowStatus status { get; set; }
        /// <summary>
        /// Not initialised by the constructor, so it stays null until assigned.
        /// </summary>
        public List<FileUpdateStatus> filesProcessingStatuses { get; set; }
        public ModelUpdateStatus()
			: base()
		{
		}
	}
    public class NvdbContract : BaseEntity
    {
        public string nvdbContractId { get; set; }
        public string nvdbContractName { get; set; }
        public NvdbContract()
			: base()
		{
		}
	}
    public class NvdbContracts : BaseEntity
    {
        public List<NvdbContract> nvdbContracts { get; set; }
        public NvdbContracts()
			: base()
		{
		}
	}
    public class NvdbUserToken : BaseEntity
    {
        public string accessToken { get; set; }
        public bool isValid { get; set; }
        public NvdbUserToken()
			: base()
		{
		}
	}
    public class PartitionMetadata
	{
		/// <summary>
		/// Defaults to 0 when no value has been assigned.
		/// </summary>
		public int versionMajor { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public PartitionMetadata() { }
    }
    public class PartitionTagBase : TagBase
	{
		
		/// <summary>
		/// Declaring clientMetadata again with a different type hides TagBase's string
		/// clientMetadata instead of replacing it. Code holding a PartitionTagBase reference uses
		/// this typed value. Code that holds the same object as a TagBase uses the separate string
		/// property.
		/// </summary>
		[JsonConverter(typeof(StringObjectConverter<PartitionMetadata>))]
		public PartitionMetadata clientMetadata { get; set; } 
		
		/// <summary>
		/// Our own empty ctor
		/// </summary>
		public PartitionTagBase() { }
	}
	public class PartitionTag : PartitionTagBase
	{
        public string id { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public PartitionTag() { }
    }
    public class PartitionMetadataCommand 
    {
        public string displayName { get; set; }
        [JsonConverter(typeof(StringObjectConverter<PartitionMetadata>))]
        public PartitionMetadata clientMetadata { get; set; }

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public PartitionMetadataCommand() { }
    }
    public class PartitionTagsInProject
    {
        public string projectId { get; set; }
        public List<PartitionTag> tags { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public PartitionTagsInProject() { }
    }
    public class PatchJobsData
    {
        /// <summary>
        /// ExtendedMetadata is the type FileWithMetaData can be built from through its
        /// ExtendedMetadata constructor and CopyFrom overload.
        /// </summary>
        public ExtendedMetadata metadata { get; set; }
        public string blobUrl { get; set; }
        /// <summary>
        /// Nullable, so a job can carry no status at all.
        /// </summary>
        [JsonConverter(typeof(SafeEnumConverter))]
        public PatchJobStatus? status { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public PatchJobsData()
        {
        }
    }
    public class PatchResponseData
    {
        public string fileId { get; set; }
        public string jobId { get; set; }
        /// <summary>
        /// Backing field for status; it is only written by the setter's successful parse.
        /// </summary>
        string _status;
        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric strings. For
                // example, "Failed" and "4" are stored, while "failed", "Done" and null are not.
                PatchJobStatus patchStatus;
                if (Enum.TryParse(value, out patchStatus))
                {
                    // The original text is stored rather than the parsed enum. A rejected value
                    // leaves the previous status unchanged, which is null on a new object.
                    _status = value;
                }
            }
        }

        /// <summary>
        /// Our own empty ctor
        /// </summary>

        public PatchResponseData()
        {
        }
    }
    public class AppTypeSize : BaseEntity
    {
        public string appType { get; set; }
        public long size { get; set; }

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public AppTypeSize()
			: base()
		{
		}
	}
    public class ProjectMetadata
    {
        public string id { get; set; }
        public long size { get; set; }
        public string sizeStatus { get; set; }
        public DateTime sizeTimestamp { get; set; }
        public string coordinateReferenceSystem { get; set; }
        public bool canUpdateCoordinateReferenceSystem { get; set; }
        /// <summary>
        /// Initialised inline, so appTypeSizes is an empty list rather than null until something
        /// else is assigned.
        /// </summary>
        public List<AppTypeSize> appTypeSizes { get; set; } = new List<AppTypeSize>();

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public ProjectMetadata() { }
    }
    public class SchedulePatchResponseData
    {
        public string fileId { get; set; }
        public string jobId { get; set; }
        public string patchBlobUrl { get; set; }
        [JsonConverter(typeof(SafeEnumConverter))]
        public PatchJobStatus? status { get; set; }
        public FileWithMetaData file { get; set; }

        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public SchedulePatchResponseData()
        {
        }
    }
    public class TagBase
	{
        public string displayName { get; set; }
		public string clientMetadata { get; set; }
		/// <summary>
		/// Nullable, so a tag whose category was never set is null rather than Undefined (-1).
		/// </summary>
		[JsonConverter(typeof(SafeEnumConverter))]
		public TagCategory? category { get; set; }
		
		/// <summary>
		/// Our own empty ctor
		/// </summary>
		public TagBase() { }
	}
    public class Tag : TagBase
	{
		/// <summary>
		/// Only Tag and PartitionTag carry an id. The TagBase and PartitionMetadataCommand shapes
		/// have only the fields a caller supplies.
		/// </summary>
		public string id { get; set; }

		/// <summary>
		/// Our own empty ctor
		/// </summary>
		public Tag() { }
	}
    public class TagsInProject
    {
        public string projectId { get; set; }
        public List<Tag> tags { get; set; }
        /// <summary>
        /// Our own empty ctor
        /// </summary>
        public TagsInProject() { }
    }
}
