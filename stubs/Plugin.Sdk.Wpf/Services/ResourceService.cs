// Stand-in for the plug-in maker's SDK (WPF part): the brushes that the plug-in's windows use.
using System.Windows;
using System.Windows.Media;

namespace Plugin.Sdk.Wpf.Services
{
    public abstract class ResourceService
    {
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        protected abstract bool IsDarkTheme { get; }

        public void Load()
        {
            Resources["BackgroundBrush"] = IsDarkTheme ? Brushes.Black : Brushes.White;
            Resources["ForegroundBrush"] = IsDarkTheme ? Brushes.White : Brushes.Black;
        }
    }
}
