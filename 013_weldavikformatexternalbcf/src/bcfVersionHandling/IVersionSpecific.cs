/*
 * Contract for a per-version implementation: the version string it serves and whether it is the
 * fallback entry.
 */
namespace weldavik.format.external.bcf.bcfVersionHandling
{
	public interface IVersionSpecific
	{
		string Version { get; }
		bool IsDefault { get; }
	}
}
