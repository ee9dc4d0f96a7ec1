/*
 * Wraps a v30 markup document, whose Topic owns the comment and viewpoint arrays, and exposes
 * those arrays as version-neutral wrapper arrays. The first two constructors make sure Topic,
 * Comments and Viewpoints exist so the accessors can walk the tree, and the third assembles a
 * markup from existing wrappers. Getters build new wrappers over the same schema objects on every
 * call, while setters unwrap the given wrappers and replace the whole array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class MarkupWrapper30 : IMarkupWrapper
    {
        public MarkupWrapper30()
        {
            SchemaMarkup = new v30.Markup();

            SchemaMarkup.Topic = new v30.Topic();
            SchemaMarkup.Topic.Comments = new v30.Comment[0];
            SchemaMarkup.Topic.Viewpoints = new v30.ViewPoint[0];
        }

        public MarkupWrapper30(v30.Markup markup)
        {
            SchemaMarkup = markup ?? throw new ArgumentNullException(nameof(markup));
            // A loaded markup may lack a topic or its arrays; filling them with empty ones lets
            // the Comments and ViewPoints setters write into Topic without null checks.
            if (SchemaMarkup.Topic == null)
            {
                SchemaMarkup.Topic = new v30.Topic();
            }

            if (SchemaMarkup.Topic?.Comments == null)
            {
                SchemaMarkup.Topic.Comments = new v30.Comment[0];
            }

            if (SchemaMarkup.Topic?.Viewpoints == null)
            {
                SchemaMarkup.Topic.Viewpoints = new v30.ViewPoint[0];
            }
        }

        public MarkupWrapper30(ITopicWrapper topicWrapper, IList<ICommentWrapper> commentWrappers, 
            IList<IViewPointWrapper> viewPointsWrappers)
        {
            SchemaMarkup = new v30.Markup();

            // The cast throws InvalidCastException unless this is a TopicWrapper30. The markup
            // then shares that wrapper's schema topic, so the assignments below also change the
            // topic seen through topicWrapper.
            var topicWrapper30 = (TopicWrapper30) topicWrapper;
            SchemaMarkup.Topic = topicWrapper30.SchemaTopic;

            // These go through the setters, which require every element to be a CommentWrapper30
            // or a ViewPointWrapper30 respectively.
            Comments = commentWrappers.ToArray();
            ViewPoints = viewPointsWrappers.ToArray();
        }

        public v30.Markup SchemaMarkup { get; }

        /// <summary>
        /// A new wrapper is made on each call, but it sits over the same schema topic, so changes
        /// made through it persist.
        /// </summary>
        public ITopicWrapper Topic => new TopicWrapper30(SchemaMarkup.Topic);

        public ICommentWrapper[] Comments
        {
            get
            {
                if (SchemaMarkup.Topic?.Comments == null)
                {
                    return new ICommentWrapper[0];
                }

                // The runtime type of this array is CommentWrapper30[], returned as
                // ICommentWrapper[] through array covariance. Storing any other ICommentWrapper
                // implementation into it therefore throws ArrayTypeMismatchException.
                var comments = SchemaMarkup.Topic.Comments.Select(c => new CommentWrapper30(c)).ToArray();
                return comments;
            }

            set
            {
                // value must not be null, and each element is cast, so wrappers of another version
                // throw InvalidCastException. An empty list gives an empty array and clears the
                // comments.
                var tmp = new List<v30.Comment>();
                foreach (var item in value)
                {
                    tmp.Add(((CommentWrapper30) item).SchemaComment);
                }
                SchemaMarkup.Topic.Comments = tmp.ToArray();
            }
        }

        public IViewPointWrapper[] ViewPoints
        {
            get
            {
                if (SchemaMarkup.Topic?.Viewpoints == null)
                {
                    return new IViewPointWrapper[0];
                }

                // The explicit cast makes the result a true IViewPointWrapper[], unlike the
                // Comments getter.
                var viewPoints = SchemaMarkup.Topic.Viewpoints.Select(v => (IViewPointWrapper)new ViewPointWrapper30(v)).ToArray();
                return viewPoints;
            }
            set
            {
                var tmp = new List<v30.ViewPoint>();
                foreach (var item in value)
                {
                    tmp.Add(((ViewPointWrapper30)item).SchemaViewPoint);
                }
                SchemaMarkup.Topic.Viewpoints = tmp.ToArray();
            }
        }
    }
}
