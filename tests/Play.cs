// Base for tests that play the host: a fresh game in its own temp folder (the game's *.snowman files land there).
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string home = Directory.GetCurrentDirectory();
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "sauna-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    protected Game Game;

    protected Play()
    {
        Directory.CreateDirectory(Dir);
        Directory.SetCurrentDirectory(Dir);
        Restart();
    }

    // A new game in the same folder, as when the player starts the program again; Output goes on.
    protected void Restart()
    {
        Game = new Game(output);
        Application.persistentDataPath = Dir;
    }

    protected string Output { get { return output.ToString(); } }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Run(c);
    }

    protected void ToMenu() { Do("click continue", "wait 1"); }

    protected void ToSauna()
    {
        ToMenu();
        Do("click newgame", "wait 2");
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        Directory.Delete(Dir, true);
    }
}
