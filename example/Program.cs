// The game's start: the engine's part (Unity can't run here). Reads commands from standard input,
// one a line; see README.md.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first scene can be named (e.g. Pruebas, the scene of the test objects); Portada otherwise.
        Host.Start(args.Length > 0 ? args[0] : "Portada");
        Console.WriteLine("ready: show, tap Script.method [arg], slider Script.field value, mouse down|move|up x y, touch began|moved|ended x y, wait s, quit");
        string line;
        while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
            if (!Host.Command(line)) break;
    }
}
