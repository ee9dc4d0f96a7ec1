/*
 * XAML markup extension that resolves its Key through a localizer chosen by its Context.
 * Localizers live in one static map shared by every instance, so a context must be registered
 * before the XAML that uses it is loaded.
 */
using System.Collections.Generic;
using System.Windows.Markup;

namespace LocalizationClr
{
	public class XamlLocalizer : MarkupExtension
	{
		public static void RegisterWrapper(string context, ILocalizationWrapper localizationWrapper)
        {
            // Registering the same context again replaces the earlier localizer rather than
            // throwing.
            s_localizationWrappers[context] = localizationWrapper;
        }

		public override object ProvideValue(System.IServiceProvider serviceProvider)
		{
			return GetLocalizedString(Key, Context);
		}

		public string Key { get; set; }
		public string Context { get; set; }

		private static string GetLocalizedString(string key, string context)
        {
            // A null or unregistered Context returns the key itself unchanged.
            if(context != null && s_localizationWrappers.TryGetValue(context, out var localizer))
            {
                return localizer.Localize(key);
            }
            return key;
        }

		static private Dictionary<string, ILocalizationWrapper> s_localizationWrappers = new Dictionary<string, ILocalizationWrapper>();
	}
}
