using System;
using Resto.Front.Api;

/// <summary>
/// The host's part: loads the plugin, presses the plugins-menu button named by each line of standard input, unloads it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var plugin = new Plugin.EntryPoint();
        string caption;
        while ((caption = Console.ReadLine()) != null)
        {
            if (!PluginContext.Operations.PressPluginsMenuButton(caption))
                Console.Error.WriteLine("No plugins-menu button: " + caption);
        }
        plugin.Dispose();
    }
}
