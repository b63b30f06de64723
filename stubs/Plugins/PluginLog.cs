// Shared by the Android plugin stand-ins below: prints a call with its arguments, so a run shows what the game asked for.
using System;

static class PluginLog
{
    /// <summary>
    /// A null argument prints as empty text.
    /// </summary>
    public static void Call(string call, params object[] args) =>
        Console.WriteLine(call + "(" + string.Join(", ", args) + ")");
}
