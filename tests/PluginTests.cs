using System;
using System.IO;
using System.Linq;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

/// <summary>
/// One class, so that the tests, which share the host's static state, run one at a time.
/// </summary>
public class PluginTests
{
    /// <summary>
    /// Runs the action and returns the terminal log's lines, which the host stand-in writes to standard output.
    /// </summary>
    private static string[] TerminalLog(Action action)
    {
        var original = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void LoadPressButtonAndUnload()
    {
        var pressed = false;
        var lines = TerminalLog(() =>
        {
            var plugin = new EntryPoint();
            pressed = PluginContext.Operations.PressPluginsMenuButton(Consts.PluginName);
            plugin.Dispose();
        });

        Assert.True(pressed);
        Assert.Equal(new[] { "INFO TestPlugin 0.1.42 started", "WARN TestPlugin 0.1.42: button pressed", "INFO TestPlugin stopping", "INFO Plugin stopped." }, lines);
        Assert.False(PluginContext.Operations.PressPluginsMenuButton(Consts.PluginName));
    }

    [Fact]
    public void LoadFailureIsLoggedAndSwallowed()
    {
        var lines = TerminalLog(() =>
        {
            var first = new EntryPoint();
            // The first plugin still holds the button's caption, so this one fails to add it.
            var second = new EntryPoint();
            second.Dispose();
            first.Dispose();
        });

        Assert.StartsWith("ERROR ", lines[1]);
        Assert.Contains("ArgumentException", lines[1]);
        Assert.Equal(2, lines.Count(line => line == "INFO Plugin stopped."));
        Assert.False(PluginContext.Operations.PressPluginsMenuButton(Consts.PluginName));
    }

    [Fact]
    public void IikoSinkWritesEachLevelToItsTerminalLogCall()
    {
        var exception = new Exception("boom");
        var lines = TerminalLog(() =>
        {
            using (var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(exception, "error");
                logger.Error("error without exception");
                logger.Fatal(exception, "fatal");
                logger.Information("information");
                logger.Warning("warning");
            }
        });

        Assert.Equal(new[] { "ERROR error System.Exception: boom", "ERROR error without exception", "ERROR fatal System.Exception: boom", "INFO information", "WARN warning" }, lines);
    }
}
