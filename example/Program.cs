// Stand-in engine entry point: feeds stdin command lines to the host until end of input or quit; the engine's log goes to stderr.
using System;

public static class Program
{
    public static void Main()
    {
        var output = Console.Out;
        Console.SetOut(Console.Error);
        Game g = new Game(output);
        string line;
        while (!g.Quit && (line = Console.ReadLine()) != null) g.Run(line);
    }
}
