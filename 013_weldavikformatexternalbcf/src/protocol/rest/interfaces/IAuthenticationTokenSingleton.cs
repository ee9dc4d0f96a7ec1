/*
 * Holder for one shared authentication token that can be read and replaced.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationTokenSingleton
	{
		IAuthenticationToken AuthenticationToken { get; set; }
	}
}
