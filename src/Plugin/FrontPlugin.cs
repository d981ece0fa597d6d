/*
 * Supplies the hooks EntryPoint's builder chain calls. GetTags adds no log tags. Configuration
 * registers a shared cache and the configurator view model. Run adds a plugins-menu button; each
 * click resolves a new view model, shows ConfiguratorView modally, and closes it when saving or
 * closing finishes.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using Autofac;
using LazyCache;
using Plugin.App.Wpf.ViewModels;
using Plugin.App.Wpf.Views;
using Plugin.Sdk.V8.Interfaces;

namespace Plugin
{
    public class FrontPlugin : IFrontPlugin
    {
        public Dictionary<string, string> GetTags(IComponentContext context)
        {
            return new Dictionary<string, string>();
        }

        public void Configuration(ContainerBuilder builder)
        {
            // SingleInstance makes every resolution share one cache.
            builder.Register(context => new CachingService())
                .As<IAppCache>()
                .SingleInstance();
            // Default per-dependency lifetime, so each click gets a fresh view model.
            builder.RegisterType<ConfiguratorViewModel>();
        }

        public void Run(IContainer container, CompositeDisposable subscription)
        {
            // Adding the returned disposable to the subscription lets EntryPoint.Dispose remove
            // the button.
            subscription.Add(Resto.Front.Api.PluginContext.Operations.AddButtonToPluginsMenu("Configurator", viewManager =>
            {
                var viewModel = container.Resolve<ConfiguratorViewModel>();
                // Set before the view exists so its Loaded handler can pass it to the time inputs.
                viewModel.ViewManager = viewManager;
                var window = new Window { Content = new ConfiguratorView { ViewModel = viewModel } };
                // Merge emits when either command produces a result, so the window closes after
                // save or after close.
                viewModel.SaveConfigCommand.Merge(viewModel.CloseCommand).Subscribe(_ => window.Close());
                // ShowDialog blocks the menu callback until the window closes.
                window.ShowDialog();
            }));
        }

        public void Stop(IContainer container)
        {
        }
    }
}
