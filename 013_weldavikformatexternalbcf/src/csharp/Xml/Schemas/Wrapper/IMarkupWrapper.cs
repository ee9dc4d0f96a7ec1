/*
 * Groups a topic with its comments and viewpoints; only the viewpoints can be replaced.
 */
namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IMarkupWrapper
	{
		IViewPointWrapper[] ViewPoints { get; set; }
		ITopicWrapper Topic { get; }
		ICommentWrapper[] Comments { get; }
	}
}
