using FpSwayMod;
using UnityEngine;
using UnityEngine.Animations;
using static FpSwayHost.SettingsFile;

namespace FpSwayHost;

/// <summary>
/// The game's side of the weapon view: the local player with its cameras and weapon, the held
/// weapon's model with the children the mod looks up (named by the mod's table getters), and one
/// frame of the game: the controller's Update, then the weapon's sway.
/// </summary>
public class Scene
{
    /// <summary>Model children by getter: scope anchor, nested sight child, aimed/hip parts, scope parts, sight variants, blur, dirt.</summary>
    static readonly int[] ModelParts = { 64, 68, 70, 71, 73, 74, 75, 76, 78, 82, 83, 84, 85, 90 };

    public readonly PlayerMoveController Controller;
    public readonly EntityPlayerLocal Player = new EntityPlayerLocal();
    public Vector2 Look;

    public Scene()
    {
        Player.cameraTransform = new GameObject("camera").transform;
        Player.cameraTransform.gameObject.AddComponent<Camera>().fieldOfView = 65;
        Player.weaponCameraTransform = new GameObject("weaponCamera").transform;
        Player.weaponCameraTransform.parent = Player.cameraTransform;
        Player.vp_FPWeapon = new GameObject("weapon").AddComponent<vp_FPWeapon>();
        Player.vp_FPWeapon.transform.parent = Player.weaponCameraTransform;
        Controller = new PlayerMoveController { entityPlayerLocal = Player, mouseLookSensitivity = new Vector2(2, 2) };
        GamePrefs.Set(EnumGamePrefs.OptionsGfxFOV, 65);
    }

    public Transform Model => Player.inventory.holdingItemData.model;

    public Transform Part(int getter) => Model?.FindInChilds(Text(getter));

    /// <summary>The child of that name; a new one is made at the origin, where the model is built.</summary>
    static Transform Child(Transform parent, string name)
    {
        Transform child = parent.FindInChilds(name) ?? new GameObject(name).transform;
        child.parent ??= parent;
        return child;
    }

    /// <summary>Holds a weapon by name, with a fresh model built for it; null holds nothing.</summary>
    public void Hold(string weapon)
    {
        Player.inventory.holdingItem.Name = weapon;
        Player.inventory.holdingItemData.model = null;
        if (weapon == null)
            return;
        // Built at the origin, then put in the player's hands.
        Transform model = new GameObject(weapon).transform;
        Player.inventory.holdingItemData.model = model;
        foreach (int part in ModelParts)
            Child(model, Text(part));
        Child(Part(68), Text(69)).localPosition = new Vector3(0, 0.06f, 0.12f);
        Child(model, Text(74)).localPosition = new Vector3(0, 0.05f, 0.3f);
        Child(model, Text(78)).localPosition = new Vector3(0, 0.05f, 0.2f);
        Child(model, Text(75)).gameObject.AddComponent<Camera>().fieldOfView = 30;
        Child(model, Text(76)).gameObject.AddComponent<Renderer>();
        Child(model, Text(85)).gameObject.AddComponent<Renderer>();
        Child(Part(64), Text(72)).gameObject.AddComponent<ParentConstraint>();
        Child(Part(64), Text(81)).gameObject.AddComponent<ParentConstraint>();
        SettingItem settings = SettingsLoader.Items.Find(item => item.ItemName == weapon);
        if (settings?.SightMeshName != null)
        {
            Transform mesh = Child(model, settings.SightMeshName);
            (mesh.GetComponent<SkinnedMeshRenderer>() ?? mesh.gameObject.AddComponent<SkinnedMeshRenderer>())
                .localBounds = new Bounds(new Vector3(0, 0.05f, 0.15f));
        }
        if (!string.IsNullOrEmpty(settings?.ConstraintSourceName))
            Child(model, settings.ConstraintSourceName).localPosition = new Vector3(0, 0.02f, 0.05f);
        model.parent = Player.vp_FPWeapon.transform;
        model.localPosition = new Vector3(0, -0.1f, 0.3f);
        model.localRotation = Quaternion.identity;
    }

    /// <summary>Fits the mods named by these getters (91 to 93: sights, 94: laser); none fits nothing.</summary>
    public void Fit(params int[] getters)
    {
        Player.inventory.holdingItemData.itemValue.Modifications = getters
            .Select(getter => new ItemValue { ItemClass = new ItemClass { Name = Text(getter) } }).ToArray();
    }

    public void Move(string how)
    {
        Player.MovementRunning = how == "run";
        Player.moveDirection = how == "stop" ? Vector3.zero : Vector3.forward;
        Player.vp_FPWeapon.Controller.velocity = Player.moveDirection * (Player.MovementRunning ? 8 : 4);
    }

    /// <summary>One frame: the clock moves on, the camera turns by the look input, then the game runs its Update and the weapon's sway.</summary>
    public void Frame()
    {
        Time.time += Time.deltaTime;
        Player.cameraTransform.localEulerAngles += new Vector3(-Look.y, Look.x, 0);
        Player.vp_FPWeapon.m_LookInput = Look;
        Controller.Update();
        Player.vp_FPWeapon.UpdateSwaying();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Frame();
    }

    public void Shoot() => new ItemActionAttack().GetKickbackForce(Player.cameraTransform.forward);

    public void Overlay() => new ItemActionZoom().OnScreenOverlay(new ItemActionData { invData = Player.inventory.holdingItemData });
}
