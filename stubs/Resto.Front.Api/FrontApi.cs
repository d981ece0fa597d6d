// Stand-in for iikoFront's plugin API (Resto.Front.Api): only the members this plugin uses.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static PluginLog Log { get; } = new PluginLog();

        public static PluginOperations Operations { get; } = new PluginOperations();
    }

    public class PluginLog
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);

        public void Warn(string message) => Console.WriteLine("WARN " + message);

        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + " " + exception);
    }

    public class PluginOperations
    {
        public Dictionary<string, Action<IViewManager>> Buttons { get; } = new Dictionary<string, Action<IViewManager>>();

        public IDisposable AddButtonToPluginsMenu(string caption, Action<IViewManager> callback)
        {
            Buttons.Add(caption, callback);
            return Disposable.Create(() => Buttons.Remove(caption));
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.UI
{
    public interface IViewManager
    {
    }
}
