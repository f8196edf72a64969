using System.Reflection;
using UnityEngine;
using WelneNia;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WelneNia.Tests;

/// <summary>
/// Plays the game's part: the mod reads config.json and Resources/ beside its assembly, here the
/// tests' build folder. InitMod runs once per process, since each call patches again; later starts
/// rerun the loading that InitMod does after patching.
/// </summary>
static class ModHost
{
    public static readonly string Folder = Path.GetDirectoryName(typeof(Init).Assembly.Location);
    public static readonly string ConfigFile = Path.Combine(Folder, "config.json");
    public static readonly string CustomBundle = Path.Combine(Folder, "Resources", "CustomAlertSounds.unity3d");
    static bool started;

    /// <summary>Starts the mod with this config.json (none when null) and returns what it printed.</summary>
    public static string Start(string configJson, params string[] customClips)
    {
        GameManager.IsDedicatedServer = false;
        ConnectionManager.Instance.ClientCount = 0;
        File.Delete(ConfigFile);
        File.Delete(CustomBundle);
        if (configJson != null)
            File.WriteAllText(ConfigFile, configJson);
        if (customClips.Length > 0)
            File.WriteAllLines(CustomBundle, customClips);
        return Capture(() =>
        {
            if (!started)
            {
                started = true;
                new Init().InitMod(new Mod { Path = Folder });
                return;
            }
            foreach (string step in new[] { "LoadConfig", "LoadAssetBundles" })
                typeof(Init).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        });
    }

    public static string Wandering(Vector3 at) => Capture(() => new AIWanderingHordeSpawner(new AIDirector(),
        AIWanderingHordeSpawner.SpawnType.Horde, null, new List<AIDirectorPlayerState>(), 0, at, Vector3.zero, Vector3.zero));

    public static string Scouts(Vector3 at) => Capture(() => new AIDirectorChunkEventComponent().SpawnScouts(at));

    public static string Near(Vector3 at, AIHorde horde = null) => Capture(() =>
        new AIScoutHordeSpawner().spawnHordeNear(new World(), new AIScoutHordeSpawner.ZombieCommand { Horde = horde }, at));

    public static string Played(string clip, Vector3 at, float volume) => $"[sound] '{clip}' plays at {at} with volume {volume}";
}
