/*
 * Describes one error with a message, the exception and a kind, which is Xml or General.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class ErrorDTO
    {
        public enum ErrorType { Xml, General }

        public ErrorDTO(string message, Exception exception, ErrorType type)
        {
            this.Message = message;
            this.Exception = exception;
            this.Type = type;
        }

        public string Message { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// Maps the kind to one of two fixed identifier strings. Xml gives the first string and
        /// every other kind gives the second.
        /// </summary>
        public String ErrorTypeString 
        {
            get
            {
                if(Type == ErrorType.Xml)
                {
                    return "CA77E19C-163F-4B92-88D7-33C37BBE76DD";
                }
                return "484767A3-9CE3-41DB-A04E-D41D1B3A945E";
            }
        }

        public ErrorType Type { get; private set; }
    }


}
