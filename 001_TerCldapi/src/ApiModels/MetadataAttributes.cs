using Newtonsoft.Json;
using System.Collections.Generic;
using TerCldapi.Utils.Json;

namespace TerCldapi.ApiModels
{
    /// <summary>
    /// Describes one file as held remotely and locally; md5 and contentSize are for the remote
    /// copy, md5Local and contentSizeLocal for the local copy.
    /// </summary>
    public class Metadata : BaseEntity
    {
        /// <summary>
        /// Gets or sets the file unique identifier.
        /// </summary>
        /// <value>
        /// The file unique identifier.
        /// </value>
        public string id { get; set; }
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string name { get; set; }
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string path { get; set; }
        /// <summary>
        /// Gets or sets the md5 of the remote file..
        /// </summary>
        /// <value>
        /// The md5.
        /// </value>
        public string md5 { get; set; }
        /// <summary>
        /// Gets or sets the file revision.
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        public int rev { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this file is (or will be) compressed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the file is compressed; otherwise, <c>false</c>.
        /// </value>
        public bool isCompressed { get; set; }
        /// <summary>
        ///  the size in bytes of the remote file.
        /// </summary>
        /// <value>
        /// The size of the content.
        /// </value>
        public long contentSize { get; set; }
        /// <summary>
        /// Gets or sets the md5 of the local version of this file.
        /// </summary>
        /// <value>
        /// The md5 local.
        /// </value>
        public string md5Local { get; set; }
        /// <summary>
        /// Gets or sets the size in bytes of the local instance/version of this file.
        /// </summary>
        /// <value>
        /// The size of the content local.
        /// </value>
        public long? contentSizeLocal { get; set; }
        /// <summary>
        /// Gets or sets the Gemini file (unit) type
        /// </summary>
        /// <value>
        /// The type of the unit.
        /// </value>
        public string unitType { get; set; }
        /// <summary>
        /// Gets or sets the name of the unit.
        /// </summary>
        /// <value>
        /// The name of the unit.
        /// </value>
        public string unitName { get; set; }
        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>
        /// The vendor.
        /// </value>
        public string vendor { get; set; }
        /// <summary>
        /// Gets or sets the vendor file ID.
        /// </summary>
        /// <value>
        /// The vendor file ID.
        /// </value>
        public string vendorFileId { get; set; }

        /// <summary>
        /// Leaves every field at its default: strings null, rev 0, contentSize 0, contentSizeLocal
        /// null.
        /// </summary>
        public Metadata()
			: base()
		{
		}

		/// <summary>
		/// Gives an independent copy; the argument must not be null.
		/// </summary>
		public Metadata(Metadata otherMedata)
			: base()
		{
			this.CopyFrom(otherMedata);
		}

		/// <summary>
		/// All fields are value types or strings, so this copy shares no mutable state with the
		/// source. A field added to the class must also be added here and in Equals.
		/// </summary>
		public void CopyFrom(Metadata otherMetadata)
		{
			this.contentSize = otherMetadata.contentSize;
			this.id = otherMetadata.id;
			this.isCompressed = otherMetadata.isCompressed;
			this.md5 = otherMetadata.md5;
			this.name = otherMetadata.name;
			this.path = otherMetadata.path;
			this.rev = otherMetadata.rev;
			this.md5Local = otherMetadata.md5Local;
			this.contentSizeLocal = otherMetadata.contentSizeLocal;
			this.unitType = otherMetadata.unitType;
			this.unitName = otherMetadata.unitName;
			this.vendor = otherMetadata.vendor;
			this.vendorFileId = otherMetadata.vendorFileId;
		}

        /// <summary>
        /// Compares every field, including the local md5 and size, so a file whose remote data is
        /// unchanged still differs once its local copy changes. A null argument throws. This is an
        /// overload, not an override of object.Equals.
        /// </summary>
        public bool Equals(Metadata otherMetadata)
        {
            return this.contentSize == otherMetadata.contentSize &&
                this.id == otherMetadata.id &&
                this.isCompressed == otherMetadata.isCompressed &&
                this.md5 == otherMetadata.md5 &&
                this.name == otherMetadata.name &&
                this.path == otherMetadata.path &&
                this.rev == otherMetadata.rev &&
                this.md5Local == otherMetadata.md5Local &&
                this.contentSizeLocal == otherMetadata.contentSizeLocal &&
                this.unitType == otherMetadata.unitType &&
                this.unitName == otherMetadata.unitName &&
                this.vendor == otherMetadata.vendor &&
                this.vendorFileId == otherMetadata.vendorFileId;
        }
    }
    /// <summary>
    /// A project and its files.
    /// </summary>
    /// <seealso cref="TerCldapi.ApiModels.BaseEntity" />
    public class Project : BaseEntity
    {
        /// <summary>
        /// Gets or sets the project unique identifier.
        /// </summary>
        /// <value>
        /// The project unique identifier.
        /// </value>
        public string id { get; set; }
        /// <summary>
        /// unordered list of files in this project.
        /// </summary>
        public List<FileWithMetaData> files { get; set; }

        /// <summary>
        /// Starts with an empty file list so a project that has no files never gives null.
        /// </summary>
        public Project()
			: base()
		{
			this.files = new List<FileWithMetaData>();
		}

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="copyFrom"></param>
        public Project(Project copyFrom) : base()
        {
            // copyFrom and its files list must not be null.
            this.id = copyFrom.id;
            // Each file is copied into a new FileWithMetaData, so later changes to the copy's
            // files do not reach the source project.
            this.files = copyFrom.files.ConvertAll(file => new FileWithMetaData(file));
        }
    }
}
