global using static ConsoleOutput;

/// <summary>What the mods log and the stand-in prints goes to the console; the tests read it.</summary>
static class ConsoleOutput
{
    public static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
