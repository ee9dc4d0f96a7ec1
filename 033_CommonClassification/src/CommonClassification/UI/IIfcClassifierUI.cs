namespace CommonClassification.UI
{
    /// <summary>
    /// Marks the classifier dialog for IFC classifications.
    /// </summary>
    public interface IIfcClassifierUI
    {
    }
}
