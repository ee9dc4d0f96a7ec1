// Stand-in for the CAD host's bridge API: the rule service that names the product's web services.
using System;

namespace weldavik.bridge
{
	public enum RuleServiceName
	{
		RuleServiceUpdaterWeb
	}

	/// <summary>
	/// The services' addresses come from settings, so a run points them at this machine:
	/// RuleServiceUpdaterWeb is UPDATER_WEB_URL (default http://127.0.0.1:5090, the update server stand-in).
	/// Answered without a trailing slash.
	/// </summary>
	public static class RuleService
	{
		public static string getNameFromRuleServiceNoReplaceDefaultEnvironment(RuleServiceName name)
		{
			string url = name == RuleServiceName.RuleServiceUpdaterWeb ? Environment.GetEnvironmentVariable("UPDATER_WEB_URL") : null;
			return (string.IsNullOrEmpty(url) ? "http://127.0.0.1:5090" : url).TrimEnd('/');
		}
	}
}
