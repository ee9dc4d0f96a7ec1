using weldavik.format.external.bcf.protocol.rest.dto;
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.DTOs
{
    /// <summary>
    /// A recorded change to a topic, listing who made it, when, and which actions it contained.
    /// </summary>
    public class TopicEventDTO : AbstractBcfDTO
    {

        /// <summary>
        /// The BCF version is fixed at construction because the base class exposes it read-only.
        /// </summary>
        public TopicEventDTO( string bcfVersion )
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>The UUID of the topic .</para>
        /// </summary>
        public string TopicId {
            get;
            set;
        }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author's date and time on creating the event.</para>
        /// </summary>
        public DateTime Date {
            get;
            set;
        }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author supplied id of the author.</para>
        /// </summary>
        public string Author {
            get;
            set;
        }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server (except if returned from event data filter)</para>
        /// <para>List of event actions.</para>
        /// </summary>
        public IEnumerable<EventActionDTO> Events {
            get;
            set;
        }
    }
}
