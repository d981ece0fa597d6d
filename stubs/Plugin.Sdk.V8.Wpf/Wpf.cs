// Stand-in for the maker's plugin SDK (Plugin.Sdk.V8.Wpf): the locator, theme and control the plugin's screens use.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Autofac.Core;
using Resto.Front.Api.UI;
using Splat;

namespace Plugin.Sdk.V8.Wpf
{
    public static class PluginContext
    {
        public static void SetContainer(IContainer container)
        {
            foreach (var service in container.ComponentRegistry.Registrations.SelectMany(r => r.Services).OfType<TypedService>())
                Locator.CurrentMutable.Register(() => container.Resolve(service.ServiceType), service.ServiceType);
        }
    }
}

namespace Plugin.Sdk.V8.Wpf.Services
{
    public class ResourceService
    {
        public void SetTheme(ResourceDictionary resources) => resources.MergedDictionaries.Add(new ResourceDictionary());
    }
}

namespace Plugin.Sdk.V8.Wpf.Controls
{
    public class TouchInputWithDescription : TextBox
    {
        public IViewManager ViewManager { get; set; }
    }
}
