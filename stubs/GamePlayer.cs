// Stand-in for the game's local player, weapon and item types, not the real game: only the members
// the weapon view mod calls. The host sets the fields and runs each frame's methods.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>The first child, grandchild and so on with that name, depth first; null when none.</summary>
    public static Transform FindInChilds(this Transform _t, string _name, bool _onlyActive = false)
    {
        foreach (Transform child in _t.children)
        {
            if (_onlyActive && !child.gameObject.active)
            {
                continue;
            }
            if (child.name == _name)
            {
                return child;
            }
            Transform found = child.FindInChilds(_name, _onlyActive);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}

public class ItemClass
{
    public string Name;
}

public class ItemValue
{
    public ItemClass ItemClass;

    public ItemValue[] Modifications = new ItemValue[0];
}

public class ItemInventoryData
{
    public Transform model;

    public ItemValue itemValue = new ItemValue();
}

public class Inventory
{
    public ItemClass holdingItem = new ItemClass();

    public ItemInventoryData holdingItemData = new ItemInventoryData();
}

public class ItemActionData
{
    public ItemInventoryData invData;
}

public class ItemActionZoom
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnScreenOverlay(ItemActionData _actionData)
    {
        Console.WriteLine("[game] zoom overlay drawn");
    }
}

public class ItemActionAttack
{
    /// <summary>The push a shot gives back, against its direction.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 GetKickbackForce(Vector3 _direction)
    {
        Console.WriteLine("[game] kickback");
        return -_direction;
    }
}

public class CharacterController : Component
{
    public Vector3 velocity { get; set; }

    public bool isGrounded { get; set; } = true;
}

/// <summary>Adds up the forces it is given; the game's spring would also settle them over time.</summary>
public class vp_Spring
{
    public Vector3 Force;

    public void AddForce(Vector3 force) => Force += force;

    public void Reset() => Force = Vector3.zero;
}

public class vp_FPWeapon : Behaviour
{
    public Transform Transform => transform;

    public CharacterController Controller = new CharacterController();

    public float RenderingFieldOfView = 45f;

    // Tuning values; the host may change them.
    public float PositionInputVelocityScale = 1f;
    public float PositionMaxInputVelocity = 25f;
    public Vector3 RotationFallSway = new Vector3(1f, 0f, 0f);
    public float RotationSlopeSway = 0.5f;
    public float PositionFallRetract = 1f;
    public Vector3 PositionWalkSlide = new Vector3(0.5f, 0.75f, 0.5f);
    public Vector3 RotationStrafeSway = new Vector3(0.3f, 1f, 1.5f);

    /// <summary>This frame's look input, set by the host.</summary>
    public Vector2 m_LookInput;

    public Vector3 m_SwayVel;
    public Vector3 m_FallSway;

    public vp_Spring m_PositionSpring = new vp_Spring();
    public vp_Spring m_RotationSpring = new vp_Spring();
    public vp_Spring m_PositionPivotSpring = new vp_Spring();
    public vp_Spring m_RotationPivotSpring = new vp_Spring();

    public void AddForce(Vector3 force) => m_PositionSpring.AddForce(force);

    /// <summary>The game's own sway, run by the host each frame.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateSwaying()
    {
        Console.WriteLine("[game] weapon sways");
    }
}

public class EntityPlayerLocal
{
    public bool AimingGun;
    public Vector3 moveDirection;
    public bool MovementRunning;
    public bool IsCrouching;
    public Transform cameraTransform;
    public Transform weaponCameraTransform;
    public vp_FPWeapon vp_FPWeapon;
    public Inventory inventory = new Inventory();
}

public class PlayerMoveController
{
    public EntityPlayerLocal entityPlayerLocal;

    public Vector2 mouseLookSensitivity = Vector2.one;

    public float mouseZoomSensitivity;

    /// <summary>The game's own per-frame work, which the stand-in leaves out; the host calls it each frame.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
    }
}

public enum EnumGamePrefs
{
    OptionsGfxFOV
}

public static class GamePrefs
{
    static readonly Dictionary<EnumGamePrefs, int> ints = new Dictionary<EnumGamePrefs, int>();

    public static int GetInt(EnumGamePrefs _eProperty) => ints.TryGetValue(_eProperty, out int value) ? value : 0;

    public static void Set(EnumGamePrefs _eProperty, int _value) => ints[_eProperty] = _value;
}

public static class DataLoader
{
    /// <summary>The art is not in this source: a blank asset named after the path asked for.</summary>
    public static T LoadAsset<T>(string _uri) where T : UnityEngine.Object, new() => new T { name = _uri };
}

namespace Audio
{
    public static class Manager
    {
        public static void PlayInsidePlayerHead(string soundGroupName, int entityID = -1, float delay = 0f, bool isLooping = false, bool isUnique = false)
        {
            Console.WriteLine($"[sound] '{soundGroupName}' plays inside the player's head");
        }
    }
}
