namespace GalleTraCommon.Utils
{
    /// <summary>
    /// A list item that keeps a value and shows a label.
    /// </summary>
    public class ValueLabelPair<T>
    {
        public T Value { get; set; }
        public string Label { get; set; }

        public override string ToString()
        {
            return Label;
        }
    }
}
