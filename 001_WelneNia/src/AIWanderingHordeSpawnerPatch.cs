/*
 * After a wandering horde spawner is constructed, sends the horde's start position to peers and,
 * unless running as a dedicated server, plays the configured wandering-horde alert there. A
 * configured volume of exactly 0 turns off both the package and the local sound.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using WelneNia.NetPackages;
using static WelneNia.Init;

namespace WelneNia
{
    [HarmonyPatch(typeof(AIWanderingHordeSpawner))]
    [HarmonyPatch(MethodType.Constructor)]
    [HarmonyPatch(new Type[] {
        typeof(AIDirector),
        typeof(AIWanderingHordeSpawner.SpawnType),
        typeof(AIWanderingHordeSpawner.HordeArrivedDelegate),
        typeof(List<AIDirectorPlayerState>),
        typeof(ulong),
        typeof(Vector3),
        typeof(Vector3),
        typeof(Vector3)
    })]
    public class AIWanderingHordeSpawnerPatch
    {
        public static void Postfix(AIWanderingHordeSpawner __instance, Vector3 _startPos)
        {
            if (Init.ShouldSkip(GetWanderingHordeVolume()))
                return;
            Log.Out("[WelneNia] AIWanderingHordeSpawnerPatch: Postfix called for constructor.");

            // Sent before the dedicated-server check so a headless server still passes the
            // position on; each receiver plays the alert in
            // NetPackageSendAnnounceWanderingHorde.ProcessPackage using its own config.
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToClientsOrServer(NetPackageManager.GetPackage<NetPackageSendAnnounceWanderingHorde>().Setup(_startPos));

            if (GameManager.IsDedicatedServer)
            {
                return;
            }

            Init.PlaySoundAtPosition(Init.GetAudioClip(Init.GetWanderingHordeSound(), "biodynamic-impact-braam-tonal-dark-184276", "WanderingHorde"), _startPos, Init.GetWanderingHordeVolume());
        }
    }
}
