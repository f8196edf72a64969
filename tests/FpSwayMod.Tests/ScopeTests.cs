/*
 * Checks the scope that the mod builds on a weapon's first frame with a sight fitted, and how it
 * changes between aim and hip, between sights, when crouching and when the sight is removed. Parts
 * are fetched by number through scene.Part, and material properties and child names through Text;
 * the assertions read what the stub components recorded: active flags, constraint sources and
 * offsets, camera values and material values by property name.
 */
using FpSwayHost;
using UnityEngine;
using UnityEngine.Animations;
using Xunit;
using static FpSwayHost.SettingsFile;
using static FpSwayMod.Tests.ModHost;

namespace FpSwayMod.Tests;

public class ScopeTests
{
    const int Small = 91, Medium = 92, Large = 93;

    /// <summary>
    /// A part counts as shown when its game object is active.
    /// </summary>
    static bool Shown(Scene scene, int getter) => scene.Part(getter).gameObject.active;

    /// <summary>
    /// The ParentConstraint on the child of part 64 whose name is Text(getter).
    /// </summary>
    static ParentConstraint Constraint(Scene scene, int getter) => scene.Part(64).FindInChilds(Text(getter)).GetComponent<ParentConstraint>();

    /// <summary>
    /// A value handed to the first material of part 76's renderer, read back by property name; a
    /// property never set throws rather than giving null.
    /// </summary>
    static object Reticle(Scene scene, int getter) => scene.Part(76).GetComponent<Renderer>().materials[0].Values[Text(getter)];

    [Fact]
    public void ScopeIsSetUpOnTheFirstFrameThenSwitchesBetweenAimAndHip()
    {
        Scene scene = Scene();
        Assert.False(Shown(scene, 73));
        scene.Fit(Large);
        scene.Frame();
        // Once the scope is set up, the rifle's own sight model is hidden and part 73 is shown.
        Assert.False(scene.Model.FindInChilds("rifle_sight").gameObject.active);
        Assert.True(Shown(scene, 73));
        // The anchor's height comes from the nested child, its depth from the sight mesh's bounds.
        Near(new Vector3(0, 0.06f, 0.15f), scene.Part(64).localPosition);
        ParentConstraint source = Constraint(scene, 81);
        // The constraint follows the weapon body with its offset set from the anchor.
        Assert.Equal("rifle_body", source.Sources.Single().sourceTransform.name);
        Near(new Vector3(0, 0.04f, 0.1f), source.TranslationOffsets[0]);
        Assert.True(source.constraintActive);
        // -1 ^ LayerMask clears the mod's layer bits from all layers, so the scope camera draws
        // everything except that layer.
        Assert.Equal(-1 ^ MathHelpers.LayerMask, scene.Part(75).GetComponent<Camera>().cullingMask);
        // Aspect of the stub's 1920 × 1080 screen, about 1.778.
        Assert.Equal(1920f / 1080f, Reticle(scene, 88));
        Assert.Equal(new Color(1, 40 / 255f, 0, 1), Reticle(scene, 89));
        Assert.True(Shown(scene, 90));

        scene.Player.AimingGun = true;
        scene.Frame();
        // Aiming hides part 70, shows part 71 and turns off the constraint on child 72.
        Assert.False(Shown(scene, 70));
        Assert.True(Shown(scene, 71));
        Assert.False(Constraint(scene, 72).constraintActive);
        Assert.Equal(0.5f, Reticle(scene, 77));
        Transform eye = scene.Player.weaponCameraTransform;
        // Expected offset: the axis scale from the eye's angles and the direction from the eye to
        // part 76, less 0.1 in z.
        Vector3 axisScale = MathHelpers.ComputeAxisScale(eye.eulerAngles, scene.Part(76).position - eye.position) - new Vector3(0, 0, 0.1f);
        Near(axisScale, scene.Part(78).localPosition);
        var shift = (Vector4)Reticle(scene, 79);
        // Standing, both fades are at their standing values (1).
        Near(new Vector3(axisScale.x, axisScale.y), new Vector3(shift.x, shift.y));
        Transform scope = scene.Part(75);
        Vector3 eyeLine = scene.Part(74).position - eye.position;
        // A dot product above 0.9999 keeps the scope's forward within about 0.8° of the line from
        // the eye to part 74, and the z check shows it has no roll.
        Assert.True(Vector3.Dot(scope.forward, eyeLine / eyeLine.magnitude) > 0.9999f);
        Assert.Equal(0f, scope.localEulerAngles.z, 3);
        // The standing scope field of view is 8.
        Assert.Equal(8f, scope.GetComponent<Camera>().fieldOfView);

        scene.Player.AimingGun = false;
        scene.Frame();
        // Back at the hip the model's local rotation returns to zero and the aim-only changes are
        // undone.
        Assert.Equal(Vector3.zero, scene.Model.localEulerAngles);
        Assert.True(Shown(scene, 70));
        Assert.False(Shown(scene, 71));
        Assert.True(Constraint(scene, 72).constraintActive);
    }

