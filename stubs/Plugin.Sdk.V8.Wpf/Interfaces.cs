// Stand-in for the maker's plugin SDK (Plugin.Sdk.V8): the interfaces this plugin implements.
using System.Collections.Generic;
using System.Reactive.Disposables;
using Autofac;

namespace Plugin.Sdk.V8.Interfaces
{
    public interface IFrontPlugin
    {
        Dictionary<string, string> GetTags(IComponentContext context);

        void Configuration(ContainerBuilder builder);

        void Run(IContainer container, CompositeDisposable subscription);

        void Stop(IContainer container);
    }

    public interface IGeneralConstantsService
    {
        string PluginName { get; }
    }
}
