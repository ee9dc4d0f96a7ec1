// Stand-in for the CAD host's bridge API: the progress object the host hands to the BCF library.
namespace weldavik.bridge.format.external.bcf.workflow
{
	/// <summary>
	/// Unknown: the number of steps is only a guess; Increment: each Update is one of the given steps.
	/// </summary>
	public enum UpdateTypes
	{
		Unknown,
		Increment
	}

	/// <summary>
	/// Counts the steps of the running workflow; the host shows them as a progress bar.
	/// </summary>
	public class WorkflowHandlerNetInterface
	{
		public UpdateTypes Type { get; private set; }
		public int Steps { get; private set; }
		public int Done { get; private set; }
		public bool Running { get; private set; }

		public void Start(UpdateTypes type, int steps)
		{
			Type = type;
			Steps = steps;
			Done = 0;
			Running = true;
		}

		public void Update()
		{
			Done++;
		}

		public void Stop()
		{
			Running = false;
		}
	}
}
