// Stand-in for the CAD host's internal id service; the parts only pass it along.
namespace iddsbsd
{
	public interface IWeldavikInternalIdWeldavik
	{
	}
}
