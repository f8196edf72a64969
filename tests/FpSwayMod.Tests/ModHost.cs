using UnityEngine;
using Xunit;
using FpSwayHost;
using FpSwayMod;
using static FpSwayHost.SettingsFile;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FpSwayMod.Tests;

/// <summary>
/// Plays the game's part as the example does: a mod folder with a settings file written at run
/// time. InitMod runs once per process, since each call patches again; later starts load the
/// settings alone.
/// </summary>
static class ModHost
{
    public static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Mod");
    public static readonly string SettingsPath = Path.Combine(Folder, Text(66));
    static bool started;

    public static void Start(SettingsFile file = null)
    {
        Directory.CreateDirectory(Folder);
        (file ?? Sample()).Save(SettingsPath);
        if (started)
        {
            SettingsLoader.ConfigPath = SettingsPath;
            SettingsLoader.LoadSettings();
            return;
        }
        new ModEntry().InitMod(new Mod { Path = Folder });
        started = true;
    }

    /// <summary>
    /// The example's scene, started, holding a weapon with these mods fitted, after one still
    /// frame; the clock moves on well past any idle or zoom window that an earlier shot opened.
    /// </summary>
    public static Scene Scene(string weapon = "rifle", params int[] mods)
    {
        Start();
        Time.time += 100;
        // The crouch blend is the mod's static state: a new scene starts standing.
        WeaponAimPatch.CrouchBlend.Blend = 0;
        var scene = new Scene();
        scene.Hold(weapon);
        scene.Fit(mods);
        scene.Frame();
        return scene;
    }

    public static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");
}
