/*
 * Shared static helpers for the scope and sway code: they hold the local player and a list of
 * overlay textures, parse comma-separated setting text into Unity vectors, colours, pairs, quads
 * and presets, and clamp, blend and convert values. Each parser first swaps one table string for
 * another, then splits on commas and reads fields by position, so the field order in the text must
 * match the constructor order. LoadTextures must run before Textures is read by index, and
 * LocalPlayer stays null until SetLocalPlayer is called.
 */
using System.Globalization;
using App.Text;

namespace FpSwayMod
{    
    public class MathHelpers
    {
        public const float Tolerance = 0.02f;
             
        public const int LayerMask = 4195328;
    
        public const int TextureCount = 9;
    
        /// <summary>
        /// Only SetLocalPlayer writes this, so it is null until that call.
        /// </summary>
        public static EntityPlayerLocal LocalPlayer { get; private set; }
       
        public static void SetLocalPlayer(ref EntityPlayerLocal player)
        {
            LocalPlayer = player;
        }
    
        /// <summary>
        /// Clears first so repeated calls replace the list rather than append to it; entry i holds
        /// the asset whose name ends in the padded index i, for i from 0 to TextureCount - 1.
        /// </summary>
        public static void LoadTextures()
        {
            Textures.Clear();
            for(int i = 0; i < TextureCount; i++)
                Textures.Add(DataLoader.LoadAsset<UnityEngine.Texture>(StringTable.GetString95() + ToPaddedString(i)));
        }
    
        public static readonly float[] StepValues = { 0.0f, 2.0f, 3f };

        public static System.Collections.Generic.List<UnityEngine.Texture> Textures = new System.Collections.Generic.List<UnityEngine.Texture>();
    
        public static UnityEngine.Vector3 ComputeAxisScale(UnityEngine.Vector3 rotation, UnityEngine.Vector3 point)
        {
            var axis = UnityEngine.Quaternion.Euler(rotation) * UnityEngine.Vector3.left;
            // Because axis is a unit vector, subtracting it and adding 1 cancel out, so each
            // component is the dot product of point with a rotated axis; with zero rotation, point
            // (2,3,4) gives (-2,3,4), and x flips because Vector3.left points along negative x.
            float x = UnityEngine.Vector3.Dot(axis, point - axis) / axis.magnitude + 1f;
            axis = UnityEngine.Quaternion.Euler(rotation) * UnityEngine.Vector3.up;
            float y = UnityEngine.Vector3.Dot(axis, point - axis) / axis.magnitude + 1f;
            axis = UnityEngine.Quaternion.Euler(rotation) * UnityEngine.Vector3.forward;
            float z = UnityEngine.Vector3.Dot(axis, point - axis) / axis.magnitude + 1f;
            return new UnityEngine.Vector3(x, y, z);
        }
    
        /// <summary>
        /// Applies max before min, so when min exceeds max the result is min: Clamp(5, 3, 1) takes
        /// Min(5,1)=1, then Max(1,3)=3.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return System.Math.Max(System.Math.Min(value, max), min);
        }
        
        public static UnityEngine.Vector2 ClampVector2(UnityEngine.Vector2 value, UnityEngine.Vector2 min, UnityEngine.Vector2 max)
        {
            // Builds a Vector3 with a z of zero, which the implicit conversion to Vector2 drops.
            return new UnityEngine.Vector3(Clamp(value.x, min.x, max.x), 
                Clamp(value.y, min.y, max.y));
        }
        
        public static UnityEngine.Vector3 ClampVector3(UnityEngine.Vector3 value, UnityEngine.Vector3 min, UnityEngine.Vector3 max)
        {
            return new UnityEngine.Vector3(Clamp(value.x, min.x, max.x), 
                Clamp(value.y, min.y, max.y), 
                Clamp(value.z, min.z, max.z));
        }
    
        public static UnityEngine.Vector3 ParseVector3(string text)
        {
            // float.Parse reads dot decimals in any culture; fewer than three fields throws
            // IndexOutOfRangeException, extra fields are ignored, and non-numeric text throws
            // FormatException.
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            var parts = text.Split(',');
            return new UnityEngine.Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), 
                float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
        
