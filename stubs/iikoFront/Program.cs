// Stand-in for iikoFront: starts the plugin, prints its plugins-menu buttons and stops it.
using System;
using Plugin;
using Resto.Front.Api;

namespace iikoFront
{
    internal static class Program
    {
        private static void Main()
        {
            using (new EntryPoint())
            {
                foreach (var caption in PluginContext.Operations.Buttons.Keys)
                    Console.WriteLine("Plugins menu: " + caption);
            }
        }
    }
}
