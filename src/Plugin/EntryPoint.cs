/*
 * Entry point the host creates to start the plugin. The constructor builds an Autofac container
 * through a chain of SDK extensions that scan this assembly for workers, handlers, processors,
 * screens and services. Their subscriptions go into one shared CompositeDisposable. The chain then
 * publishes the container to the locator and runs FrontPlugin. Dispose tears down in order: stop
 * the plugin, dispose the container, dispose the subscriptions, then flush Serilog. Each step has
 * its own try, so one failure does not skip the rest.
 */
using System;
using System.Reactive.Disposables;
using System.Reflection;
using System.Runtime.InteropServices;
using Autofac;
using Plugin.App.Services;
using Plugin.Sdk.V8.Extensions.Builder;
using Plugin.Sdk.V8.Extensions.Container;
using Plugin.Sdk.V8.Wpf.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin
{

    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Supplies the tags, registrations and run/stop hooks used by the builder chain and by
        /// Dispose.
        /// </summary>
        private readonly Sdk.V8.Interfaces.IFrontPlugin _frontPlugin;
        private readonly IContainer _container;
        /// <summary>
        /// Shared sink for subscriptions created during registration and by Run; it is disposed
        /// last.
        /// </summary>
        private readonly CompositeDisposable _subscription;

        public EntryPoint()
        {
            // Construction errors are logged, not rethrown. If the chain fails partway, later
            // fields stay null, and the null dereference in each Dispose step lands in that step's
            // catch.
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // The subscription and plugin are created before the chain because several steps
                // take them as arguments.
                _subscription = new CompositeDisposable();
                _frontPlugin = new FrontPlugin();

                // Registrations must precede Build. SetContainerToLocator must follow it, so that
                // views using Locator, like ConfiguratorView, can resolve services. RunPlugin
                // comes last, so Run sees the finished container.
                _container = new ContainerBuilder()
                    .AddIiko()
                    .AddLogger(() => new LoggerConfiguration(), _frontPlugin.GetTags)
                    .AddAndRegisterWorkers(assembly, _subscription)
                    .AddAndRegisterHandlers(assembly, _subscription)
                    .AddPluginConfigurations(_frontPlugin)
                    .AddGeneralConstantsService<GeneralConstantsService>()
                    .AddAndRegisterPaymentProcessors(assembly, _subscription)
                    .AddAndRegisterChequeTaskProcessor(assembly, _subscription)
                    .AddAndRegisterPluginStateHandler(_subscription)
                    .RegisterScreens(assembly)
                    .RegisterServices(assembly)
                    .Build()
                    .SetContainerToLocator(Sdk.V8.Wpf.PluginContext.SetContainer)
                    .SetReactiveLifetimeScope()
                    .CreateAllWithPrecreationAttribute()
                    .RunPlugin(_frontPlugin, _subscription);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        public void Dispose()
        {
            try
            {
                // Stop runs first, while container-owned services are still alive.
                _frontPlugin.Stop(_container);
            }
            catch (InvalidComObjectException e)
            {
                // paranoia: see https://stackoverflow.com/questions/37527676/invalidcomobjectexception-when-disposing-iwshruntimelibrary-wshshell-instance-in
                PluginContext.Log.Warn(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            try
            {
                // Releases the instances the container created and owns.
                _container.Dispose();
            }
            catch (InvalidComObjectException e)
            {
                // paranoia: see https://stackoverflow.com/questions/37527676/invalidcomobjectexception-when-disposing-iwshruntimelibrary-wshshell-instance-in
                PluginContext.Log.Warn(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            try
            {
                // Disposed after the container; this also removes the menu button added in
                // FrontPlugin.Run.
                _subscription.Dispose();
            }
            catch (InvalidComObjectException e)
            {
                // paranoia: see https://stackoverflow.com/questions/37527676/invalidcomobjectexception-when-disposing-iwshruntimelibrary-wshshell-instance-in
                PluginContext.Log.Warn(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushes Serilog's static logger so buffered events are written; the final message
            // goes through the host log instead.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
