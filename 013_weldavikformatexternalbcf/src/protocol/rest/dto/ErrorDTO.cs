/*
 * Describes a failed operation by message, optional causing exception and a category, and maps the
 * category to a fixed identifier string.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.dto {
    public class ErrorDTO
    {
        public ErrorDTO( string message, Exception exception, ErrorType type )
        {
            Message = message;
            Exception = exception;
            Type = type;
        }

        public string Message {
            get;
            private set;
        }

        public Exception Exception {
            get;
            private set;
        }

        public string ErrorTypeString {
            get {
                // Network and Json each have their own identifier; General and any other value
                // share the default one.
                switch ( Type ) {
                    case ErrorType.Network:
                        return "2A5623E2-AABB-4BE3-A4A9-A9E907EB244E";
                    case ErrorType.Json:
                        return "1EA08068-CB93-4FF2-8267-B3E89136A336";
                    default:
                        return "484767A3-9CE3-41DB-A04E-D41D1B3A945E";
                }
            }
        }

        public ErrorType Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Category of the failure; WebServiceWrapper reports both request failures and discovery
        /// timeouts as Network.
        /// </summary>
        public enum ErrorType
        {
            General,

            Network,

            Json
        }
    }
}
