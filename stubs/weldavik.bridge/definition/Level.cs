// Stand-in for the CAD host's bridge API: the levels a definition is written at.
namespace weldavik.bridge.definition
{
	public enum Level
	{
		dlDrawOrder,
		MFC
	}
}
