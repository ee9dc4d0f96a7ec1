/*
 * Stores objects as XML files with XmlSerializer and reads them back.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace XmlClr
{
	public class XmlHelper : IXmlHelper
	{
		public T Deserialize<T>(string path, bool returnDefaultOnError)
		{
			try
			{
				using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
				}
			}
			catch (Exception) when (returnDefaultOnError)
			{
				return default(T);
			}
		}

		public void Serialize<T>(string path, T obj)
		{
			using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				// The serializer is built for the object's runtime type, so members of a derived
				// type are written too; a null object uses T.
				new XmlSerializer(obj?.GetType() ?? typeof(T)).Serialize(stream, obj);
			}
		}
	}
}
