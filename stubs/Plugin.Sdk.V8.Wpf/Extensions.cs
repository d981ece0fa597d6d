// Stand-in for the maker's plugin SDK (Plugin.Sdk.V8): the container extensions EntryPoint calls.
// The plugin has no workers, handlers, payment or cheque task processors, state handler or services
// in its entry assembly and injects nothing of the host's, so those methods return the builder as it is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Disposables;
using System.Reflection;
using Autofac;
using Plugin.Sdk.V8.Interfaces;
using Plugin.Sdk.V8.Wpf.Services;
using Serilog;

namespace Plugin.Sdk.V8.Extensions.Builder
{
    public static class ContainerBuilderExtensions
    {
        public static ContainerBuilder AddIiko(this ContainerBuilder builder) => builder;

        public static ContainerBuilder AddLogger(this ContainerBuilder builder, Func<LoggerConfiguration> configuration,
            Func<IComponentContext, Dictionary<string, string>> tags)
        {
            builder.Register(context =>
            {
                var loggerConfiguration = configuration();
                foreach (var tag in tags(context))
                    loggerConfiguration.Enrich.WithProperty(tag.Key, tag.Value);
                var directory = Path.GetDirectoryName(typeof(ContainerBuilderExtensions).Assembly.Location);
                var pluginName = context.Resolve<IGeneralConstantsService>().PluginName;
                return Log.Logger = loggerConfiguration.WriteTo.File(Path.Combine(directory, "logs", pluginName + ".log")).CreateLogger();
            }).As<ILogger>().SingleInstance();
            return builder;
        }

        public static ContainerBuilder AddAndRegisterWorkers(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) => builder;

        public static ContainerBuilder AddAndRegisterHandlers(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) => builder;

        public static ContainerBuilder AddPluginConfigurations(this ContainerBuilder builder, IFrontPlugin frontPlugin)
        {
            frontPlugin.Configuration(builder);
            return builder;
        }

        public static ContainerBuilder AddGeneralConstantsService<T>(this ContainerBuilder builder) where T : IGeneralConstantsService
        {
            builder.RegisterType<T>().As<IGeneralConstantsService>().SingleInstance();
            return builder;
        }

        public static ContainerBuilder AddAndRegisterPaymentProcessors(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) => builder;

        public static ContainerBuilder AddAndRegisterChequeTaskProcessor(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) => builder;

        public static ContainerBuilder AddAndRegisterPluginStateHandler(this ContainerBuilder builder, CompositeDisposable subscription) => builder;

        public static ContainerBuilder RegisterServices(this ContainerBuilder builder, Assembly assembly) => builder;
    }
}

namespace Plugin.Sdk.V8.Extensions.Container
{
    public static class ContainerExtensions
    {
        public static IContainer SetContainerToLocator(this IContainer container, Action<IContainer> setContainer)
        {
            setContainer(container);
            return container;
        }

        public static IContainer RunPlugin(this IContainer container, IFrontPlugin frontPlugin, CompositeDisposable subscription)
        {
            frontPlugin.Run(container, subscription);
            container.Resolve<ILogger>().Information("Plugin started.");
            return container;
        }
    }
}

namespace Plugin.Sdk.V8.Wpf.Extensions
{
    public static class WpfExtensions
    {
        public static ContainerBuilder RegisterScreens(this ContainerBuilder builder, Assembly assembly)
        {
            builder.RegisterType<ResourceService>().SingleInstance();
            return builder;
        }

        public static IContainer SetReactiveLifetimeScope(this IContainer container) => container;

        public static IContainer CreateAllWithPrecreationAttribute(this IContainer container) => container;
    }
}
