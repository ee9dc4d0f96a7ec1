namespace weldavik.format.external.bcf.protocol.rest.DTOs
{
    /// <summary>
    /// One action recorded on a topic event, such as a modification and the value it touched.
    /// </summary>
    public class EventActionDTO
    {
        /// <summary>
        /// <para>Required: No</para>
        /// <para>String for the type of action performed on the topic e.g modified</para>
        /// </summary>
        public string Type {
            get;
            set;
        }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Any string value that is attached to the action e.g. topic Title</para>
        /// </summary>
        public string Value {
            get;
            set;
        }

        public EventActionDTO()
        {
        }
    }
}
