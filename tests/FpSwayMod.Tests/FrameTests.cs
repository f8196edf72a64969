/*
 * Drives the example scene frame by frame and checks the mod's sway targets, sight type, field of
 * view, zoom sensitivity, idle and zoom windows after a shot, pivot springs and zoom overlay. The
 * mod keeps this state in static fields on WeaponAimPatch and UpdateSwayPatch, so tests read it
 * there after each frame. Each test starts from ModHost.Scene, which moves the clock on and resets
 * the crouch blend so that an earlier test's windows and crouching do not carry over.
 */
using FpSwayHost;
using UnityEngine;
using Xunit;
using static FpSwayMod.Tests.ModHost;

namespace FpSwayMod.Tests;

public class FrameTests
{
    /// <summary>
    /// Mod ids for Scene and Fit; the aim test below maps Small, Medium and Large to ironsights,
    /// rds and riflescope, and Laser to no sight with HasLaserMod set.
    /// </summary>
    const int Small = 91, Medium = 92, Large = 93, Laser = 94;

    [Fact]
    public void UpdateMovesTheWeaponCameraTowardTheHipTargets()
    {
        Scene scene = Scene();
        Transform weaponCamera = scene.Player.weaponCameraTransform;
        // The camera's position before the frame is kept because one frame moves it a single
        // SmoothLerpVector3 step with factor 0.3 from there, not all the way to the target.
        Vector3 before = weaponCamera.localPosition;
        scene.Frame();
        // Hip offset plus the hip sway weighted by level pitch: Lerp(0.2, 1, 0.5) = 0.6.
        Near(new Vector3(0.056f, -0.017f, 0), WeaponAimPatch.WeaponSway.TargetPosition);
        Near(new Vector3(0.6f, 0.3f, 0), WeaponAimPatch.WeaponSway.TargetRotation);
        Near(MathHelpers.SmoothLerpVector3(before, WeaponAimPatch.WeaponSway.TargetPosition, 0.3f), weaponCamera.localPosition);
        // At the hip the rendering field of view stays at 45 and the mouse zoom sensitivity at its
        // base value of 2.
        Assert.Equal(45f, scene.Player.vp_FPWeapon.RenderingFieldOfView);
        Assert.Equal(2f, scene.Controller.mouseZoomSensitivity);
    }

    [Fact]
    public void AimingTakesTheSightTheLaserAndTheFovRatio()
    {
        Scene scene = Scene("rifle", Large);
        scene.Player.AimingGun = true;
        scene.Frames(3);
        Assert.Equal(MathHelpers.PlayerState.riflescope, WeaponAimPatch.CurrentSightType);
        // With the scope the hip position offset is dropped, so the target is exactly zero.
        Assert.Equal(Vector3.zero, WeaponAimPatch.WeaponSway.TargetPosition);
        Assert.Equal(45f, scene.Player.vp_FPWeapon.RenderingFieldOfView);
        // Worked: tan(4°) ≈ 0.0699 and tan(32.5°) ≈ 0.6371 give a ratio of about 0.1098, so the
        // expected sensitivity is about 0.2195, checked to four decimals.
        float ratio = Mathf.Tan(4 * Mathf.Deg2Rad) / Mathf.Tan(32.5f * Mathf.Deg2Rad);
        Assert.Equal(2 * ratio, scene.Controller.mouseZoomSensitivity, 4);
        // The aim kick pushed the weapon once, on the first aimed frame.
        Near(new Vector3(0, 0, 0.02f), scene.Player.vp_FPWeapon.m_PositionSpring.Force);

        // The same scene is refitted; one frame is enough for the sight type to follow the new
        // mod.
        foreach (var (mod, sight) in new[] { (Small, MathHelpers.PlayerState.ironsights), (Medium, MathHelpers.PlayerState.rds) })
        {
            scene.Fit(mod);
            scene.Frame();
            Assert.Equal(sight, WeaponAimPatch.CurrentSightType);
        }
        // A laser gives no sight type, yet it sets HasLaserMod and leaves the field of view at 45.
        scene.Fit(Laser);
        scene.Frame();
        Assert.Equal(MathHelpers.PlayerState.off, WeaponAimPatch.CurrentSightType);
        Assert.True(WeaponAimPatch.HasLaserMod);
        Assert.Equal(45f, scene.Player.vp_FPWeapon.RenderingFieldOfView);
    }

