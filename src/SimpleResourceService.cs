/*
 * Loads the SDK's WPF resources in light theme as soon as it is constructed.
 */
using Plugin.Sdk.Wpf.Services;

namespace Plugin.App.Services
{
    public class SimpleResourceService : ResourceService
    {
        public SimpleResourceService()
        {
            Load();
        }

        protected override bool IsDarkTheme => false;
    }
}
