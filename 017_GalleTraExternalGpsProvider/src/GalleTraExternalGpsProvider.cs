/*
 * Forwards request strings to one long-lived controller, so provider state persists between calls,
 * and returns an empty string whenever processing throws.
 */
namespace GalleTraExternalGpsProvider
{
	using System;

	public class GalleTraExternalGpsProvider : ITerExternalGPSProvider
	{
		private ExternalGpsProviderController controller = new ExternalGpsProviderController(new ComGpsProviderFactory());

		public string Invoke(string request)
		{
			try
			{
				return controller.ParseAndRespond(request);
			}
			catch (Exception)
			{
			}

			return string.Empty;
		}
	}
}
