/*
 * The global settings that SettingsLoader fills from the setting elements: whether the scope's
 * dirt overlay shows, the look sway that UpdateSwayPatch applies (weights, bounds, smoothing and
 * the multiplier while moving) and two sway presets. A key missing from the file keeps the value
 * it had before.
 */
using UnityEngine;

namespace FpSwayMod
{
    public class SettingsDefaults
    {
        public bool ShowOverlay;

        public SwaySettings Sway;

        public Presets General = new Presets();

        /// <summary>
        /// A struct, so UpdateSwayPatch reads it by ref in place; the loader sets its fields one
        /// by one.
        /// </summary>
        public struct SwaySettings
        {
            public Vector3 PositionSway;
            public Vector3 RotationSway;
            public Vector3 PositionMin;
            public Vector3 PositionMax;
            public Vector3 RotationMin;
            public Vector3 RotationMax;
            public float PositionSmoothing;
            public float RotationSmoothing;
            public float MoveMultiplier;
        }

        public class Presets
        {
            public SwayConfig PrimaryOption;

            public SwayConfig SecondaryOption;

            /// <summary>
            /// Keeps the fields in the order MathHelpers.ParseConfig reads them.
            /// </summary>
            public struct SwayConfig
            {
                public bool Enabled;
                public Vector2 FirstPair;
                public FloatRange Range;
                public Vector2 SecondPair;
                public float Value;

                public SwayConfig(bool enabled, Vector2 firstPair, FloatRange range, Vector2 secondPair, float value)
                {
                    this.Enabled = enabled;
                    this.FirstPair = firstPair;
                    this.Range = range;
                    this.SecondPair = secondPair;
                    this.Value = value;
                }
            }
        }
    }
}