    [Fact]
    public void AimingWithNoSightTakesTheWeaponsAimFov()
    {
        Scene scene = Scene();
        scene.Player.AimingGun = true;
        scene.Frame();
        // With no sight, aiming switches the field of view to the weapon's aim value of 40 instead
        // of 45.
        Assert.Equal(40f, scene.Player.vp_FPWeapon.RenderingFieldOfView);
        Assert.False(WeaponAimPatch.HasLaserMod);
    }

    [Fact]
    public void WeaponWithoutSettingsKeepsTheCameraStill()
    {
        // This weapon has no settings entry, so WeaponData stays null, both sway targets stay zero
        // and aiming leaves the field of view at 45.
        Scene scene = Scene("knife");
        scene.Player.AimingGun = true;
        scene.Frames(2);
        Assert.Null(WeaponAimPatch.WeaponData);
        Assert.Equal(Vector3.zero, WeaponAimPatch.WeaponSway.TargetPosition);
        Assert.Equal(Vector3.zero, WeaponAimPatch.WeaponSway.TargetRotation);
        Assert.Equal(45f, scene.Player.vp_FPWeapon.RenderingFieldOfView);
    }

    [Fact]
    public void MovingAddsTheWalkOrRunSway()
    {
        Scene scene = Scene();
        scene.Move("walk");
        scene.Frame();
        // Walking adds (1, 2, 0) on top of the pitch sway (0.6, 0.3, 0); running instead adds (2,
        // 3, 1) to rotation and (0.02, -0.01, 0) to the hip position offset.
        Near(new Vector3(0.6f + 1, 0.3f + 2, 0), WeaponAimPatch.WeaponSway.TargetRotation);
        scene.Move("run");
        scene.Frame();
        Near(new Vector3(0.6f + 2, 0.3f + 3, 1), WeaponAimPatch.WeaponSway.TargetRotation);
        Near(new Vector3(0.056f + 0.02f, -0.017f - 0.01f, 0), WeaponAimPatch.WeaponSway.TargetPosition);
    }

    [Fact]
    public void ShotOpensTheIdleWindowForSixSeconds()
    {
        Scene scene = Scene();
        Assert.False(WeaponAimPatch.WeaponSway.IsIdleSwaying);
        // Capture returns what the action printed; the game's own kickback still runs alongside
        // the mod.
        string log = Capture(scene.Shoot);
        Assert.Contains("[game] kickback", log);
        scene.Frame();
        Assert.True(WeaponAimPatch.WeaponSway.IsIdleSwaying);
        // Idle weight at level pitch: Lerp(0.5, 1, 0.5) = 0.75, on top of the pitch sway's 0.6.
        Near(new Vector3(1.35f, 0.675f, 0), WeaponAimPatch.WeaponSway.TargetRotation);
        // Moving the clock exactly six seconds past the shot closes the idle window.
        Time.time += 6;
        scene.Frame();
        Assert.False(WeaponAimPatch.WeaponSway.IsIdleSwaying);
    }

