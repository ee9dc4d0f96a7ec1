namespace XmlClr
{
	/// <summary>
	/// Reads and writes objects as XML files through XmlSerializer.
	/// </summary>
	public interface IXmlHelper
	{
		/// <summary>
		/// With returnDefaultOnError a missing or unreadable file gives default(T) instead of an
		/// exception; callers check the result for null.
		/// </summary>
		T Deserialize<T>(string path, bool returnDefaultOnError);

		void Serialize<T>(string path, T obj);
	}
}
