/*
 * Base for the JSON parsers: it wraps Newtonsoft parsing so that any parse failure comes out as a
 * JsonParserException, checks string arguments, and turns a JSON array or object into a ResultDTO
 * through a per-token converter that the caller supplies. TryParseMany and TryParseResponse catch
 * every exception. Callers therefore get an ErrorDTO of type Json inside the result instead of an
 * exception. The two protected fields are working state for these helpers and are reset at the
 * start of each call, so their values describe only the most recent parse on this instance.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.Exceptions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.rest
{
    public abstract class AbstractParser
    {
        #region variables declaration
        /// <summary>
        /// Last exception caught while converting a single array element in TryParseMany; it is the
        /// one attached to the reported ErrorDTO.
        /// </summary>
        protected Exception m_lastThrownException;

        /// <summary>
        /// Number of array elements that TryParseMany failed to convert during its current call.
        /// </summary>
        protected int m_exceptionCounter;

        #endregion
        #region AbstractParser methods

        public JObject StringToJObject(string json)
        {
            try
            {
                // JObject.Parse rejects JSON whose root is not an object, such as an array, and
                // that failure is wrapped like any other, with the original as the inner
                // exception.
                return JObject.Parse(json);
            }
            catch (Exception e)
            {
                throw new JsonParserException("Error while parsing Json", e);
            }
            
        }

        public JArray StringToJArray(string json)
        {
            try
            {
                // Fails for a root that is not an array, for example "{}".
                return JArray.Parse(json);
            }
            catch (Exception e)
            {
                throw new JsonParserException("Error while parsing Json", e);
            }
            
        }

        public JToken StringToJToken(string json)
        {
            try
            {
                // Accepts any JSON value at the root, including arrays and primitives.
                return JToken.Parse(json);
            }
            catch (Exception e)
            {
                throw new JsonParserException("Error while parsing Json", e);
            }
            
        }

        /// <summary>
        /// Null throws ArgumentNullException. A non-null string is also rejected when it is empty
        /// or whitespace, so "  " gives an ArgumentException. Any other non-null object passes
        /// unchecked.
        /// </summary>
        public void ThrowArgumentNullExceptionIfParameterNull(Object parameter, string parameterName)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(parameterName, string.Concat(""
                , "Parameter in ", this.GetType().Name, " must not be null."));
            }
            else if (parameter.GetType() == typeof(string))
            {
                CheckJsonArgumentAndThrowException((string)parameter, parameterName);
            }
        }

        public void CheckJsonArgumentAndThrowException(string json, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                throw new ArgumentException("Json must not be empty.", parameterName);
            }
        }

        protected ResultDTO<IList<T>> TryParseMany<T>(Func<JToken, T> function, string json, string dtoType) where T : AbstractBcfDTO
        {
            ResultDTO<IList<T>> result = new ResultDTO<IList<T>>();

            result.Result = new List<T>();

            m_lastThrownException = null;
            m_exceptionCounter = 0;

            //Parse the Json from the DTO
            try
            {
                JArray jArray = StringToJArray(json);
                foreach (var jToken in jArray)
                {
                    try
                    {
                        // A failing element is skipped rather than fatal, and the remaining
                        // elements still go into the list.
                        T dto = function.Invoke(jToken);
                        result.Result.Add(dto);
                    }
                    catch (Exception e)
                    {
                        m_lastThrownException = e;
                        m_exceptionCounter++;
                    }
                }
            }
            catch (Exception e)
            {
                // Reached only when the text itself is not a JSON array; the counter is still zero
                // then, so the check below does not overwrite this error.
                result.Error = GetErrorDTO("Could not parse " + dtoType + "s from server", e, ErrorDTO.ErrorType.Json);
            }
            //If any exceptions were thrown while parsing report that back to the caller.
            if (m_exceptionCounter > 0)
            {
                // Example: five elements where two converters throw leave three DTOs in Result and
                // the message "Could not parse 2 Topic(s) from server", carrying the later
                // exception.
                result.Error = GetErrorDTO("Could not parse " + m_exceptionCounter.ToString() + " " + dtoType + "(s) from server", this.m_lastThrownException, ErrorDTO.ErrorType.Json);
            }
            return result;
        }

        protected ResultDTO<T> TryParseResponse<T>(Func<JToken, T> function, string postResponse, string dtoType)
        {
            ResultDTO<T> resultDTO = new ResultDTO<T>();

            m_lastThrownException = null;
            m_exceptionCounter = 0;

            //Parse the response from the server and create the DTO
            try
            {
                JObject postResultObject = StringToJObject(postResponse);
                // Any failure, either in parsing or in the converter, leaves Result at its default
                // and fills Error instead.
                resultDTO.Result = function.Invoke(postResultObject);
            }
            catch (Exception e)
            {
                resultDTO.Error = GetErrorDTO("Could not parse " + dtoType + " response from server", e, ErrorDTO.ErrorType.Json);
            }
            return resultDTO;
        }

        protected ErrorDTO GetErrorDTO(string message, Exception exception, ErrorDTO.ErrorType type)
        {
            return new ErrorDTO(message, exception, type);
        }
        #endregion
    }
}
