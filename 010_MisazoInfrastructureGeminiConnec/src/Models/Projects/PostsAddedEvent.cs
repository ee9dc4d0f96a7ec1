/*
 * Describes posts added to a project as a tree of nested payloads: each post holds its number
 * parts, work code, quantities and measurement items; each item holds measurements; and each
 * measurement holds attachments, comments and a point location. Quantities use decimal rather than
 * double, so values such as 0.1 are stored exactly and sums of them don't drift. A measurement
 * refers back to its item through a short form instead of the full item, which keeps the graph
 * free of an item-to-measurement cycle when it is serialized.
 */
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class PostsAddedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<PostAddedArgs> Posts { get; set; }
}

public class PostAddedArgs
{
    public List<MeasurementItemArgs> MeasurementItems { get; set; }
    public List<PostNumberPartArgs> PostNumberParts { get; set; }
    public string Description { get; set; }
    public string Id { get; set; }
    public string PostNumber { get; set; }
    public string Title { get; set; }
    public string InternalNote { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    public WorkCodeArgs WorkCode { get; set; }
    public string Unit { get; set; }
    /// <summary>
    /// The contract, accumulated and last quantities are non-nullable, so absent values deserialize
    /// as 0.
    /// </summary>
    public decimal ContractQuantity { get; set; }
    public decimal AccumulatedQuantity { get; set; }
    public decimal LastQuantity { get; set; }
    public bool Favorite { get; set; }
    public string OwnerUniqueId { get; set; }
    public string SharedUniqueId { get; set; }
    public string FormId { get; set; }
    public string IdFromContract { get; set; }
}

public class WorkCodeArgs
{
    public string Code { get; set; }
    public string Type { get; set; }
    public string Revision { get; set; }
}

public class PostNumberPartArgs
{
    public string Type { get; set; }
    public string Code { get; set; }
}

public class MeasurementItemArgs
{
    public string Id { get; set; }
    public string Name { get; set; }
    public List<MeasurementArgs> Measurements { get; set; }
    public decimal AccumulatedQuantity { get; set; }
    public decimal LastQuantity { get; set; }
    public string ClientProvidedId { get; set; }
    public string ConnectedFileId { get; set; }
    public string Etag { get; set; }
}

public class MeasurementArgs
{
    public string Id { get; set; }
    public string PostId { get; set; }
    public MeasurementItemShortArgs Item { get; set; }
    public decimal Quantity { get; set; }
    public string Description { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    /// <summary>
    /// Non-nullable, so an absent invoice number deserializes as 0.
    /// </summary>
    public int InvoiceNumber { get; set; }
    public string Creator { get; set; }
    public List<AttachmentArgs> Attachments { get; set; }
    public List<CommentViewArgs> Comments { get; set; }
    public string Status { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// A NetTopologySuite geometry rather than plain coordinates; how it appears on the wire
    /// depends on the serializer configured for that type.
    /// </summary>
    public Point GeoJsonLocation { get; set; }
    public int FileRevision { get; set; }
    public string OwnerUniqueId { get; set; }
}

/// <summary>
/// Repeats the identifying fields of MeasurementItemArgs (ids, name, Etag) but not its measurements
/// or quantities.
/// </summary>
public class MeasurementItemShortArgs
{
    public string Id { get; set; }
    public string ClientProvidedId { get; set; }
    public string ConnectedFileId { get; set; }
    public string Name { get; set; }
    public string Etag { get; set; }
}

public class AttachmentArgs
{
    public string Id { get; set; }
    public string Uri { get; set; }
    public string Note { get; set; }
    public string Chainage { get; set; }
    public string DisplayName { get; set; }
    public string OwnerUniqueId { get; set; }
}

public class CommentViewArgs
{
    public string Text { get; set; }
    public DateTime DateCreated { get; set; }
    public string Author { get; set; }
    public string OwnerUniqueId { get; set; }
    public string UserPrincipalName { get; set; }
    public string ExternalCommentId { get; set; }
}
