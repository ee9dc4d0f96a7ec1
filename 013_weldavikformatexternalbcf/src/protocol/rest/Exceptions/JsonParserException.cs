/*
 * Exception subclass with no state of its own; its constructors pass message and inner exception
 * unchanged, so only its type sets it apart.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.Exceptions {
    public class JsonParserException : Exception
    {
        public JsonParserException()
        {
        }

        public JsonParserException(string message)
            : base(message)
        {
        }

        public JsonParserException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
