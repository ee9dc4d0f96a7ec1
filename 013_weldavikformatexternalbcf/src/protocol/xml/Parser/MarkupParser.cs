/*
 * Assembles whole BCF markup in both directions from the topic, comment, viewpoint,
 * visualization-info and document-reference parsers injected at construction. Reading a markup
 * wrapper yields one TopicDTO with its comments, viewpoints and document references attached, plus
 * any viewpoint errors. Writing turns each TopicDTO into a markup wrapper paired with the
 * visualization-info wrappers for its viewpoints. ParseAllTopicDTOs reports any failure through
 * its ResultDTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;

namespace weldavik.format.external.bcf.protocol.xml.Parser {
    public class MarkupParser : IMarkupParser {

        private ITopicParser m_topicParser;
        private ICommentParser m_commentParser;
        private IViewPointParser m_viewPointParser;
        private IVisInfoParser m_visInfoParser;
        private IDocumentReferenceParser m_documentReferenceParser;
        private ISchemaWrapperFactory m_schemaWrapperFactory;

		public MarkupParser(
            ITopicParser topicParser,
            ICommentParser commentParser,
            IViewPointParser viewPointParser, 
			IVisInfoParser visInfoParser,
			IDocumentReferenceParser documentReferenceParser,
			ISchemaWrapperFactory schemaWrapperFactory) {
				m_topicParser = topicParser;
				m_commentParser = commentParser;
				m_viewPointParser = viewPointParser;
				m_visInfoParser = visInfoParser;
				m_documentReferenceParser = documentReferenceParser;
				m_schemaWrapperFactory = schemaWrapperFactory;
		}

        public ResultDTO<TopicDTO> ParseSchemaMarkup(IMarkupWrapper schemaMarkup, string topicDirectory, string bcfVersion)
        {
            ResultDTO<TopicDTO> result = new ResultDTO<TopicDTO>();

            result.Result = m_topicParser.ParseSchemaTopic(schemaMarkup.Topic);

            // Comments are only attached when the topic itself could be parsed.
            if (result.Result != null) {
                result.Result.Comments = m_commentParser.ParseSchemaComments(schemaMarkup.Comments, bcfVersion);
            }

            // Viewpoints are parsed even when the topic failed, so their errors still reach the
            // caller, although the DTOs themselves are then discarded.
            ResultDTO<IList<ViewPointDTO>> viewPointDTOs = m_viewPointParser.ParseSchemaViewPoints(schemaMarkup.ViewPoints, topicDirectory, bcfVersion);

            if (viewPointDTOs.HasError) {
                result.AddErrors(viewPointDTOs.Error);
            }
            if (result.Result != null) {
                result.Result.ViewPoints = viewPointDTOs.Result;
            }

            if (result.Result != null) {
                // Document references are read from the topic element's DocumentReference, not
                // from the markup root.
                result.Result.DocumentReferences = m_documentReferenceParser.ParseSchemaDocumentReferences(schemaMarkup.Topic.DocumentReference, topicDirectory, bcfVersion);
            }

			return result;
        }

        public ResultDTO<List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>>> ParseAllTopicDTOs(IList<TopicDTO> allTopicDTOs)
        {
            ResultDTO<List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>>> resultDTO = new ResultDTO<List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>>>();

            try{
                List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> result = new List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>>();

                // Null input returns a result with neither Result nor an error set.
                if (allTopicDTOs == null) {
                    return resultDTO;
                }

                foreach (TopicDTO topic in allTopicDTOs) {
                    result.Add(ParseTopicDTO(topic));
                }

                // Result is assigned only after every topic has been converted, so a single
                // exception discards the whole list and leaves one Xml error instead.
                resultDTO.Result = result;
            } catch(Exception e){
                ErrorDTO error = new ErrorDTO("Could not parse one or more topics", e, ErrorDTO.ErrorType.Xml);
                resultDTO.AddError(error);
            }

            return resultDTO;
        }

        private Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>> ParseTopicDTO(TopicDTO topicDTO) {
            ITopicWrapper topicWrapper = m_topicParser.ParseTopicDTO(topicDTO);
            IList<ICommentWrapper> comments = m_commentParser.ParseManyCommentDTOs(topicDTO.Comments);
            IList<IViewPointWrapper> viewPoints = m_viewPointParser.ParseManyViewPointDTOs(topicDTO.ViewPoints);

			
			// References are attached to the topic wrapper before CreateMarkup, so they are in
			// place when the markup is built from it; null leaves the field untouched.
			if (topicDTO.DocumentReferences != null)
			{
				IList<IDocumentReferenceWrapper> documentReferences = m_documentReferenceParser.ParseManyDocumentReferenceDTOs(topicDTO.DocumentReferences);
                topicWrapper.DocumentReference = documentReferences.ToArray();
            }

			IMarkupWrapper markupWrapper = m_schemaWrapperFactory.CreateMarkup(topicWrapper, comments, viewPoints);
			// Visualization infos are built from the same ViewPoints list as the markup's
			// viewpoints, in a separate pass, and returned alongside the markup rather than inside
			// it.
			IList<IVisualizationInfoWrapper> visInfoWrappers = m_visInfoParser.ParseManyViewPointDTOs(topicDTO.ViewPoints);

			return new Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>(markupWrapper, visInfoWrappers);
        }

		/// <summary>
		/// Loads a markup file by path through the factory; no error wrapping happens here.
		/// </summary>
		public IMarkupWrapper DeserializeMarkupFile(string pathToMarkupFile) {
			return m_schemaWrapperFactory.CreateMarkup(pathToMarkupFile);
		}
    }
}
