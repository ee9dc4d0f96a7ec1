/// <summary>
/// Read-only view of a document reference: description, identifier, external flag and reference
/// string.
/// </summary>
public interface IDocumentReferenceWrapper
{
	string Description { get; }
	string Guid { get; }
	bool IsExternal { get; }
	string Reference { get; }
}
