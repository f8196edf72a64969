/*
 * Takes over the local player's first-person weapon view every frame by running before
 * PlayerMoveController.Update through a Harmony prefix. Prefix first fills the static fields with
 * this frame's state: aim flag, movement, sight type, laser, weapon settings, a forward linecast
 * and a FOV ratio. The nested types read those fields afterwards, so the order of those steps
 * matters. When a sight is fitted, the first frame runs SetupScope, which hides the stock sight
 * mesh. Later frames switch between the aimed and hip set-ups, place the reticle and aim the scope
 * camera, and blend the scope FOV for crouching. WeaponSway always moves the weapon camera toward
 * sway, zoom and FOV targets.
 */
using System;
using App.Text;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Animations;

namespace FpSwayMod
{
    [HarmonyPatch(typeof(PlayerMoveController))]
    [HarmonyPatch("Update")]
    public partial class WeaponAimPatch
    {
        /// <summary>
        /// Prefix refreshes this and the fields below at the start of every frame, and the nested
        /// structs read them later in the same frame; values left from the previous frame remain
        /// only if an exception cuts Prefix short.
        /// </summary>
        public static RaycastHit AimHit;

        public static MathHelpers.PlayerState CurrentSightType = MathHelpers.PlayerState.off;
        public static bool HasLaserMod = false;
        public static SettingItem WeaponData = null;
        public static float ZoomSensitivityScale = 1f;
        public static bool IsAimingDownSights = false;
        public static bool IsMoving = false;

