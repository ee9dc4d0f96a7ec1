/*
 * Wraps a BCF 2.1 markup schema object and exposes its topic, comments and viewpoints as
 * version-neutral wrapper interfaces. Reads build fresh wrapper arrays over the schema's own
 * arrays. Writes unwrap the concrete 2.1 wrappers into new schema arrays, so the schema object
 * stays the only store. WrapperFactory21 creates, loads and saves instances of this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.protocol.xml.schema;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class MarkupWrapper21 : IMarkupWrapper
    {
        public MarkupWrapper21()
        {
            SchemaMarkup = new protocol.xml.schema.Markup();
            // Empty arrays rather than null let callers enumerate comments and viewpoints on a new
            // markup straight away.
            SchemaMarkup.Comment = new protocol.xml.schema.Comment[0];
            SchemaMarkup.Viewpoints = new protocol.xml.schema.ViewPoint[0];
        }

        public MarkupWrapper21(protocol.xml.schema.Markup markup)
        {
            // A null markup is rejected here. In a loaded markup, a missing comment or viewpoint
            // array is replaced by an empty one below.
            SchemaMarkup = markup ?? throw new ArgumentNullException(nameof(markup));

            if (SchemaMarkup.Comment == null)
            {
                SchemaMarkup.Comment = new protocol.xml.schema.Comment[0];
            }

            if (SchemaMarkup.Viewpoints == null)
            {
                SchemaMarkup.Viewpoints = new protocol.xml.schema.ViewPoint[0];
            }
        }

        public MarkupWrapper21(ITopicWrapper topicWrapper, IList<ICommentWrapper> commentWrappers,
            IList<IViewPointWrapper> viewPointsWrappers)
        {
            SchemaMarkup = new protocol.xml.schema.Markup();
            // The cast needs a TopicWrapper21, and any other ITopicWrapper throws
            // InvalidCastException. Comments and viewpoints go through the property setters, which
            // likewise require CommentWrapper21 and ViewPointWrapper21 elements.
            TopicWrapper21 wrapper = (TopicWrapper21) topicWrapper;
            SchemaMarkup.Topic = wrapper.SchemaTopic;
            Comments = commentWrappers.ToArray();
            ViewPoints = viewPointsWrappers.ToArray();
        }

        public protocol.xml.schema.Markup SchemaMarkup { get; }

        /// <summary>
        /// Each read creates a new wrapper over the schema topic. If SchemaMarkup.Topic is null,
        /// the TopicWrapper21 constructor throws ArgumentNullException.
        /// </summary>
        public ITopicWrapper Topic => new TopicWrapper21(SchemaMarkup.Topic);

        public ICommentWrapper[] Comments
        {
            get
            {
                if (SchemaMarkup.Comment == null)
                {
                    return new ICommentWrapper[0];
                }

                // A new array is returned on every read, so adding or replacing entries in it
                // leaves the markup unchanged. Assign the property to change the list; ViewPoints
                // works the same way.
                return SchemaMarkup.Comment.Select(c => new CommentWrapper21(c)).ToArray();
            }
            set
            {
                List<Comment> comments = new List<Comment>();

                foreach (CommentWrapper21 comment in value)
                {
                    comments.Add(comment.SchemaComment);
                }

                SchemaMarkup.Comment = comments.ToArray();
            }
        }

        public IViewPointWrapper[] ViewPoints
        {
            get
            {
                if (SchemaMarkup.Viewpoints == null)
                {
                    return new IViewPointWrapper[0];
                }

                return SchemaMarkup.Viewpoints.Select(v => new ViewPointWrapper21(v)).ToArray();
            }
            set
            {
                List<ViewPoint> viewPoints = new List<ViewPoint>();

                foreach (ViewPointWrapper21 viewPoint in value)
                {
                    viewPoints.Add(viewPoint.SchemaViewPoint);
                }

                SchemaMarkup.Viewpoints = viewPoints.ToArray();
            }
        }
    }
}
