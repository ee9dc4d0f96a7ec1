/*
 * Creates a GPS provider for a given serial port name and baud rate.
 */
namespace GalleTraExternalGpsProvider
{
	public interface IGpsProviderFactory
	{
		IGpsProvider GetGpsProvider(string port, string baudRate);
	}
}
