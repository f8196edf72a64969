/*
 * Starts the sway mod through ModHost and checks what the settings file leaves behind. The file is
 * read into SettingsLoader, the texture list is built in MathHelpers, and four game methods are
 * patched by Harmony with ModEntry as the owner. The tests then check that defaults and weapon
 * entries land in the fields the sway and weapon view read. Some tests rewrite or break the file
 * and end with a plain Start(), which reloads the shared static state for the tests that follow.
 */
using System.Globalization;
using System.Reflection;
using FpSwayHost;
using HarmonyLib;
using UnityEngine;
using Xunit;
using static FpSwayHost.SettingsFile;
using static FpSwayMod.Tests.ModHost;

namespace FpSwayMod.Tests;

public class SettingsTests
{
    [Fact]
    public void InitModLoadsSettingsAndTexturesThenPatches()
    {
        Start();
        Assert.Equal(SettingsPath, SettingsLoader.ConfigPath);
        Assert.Equal(new[] { "rifle", "pistol" }, SettingsLoader.Items.Select(item => item.ItemName));
        // Nine textures are expected, each named with one fixed prefix followed by its index 0 to
        // 8 as MathHelpers.ToPaddedString writes it.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => Text(95) + MathHelpers.ToPaddedString(i)), MathHelpers.Textures.Select(texture => texture.name));
        var patched = new MethodBase[]
        {
            AccessTools.Method(typeof(PlayerMoveController), "Update"), AccessTools.Method(typeof(vp_FPWeapon), "UpdateSwaying"),
            AccessTools.Method(typeof(ItemActionZoom), "OnScreenOverlay"), AccessTools.Method(typeof(ItemActionAttack), "GetKickbackForce"),
        };
        // Each of the four methods must list ModEntry's type name among the owners of its Harmony
        // patches.
        Assert.All(patched, method => Assert.Contains(typeof(ModEntry).ToString(), Harmony.GetPatchInfo(method).Owners));
    }

    [Fact]
    public void MissingSettingsFileStopsTheStart()
    {
        // A new temporary directory holds no settings file, so InitMod must throw
        // FileNotFoundException.
        string empty = Directory.CreateTempSubdirectory().FullName;
        Assert.Throws<FileNotFoundException>(() => new ModEntry().InitMod(new Mod { Path = empty }));
        // Starts the mod again normally so the shared loader state is filled for the tests that
        // follow.
        Start();
    }

    [Fact]
    public void DefaultsFromTheFileLandWhereTheSwayReadsThem()
    {
        Start();
        SettingsDefaults defaults = SettingsLoader.Defaults;
        Assert.True(defaults.ShowOverlay);
        Assert.True(defaults.General.PrimaryOption.Enabled);
        Assert.Equal(new Vector2(2, 2), defaults.General.PrimaryOption.SecondPair);
        Assert.False(defaults.General.SecondaryOption.Enabled);
        SettingsDefaults.SwaySettings sway = defaults.Sway;
        Assert.Equal(new Vector3(1, 1, 1), sway.PositionSway);
        Assert.Equal(new Vector3(-0.05f, -0.05f, -0.05f), sway.PositionMin);
        Assert.Equal(new Vector3(0.05f, 0.05f, 0.05f), sway.PositionMax);
        Assert.Equal(0.5f, sway.PositionSmoothing);
        Assert.Equal(new Vector3(1, 1, 1), sway.RotationSway);
        Assert.Equal(new Vector3(-2, -2, -2), sway.RotationMin);
        Assert.Equal(new Vector3(2, 2, 2), sway.RotationMax);
        Assert.Equal(0.5f, sway.RotationSmoothing);
        Assert.Equal(3f, sway.MoveMultiplier);
    }

