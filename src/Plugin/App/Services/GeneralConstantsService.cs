/*
 * Supplies the fixed name "Plugin", which sets the configurator's file name.
 */
using Plugin.Sdk.V8.Interfaces;

namespace Plugin.App.Services
{
    public class GeneralConstantsService : IGeneralConstantsService
    {
        public string PluginName => "Plugin";
    }
}
