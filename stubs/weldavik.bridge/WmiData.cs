// Stand-in for the CAD host's bridge API: facts about this machine.
using System;

namespace weldavik.bridge
{
	public static class WmiData
	{
		/// <summary>
		/// Whether the machine is one of the maker's own; none is here, so only the setting
		/// WELDAVIK_INTERNAL_MACHINE=1 says so.
		/// </summary>
		public static bool isInternal()
		{
			return Environment.GetEnvironmentVariable("WELDAVIK_INTERNAL_MACHINE") == "1";
		}
	}
}
