/*
 * Version-dependent part of authentication URI building, limited to the information endpoint.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationAdapterUriFactoryVersionSpecific
	{
		Uri CreateAuthenticationInformationUri(string serverURL, string bcfVersion);
	}
}
