// Stand-in for the CAD host's bridge API: the levels (layers) of the host's data cache.
namespace weldavik.bridge.cache
{
	public enum Level
	{
		LEVEL_PRODUCT,
		LEVEL_INSTALLATION,
		LEVEL_COMPLETE,
		REFERENCE,
		dlDrawOrder
	}
}
