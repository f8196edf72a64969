/*
 * One weapon's settings, as SettingsLoader reads them from an item element. WeaponAimPatch finds
 * the held weapon's entry by ItemName and reads the hip offset and sway, the model rotation, the
 * sight mesh and constraint source names, the aim FOV and, while a sight is fitted, the entry of
 * Sights indexed by the sight type (iron sights, red dot, rifle scope). Fields missing from the
 * file keep the values set here.
 */
using App.Text;
using UnityEngine;

namespace FpSwayMod
{
    public class SettingItem
    {
        public string ItemName;

        public Vector3 HipOffset;

        public Vector3 Rotation;

        public Vector3 ModelRotation;

        public TextValue Sway;

        public ListValue Options;

        public string SightMeshName;

        /// <summary>
        /// Stays the empty table string when the file names no source, so SetupScope adds none.
        /// </summary>
        public string ConstraintSourceName = StringTable.GetString0();

        public float AimFov;

        /// <summary>
        /// The sway scale and limit with no sight fitted; by default both are one, as with no
        /// weapon settings at all.
        /// </summary>
        public ColorValue DefaultLookSway = new ColorValue(Vector2.one, Vector2.one);

        public Sight[] Sights = { new Sight(), new Sight(), new Sight() };

        public SettingItem(string itemName)
        {
            this.ItemName = itemName;
        }

        public class Sight
        {
            /// <summary>
            /// The scope camera's FOV, standing and crouched.
            /// </summary>
            public FloatPair Fov;

            public ReticleSettings Reticle;

            public float ReticleDepth;

            public ColorValue LookSway = new ColorValue(Vector2.one, Vector2.one);

            public ParallaxSettings Parallax;

            public RangeValue Zoom;

            public float AimKick;
        }

        public struct ReticleSettings
        {
            /// <summary>
            /// Index into MathHelpers.Textures.
            /// </summary>
            public int TextureIndex;

            public Color Color;

            public float Size;
        }

        public struct ParallaxSettings
        {
            public Vector3 Scale;

            public FloatTypes.FloatQuad Fade;
        }
    }
}
