/*
 * Pairs a result with an optional error; HasError is true whenever Error is non-null.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto {
    public class ResultDTO<T>
    {
        public T Result { get; set; }

        public ErrorDTO Error { get; set; }

        public bool HasError { get { return Error != null; } }
    }
}