    [Fact]
    public void ShotOpensTheZoomWindowTowardTheScope()
    {
        Scene scene = Scene("rifle", Large);
        scene.Player.AimingGun = true;
        // A window that an earlier shot left pending opens on the first aimed frame: let it pass.
        scene.Frame();
        // The clock moves a second on and twenty frames settle the camera, so any zoom seen later
        // comes from the new shot.
        Time.time += 1;
        Transform weaponCamera = scene.Player.weaponCameraTransform;
        scene.Frames(20);
        Assert.True(weaponCamera.localPosition.z < 0.01f, "no zoom before the shot");
        scene.Shoot();
        scene.Frames(5);
        // The scope lies ahead of the weapon camera, which carries the model: it is pulled forward.
        Assert.True(weaponCamera.localPosition.z > 0.1f, "the zoom pulls toward the scope");
        // Half a second after the shot the zoom target is zero again, so the next frame eases one
        // 0.3 step back toward zero.
        Time.time += 0.5f;
        Vector3 settled = weaponCamera.localPosition;
        scene.Frame();
        Near(MathHelpers.SmoothLerpVector3(settled, Vector3.zero, 0.3f), weaponCamera.localPosition);
    }

    [Fact]
    public void UpdateSwayingIsReplacedByTheModsSway()
    {
        Scene scene = Scene();
        vp_FPWeapon weapon = scene.Player.vp_FPWeapon;
        // Steady look input to the right over ten frames.
        scene.Look = new Vector2(1, 0);
        string log = Capture(() => scene.Frames(10));
        // The game's own sway never runs; the mod's sway pushes the position pivot to negative x
        // and the rotation pivot to negative y and z.
        Assert.DoesNotContain("[game] weapon sways", log);
        Assert.True(weapon.m_PositionPivotSpring.Force.x < 0);
        Assert.True(weapon.m_RotationPivotSpring.Force.y < 0 && weapon.m_RotationPivotSpring.Force.z < 0);
        // Standing still gives the rotation spring nothing; walking does.
        Assert.Equal(Vector3.zero, weapon.m_RotationSpring.Force);
        scene.Move("walk");
        scene.Frame();
        Assert.NotEqual(Vector3.zero, weapon.m_RotationSpring.Force);
    }

    [Fact]
    public void AimingResetsThePivotsOnceAndLimitsTheLook()
    {
        Scene scene = Scene("rifle", Large);
        vp_FPWeapon weapon = scene.Player.vp_FPWeapon;
        // A large look input before aiming, so the aim limit below is reached.
        scene.Look = new Vector2(0, 100);
        scene.Frames(5);
        scene.Player.AimingGun = true;
        scene.Frame();
        // On the first aimed frame the rotation pivot force is set to exactly the mod's sway
        // velocity, not added to what was there.
        Vector3 first = weapon.m_RotationPivotSpring.Force;
        Assert.Equal(UpdateSwayPatch.RotationSwayVel, first);
        scene.Frames(60);
        // Later frames add to the force instead of resetting it: x is negative, so after 60 more
        // frames it lies below 2 × first.x.
        Assert.True(weapon.m_RotationPivotSpring.Force.x < first.x * 2);
        // While aiming the look, however large, is limited to ±SwayLimit (0.3) times the zoom
        // sensitivity, then scaled by the sight's sway scale (0.8).
        float limit = 0.3f * WeaponAimPatch.ZoomSensitivityScale;
        // Worked: the limit times -0.025, times 2, times the sway scale 0.8, checked to four
        // decimals.
        Assert.Equal(limit * -0.025f * 2 * 0.8f, UpdateSwayPatch.RotationSwayVel.x, 4);
    }

    [Fact]
    public void ZoomOverlayIsSkippedOnlyForModelsWithTheScope()
    {
        // The default model's part 64 carries the scope, so the overlay is skipped; renaming it to
        // "plain" or holding no weapon draws the overlay again.
        Scene scene = Scene();
        Assert.DoesNotContain("zoom overlay drawn", Capture(scene.Overlay));
        scene.Part(64).name = "plain";
        Assert.Contains("zoom overlay drawn", Capture(scene.Overlay));
        scene.Hold(null);
        Assert.Contains("zoom overlay drawn", Capture(scene.Overlay));
    }
}
