namespace TerCldapi.ApiModels
{
    /// <summary>
    /// Status of a scheduled patch job.
    /// </summary>
    public enum PatchJobStatus { Scheduled = 1, InProgress, Success, Failed }

    /// <summary>
    /// Category of a project tag.
    /// </summary>
    public enum TagCategory { Undefined = -1, Partition, FieldPackage, Import, Export, DataCollection, SpecialPurpose, UserDir, Count }

    /// <summary>
    /// Processing status of a model update and of its files.
    /// </summary>
    public enum WorkflowStatus { Scheduled, InProgress, Success, Failed }
}
