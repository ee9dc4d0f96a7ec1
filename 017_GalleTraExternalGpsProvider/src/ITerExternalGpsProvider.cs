/*
 * A single string-in, string-out entry point for external GPS requests.
 */
namespace GalleTraExternalGpsProvider
{
	public interface ITerExternalGPSProvider
	{
		string Invoke(string request);
	}
}