        /// <summary>
        /// Harmony injects the patched controller as __instance; everything runs in one try block,
        /// so an exception at any step is logged and skips the rest of this frame's work without
        /// stopping the game's own Update.
        /// </summary>
        public static bool Prefix(PlayerMoveController __instance)
        {
            try
            {
                // Aim state is read first because GetFovRatio, WeaponSway and CrouchBlend all
                // branch on IsAimingDownSights later in this method.
                IsAimingDownSights = IsAimingGun(
                    ref __instance.entityPlayerLocal);
                IsMoving = IsPlayerMoving(
                    ref __instance.entityPlayerLocal);
                CurrentSightType = GetSightType(
                    ref __instance.entityPlayerLocal);
                HasLaserMod = IsLaserAttached(
                    ref __instance.entityPlayerLocal);
                WeaponData = FindWeaponData(
                    ref __instance.entityPlayerLocal);
                AimHit = RaycastAlongCamera(
                    ref __instance.entityPlayerLocal, 100);
                // GetFovRatio reads IsAimingDownSights and CurrentSightType, so it must stay after
                // both are set.
                ZoomSensitivityScale = GetFovRatio(
                    ref __instance.entityPlayerLocal);
                // Zoom look speed scales with the FOV ratio; with a look speed of 2 and a ratio of
                // 0.268, the zoom sensitivity is about 0.54, so narrower views turn more slowly.
                __instance.mouseZoomSensitivity =
                    __instance.mouseLookSensitivity.x * ZoomSensitivityScale;
                // Sway runs before the sight logic and needs WeaponData and HasLaserMod from the
                // lines above.
                WeaponAimPatch.WeaponSway
                    .Update(ref __instance.entityPlayerLocal);
                if (__instance.entityPlayerLocal.inventory.holdingItemData.model != null &&
                    WeaponData != null)
                {
                    // Applied every frame; the not-aiming sight branch below sets it back to zero,
                    // so the configured rotation remains only while aiming with a prepared sight
                    // or when no sight is fitted.
                    __instance.entityPlayerLocal.inventory.holdingItemData.model.localEulerAngles =
                        WeaponData.ModelRotation;
                    if (CurrentSightType != MathHelpers.PlayerState.off)
                    {
                        // Sight work needs both the configured sight mesh and the nested child
                        // under GetString68/GetString69; when either is missing the whole sight
                        // branch is skipped.
                        if (__instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(
                                WeaponData.SightMeshName) !=
                            null && __instance.entityPlayerLocal.inventory.holdingItemData.model
                                .FindInChilds(StringTable.GetString68()).FindInChilds(StringTable.GetString69()) != null)
                        {
                            // SetupScope deactivates the sight mesh, so an active mesh marks a
                            // model that has not been set up yet and an inactive one means setup
                            // already ran.
                            if (!__instance.entityPlayerLocal.inventory.holdingItemData.model
                                    .FindInChilds(WeaponData
                                        .SightMeshName).gameObject.active)
                            {
                                if (IsAimingDownSights)
                                { 
                                    // Aimed set-up: swap which of the two children is shown, place
                                    // the reticle, release the parent constraint so the scope part
                                    // stops following its source, then aim the scope camera.
                                    __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString70()).gameObject.SetActive(false);
                                    __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString71()).gameObject.SetActive(true);
                                    UpdateReticle( ref __instance.entityPlayerLocal);

                                    __instance.entityPlayerLocal.inventory.holdingItemData.model
                                        .FindInChilds(StringTable.GetString64()).FindInChilds(StringTable.GetString72())
                                        .GetComponent<ParentConstraint>().constraintActive = false;
                                    
                                    AlignScopeCamera(ref __instance.entityPlayerLocal);
                                        
                                }
                                else
                                {
                                    // Hip set-up: clear the model rotation and restore the
                                    // constraint so the scope part follows its source again.
                                    __instance.entityPlayerLocal.inventory.holdingItemData.model.localEulerAngles =
                                        Vector3.zero;
                                    if (__instance.entityPlayerLocal.inventory.holdingItemData.model
                                            .FindInChilds(StringTable.GetString70()) != null)
                                    {
                                        __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString70()).gameObject.SetActive(true);
                                        __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString71()).gameObject.SetActive(false);
                                    }

                                    __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString64()).FindInChilds(StringTable.GetString72()).GetComponent<ParentConstraint>().constraintActive = true;
                                }
                                // Runs after UpdateReticle, so the reticle uses the Blend value
                                // from the previous frame.
                                WeaponAimPatch.CrouchBlend.Update(
                                    ref __instance.entityPlayerLocal);
                            }
                            else
                            {
                                // First frame with this model: only setup runs, and aiming effects
                                // start on the next frame.
                                SetupScope(ref __instance.entityPlayerLocal);
                            }
                        }
                    }
                    else
                    {
                        // With no sight fitted, the child that SetupScope shows is hidden again.
                        if (__instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString73()) != null)
                        {
                            __instance.entityPlayerLocal.inventory.holdingItemData.model.FindInChilds(StringTable.GetString73())
                                .gameObject.SetActive(false);
                        }
                    }
                }

                MathHelpers.SetLocalPlayer(
                    ref __instance.entityPlayerLocal);
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }

            // Returning true lets the game's own Update run after this prefix.
            return true;
        }

        /// <summary>
        /// Points the scope camera along the line from the weapon camera through the GetString74
        /// child, then removes its roll.
        /// </summary>
        private static void AlignScopeCamera(
            ref EntityPlayerLocal player)
        {
            var target = player
                .inventory.holdingItemData.model.FindInChilds(StringTable.GetString74()).position;
            // Pushing the point a billion times further along the eye-to-point direction makes
            // LookAt aim parallel to that line, not at the nearby child itself.
            target +=
                (target -
                 player.weaponCameraTransform.position) * 1000000000.0f;
            player.inventory.holdingItemData.model
                .FindInChilds(StringTable.GetString75()).transform.LookAt(target);

            // Keeps pitch and yaw from LookAt but forces the local z angle to 0, so the scope
            // camera never rolls.
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString75())
                .localEulerAngles = new Vector3(
                player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString75())
                    .localEulerAngles.x,
                player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString75())
                    .localEulerAngles.y, 0);
            player.inventory.holdingItemData.model
                .FindInChilds(StringTable.GetString75()).localEulerAngles.Scale(new Vector3(1, 1, 0));
        }

        /// <summary>
        /// Places the reticle each frame while aiming, from the reticle object's offset to the
        /// weapon camera and the settings for the current sight.
        /// </summary>
        private static void UpdateReticle(
            ref EntityPlayerLocal player)
        {
            var offset = player
                .inventory.holdingItemData.model.FindInChilds(StringTable.GetString76()).position;
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString76())
                .gameObject.GetComponent<Renderer>().materials[0]
                .SetFloat(StringTable.GetString77(), WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType].Reticle.Size);
            // The offset is measured in world space from the weapon camera to the reticle object.
            offset -=
                player.weaponCameraTransform.position;
            var axisScale =
                MathHelpers.ComputeAxisScale(
                        player.weaponCameraTransform.eulerAngles,
                        offset);
            // Subtracting ReticleDepth moves the projected reticle back along z by that configured
            // amount.
            axisScale.z -=
                WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType]
                    .ReticleDepth;
            // Crouching increases parallax: with Parallax.Scale (1,1,1), Blend 0 gives a factor of
            // 1 and full crouch (Blend 1) gives 2.
            var parallaxScale =
                WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType]
                    .Parallax.Scale *
                (WeaponAimPatch.CrouchBlend.Blend +
                 1f);
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString78()).localPosition =
                Vector3.Scale(axisScale,
                    parallaxScale);
            // Fade factors go from standing to crouching values along a smoothed curve in Blend;
            // at Blend 0.5 they sit halfway between the two.
            var horizontalFade =
                Mathf.SmoothStep(
                    WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType].Parallax.Fade.Horizontal.Standing,
                    WeaponData.Sights[
                            (int)WeaponAimPatch.CurrentSightType]
                        .Parallax.Fade
                        .Horizontal.Crouching,
                    WeaponAimPatch.CrouchBlend.Blend);
            var verticalFade =
                Mathf.SmoothStep(
                    WeaponData.Sights[
                            (int)WeaponAimPatch.CurrentSightType]
                        .Parallax.Fade
                        .Vertical.Standing,
                    WeaponData.Sights[
                            (int)WeaponAimPatch.CurrentSightType]
                        .Parallax.Fade
                        .Vertical.Crouching,
                    WeaponAimPatch.CrouchBlend.Blend);
            // Only the x and y of axisScale, weighted by the fades, reach the shader; z and w are
            // always 0.
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString76()).gameObject.GetComponent<Renderer>
                ().materials[0].SetVector(StringTable.GetString79(),
                    new Vector4(axisScale.x * horizontalFade,
                        axisScale.y * verticalFade, 0, 0));
        }

        /// <summary>
        /// One-time setup for a freshly shown weapon model with a sight. It positions the scope
        /// anchor, attaches the constraint and hides the stock sight mesh, which tells Prefix that
        /// setup is done. It then selects the sight variant and fills the reticle material.
        /// </summary>
        private static void SetupScope(
            ref EntityPlayerLocal player)
        {
            var anchor = Vector3.zero;
            // The anchor depth comes from the GetString68/GetString69 child when the sight mesh
            // name equals GetString80; otherwise it comes from the centre of the sight mesh's
            // skinned bounds.
            if (WeaponData.SightMeshName ==
                StringTable.GetString80())
                anchor.z = player
                    .inventory.holdingItemData.model.FindInChilds(StringTable.GetString68()).FindInChilds(StringTable.GetString69()).localPosition.z;
            else
                anchor.z = player
                    .inventory.holdingItemData.model.FindInChilds(WeaponData
                        .SightMeshName).transform.GetComponent<SkinnedMeshRenderer>()
                    .localBounds.center.z;

            anchor.y = player
                .inventory.holdingItemData.model.FindInChilds(StringTable.GetString68()).FindInChilds(StringTable.GetString69()).localPosition.y;
            // x is always 0, so the anchor stays on the model's centre line.
            anchor.x = 0;
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString64())
                .localPosition = anchor;
            // A constraint source is added only when ConstraintSourceName differs from
            // StringTable.GetString0().
            if (WeaponData.ConstraintSourceName !=
                StringTable.GetString0())
            {
                var source = new ConstraintSource
                {
                    sourceTransform = player.inventory.holdingItemData.model
                        .FindInChilds(
                            WeaponData
                                .ConstraintSourceName),
                    weight = 1
                };
                var constraint =
                    player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString64())
                        .FindInChilds(StringTable.GetString81()).GetComponent<ParentConstraint>();
                // AddSource appends to the constraint's list; index 0 in the next call is the
                // constraint's first source, which is this one only if the list was empty.
                constraint.AddSource(source);
                // The translation offset is the anchor minus the source's local position, so the
                // constrained part sits at the anchor relative to its source.
                constraint.SetTranslationOffset(0,
                    anchor - player
                        .inventory.holdingItemData.model.FindInChilds(WeaponData
                            .ConstraintSourceName).localPosition);
                constraint.constraintActive = true;
            }

            // Hiding the stock sight mesh is also the flag Prefix checks, so this block does not
            // run again for this model.
            player.inventory.holdingItemData.model.FindInChilds(WeaponData.SightMeshName).gameObject.SetActive(false);
            if (player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString73()) !=
                null)
            {
                player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString73())
                    .gameObject.SetActive(true);
            }

            // XOR flips the bits of a fixed mask in the scope camera's culling mask; a second run
            // on the same camera would flip them back.
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString75())
                .GetComponent<Camera>().cullingMask ^= MathHelpers.LayerMask;

            // Exactly one of the three sight children stays active, matching CurrentSightType;
            // with the sight off, all three are hidden.
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString82())
                .gameObject.SetActive(
                    CurrentSightType == MathHelpers.PlayerState.ironsights);
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString83())
                .gameObject.SetActive(
                    CurrentSightType == MathHelpers.PlayerState.rds);
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString84())
                .gameObject.SetActive(
                    CurrentSightType == MathHelpers.PlayerState.riflescope);
            // The shader value comes from MathHelpers.StepValues, indexed by the sight type's
            // integer value.
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString85())
                .gameObject.GetComponent<Renderer>().materials[0].SetFloat(StringTable.GetString86(),
                    MathHelpers.StepValues[(int)CurrentSightType]);
            player.inventory.holdingItemData.model
                .FindInChilds(StringTable.GetString76()).gameObject.GetComponent<Renderer>()
                .materials[0].SetTexture(StringTable.GetString87(),
                    MathHelpers.Textures[
                            WeaponData
                                .Sights[
                                    (int)WeaponAimPatch
                                        .CurrentSightType]
                                .Reticle.TextureIndex]);
            // The screen aspect ratio is written once at setup; a later resolution change does not
            // update it here.
            player.inventory.holdingItemData.model
                .FindInChilds(StringTable.GetString76()).gameObject.GetComponent<Renderer>()
                .materials[0].SetFloat(StringTable.GetString88(), (float) Screen.width / Screen.height);
            player.inventory.holdingItemData.model
                .FindInChilds(StringTable.GetString76())
                .gameObject.GetComponent<Renderer>().materials[0].SetColor(StringTable.GetString89(), WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType].Reticle.Color);
            player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString90())
                .gameObject.SetActive(
                    SettingsLoader.Defaults.ShowOverlay);
        }

        /// <summary>
        /// Any exception while reading AimingGun counts as not aiming.
        /// </summary>
        public static bool IsAimingGun(
            ref EntityPlayerLocal player)
        {
            try
            {
                return player.AimingGun;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsPlayerMoving(
            ref EntityPlayerLocal player)
        {
            // Any nonzero move direction counts as moving, however small.
            return player.moveDirection != Vector3.zero;
        }

        /// <summary>
        /// Scans the held item's modifications and returns the first one whose class name matches
        /// one of three sight names; a later sight in the list is never reached.
        /// </summary>
        public static MathHelpers.PlayerState GetSightType(
                ref EntityPlayerLocal player)
        {
            var mods = player.inventory.holdingItemData.itemValue.Modifications;
            // A null first slot makes the scan skip entirely and return off, even when later slots
            // hold a sight.
            if (mods != null && mods.Length > 0 &&
                mods[0] != null)
            {
                for (var i = 0;
                     i < mods.Length;
                     i++)
                {
                    if (mods[i].ItemClass != null)
                    {
                        var name =
                            mods[i].ItemClass.Name;
                        if (name ==
                            StringTable.GetString91())
                            return MathHelpers.PlayerState.ironsights;
                        if (name ==
                            StringTable.GetString92())
                            return MathHelpers.PlayerState.rds;
                        if (name ==
                            StringTable.GetString93())
                            return MathHelpers.PlayerState.riflescope;
                    }
                }
            }

            return MathHelpers.PlayerState.off;
        }

        /// <summary>
        /// Returns true when any modification's class name equals GetString94; it uses the same
        /// first-slot guard as GetSightType.
        /// </summary>
        public static bool IsLaserAttached(
            ref EntityPlayerLocal player)
        {
            var mods = player.inventory.holdingItemData.itemValue.Modifications;
            if (mods != null && mods.Length > 0 &&
                mods[0] != null)
            {
                for (var i = 0;
                     i < mods.Length;
                     i++)
                {
                    if (mods[i].ItemClass != null &&
                        mods[i].ItemClass.Name == StringTable.GetString94())
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Linear search by the held item's name; with duplicate names the first entry wins, and
        /// null means the held item has no settings.
        /// </summary>
        public static SettingItem FindWeaponData(ref EntityPlayerLocal player)
        {
	
            for (var i = 0; i < SettingsLoader.Items.Count; i++)
            {
                if (SettingsLoader.Items[
                        i].ItemName ==
                    player.inventory.holdingItem.Name)
                {
                    return SettingsLoader.Items[i];
                }
            }

            return null;

        }

        /// <summary>
        /// Returns tan(current/2) / tan(default/2), the ratio of view widths. Example: default 90
        /// and scope 30 gives tan 15° / tan 45° ≈ 0.268. The result is 1 when not aiming or when no
        /// model is held.
        /// </summary>
        public static float GetFovRatio(
            ref EntityPlayerLocal player)
        {
            if (player.inventory.holdingItemData.model != null &&
                IsAimingDownSights)
            {
                float defaultFov = GamePrefs
                    .GetInt(EnumGamePrefs.OptionsGfxFOV);
                float currentFov = 1;
                // A fitted sight with a scope camera uses that camera's FOV; otherwise the main
                // camera's FOV is used.
                if (player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString75()) != null &&
                    CurrentSightType !=
                    MathHelpers.PlayerState.off)
                {
                    currentFov =
                        player.inventory
                            .holdingItemData.model.FindInChilds(StringTable.GetString75()).gameObject
                            .GetComponent<Camera>().fieldOfView;
                }
                else
                {
                    currentFov = player.cameraTransform
                        .GetComponent<Camera>().fieldOfView;
                }

                return Mathf.Tan(currentFov / 2 * Mathf.Deg2Rad) /
                       Mathf.Tan(defaultFov / 2 * Mathf.Deg2Rad);
            }
            else return 1;
        }

        /// <summary>
        /// The look sway comes from the weapon's default when no sight is fitted and from the
        /// sight's entry otherwise; without weapon settings a value built from two Vector2.one is
        /// returned.
        /// </summary>
        public static ColorValue GetActiveSightSettings()
        {
            if (WeaponData != null)
            {
                return CurrentSightType ==
                       MathHelpers.PlayerState.off
                    ? WeaponData.DefaultLookSway
                    : WeaponData
                        .Sights[
                            (int)WeaponAimPatch
                                .CurrentSightType].LookSway;
            }
            else return new ColorValue(Vector2.one, Vector2.one);
        }

        /// <summary>
        /// Casts a line from the camera distance units straight ahead against a fixed layer mask;
        /// when nothing is hit, the returned hit's collider is null.
        /// </summary>
        public static RaycastHit RaycastAlongCamera(
            ref EntityPlayerLocal player, int distance)
        {
            RaycastHit hit;
            Physics.Linecast(player.cameraTransform.position,
                player.cameraTransform.position +
                player.cameraTransform.forward * distance,
                out hit, 1084850176);
            return hit;
        }

        public partial struct WeaponSway
        {
            /// <summary>
            /// TargetPosition and TargetRotation are rebuilt from scratch by ComputeTargets each
            /// frame, so the sway terms added afterwards never build up over frames.
            /// </summary>
            public static UnityEngine.Vector3
                TargetPosition = UnityEngine.Vector3.zero;

            public static UnityEngine.Vector3
                TargetRotation = UnityEngine.Vector3.zero;

            /// <summary>
            /// 45 is the weapon render FOV whenever the aim FOV below does not apply.
            /// </summary>
            public static float TargetFov = 45f;
            public static bool ResetIdleTimer = false;

            private static float idleStartTime = 0;

            public static bool IsIdleSwaying = false;

            public static UnityEngine.Vector3 LastPosition = UnityEngine.Vector3.zero;
            public static UnityEngine.Vector3 LastRotation = UnityEngine.Vector3.zero;

            /// <summary>
            /// Order matters: targets are reset, pitch, idle and move sway add to them, the camera
            /// moves toward them, and then the aim zoom can override the camera position.
            /// </summary>
            public static void Update(ref EntityPlayerLocal player)
            {
                ComputeTargets(ref player);
                ApplyPitchSway(ref player);
                ApplyIdleSway(ref player);
                ApplyMoveSway(ref player);
                ApplyToCamera(ref player);
                WeaponAimPatch.WeaponSway.AimZoom.Update(ref player);
            }

            /// <summary>
            /// The hip offset applies only when not aiming and settings exist; while aiming,
            /// position and rotation aim for zero.
            /// </summary>
            private static void ComputeTargets(ref EntityPlayerLocal player)
            {
                TargetPosition = !WeaponAimPatch.IsAimingDownSights && WeaponAimPatch.WeaponData != null
                    ? WeaponAimPatch.WeaponData.HipOffset
                    : UnityEngine.Vector3.zero;
                if (WeaponAimPatch.IsAimingDownSights)
                {
                    TargetRotation[0] = 0f;
                    // Unity reports local angles in 0..360, so a value above 180 is a small
                    // negative turn; aiming for 360 then moves 355 toward 360 (5 degrees) instead
                    // of back through 180 to 0.
                    TargetRotation[1] = player.weaponCameraTransform.localEulerAngles.y > 180f ||
                                        player.weaponCameraTransform.localEulerAngles.y < -180f
                        ? 360f
                        : 0f;
                    TargetRotation[2] = player.weaponCameraTransform.localEulerAngles.z > 180f ||
                                        player.weaponCameraTransform.localEulerAngles.z < -180f
                        ? 360f
                        : 0f;
                }
                else TargetRotation = UnityEngine.Vector3.zero;

                // The weapon's AimFov is used only when aiming with no sight and no laser; every
                // other case uses 45.
                TargetFov = WeaponAimPatch.IsAimingDownSights &&
                            WeaponAimPatch.WeaponData != null &&
                            WeaponAimPatch.CurrentSightType == MathHelpers.PlayerState.off &&
                            !WeaponAimPatch.HasLaserMod
                    ? WeaponAimPatch.WeaponData.AimFov
                    : 45f;
            }

            /// <summary>
            /// Adds hip sway weighted by camera pitch, lerped between PitchWeights[0] and [1];
            /// Mathf.Lerp clamps the factor to 0..1.
            /// </summary>
            public static void ApplyPitchSway(ref EntityPlayerLocal player)
            {
                if (!WeaponAimPatch.IsAimingDownSights && WeaponAimPatch.WeaponData != null)
                {
                    float pitch = MathHelpers.AngleUtils.NormalizeAngle(player.cameraTransform.localEulerAngles.x);
                    // While running with a camera pitch of 270 or more, the factor is forced to 0,
                    // which gives the PitchWeights[0] weight.
                    if (player.MovementRunning && player.cameraTransform.localEulerAngles.x >= 270f) pitch = 0f;
                    float weight = UnityEngine.Mathf.Lerp(
                        WeaponAimPatch.WeaponData.Sway.PitchWeights[0],
                        WeaponAimPatch.WeaponData.Sway.PitchWeights[1], pitch);
                    TargetRotation += WeaponAimPatch.WeaponData.Sway.RotationOffset * weight;
                    TargetPosition += WeaponAimPatch.WeaponData.Sway.PositionOffset * weight;
                }
            }

            /// <summary>
            /// Idle sway lasts 6 seconds from idleStartTime. Setting ResetIdleTimer to true
            /// restarts the window on the next call. With the start at 0, it covers only the first
            /// 6 seconds of play until a reset.
            /// </summary>
            public static void ApplyIdleSway(ref EntityPlayerLocal player)
            {
                if (ResetIdleTimer)
                {
                    idleStartTime = UnityEngine.Time.time;
                    ResetIdleTimer = false;
                }

                if (!WeaponAimPatch.IsAimingDownSights && WeaponAimPatch.WeaponData != null)
                {
                    if (UnityEngine.Time.time - idleStartTime < 6f)
                    {
                        IsIdleSwaying = true;
                        float weight = UnityEngine.Mathf.Lerp(
                            WeaponAimPatch.WeaponData.Sway.IdlePitchWeights[0],
                            WeaponAimPatch.WeaponData.Sway.IdlePitchWeights[1],
                            MathHelpers.AngleUtils.NormalizeAngle(player.cameraTransform.localEulerAngles.x));
                        // In the last second the weight fades linearly: at 5.5 s it is halved, and
                        // at 6 s the branch stops.
                        if (UnityEngine.Time.time - idleStartTime > 5f)
                        {
                            weight -= (UnityEngine.Time.time - idleStartTime - 5f) * weight;
                        }

                        TargetRotation += WeaponAimPatch.WeaponData.Sway.RotationOffset * weight;
                        TargetPosition += WeaponAimPatch.WeaponData.Sway.PositionOffset * weight;
                    }
                    else IsIdleSwaying = false;
                }
            }

            /// <summary>
            /// Move sway at the hip while the player moves: walking adds the weapon's Rotation
            /// entry to the rotation target; running adds instead the first three Options numbers
            /// to the rotation target and the next three to the position target.
            /// </summary>
            public static void ApplyMoveSway(ref EntityPlayerLocal player)
            {
                if (!WeaponAimPatch.IsAimingDownSights && WeaponAimPatch.WeaponData != null && WeaponAimPatch.IsMoving)
                {
                    if (player.MovementRunning)
                    {
                        var options = WeaponAimPatch.WeaponData.Options.Values;
                        TargetRotation += new UnityEngine.Vector3(options[0], options[1], options[2]);
                        TargetPosition += new UnityEngine.Vector3(options[3], options[4], options[5]);
                    }
                    else TargetRotation += WeaponAimPatch.WeaponData.Rotation;
                }
            }

            /// <summary>
            /// Moves the weapon camera toward the targets: position with factor 0.3, rotation with
            /// factor 0.1, or 0.3 when pitch wraps.
            /// </summary>
            private static void ApplyToCamera(ref EntityPlayerLocal player)
            {
                player.weaponCameraTransform.localPosition = MathHelpers.SmoothLerpVector3(
                    player.weaponCameraTransform.localPosition, TargetPosition, 0.3f);
                float speed = 0.1f;
                if (player.weaponCameraTransform.localEulerAngles.x > 180f ||
                    player.weaponCameraTransform.localEulerAngles.x < -180f)
                {
                    // Adding 360 keeps a wrapped pitch (such as 350) moving toward 360 instead of
                    // back through 180; this is applied even while aiming.
                    TargetRotation[0] = 360f + TargetRotation.x;
                    speed = 0.3f;
                }

                // Yaw and roll wrapping is handled here only for hip fire; when aiming,
                // ComputeTargets has already set those targets to 0 or 360.
                if (!WeaponAimPatch.IsAimingDownSights)
                {
                    if (player.weaponCameraTransform.localEulerAngles.y > 180f ||
                        player.weaponCameraTransform.localEulerAngles.y < -180f)
                    {
                        TargetRotation[1] = 360f + TargetRotation.y;
                    }

                    if (player.weaponCameraTransform.localEulerAngles.z > 180f ||
                        player.weaponCameraTransform.localEulerAngles.z < -180f)
                    {
                        TargetRotation[2] = 360f + TargetRotation.z;
                    }
                }

                player.weaponCameraTransform.localEulerAngles = MathHelpers.SmoothLerpVector3(
                    player.weaponCameraTransform.localEulerAngles, TargetRotation, speed);
                // The weapon render FOV snaps to the target each frame and is not blended.
                player.vp_FPWeapon.RenderingFieldOfView = TargetFov;
            }

            public struct AimZoom
            {
                /// <summary>
                /// Kick runs before zoom so the kick is added on the same frame that aiming starts.
                /// </summary>
                public static void Update(
                    ref EntityPlayerLocal player)
                {
                    ApplyAimKick(
                        ref player);
                    ApplyZoom(
                        ref player);
                }

                //ZOOM                                                  
                public static void ApplyZoom(
                    ref EntityPlayerLocal player)
                {
                    // Zoom runs only when aiming with a fitted sight and weapon settings;
                    // otherwise the timer start goes back to 0.
                    if (WeaponAimPatch.IsAimingDownSights &&
                        WeaponAimPatch.WeaponData != null &&
                        WeaponAimPatch.CurrentSightType !=
                        MathHelpers.PlayerState.off)
                    {
                        // Setting ResetZoomTimer to true starts a new zoom window on the next
                        // call. Without it, zoomStartTime stays 0, the elapsed time equals
                        // Time.time, and the move runs only in the first Duration seconds of play.
                        if (ResetZoomTimer)
                        {
                            zoomStartTime = UnityEngine.Time.time;
                            ResetZoomTimer = false;
                        }

                        if (UnityEngine.Time.time - zoomStartTime <
                            WeaponAimPatch.WeaponData
                                .Sights[
                                    (int)WeaponAimPatch
                                        .CurrentSightType]
                                .Zoom.Duration)
                        {
                            // Pulls the weapon camera's world position toward a point
                            // Zoom.Distance in front of the GetString64 child, at Zoom.Speed. This
                            // runs after ApplyToCamera, so it wins over the sway position.
                            player.weaponCameraTransform.position =
                                MathHelpers.SmoothLerpVector3(
                                    player.weaponCameraTransform.position,
                                    player.inventory.holdingItemData.model.FindInChilds(StringTable.GetString64())
                                        .position + player.inventory.holdingItemData.model
                                        .FindInChilds(StringTable.GetString64()).forward *
                                    WeaponAimPatch.WeaponData
                                        .Sights[
                                            (int)WeaponAimPatch
                                                .CurrentSightType]
                                        .Zoom.Distance,
                                    WeaponAimPatch.WeaponData
                                        .Sights[
                                            (int)WeaponAimPatch
                                                .CurrentSightType]
                                        .Zoom.Speed);
                        }
                    }
                    else zoomStartTime = 0;
                }

                public static void ApplyAimKick(
                    ref EntityPlayerLocal player)
                {
                    // Kick fires only on the first aimed frame with a fitted sight, when wasAiming is
                    // still false, pushing the weapon forward by the sight's AimKick.
                    if (WeaponAimPatch.IsAimingDownSights && !wasAiming && WeaponAimPatch.WeaponData !=null && WeaponAimPatch.CurrentSightType != MathHelpers.PlayerState.off) player.vp_FPWeapon.AddForce(UnityEngine.Vector3.forward *  WeaponAimPatch.WeaponData.Sights[(int)WeaponAimPatch.CurrentSightType].AimKick);
                    wasAiming = WeaponAimPatch.IsAimingDownSights;    
                }

                public static bool ResetZoomTimer = false;

                private static float zoomStartTime = 0;
                private static bool wasAiming = false;
            }
        }

        /// <summary>
        /// Blend goes from 0 (standing) to 1 (crouched) while aiming and drives the scope FOV and
        /// the reticle parallax. Prefix calls Update only with a sight fitted and a prepared model.
        /// </summary>
        public struct CrouchBlend
        {
            public static void Update(
                ref EntityPlayerLocal player)
            {
                if (WeaponAimPatch.IsAimingDownSights)
                {
                    //站立,蹲伏                                                 
                    if (player.IsCrouching)
                    {
                        // Blend steps 0.02 per call, so a full change takes 50 frames; at 60 fps
                        // that is about 0.83 s.
                        Blend += 0.02f;

                        // The crouch sound plays only on the frame the crouch state changes, and
                        // only when a sight is fitted.
                        if (wasCrouching !=
                            player.IsCrouching &&
                            WeaponAimPatch.CurrentSightType != MathHelpers.PlayerState.off)
                        {
                            Audio.Manager.PlayInsidePlayerHead(StringTable.GetString97(), -1,
                                0.0f, false, false);
                        }
                    }
                    else
                    {
                        Blend -= 0.02f;

                        if (wasCrouching !=
                            player.IsCrouching &&
                            WeaponAimPatch.CurrentSightType != MathHelpers.PlayerState.off)
                        {
                            Audio.Manager.PlayInsidePlayerHead(StringTable.GetString98(), -1,
                                0.0f, false, false);
                        }
                    }

                    Blend = MathHelpers
                        .Clamp(Blend,
                            0f, 1f);

                    // The scope camera's FOV follows a smoothed curve between the sight's standing
                    // and crouching values; at Blend 0.5 it is halfway between them.
                    player.inventory.holdingItemData.model
                        .FindInChilds(StringTable.GetString75()).gameObject
                        .GetComponent<Camera>().fieldOfView = Mathf.SmoothStep(
                        WeaponAimPatch.WeaponData.Sights[
                            (int)WeaponAimPatch
                                .CurrentSightType]
                            .Fov.Standing,
                        WeaponAimPatch.WeaponData
                            .Sights[
                                (int)WeaponAimPatch
                                    .CurrentSightType].Fov
                        .Crouching, Blend);
                }
                else
                {
                    // While not aiming, Blend is set from the last crouch state, so the next aim
                    // starts at the matching end with no blend.
                    Blend = MathHelpers
                        .BoolToInt(
                            wasCrouching);
                }

                wasCrouching =
                    player.IsCrouching;
            }

            //修正视野
            public static float GetFovScale()
            {
                // Maps Blend to a scale from 1 when standing to 0.5 when crouched; Blend 0.5 gives
                // 0.75.
                return 1 - Blend * 0.5f;
            }

            public static float Blend { get; set; } = 0;

            private static bool wasCrouching = false;
        }
    }
}
