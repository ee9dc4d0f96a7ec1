/*
 * Carries comment operations from DTOs to the server and back. The parser turns a CommentDTO into
 * JSON, and the adapter sends it inside CallAdapter, so an authentication failure gets one refresh
 * and retry. The parser then turns the response text into result DTOs. Project and topic ids come
 * from ParentTopic and its ParentProject, and the BCF version from the DTO; only the server URL
 * comes from ServerSettingsDTO. An empty or whitespace response yields null rather than an empty
 * result.
 */
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle comments via the BCF REST API.
//
//
// CORRESPONDING VERSION FEATURE NAME(S) (or None):
//
// None
//
//
// DEFNITION OF DONE DOCUMENT(S) (or N/A):
//
// N/A
//
//

namespace weldavik.format.external.bcf.protocol.rest
{
    public class CommentHandler : AbstractHandler, ICommentHandler
    {
        private interfaces.ICommentAdapter adapter;
		private ICommentParser parser;

        public CommentHandler(interfaces.ICommentAdapter commentAdapter, ICommentParser commentParser, interfaces.IAuthenticationHandler authenticationHandler) : base(authenticationHandler)
        {
            this.adapter = commentAdapter;
            this.parser = commentParser;
        }

        public ResultDTO<IList<CommentDTO>> getCommentDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic)
        {
			// The lambda reads its arguments again if CallAdapter repeats it. The 'as string' cast
			// gives null for a non-string result, which the check below turns into a null return.
			string serverResponse = CallAdapter(() => adapter.GetComments(serverSettings.BcfURL, parentTopic.BcfVersion, parentTopic.ParentProject.Id, parentTopic.Id), serverSettings) as string;

            if (string.IsNullOrWhiteSpace(serverResponse))
                return null;

			return parser.ParseMany(serverResponse, parentTopic.BcfVersion, parentTopic);
		}

		public ResultDTO<CommentDTO> addComment(ServerSettingsDTO serverSettings, CommentDTO comment)
        {
			// Serialized once, before CallAdapter, so a retry resends the same JSON without
			// parsing again.
			string commentAsJson = parser.ParseSingle(comment);
			string serverResponse = CallAdapter(() => adapter.PostComment(serverSettings.BcfURL, comment.BcfVersion, commentAsJson, comment.ParentTopic.ParentProject.Id, comment.ParentTopic.Id), serverSettings) as string;

            if (string.IsNullOrWhiteSpace(serverResponse))
                return null;

            return parser.ParseResponse(serverResponse, comment.BcfVersion, comment.ParentTopic);
        }

        /// <summary>
        /// Takes the comment before the settings, the reverse of addComment. comment.Id must be
        /// set, because it forms the last segment of the PUT URI.
        /// </summary>
        public ResultDTO<CommentDTO> saveComment(CommentDTO comment, ServerSettingsDTO serverSettings)
        {
            var commentAsJson = parser.ParseSingle(comment);
            string serverResponse = CallAdapter(() => adapter.PutComment(serverSettings.BcfURL, comment.BcfVersion, commentAsJson, comment.ParentTopic.ParentProject.Id, comment.ParentTopic.Id, comment.Id), serverSettings) as string;

            if (string.IsNullOrWhiteSpace(serverResponse))
                return null;

            return parser.ParseResponse(serverResponse, comment.BcfVersion, comment.ParentTopic);
        }

        public ResultDTO<bool> DeleteComment(CommentDTO comment, ServerSettingsDTO serverSettings)
        {
            // The adapter's bool is discarded.
            CallAdapter(() => adapter.DeleteComment(serverSettings.BcfURL, comment.BcfVersion, comment.ParentTopic.ParentProject.Id, comment.ParentTopic.Id, comment.Id), serverSettings);
            // Result is true whenever CallAdapter returns, and any failure reaches the caller as
            // an exception.
            return new ResultDTO<bool> { Result = true };
        }

    }
}
