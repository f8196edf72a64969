/*
 * The values SettingsLoader builds from an entry's text. Each reads comma-separated numbers the
 * way the MathHelpers parsers do: one table string is swapped for another first, then the fields
 * are read by position in the order the type declares them, with dot decimals in any
 * culture. Too few numbers throw IndexOutOfRangeException and non-numeric text FormatException.
 */
using System;
using System.Globalization;
using App.Text;
using UnityEngine;

namespace FpSwayMod
{
    /// <summary>
    /// A standing and a crouching value.
    /// </summary>
    public struct FloatPair
    {
        public float Standing;

        public float Crouching;

        public FloatPair(float standing, float crouching)
        {
            this.Standing = standing;
            this.Crouching = crouching;
        }
    }

    public static class FloatTypes
    {
        /// <summary>
        /// Four numbers read as a horizontal and a vertical pair.
        /// </summary>
        public struct FloatQuad
        {
            public FloatPair Horizontal;

            public FloatPair Vertical;

            public FloatQuad(float horizontalStanding, float horizontalCrouching, float verticalStanding, float verticalCrouching)
            {
                this.Horizontal = new FloatPair(horizontalStanding, horizontalCrouching);
                this.Vertical = new FloatPair(verticalStanding, verticalCrouching);
            }
        }
    }

    /// <summary>
    /// Any count of numbers.
    /// </summary>
    public class ListValue
    {
        public float[] Values;

        public ListValue(string text)
        {
            this.Values = Parse(text);
        }

        public static float[] Parse(string text)
        {
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            return Array.ConvertAll(text.Split(','), part => float.Parse(part, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// A sight's look sway: the scale of the sway and the limit of the look input while aiming.
    /// </summary>
    public class ColorValue
    {
        public Vector2 SwayScale;

        public Vector2 SwayLimit;

        public ColorValue(Vector2 swayScale, Vector2 swayLimit)
        {
            this.SwayScale = swayScale;
            this.SwayLimit = swayLimit;
        }

        public ColorValue(string text)
        {
            var numbers = ListValue.Parse(text);
            this.SwayScale = new Vector2(numbers[0], numbers[1]);
            this.SwayLimit = new Vector2(numbers[2], numbers[3]);
        }
    }

    /// <summary>
    /// The zoom toward the scope: how long it lasts, how far in front of the scope it ends and how
    /// fast it moves.
    /// </summary>
    public class RangeValue
    {
        public float Duration;

        public float Distance;

        public float Speed;

        public RangeValue(string text)
        {
            var numbers = ListValue.Parse(text);
            this.Duration = numbers[0];
            this.Distance = numbers[1];
            this.Speed = numbers[2];
        }
    }

    /// <summary>
    /// A weapon's hip sway: the rotation and position it adds, weighted by camera pitch between
    /// the two PitchWeights, and by the two IdlePitchWeights during idle sway.
    /// </summary>
    public class TextValue
    {
        public Vector3 RotationOffset;

        public Vector3 PositionOffset;

        public float[] PitchWeights;

        public float[] IdlePitchWeights;

        public TextValue(string text)
        {
            var numbers = ListValue.Parse(text);
            this.RotationOffset = new Vector3(numbers[0], numbers[1], numbers[2]);
            this.PositionOffset = new Vector3(numbers[3], numbers[4], numbers[5]);
            this.PitchWeights = new[] { numbers[6], numbers[7] };
            this.IdlePitchWeights = new[] { numbers[8], numbers[9] };
        }
    }
}
