// Stand-in for the CAD host's bridge API: what the classifier dialog tells the host when it runs modeless.
namespace weldavik.bridge.classification
{
	public interface CommonClassificationCallback
	{
		/// <summary>The user applied the mappings.</summary>
		void vApply();

		/// <summary>The dialog is closing.</summary>
		void vPostStop();
	}
}
