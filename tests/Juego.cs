// Test helpers: a fresh run of the example (its scenes, frames and commands) with its own data folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Juego
{
    /// <summary>A new player: empty data folder, clean engine, the given scene loaded.</summary>
    public static void Nuevo(string escena = "Portada")
    {
        string dir = Path.Combine(Path.GetTempPath(), "tuberias-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Engine.output = null;
        Host.Start(escena);
    }

    /// <summary>Runs typed commands, as the example reads them.</summary>
    public static void Run(params string[] lines) { foreach (string l in lines) Host.Command(l); }

    public static T Get<T>() where T : Component => Engine.SceneObjects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    public static GameObject Obj(string name) => Engine.SceneObjects.FirstOrDefault(g => g.name == name);
    public static string Escena => Application.loadedLevelName;
}