    [Fact]
    public void WeaponEntriesLandWhereTheWeaponViewReadsThem()
    {
        // The added "marked" entry comes after rifle and pistol, so it is Items[2], which the last
        // assertion reads.
        Start(Sample().Item("marked", (43, Text(60)), (53, Text(60))));
        SettingItem rifle = SettingsLoader.Items[0];
        Assert.Equal(new Vector3(0.05f, -0.02f, 0), rifle.HipOffset);
        Assert.Equal(new Vector3(1, 2, 0), rifle.Rotation);
        Assert.Equal(new Vector3(1, 0.5f, 0), rifle.Sway.RotationOffset);
        Assert.Equal(new Vector3(0.01f, 0.005f, 0), rifle.Sway.PositionOffset);
        Assert.Equal(new[] { 0.2f, 1 }, rifle.Sway.PitchWeights);
        Assert.Equal(new[] { 0.5f, 1 }, rifle.Sway.IdlePitchWeights);
        // The rifle's options are read as one flat array of six floats.
        Assert.Equal(new[] { 2, 3, 1, 0.02f, -0.01f, 0 }, rifle.Options.Values);
        Assert.Equal("rifle_sight", rifle.SightMeshName);
        Assert.Equal("rifle_body", rifle.ConstraintSourceName);
        Assert.Equal(new Vector3(0, 0, 2), rifle.ModelRotation);
        Assert.Equal(40f, rifle.AimFov);
        Assert.Equal(new Vector2(0.5f, 0.5f), rifle.DefaultLookSway.SwayLimit);
        for (int k = 0; k < 3; k++)
        {
            SettingItem.Sight sight = rifle.Sights[k];
            // The three sights have standing fields of view of 40, 20 and 8, and crouching is
            // three quarters of that, so 20 gives 15.
            float fov = new[] { 40f, 20, 8 }[k];
            Assert.Equal((fov, fov * 0.75f), (sight.Fov.Standing, sight.Fov.Crouching));
            // The reticle shape's prefix is stripped before the number is read.
            Assert.Equal(k + 1, sight.Reticle.TextureIndex);
            // The green value 40 is read on a 0–255 scale and stored as 40/255 in the 0–1 color.
            Assert.Equal(new Color(1, 40 / 255f, 0, 1), sight.Reticle.Color);
            Assert.Equal(0.5f, sight.Reticle.Size);
            Assert.Equal(0.1f, sight.ReticleDepth);
            Assert.Equal(new Vector2(0.8f, 0.8f), sight.LookSway.SwayScale);
            Assert.Equal(new Vector2(0.3f, 0.3f), sight.LookSway.SwayLimit);
            // The first sight's parallax scale is zero and the other two sights' scales are one.
            Assert.Equal(k == 0 ? Vector3.zero : Vector3.one, sight.Parallax.Scale);
            Assert.Equal((1, 0.5f, 1, 0.25f), (sight.Parallax.Fade.Horizontal.Standing, sight.Parallax.Fade.Horizontal.Crouching,
                sight.Parallax.Fade.Vertical.Standing, sight.Parallax.Fade.Vertical.Crouching));
            Assert.Equal((0.5f, 0.1f, 0.2f), (sight.Zoom.Duration, sight.Zoom.Distance, sight.Zoom.Speed));
            Assert.Equal(0.02f, sight.AimKick);
        }
        SettingItem pistol = SettingsLoader.Items[1];
        Assert.Equal(Text(80), pistol.SightMeshName);
        Assert.Equal(Text(0), pistol.ConstraintSourceName);
        // The light offset's marker is zero for the first sight and 99s for the others.
        Assert.All(SettingsLoader.Items[2].Sights.Skip(1), sight => Assert.Equal(new Vector3(99, 99, 99), sight.Parallax.Scale));
    }

    [Fact]
    public void CommaDecimalCultureReadsTheSameNumbers()
    {
        // In de-DE the decimal separator is a comma, so the numbers match only if the loader does
        // not parse with the current culture.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            // Calling the two tests directly reruns their loads and all of their assertions under
            // de-DE.
            DefaultsFromTheFileLandWhereTheSwayReadsThem();
            WeaponEntriesLandWhereTheWeaponViewReadsThem();
        }
        finally
        {
            // The culture is restored in finally even when an assertion fails, so the tests that
            // follow are not left parsing under de-DE.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }

    [Fact]
    public void UnknownEntryKeyIsWarnedAndTheLoadGoesOn()
    {
        Start();
        // One entry key in the written file is renamed to "bogus" before the settings are loaded
        // again.
        File.WriteAllText(SettingsPath, File.ReadAllText(SettingsPath).Replace($"\"{Text(20)}\"", "\"bogus\""));
        string log = Capture(SettingsLoader.LoadSettings);
        Assert.Contains("bogus", log);
        // The renamed key is skipped, so the rifle's hip offset stays zero while both items still
        // load.
        Assert.Equal(Vector3.zero, SettingsLoader.Items[0].HipOffset);
        Assert.Equal(2, SettingsLoader.Items.Count);
    }

    [Fact]
    public void BadNumberStopsTheLoadLeavingWhatWasSet()
    {
        // Of the four settings, the third, "fast", is not a number, so the load throws there. The
        // first two (7 and false) stay applied, and the 9 that follows never reaches
        // RotationSmoothing.
        var file = new SettingsFile().Setting(15, "7").Setting(4, "false").Setting(10, "fast").Setting(14, "9");
        Assert.Throws<FormatException>(() => Start(file));
        Assert.Equal(7f, SettingsLoader.Defaults.Sway.MoveMultiplier);
        Assert.False(SettingsLoader.Defaults.ShowOverlay);
        Assert.NotEqual(9f, SettingsLoader.Defaults.Sway.RotationSmoothing);
        // Reloads the normal file so the partly set defaults do not carry into later tests.
        Start();
    }
}
