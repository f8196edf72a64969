/*
 * Registers Harmony patches that replace first-person weapon sway, skip the zoom overlay for some
 * weapon models, and restart the idle sway and zoom windows on each shot. InitMod sets the settings
 * path, loads settings and textures, and only then applies every patch in this assembly.
 * KickbackPatch sets the reset flags of WeaponAimPatch.WeaponSway and its AimZoom. UpdateSwayPatch
 * reads WeaponAimPatch's aiming state, sight settings and sensitivity, and keeps its smoothed sway
 * in static fields.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using HarmonyLib;
using App.Text;

namespace FpSwayMod
{
	/// <summary>
	/// A pair of horizontal and vertical floats; a default instance has both at zero.
	/// </summary>
	public struct FloatRange
	{
		public float Horizontal
		{
			get;
			set;
		}

		public float Vertical
		{
			get;
			set;
		}

		public FloatRange(float horizontal, float vertical)
		{
			this.Horizontal = horizontal;
			this.Vertical = vertical;
		}
	}

	[HarmonyPatch(typeof(ItemActionZoom))]
	[HarmonyPatch("OnScreenOverlay")]
	public class ZoomOverlayPatch
	{
		/// <summary>
		/// Returning false skips the game's overlay. That happens only when the held model has a
		/// child matching the StringTable name; with no model, or if the lookup throws, the
		/// original overlay runs.
		/// </summary>
		public static bool Prefix(ItemActionData _actionData)
		{
			try
			{
				if (_actionData.invData.model != null)
				{
					return _actionData.invData.model.FindInChilds(StringTable.GetString64(), false) == null;
				}
			}
			catch (Exception)
			{
			}
			return true;
		}
	}

	public class ModEntry : IModApi
	{
		public void InitMod(Mod _modInstance)
		{
			Type type = GetType();

			Debug.Log(StringTable.GetString65() + type);
			// ConfigPath must be set before LoadSettings, and both run before PatchAll because
			// UpdateSwayPatch reads SettingsLoader.Defaults.
			SettingsLoader.ConfigPath = Path.Combine(_modInstance.Path, StringTable.GetString66());
			SettingsLoader.LoadSettings();
			MathHelpers.LoadTextures();
			new Harmony(type.ToString()).PatchAll(Assembly.GetExecutingAssembly());
			Debug.Log(StringTable.GetString67());
		}
	}

	[HarmonyPatch(typeof(ItemActionAttack))]
	[HarmonyPatch("GetKickbackForce")]
	class KickbackPatch
	{
		/// <summary>
		/// Always returns true, so the game still computes kickback; this only raises the flags that
		/// restart the idle sway and zoom windows.
		/// </summary>
		public static bool Prefix()
		{
			KickbackHandled = true;
			WeaponAimPatch.WeaponSway.ResetIdleTimer = true;
			WeaponAimPatch.WeaponSway.AimZoom.ResetZoomTimer = true;
			return true;
		}

		public static bool KickbackHandled = false;
	}

	[HarmonyPatch(typeof(vp_FPWeapon))]
	[HarmonyPatch("UpdateSwaying")]
	class UpdateSwayPatch
	{
		/// <summary>
		/// These fields are static, so smoothed sway and SmoothDamp velocities persist between
		/// calls and are shared by every vp_FPWeapon.
		/// </summary>
		public static Vector3 RotationSwayVel = Vector3.zero;

		public static Vector3 PositionSwayVel = Vector3.zero;

		public static Vector3 RotationSmoothVel = Vector3.zero;

		public static Vector3 PositionSmoothVel = Vector3.zero;

		public static bool IsMoving = false;

		/// <summary>
		/// Holds whether the previous call was aiming, so the pivot springs reset only once when
		/// aiming starts.
		/// </summary>
		public static bool WasAiming = false;

		/// <summary>
		/// Fully replaces UpdateSwaying: look input is scaled, limited while aiming, smoothed,
		/// clamped and added to the pivot springs; movement forces then go to the rotation spring.
		/// </summary>
		public static bool Prefix(vp_FPWeapon __instance)
		{
			__instance.m_SwayVel = __instance.Controller.velocity * __instance.PositionInputVelocityScale;
			// Each axis is clamped to ±PositionMaxInputVelocity; with a max of 5, 8 becomes 5 and
			// -7 becomes -5.
			__instance.m_SwayVel = Vector3.Min(__instance.m_SwayVel, Vector3.one * __instance.PositionMaxInputVelocity);
			__instance.m_SwayVel = Vector3.Max(__instance.m_SwayVel, Vector3.one * -__instance.PositionMaxInputVelocity);
			__instance.m_SwayVel *= Time.timeScale;
			Vector3 localVelocity = __instance.Transform.InverseTransformDirection(__instance.m_SwayVel / 60f);
			Vector2 lookInput = __instance.m_LookInput;
			ref SettingsDefaults.SwaySettings sway
				= ref SettingsLoader.Defaults.Sway;
			ColorValue sight = WeaponAimPatch.GetActiveSightSettings();
			Vector2 swayScale = sight.SwayScale;
			// LookScales[0] applies when not aiming; while aiming, the index is the sight type plus
			// 2, so sight type 0 uses LookScales[2].
			float lookScale = MathHelpers.LookScales[0];
			if (WeaponAimPatch.IsAimingDownSights)
			{
				lookScale = MathHelpers.LookScales[(int)(WeaponAimPatch.CurrentSightType + 2)];
			}
			lookInput *= lookScale * WeaponAimPatch.ZoomSensitivityScale;
			if (WeaponAimPatch.IsAimingDownSights)
			{
				// While aiming, each look axis is clamped to ±SwayLimit times the same sensitivity
				// multiplier; otherwise the sight's sway scale is ignored.
				lookInput = MathHelpers.ClampVector2(lookInput, -(sight.SwayLimit * WeaponAimPatch.ZoomSensitivityScale), sight.SwayLimit * WeaponAimPatch.ZoomSensitivityScale);
			}
			else
			{
				swayScale = Vector2.one;
			}
			IsMoving = __instance.Controller.velocity.x != 0f || __instance.Controller.velocity.z != 0f || __instance.Controller.velocity.y != 0f;
			// These defaults hold unless the player moves without aiming.
			float moveMultiplier = 2f;
			float pitchFactor = 1f;
			if (IsMoving && !WeaponAimPatch.IsAimingDownSights)
			{
				moveMultiplier = sway.MoveMultiplier;
				pitchFactor = MathHelpers.AngleUtils.InvertedAbsAngle(MathHelpers.LocalPlayer.cameraTransform.localEulerAngles.x);
			}
			// Position weights carry an extra 0.02 factor, so PositionSway.x = 1 gives -0.0005 per
			// unit of input before the multipliers.
			PositionSwayVel.x = Mathf.SmoothDamp(PositionSwayVel.x, lookInput.x * (sway.PositionSway.x * -0.025f * 0.02f) * moveMultiplier * pitchFactor * swayScale.x, ref PositionSmoothVel.x, MathHelpers.BlendFactor * sway.PositionSmoothing);
			PositionSwayVel.y = Mathf.SmoothDamp(PositionSwayVel.y, lookInput.y * (sway.PositionSway.y * -0.025f * 0.02f) * moveMultiplier * pitchFactor * swayScale.y, ref PositionSmoothVel.y, MathHelpers.BlendFactor * sway.PositionSmoothing);
			PositionSwayVel.z = Mathf.SmoothDamp(PositionSwayVel.z, lookInput.y * (sway.PositionSway.z * -0.025f * 0.02f) * moveMultiplier * pitchFactor * swayScale.y, ref PositionSmoothVel.z, MathHelpers.BlendFactor * sway.PositionSmoothing);
			RotationSwayVel.x = Mathf.SmoothDamp(RotationSwayVel.x, lookInput.y * (sway.RotationSway.x * -0.025f) * moveMultiplier * pitchFactor * swayScale.y, ref RotationSmoothVel.x, MathHelpers.BlendFactor * sway.RotationSmoothing);
			RotationSwayVel.y = Mathf.SmoothDamp(RotationSwayVel.y, lookInput.x * (sway.RotationSway.y * -0.025f) * moveMultiplier * pitchFactor * swayScale.x, ref RotationSmoothVel.y, MathHelpers.BlendFactor * sway.RotationSmoothing);
			RotationSwayVel.z = Mathf.SmoothDamp(RotationSwayVel.z, lookInput.x * (sway.RotationSway.z * -0.025f) * moveMultiplier * pitchFactor * swayScale.x, ref RotationSmoothVel.z, MathHelpers.BlendFactor * sway.RotationSmoothing);
			PositionSwayVel = MathHelpers.ClampVector3(PositionSwayVel, sway.PositionMin, sway.PositionMax);
			RotationSwayVel = MathHelpers.ClampVector3(RotationSwayVel, sway.RotationMin, sway.RotationMax);
			if (!WasAiming && WeaponAimPatch.IsAimingDownSights)
			{
				__instance.m_PositionPivotSpring.Reset();
				__instance.m_RotationPivotSpring.Reset();
			}
			__instance.m_PositionPivotSpring.AddForce(PositionSwayVel);
			__instance.m_RotationPivotSpring.AddForce(RotationSwayVel);
			// Updated after the forces are added, so the reset above fires only on the first
			// aiming call.
			WasAiming = WeaponAimPatch.IsAimingDownSights;
			__instance.m_FallSway = __instance.RotationFallSway * (__instance.m_SwayVel.y * 0.005f);
			if (__instance.Controller.isGrounded)
			{
				__instance.m_FallSway *= __instance.RotationSlopeSway;
			}
			__instance.m_FallSway.z = Mathf.Max(0f, __instance.m_FallSway.z);
			__instance.m_RotationSpring.AddForce(__instance.m_FallSway);
			// This force always points backward along z, whatever the sign of the vertical speed.
			__instance.m_RotationSpring.AddForce(Vector3.forward * -Mathf.Abs(__instance.m_SwayVel.y * (__instance.PositionFallRetract * 2.5E-05f)));
			__instance.m_RotationSpring.AddForce(new Vector3(localVelocity.x * (__instance.PositionWalkSlide.x * 0.0016f), -Mathf.Abs(localVelocity.x * (__instance.PositionWalkSlide.y * 0.0016f)), -localVelocity.z * (__instance.PositionWalkSlide.z * 0.0016f)));
			__instance.m_RotationSpring.AddForce(new Vector3(-Mathf.Abs(localVelocity.x * (__instance.RotationStrafeSway.x * 0.16f)), -(localVelocity.x * (__instance.RotationStrafeSway.y * 0.16f)), localVelocity.x * (__instance.RotationStrafeSway.z * 0.16f)));
			return false;
		}
	}
}
