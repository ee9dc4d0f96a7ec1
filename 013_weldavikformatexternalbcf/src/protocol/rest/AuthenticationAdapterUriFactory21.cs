using weldavik.format.external.bcf.bcfVersionHandling;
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
    /// Authentication address for version "2.1". It is not the default, so "3.0" is chosen when no
    /// version matches.
    /// </summary>
    public class AuthenticationAdapterUriFactory21 : interfaces.IAuthenticationAdapterUriFactoryVersionSpecific, IVersionSpecific
    {
		public string Version => "2.1";
		public bool IsDefault => false;

		public Uri CreateAuthenticationInformationUri(string serverURL, string bcfVersion)
        {
			// The trailing slashes are trimmed so the joined address has a single slash. Here the
			// version appears in the path.
			return new Uri(serverURL.TrimEnd('/') + "/bcf/" + bcfVersion + "/auth?scope=openid");
		}
    }
}
