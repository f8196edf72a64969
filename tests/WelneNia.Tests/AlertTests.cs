/*
 * Drives the alert-sound mod through ModHost with config.json missing, valid or broken. Each test
 * checks what is written back, what Init's getters return, and the "[sound]" and "received" lines
 * printed when a wandering horde, scouts or a near horde spawn. Network cases connect one client
 * and check that each announce package arrives there and is played. Custom-mode cases check the
 * fall back to the default clips when a clip or the custom bundle is missing.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static WelneNia.Tests.ModHost;

namespace WelneNia.Tests;

public class AlertTests
{
    /// <summary>
    /// These are the default clip names for scouts, near horde and wandering horde, as they appear
    /// in written defaults and in played lines.
    /// </summary>
    const string Siren = "siren-12418-rework";
    const string Impact = "halloween-impact-05-93808";
    const string Braam = "biodynamic-impact-braam-tonal-dark-184276";
    static readonly Vector3 Spot = new Vector3(1, 2, 3);

    [Fact]
    public void LoadWritesDefaultsWhenMissingAndKeepsAValidFile()
    {
        // With no config.json, defaults are written to disk, with a volume of 0.5 and the braam
        // clip for wandering hordes.
        string log = Start(null);
        Assert.Contains("Successfully loaded AssetBundle: AlertSounds.unity3d", log);
        var written = JObject.Parse(File.ReadAllText(ConfigFile));
        Assert.Equal(0.5f, (float)written["SpawnScoutsVolume"]);
        Assert.Equal(Braam, (string)written["WanderingHordeSound"]);

        // A valid file with one key is kept byte for byte, while keys it leaves out, such as the
        // near-horde sound, take their defaults.
        const string valid = "{\"SpawnScoutsVolume\": 0.25}";
        Start(valid);
        Assert.Equal(valid, File.ReadAllText(ConfigFile));
        Assert.Equal(0.25f, Init.GetSpawnScoutsVolume());
        Assert.Equal(Impact, Init.GetSpawnHordeNearSound());
    }

    [Fact]
    public void UnreadableJsonGivesDefaultsWrittenBack()
    {
        // Broken JSON is logged as an error and a default config is written over it.
        string log = Start("{ not json");
        Assert.Contains("Error loading config file", log);
        Assert.Equal(Siren, (string)JObject.Parse(File.ReadAllText(ConfigFile))["SpawnScoutsSound"]);
    }

    [Fact]
    public void WanderingHordePlaysAtItsStart()
    {
        Start("{\"WanderingHordeVolume\": 0.75}");
        Assert.Contains(Played(Braam, Spot, 0.75f), Wandering(Spot));
    }

    [Fact]
    public void HordeNearCreatesAMissingHordeAndAnnouncesIt()
    {
        Start(null);
        Assert.Contains(Played(Impact, Spot, 0.5f), Near(Spot));
    }

    [Fact]
    public void HordeThatCannotSpawnMoreIsOnlyLogged()
    {
        Start(null);
        // With a client connected, any send would print a "received" line, and none must appear
        // when the horde cannot spawn more.
        ConnectionManager.Instance.ClientCount = 1;
        string log = Near(Spot, new AIHorde { canSpawnMore = false });
        Assert.Contains("Cannot spawn more", log);
        Assert.DoesNotContain("[sound]", log);
        Assert.DoesNotContain("received", log);
    }

    [Fact]
    public void ScoutsPlayTheSiren()
    {
        Start(null);
        Assert.Contains(Played(Siren, Spot, 0.5f), Scouts(Spot));
    }

    [Fact]
    public void ClientsReadEachPackageAndPlayItWhereItSays()
    {
        Start(null);
        Assert.DoesNotContain("received", Scouts(Spot));
        ConnectionManager.Instance.ClientCount = 1;
        // On a dedicated server the host side plays nothing, so each sound line can only come from
        // the client.
        GameManager.IsDedicatedServer = true;
        var sent = new (string log, string package, string clip)[]
        {
            (Wandering(Spot), "NetPackageSendAnnounceWanderingHorde", Braam),
            (Scouts(Spot), "NetPackageSendAnnounceSpawnScouts", Siren),
            (Near(Spot), "NetPackageSendAnnounceHordeNear", Impact),
        };
        foreach (var (log, package, clip) in sent)
        {
            // Each of the three announce packages reaches client 1 as 16 bytes.
            Assert.Contains($"[client 1] received {package} (16 bytes)", log);
            // The dedicated server plays nothing: the one sound is the client's.
            Assert.Single(log.Split('\n'), l => l.StartsWith("[sound]"));
            Assert.Contains(Played(clip, Spot, 0.5f), log);
        }
    }

    [Fact]
    public void VolumeZeroSkipsSendingAndPlaying()
    {
        // A volume of zero stops both the send to the connected client and the local playback.
        Start("{\"SpawnScoutsVolume\": 0}");
        ConnectionManager.Instance.ClientCount = 1;
        string log = Scouts(Spot);
        Assert.DoesNotContain("received", log);
        Assert.DoesNotContain("[sound]", log);
    }

    [Fact]
    public void CustomClipsPlayAndMissingOnesFallBackToTheDefaultClip()
    {
        // "my-siren" is in the custom bundle and "lost" is not, so the wandering horde falls back
        // to the braam clip.
        Start("{\"CustomAlerts\": true, \"SpawnScoutsSound\": \"my-siren\", \"WanderingHordeSound\": \"lost\"}", "my-siren");
        Assert.Contains(Played("my-siren", Spot, 0.5f), Scouts(Spot));
        Assert.Contains(Played(Braam, Spot, 0.5f), Wandering(Spot));
        // In custom mode the configured name stays.
        Assert.Equal("lost", Init.GetWanderingHordeSound());
    }

    [Fact]
    public void MissingClipOutsideCustomModeRenamesTheSound()
    {
        // Outside custom mode, a clip that is not found replaces the configured name with the
        // default siren.
        Start("{\"SpawnScoutsSound\": \"lost\"}");
        Assert.Contains(Played(Siren, Spot, 0.5f), Scouts(Spot));
        Assert.Equal(Siren, Init.GetSpawnScoutsSound());
    }

    [Fact]
    public void MissingCustomBundleTurnsCustomModeOffAndResetsNames()
    {
        // No bundle file is written here, so custom mode is switched off and the names are reset
        // to the defaults.
        string log = Start("{\"CustomAlerts\": true, \"SpawnScoutsSound\": \"my-siren\"}");
        Assert.Contains("Custom alert bundle failed to load", log);
        Assert.Equal(Siren, Init.GetSpawnScoutsSound());
        Assert.Contains(Played(Siren, Spot, 0.5f), Scouts(Spot));
    }
}
