using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle authentication via the BCF REST API.
//
//
// CORRESPONDING VERSION FEATURE NAME(S) (or None):
//
// None
//
//
// DEFNITION OF DONE DOCUMENT(S) (or N/A):
//
// N/A
//
//

namespace weldavik.format.external.bcf.protocol.rest
{
    /// <summary>
    /// Authentication address for version "3.0", which is the default. Its path uses the foundation
    /// version, not the BCF version.
    /// </summary>
    public class AuthenticationAdapterUriFactory30 :interfaces.IAuthenticationAdapterUriFactoryVersionSpecific, bcfVersionHandling.IVersionSpecific
    {
		private const string FOUNDATION_VERSION = "1.0";

		public string Version => "3.0";
		public bool IsDefault => true;

		public Uri CreateAuthenticationInformationUri(string serverURL, string bcfVersion)
        {
            return new Uri(serverURL.TrimEnd('/') + $"/foundation/{FOUNDATION_VERSION}/auth?scope=openid");
        }
    }
}
