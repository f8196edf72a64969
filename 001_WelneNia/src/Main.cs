/*
 * Loads the mod's JSON config and sound bundles at startup, applies every Harmony patch in the
 * assembly, and serves sound names, volumes and clips to the spawn patches and network packages.
 * Init keeps the shared static state: the config, the default and optional custom bundle, and the
 * assembly folder that both files are resolved against. Two more patches live here, for scout
 * spawning and for spawning a horde near a target. Each one sends a position package to peers and
 * plays the matching clip locally unless on a dedicated server.
 */
using HarmonyLib;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using WelneNia.NetPackages;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace WelneNia
{
    public class Init : IModApi
    {

        /// <summary>
        /// The mod assembly's folder, which config.json and the Resources bundles are resolved
        /// against; it must be set before LoadConfig or LoadAssetBundles runs.
        /// </summary>
        private static string assemblyDirectory;

        /// <summary>
        /// Built-in clips; every fallback clip in GetAudioClip comes from here.
        /// </summary>
        private static AssetBundle alertSoundsBundle;
        /// <summary>
        /// Loaded only when CustomAlerts is true; null otherwise or when loading fails.
        /// </summary>
        private static AssetBundle customAlertSoundsBundle;

        /// <summary>
        /// Null until LoadConfig runs; the getters below read it without a null check.
        /// </summary>
        private static Config config;

        public void InitMod(Mod _modInstance)
        {
            Log.Out("[WelneNia] InitMod: Initializing mod...");
            var harmony = new Harmony(GetType().ToString());
            harmony.PatchAll(Assembly.GetExecutingAssembly());

            // Order matters: assemblyDirectory feeds both loaders, and LoadAssetBundles reads
            // config.CustomAlerts, so the config has to load first.
            assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            LoadConfig();
            LoadAssetBundles();
        }

        private static void LoadAssetBundles()
        {
            alertSoundsBundle = LoadAssetBundle("AlertSounds.unity3d");

            if(config.CustomAlerts == true)
            {
                customAlertSoundsBundle = LoadAssetBundle(config.CustomAlertSoundsFile);

                if (customAlertSoundsBundle== null)
                {
                    // Falling back turns custom alerts off and resets the three sound names,
                    // because names meant for the custom bundle may not exist in the default one;
                    // the change is in memory only, since SaveConfig is not called.
                    Log.Warning("[WelneNia] Custom alert bundle failed to load. Default bundle has been set.");
                    config.CustomAlerts = false;
                    ResetToDefaultSounds();
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the file is missing, when Unity gives back no
        /// bundle, or when loading throws, so callers need only a null check.
        /// </summary>
        private static AssetBundle LoadAssetBundle(string bundleName)
        {
            string assetBundlePath = Path.Combine(assemblyDirectory, "Resources", bundleName);

            if (!File.Exists(assetBundlePath))
            {
                Log.Warning("[WelneNia] LoadAssetBundle: AssetBundle file not found at path: " + assetBundlePath);
                return null;
            }

            Log.Out("[WelneNia] LoadAssetBundle: Attempting to load AssetBundle from path: " + assetBundlePath);

            try
            {
                AssetBundle bundle = AssetBundle.LoadFromFile(assetBundlePath);

                if (bundle == null)
                {
                    Log.Warning("[WelneNia] LoadAssetBundle: Failed to load AssetBundle: " + bundleName);
                }
                else
                {
                    Log.Out("[WelneNia] LoadAssetBundle: Successfully loaded AssetBundle: " + bundleName);
                }

                return bundle;
            }
            catch (Exception ex)
            {
                Log.Error("[WelneNia] LoadAssetBundle: Exception occurred while loading AssetBundle: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A missing file or bad JSON produces a default config that is then written to disk. A
        /// file that parses is never rewritten, so keys it lacks are filled in memory only.
        /// </summary>
        private static void LoadConfig()
        {
            string configFilePath = Path.Combine(assemblyDirectory, "config.json");

            if (File.Exists(configFilePath))
            {
                try
                {
                    string configText = File.ReadAllText(configFilePath);
                    // A file holding only the JSON literal null deserializes to null, hence the
                    // fresh Config.
                    config = JsonConvert.DeserializeObject<Config>(configText) ?? new Config();
                    SetDefaultConfigValues();

                    Log.Out("[WelneNia] LoadConfig: Configuration loaded successfully.");
                }
                catch (JsonException ex)
                {
                    Log.Warning("[WelneNia] LoadConfig: Error loading config file: " + ex.Message + ". Using default values.");
                    config = new Config();
                    SetDefaultConfigValues();
                    SaveConfig();
                }
            }
            else
            {
                Log.Warning("[WelneNia] LoadConfig: Config file not found. Using default values.");
                config = new Config();
                SetDefaultConfigValues();
                SaveConfig();
            }

            PrintConfig();
        }

        /// <summary>
        /// Because ??= fills only missing values, an explicit 0 volume or a custom name from the
        /// file survives. For example, {"WanderingHordeVolume":0} keeps 0 there and gives 0.5 to
        /// the other two volumes.
        /// </summary>
        private static void SetDefaultConfigValues()
        {
            config.SpawnScoutsVolume ??= 0.5f;
            config.SpawnHordeNearVolume ??= 0.5f;
            config.WanderingHordeVolume ??= 0.5f;

            config.SpawnScoutsSound ??= "siren-12418-rework";
            config.SpawnHordeNearSound ??= "halloween-impact-05-93808";
            config.WanderingHordeSound ??= "biodynamic-impact-braam-tonal-dark-184276";

            config.CustomAlerts ??= false;

            config.CustomAlertSoundsFile ??= "CustomAlertSounds.unity3d";
        }


        private static void SaveConfig()
        {
            string configFilePath = Path.Combine(assemblyDirectory, "config.json");
            string jsonConfig = JsonConvert.SerializeObject(config, Formatting.Indented);
            File.WriteAllText(configFilePath, jsonConfig);

            Log.Out("[WelneNia] SaveConfig: Configuration saved successfully.");
        }

        private static void PrintConfig()
        {
            string configValues = "[WelneNia] Config Values:\n" +
                                  $"SpawnScoutsVolume: {config.SpawnScoutsVolume}\n" +
                                  $"SpawnHordeNearVolume: {config.SpawnHordeNearVolume}\n" +
                                  $"WanderingHordeVolume: {config.WanderingHordeVolume}\n" +
                                  $"SpawnScoutsSound: {config.SpawnScoutsSound}\n" +
                                  $"SpawnHordeNearSound: {config.SpawnHordeNearSound}\n" +
                                  $"WanderingHordeSound: {config.WanderingHordeSound}\n" +
                                  $"CustomAlerts: {config.CustomAlerts}\n" +
                                  $"CustomAlertSoundsFile: {config.CustomAlertSoundsFile}";

            Log.Out(configValues);
        }

        /// <summary>
        /// Changes only the in-memory config; an unknown soundType logs an error and changes
        /// nothing.
        /// </summary>
        private static void UpdateSoundName(string soundType, string clipName)
        {
            switch (soundType)
            {
                case "SpawnScouts":
                    config.SpawnScoutsSound = clipName;
                    break;
                case "SpawnHordeNear":
                    config.SpawnHordeNearSound = clipName;
                    break;
                case "WanderingHorde":
                    config.WanderingHordeSound = clipName;
                    break;
                default:
                    Log.Error($"[WelneNia] UpdateSoundName: Unknown sound type '{soundType}'.");
                    return;
            }
            Log.Warning($"[WelneNia] UpdateSoundName: Sound name for '{soundType}' updated to '{clipName}'.");
        }

        /// <summary>
        /// Uses the custom bundle only when custom alerts are on and that bundle loaded; otherwise
        /// it uses the default bundle. If the clip is missing there, defaultClipName is loaded from
        /// the default bundle. That clip can still be null, and PlaySoundAtPosition then rejects
        /// it.
        /// </summary>
        public static AudioClip GetAudioClip(string clipName, string defaultClipName, string soundType)
        {
            Log.Out($"[WelneNia] GetAudioClip: Attempting to load AudioClip '{clipName}' from AssetBundle.");

            AssetBundle bundle = config.CustomAlerts == true && customAlertSoundsBundle != null ? customAlertSoundsBundle : alertSoundsBundle;

            AudioClip audioClip = bundle?.LoadAsset<AudioClip>(clipName);

            if (audioClip == null)
            {
                Log.Warning($"[WelneNia] GetAudioClip: AudioClip '{clipName}' not found in AssetBundle. Using default '{defaultClipName}' instead.");
                audioClip = alertSoundsBundle?.LoadAsset<AudioClip>(defaultClipName);

                // With custom alerts off, a missing name is replaced in config by the default so
                // later calls load it directly. With them on, the custom name is kept and retried
                // first on every call.
                if (!clipName.Equals(defaultClipName) && config.CustomAlerts != true)
                {
                    UpdateSoundName(soundType, defaultClipName);
                }
            }
            else
            {
                Log.Out($"[WelneNia] GetAudioClip: Successfully loaded AudioClip '{clipName}'.");
            }

            return audioClip;
        }


        /// <summary>
        /// Plays through a throwaway GameObject placed at position, which carries its own
        /// AudioSource. Destroy is delayed by clip.length seconds so the object outlives playback;
        /// a 3.2 s clip, for example, is removed 3.2 s later.
        /// </summary>
        public static void PlaySoundAtPosition(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null)
            {
                Log.Error("[WelneNia] PlaySoundAtPosition: AudioClip is null. Sound playback aborted.");
                return;
            }

            Log.Out($"[WelneNia] PlaySoundAtPosition: Playing sound '{clip.name}' with volume {volume}.");

            GameObject tempGO = new GameObject("TempAudio")
            {
                transform = { position = position }
            };

            AudioSource audioSource = tempGO.AddComponent<AudioSource>();
            audioSource.clip = clip;
            audioSource.volume = volume;

            audioSource.Play();

            UnityEngine.Object.Destroy(tempGO, clip.length);
        }

        /// <summary>
        /// Each volume getter falls back to 0.5, the same default that SetDefaultConfigValues
        /// writes.
        /// </summary>
        public static float GetSpawnScoutsVolume()
        {
            return config.SpawnScoutsVolume ?? 0.5f;
        }

        public static float GetSpawnHordeNearVolume()
        {
            return config.SpawnHordeNearVolume ?? 0.5f;
        }

        public static float GetWanderingHordeVolume()
        {
            return config.WanderingHordeVolume ?? 0.5f;
        }

        /// <summary>
        /// Returned unguarded; after LoadConfig, SetDefaultConfigValues has made sure none of the
        /// sound names is null.
        /// </summary>
        public static string GetSpawnScoutsSound()
        {
            return config.SpawnScoutsSound;
        }

        public static string GetSpawnHordeNearSound()
        {
            return config.SpawnHordeNearSound;
        }

        public static string GetWanderingHordeSound()
        {
            return config.WanderingHordeSound;
        }

        /// <summary>
        /// Only an exact 0 skips playback; any other value, even a negative one, goes on to
        /// playback.
        /// </summary>
        public static bool ShouldSkip(float volume)
        {
            if (volume == 0)
            {
                Log.Out("[WelneNia] ShouldSkip: Volume is 0, skipping sound playback.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// These are the same names used by SetDefaultConfigValues and by the defaultClipName
        /// arguments in the patches; keep all of them in step.
        /// </summary>
        private static void ResetToDefaultSounds()
        {
            config.SpawnScoutsSound = "siren-12418-rework";
            config.SpawnHordeNearSound = "halloween-impact-05-93808";
            config.WanderingHordeSound = "biodynamic-impact-braam-tonal-dark-184276";
            Log.Warning("[WelneNia] ResetToDefaultSounds: All sound settings have been reverted to default.");
        }

        /// <summary>
        /// Nullable members let absent JSON keys stay null, so SetDefaultConfigValues can tell a
        /// missing entry from an explicit one.
        /// </summary>
        private class Config
        {
            public float? SpawnScoutsVolume { get; set; }
            public float? SpawnHordeNearVolume { get; set; }
            public float? WanderingHordeVolume { get; set; }
            public string SpawnScoutsSound { get; set; }
            public string SpawnHordeNearSound { get; set; }
            public string WanderingHordeSound { get; set; }
            public bool? CustomAlerts { get; set; }
            public string CustomAlertSoundsFile { get; set; }
        }
    }

    /// <summary>
    /// The prefix makes sure the command has a horde and records whether that horde can spawn more;
    /// the postfix announces only in that case.
    /// </summary>
    [HarmonyPatch(typeof(AIScoutHordeSpawner))]
    [HarmonyPatch("spawnHordeNear")]
    public class AIScoutHordeSpawnerPatch
    {
        public static void Prefix(AIScoutHordeSpawner __instance, World world, AIScoutHordeSpawner.ZombieCommand command, Vector3 target, ref bool __state)
        {
            if (Init.ShouldSkip(Init.GetSpawnHordeNearVolume()))
                return;

            // Fills in a missing horde at target before the original method runs, so canSpawnMore
            // can be read below.
            if (command.Horde == null)
            {
                var aidirectorChunkEventComponent = world.GetAIDirector().GetComponent<AIDirectorChunkEventComponent>();
                command.Horde = aidirectorChunkEventComponent.CreateHorde(target);
            }

            // Harmony passes __state from this prefix to the postfix. It stays false when the
            // volume check returns early, but the postfix makes the same check and returns too.
            __state = command.Horde != null && command.Horde.canSpawnMore;
        }

        public static void Postfix(AIScoutHordeSpawner __instance, World world, AIScoutHordeSpawner.ZombieCommand command, Vector3 target, bool __state)
        {
            if (Init.ShouldSkip(Init.GetSpawnHordeNearVolume()))
                return;
            Log.Out("[WelneNia] AIScoutHordeSpawnerPatch: Postfix called for spawnHordeNear.");

            if (__state)
            {
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendToClientsOrServer(NetPackageManager.GetPackage<NetPackageSendAnnounceHordeNear>().Setup(target));

                if (GameManager.IsDedicatedServer)
                {
                    return;
                }

                Init.PlaySoundAtPosition(Init.GetAudioClip(Init.GetSpawnHordeNearSound(), "halloween-impact-05-93808", "SpawnHordeNear"), target, Init.GetSpawnHordeNearVolume());
            }
            else
            {
                Log.Out("[WelneNia] AIScoutHordeSpawnerPatch: Cannot spawn more, Horde is null or cannot spawn more.");
            }
        }
    }


    /// <summary>
    /// After scouts spawn, sends targetPos to peers and plays the scout alert locally.
    /// </summary>
    [HarmonyPatch(typeof(AIDirectorChunkEventComponent))]
    [HarmonyPatch("SpawnScouts")]
    public class AIDirectorChunkEventComponentPatch
    {
        public static void Postfix(Vector3 targetPos)
        {
            if (Init.ShouldSkip(Init.GetSpawnScoutsVolume()))
                return;
            Log.Out("[WelneNia] AIDirectorChunkEventComponentPatch: Postfix called for SpawnScouts.");
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToClientsOrServer(NetPackageManager.GetPackage<NetPackageSendAnnounceSpawnScouts>().Setup(targetPos));

            // A dedicated server only forwards the package and plays nothing itself.
            if (GameManager.IsDedicatedServer)
            {
                return;
            }

            Init.PlaySoundAtPosition(Init.GetAudioClip(Init.GetSpawnScoutsSound(), "siren-12418-rework", "SpawnScouts"), targetPos, Init.GetSpawnScoutsVolume());
        }
    }
}
