using System;

namespace TerProAdmModule.Utils
{
    /// <summary>
    /// Decides which HTTP status codes count as success for one request. A code that passes but is
    /// not 2xx (for example 304 or 404) gives a null result instead of an exception.
    /// </summary>
    public class ResponseValidator
    {
        public Func<int, bool> Validator { get; set; }
    }
}
