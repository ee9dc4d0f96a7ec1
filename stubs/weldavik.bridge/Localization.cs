// Stand-in for the CAD host's bridge API: the host's text lookup.
namespace weldavik.bridge
{
	public interface ILocalization
	{
		string localize(string context, string key);
	}

	/// <summary>
	/// The host's language tables are not here: every key is answered with itself.
	/// </summary>
	public class Localization : ILocalization
	{
		public string localize(string context, string key)
		{
			return key;
		}
	}
}