        public static UnityEngine.Color ParseColor(string text)
        {
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            var parts = text.Split(',');
            // Channels of 0 to 255 are scaled to Unity's 0 to 1 range, with alpha fixed at 1 and
            // no clamping: "255,128,0" gives (1, about 0.502, 0, 1).
            return new UnityEngine.Color(float.Parse(parts[0], CultureInfo.InvariantCulture) / 255.0f,
                float.Parse(parts[1], CultureInfo.InvariantCulture) / 255.0f, 
                float.Parse(parts[2], CultureInfo.InvariantCulture) / 255.0f, 1.0f);
        }
    
        public static FloatPair ParseFloatPair(string text)
        {
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            var parts = text.Split(',');
            return new FloatPair(float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    
        public static FloatTypes.FloatQuad ParseFloatQuad(string text)
        {
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            var parts = text.Split(',');
            return new FloatTypes.FloatQuad(
                float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture),
                float.Parse(parts[2], CultureInfo.InvariantCulture),
                float.Parse(parts[3], CultureInfo.InvariantCulture));
        }
    
        public static SettingsDefaults.Presets.SwayConfig ParseConfig(string text)
        {
            text = text.Replace(StringTable.GetString63(), StringTable.GetString0());
            // Needs at least eight fields: a bool, then two pairs, a range and a final float, read
            // in order from indices 1 to 7; bool.Parse accepts True or False in any case.
            var parts = text.Split(',');
            return new SettingsDefaults.Presets.SwayConfig(
                bool.Parse(parts[0]), 
                new UnityEngine.Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture)),
                new FloatRange(float.Parse(parts[3], CultureInfo.InvariantCulture), float.Parse(parts[4], CultureInfo.InvariantCulture)),
                new UnityEngine.Vector2(float.Parse(parts[5], CultureInfo.InvariantCulture), float.Parse(parts[6], CultureInfo.InvariantCulture)), float.Parse(parts[7], CultureInfo.InvariantCulture));
        }
        
        public static float DegToRad(float degrees)
        {
            // For example, 90 degrees gives 90 / 180 * PI = PI / 2.
            return degrees / 180.0f * UnityEngine.Mathf.PI;
        }
        
        public static float RadToDeg(float radians)
        {
            return radians / UnityEngine.Mathf.PI * 180f;
        }
        
        public static UnityEngine.Vector3 SmoothLerpVector3(UnityEngine.Vector3 from, UnityEngine.Vector3 to, float t)
        {
            // Only x eases with SmoothStep, while y and z move linearly, so at t = 0.25 from 0 to
            // 1, x is 0.15625 but y and z are 0.25.
            return new UnityEngine.Vector3(UnityEngine.Mathf.SmoothStep(from.x, to.x, t),
                UnityEngine.Mathf.Lerp(from.y, to.y, t), 
                UnityEngine.Mathf.Lerp(from.z, to.z, t));
        }

        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        public static string ToPaddedString(int number)
        {
            // Any number below 10, negatives included, gets the table prefix, so 3 becomes that
            // prefix plus "3" while 12 stays "12".
            return number < 10 ? StringTable.GetString96() + number.ToString() : number.ToString();
        }
    
        public static readonly float[] LookScales = { 1.5f, 1f, 5f, 3.5f, 2f };
        
        public static float BlendFactor = 0.2f;
    
        public struct AngleUtils 
        {
            public static float NormalizeAngle(float angle)
			{
                // Repeats every 360 degrees: 0 gives 0.5, 90 gives 0, 180 gives 1.5 and 270 gives
                // 1; C# % keeps the dividend's sign, so angles above 450 go negative, such as -0.5
                // for 540.
                return ((360.0f - angle) / 180f + 0.5f) % 2.0f;
            }
            
            public static float SignedAngle(float angle)
			{
                // Doubles and shifts by 1: 0 degrees gives 0, 90 gives -1, 270 gives 1, and 180
                // gives 2, outside the -1 to 1 span.
                return 2.0f * NormalizeAngle(angle) - 1.0f;
            }
            
            public static float AbsSignedAngle(float angle) 
			{
                return UnityEngine.Mathf.Abs(SignedAngle(angle));
            }
            
            public static float InvertedAbsAngle(float angle)
			{
                // Reaches 1 where SignedAngle is zero, at 0 degrees, and falls to 0 at 90 and 270.
                return 1.0f - AbsSignedAngle(angle);
            }
        }
    
        public enum PlayerState
        {
            off = -1,
            ironsights = 0,
            rds = 1,
            riflescope = 2,
        }
    }
}
