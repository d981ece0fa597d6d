/*
 * Drives the plugin through EntryPoint as the host would. One test checks that starting adds a
 * "Configurator" menu button, that disposing removes it and that the log gets the start message.
 * The other round-trips settings through the XML file, using view models resolved from Splat's
 * Locator. Both tests delete their files first, so leftovers from earlier runs cannot decide the
 * outcome.
 */
using System.IO;
using System.Reactive.Linq;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.V8.Extensions.Builder;
using Resto.Front.Api;
using Splat;
using Xunit;

namespace Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void StartAddsConfiguratorButtonAndStopRemovesIt()
        {
            var log = Path.Combine(Path.GetDirectoryName(typeof(ContainerBuilderExtensions).Assembly.Location), "logs", "Plugin.log");
            // Deleting the log first means the later ReadAllText sees only what this run wrote.
            File.Delete(log);
            var entryPoint = new EntryPoint();
            Assert.Contains("Configurator", PluginContext.Operations.Buttons.Keys);

            entryPoint.Dispose();
            // Checks that the menu is empty, not just that the caption is gone, so no other button
            // may be left after disposal.
            Assert.Empty(PluginContext.Operations.Buttons);
            // The start message is written by RunPlugin, so finding it shows the container
            // actually ran the plugin.
            Assert.Contains("Plugin started.", File.ReadAllText(log));
        }

        [Fact]
        public void ConfiguratorKeepsDefaultsWithoutFileAndLoadsWhatItSaved()
        {
            using (new EntryPoint())
            {
                var path = Path.Combine(Path.GetDirectoryName(typeof(ConfiguratorViewModel).Assembly.Location), "Plugin.config.xml");
                // With the file removed, LoadConfig returns early, so the first asserts see
                // Config's defaults: false and null.
                File.Delete(path);
                try
                {
                    var viewModel = Locator.Current.GetService<ConfiguratorViewModel>();
                    viewModel.LoadConfigCommand.Execute().Wait();
                    Assert.False(viewModel.DeliveryStatusIsClosingDeliveredStatus);
                    Assert.Null(viewModel.DeliveryTimeCloseTimeString);

                    viewModel.DeliveryTimeCloseTimeString = "23:30";
                    viewModel.SelfDeliveryTimeCloseTimeString = "22:00";
                    viewModel.DeliveryStatusIsClosingDeliveredStatus = true;
                    viewModel.SelfDeliverySessionIsClosingCookingStatus = true;
                    viewModel.SaveConfigCommand.Execute().Wait();

                    // Loading here reads back the file the save above just wrote; the flag that
                    // was never set must still come back false.
                    var loaded = Locator.Current.GetService<ConfiguratorViewModel>();
                    loaded.LoadConfigCommand.Execute().Wait();
                    Assert.Equal("23:30", loaded.DeliveryTimeCloseTimeString);
                    Assert.Equal("22:00", loaded.SelfDeliveryTimeCloseTimeString);
                    Assert.True(loaded.DeliveryStatusIsClosingDeliveredStatus);
                    Assert.True(loaded.SelfDeliverySessionIsClosingCookingStatus);
                    Assert.False(loaded.DeliverySessionIsClosingOnWayStatus);
                }
                finally
                {
                    // Deleting in finally removes the saved file even when an assert has failed.
                    File.Delete(path);
                }
            }
        }
    }
}
