/*
 * Creates serial-port GPS providers, passing the port and baud rate through unchanged.
 */
namespace GalleTraExternalGpsProvider
{
	public class ComGpsProviderFactory : IGpsProviderFactory
	{
		public IGpsProvider GetGpsProvider(string port, string baudRate)
		{
			return new ComGpsProvider(port, baudRate);
		}
	}
}