    [Fact]
    public void EachSightShowsItsOwnPartBlurAndReticle()
    {
        foreach (var (mod, k) in new[] { (Small, 0), (Medium, 1), (Large, 2) })
        {
            Scene scene = Scene("rifle", mod);
            // Exactly one of parts 82, 83 and 84 is shown: the one at index k.
            Assert.Equal(new[] { k == 0, k == 1, k == 2 }, new[] { 82, 83, 84 }.Select(part => Shown(scene, part)));
            Assert.Equal(MathHelpers.StepValues[k], scene.Part(85).GetComponent<Renderer>().materials[0].Values[Text(86)]);
            // The reticle texture is taken one index past k, so the entry at 0 is not used by
            // these three sights.
            Assert.Same(MathHelpers.Textures[k + 1], Reticle(scene, 87));
        }
    }

    [Fact]
    public void TableSightMeshTakesTheAnchorFromTheNestedChildAndNoSourceIsAdded()
    {
        Scene scene = Scene("pistol", Small);
        // The anchor depth here is 0.12, against 0.15 for the rifle; no source is added and the
        // constraint stays off.
        Near(new Vector3(0, 0.06f, 0.12f), scene.Part(64).localPosition);
        Assert.Empty(Constraint(scene, 81).Sources);
        Assert.False(Constraint(scene, 81).constraintActive);
    }

    [Fact]
    public void CrouchingBlendsTheScopeFovAndSoundsOnTheChangeOnly()
    {
        Scene scene = Scene("rifle", Large);
        scene.Player.AimingGun = true;
        scene.Frame();
        Assert.Equal(0f, WeaponAimPatch.CrouchBlend.Blend);
        scene.Player.IsCrouching = true;
        // Ten frames of crouching print exactly one sound line, so the sound plays on the change,
        // not on every frame.
        string log = Capture(() => scene.Frames(10));
        Assert.Single(log.Split('\n'), line => line.StartsWith("[sound]"));
        Assert.Contains($"'{Text(97)}'", log);
        Assert.Equal(0.2f, WeaponAimPatch.CrouchBlend.Blend, 4);
        // Worked: SmoothStep with t = 0.2 eases by 0.104, so the field of view is 8 - 2 × 0.104 ≈
        // 7.792.
        Assert.Equal(Mathf.SmoothStep(8, 6, 0.2f), scene.Part(75).GetComponent<Camera>().fieldOfView, 4);
        scene.Player.IsCrouching = false;
        // Within twenty standing frames the blend is back at 0, with one sound for standing up.
        log = Capture(() => scene.Frames(20));
        Assert.Single(log.Split('\n'), line => line.StartsWith("[sound]"));
        Assert.Contains($"'{Text(98)}'", log);
        Assert.Equal(0f, WeaponAimPatch.CrouchBlend.Blend);
        // At the hip the blend waits at the last crouch state, without a sound.
        scene.Player.AimingGun = false;
        scene.Player.IsCrouching = true;
        Assert.DoesNotContain("[sound]", Capture(() => scene.Frames(2)));
        Assert.Equal(1f, WeaponAimPatch.CrouchBlend.Blend);
    }

    [Fact]
    public void RemovingTheSightHidesTheScopeAgain()
    {
        Scene scene = Scene("rifle", Large);
        Assert.True(Shown(scene, 73));
        // Fit with no ids removes the sight, and one frame later part 73 is hidden.
        scene.Fit();
        scene.Frame();
        Assert.False(Shown(scene, 73));
        // A weapon taken up while aiming with no sight hides it on its first frame.
        scene.Player.AimingGun = true;
        scene.Hold("pistol");
        // No "ERR" line means the frame logged no error.
        Assert.DoesNotContain("ERR", Capture(scene.Frame));
        Assert.False(Shown(scene, 73));
    }
}
