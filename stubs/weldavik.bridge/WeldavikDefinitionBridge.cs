// Stand-in for the CAD host's definition bridge: the host's side of the classifier's callback.
using System;
using weldavik.bridge.classification;

namespace WeldavikDefinitionBridge
{
	/// <summary>
	/// Hands the classifier's calls on to the host's actions.
	/// </summary>
	public class ClassificationCallback : CommonClassificationCallback
	{
		private readonly Action m_apply;
		private readonly Action m_postStop;

		public ClassificationCallback(Action apply, Action postStop)
		{
			m_apply = apply;
			m_postStop = postStop;
		}

		public void vApply() => m_apply();

		public void vPostStop() => m_postStop();
	}
}
