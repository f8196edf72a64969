/*
 * Loads one XML file into two shared static stores: a SettingsDefaults object and a list of
 * SettingItem entries. LoadSettings parses the file into a reused XmlDocument, walks the setting
 * elements under the first container node and assigns each recognised key to Defaults, then clears
 * Items and rebuilds it from the second container node, one SettingItem per item element, filled
 * from its nested entries. Keys are matched by hashing the key string, switching on the hash, and
 * confirming with an exact string comparison. Any parse error or missing attribute throws and
 * stops the load partway, leaving whatever was already assigned in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using App.Text;
using UnityEngine;

namespace FpSwayMod
{
    /// <summary>
    /// Holds no instance state; everything lives in static fields, so every reader sees the results
    /// of the most recent LoadSettings call.
    /// </summary>
    class SettingsLoader
    {

        /// <summary>
        /// LoadSettings reads this path on every call, so changing it before a call redirects the
        /// next load.
        /// </summary>
        public static string ConfigPath = StringTable.GetString0();
        /// <summary>
        /// A single XmlDocument is reused for every load; Load replaces its previous content, so
        /// each call parses the file afresh.
        /// </summary>
        public static XmlDocument Document = new XmlDocument();
        /// <summary>
        /// LoadSettings changes this instance field by field and never replaces it. A key missing
        /// from the file keeps whatever value it already had, from construction or from an earlier
        /// load.
        /// </summary>
        public static SettingsDefaults Defaults = new SettingsDefaults();
        /// <summary>
        /// The same list instance is cleared and refilled on every load. Code that holds a
        /// reference to it sees the new items, and sees an empty or partial list while a load is
        /// running or after one fails.
        /// </summary>
        public static List<SettingItem> Items = new List<SettingItem>();

        /// <summary>
        /// Expects a fixed layout: the document's first child holds the setting elements in its own
        /// first child and the item elements in its second child. The names of those containers are
        /// never checked, only their positions. Run this before anything reads Defaults or Items.
        /// Exceptions from Load, from a missing attribute or from a bad value reach the caller.
        /// </summary>
        public static void LoadSettings()
        {
            // Get the settings values and suchlike
            Document.Load(ConfigPath);
            string value;

            // Meat and potatoes section
            for (Int32 settingIndex = 0; settingIndex < Document.ChildNodes[0].ChildNodes[0].ChildNodes.Count; settingIndex++)
            {
                // Element names are lower-cased before comparison, so matching ignores case as
                // long as the table string is itself lower case. Other child nodes, including
                // comments and text nodes, are skipped.
                if (Document.ChildNodes[0].ChildNodes[0].ChildNodes[settingIndex].Name.ToLower() == StringTable.GetString1())
                {
                    // GetNamedItem returns null when the attribute is absent, so a setting element
                    // missing either attribute throws a NullReferenceException here or on the next
                    // line and ends the load.
                    value = Document.ChildNodes[0].ChildNodes[0].ChildNodes[settingIndex].Attributes.GetNamedItem(StringTable.GetString2()).Value;
                    string key = Document.ChildNodes[0].ChildNodes[0].ChildNodes[settingIndex].Attributes.GetNamedItem(StringTable.GetString3()).Value;
                    // The hash only narrows the key to one case. Each case then compares the full
                    // key, so a different key that shares the hash reaches that case's break
                    // without assigning anything.
                    uint hash = StringHasher.ComputeStringHash(key);
                    // There is no default branch here, so an unrecognised global key is skipped
                    // without a log, unlike unknown item entries. When a key appears twice, the
                    // later element wins because each match overwrites the field.
                    switch (hash)
                    {
                        case 1367967290:
                            if (key == StringTable.GetString4())
                            {
                                // bool.Parse accepts only the words true or false, ignoring case
                                // and surrounding white space; anything else throws a
                                // FormatException.
                                Defaults.ShowOverlay = bool.Parse(value);
                            }
                            break;

                        case 3539142601:
                            if (key == StringTable.GetString5())
                            {
                                // Both general options go through the same parser, so they accept
                                // the same value format.
                                Defaults.General.PrimaryOption = 
                                    MathHelpers.ParseConfig(value);
                            }
                            break;

                        case 3041850540:
                            if (key == StringTable.GetString6())
                            {
                                Defaults.General.SecondaryOption = 
                                    MathHelpers.ParseConfig(value);
                            }
                            break;

                        case 63116268:
                            if (key == StringTable.GetString7())
                            {
                                // The sway weights and their bounds all use ParseVector3, so they
                                // share one three-component text format.
                                Defaults.Sway.PositionSway =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 2239227747:
                            if (key == StringTable.GetString8())
                            {
                                Defaults.Sway.PositionMin =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 2072731485:
                            if (key == StringTable.GetString9())
                            {
                                Defaults.Sway.PositionMax =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 1260061448:
                            if (key == StringTable.GetString10())
                            {
                                // float.Parse reads the number with dot decimals in any culture
                                // and throws on text it cannot read. RotationSmoothing and MoveMultiplier follow
                                // the same rule.
                                Defaults.Sway.PositionSmoothing = 
                                    float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            break;

                        case 569581327:
                            if (key == StringTable.GetString11())
                            {
                                Defaults.Sway.RotationSway =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 3073248556:
                            if (key == StringTable.GetString12())
                            {
                                Defaults.Sway.RotationMin =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 3306855294:
                            if (key == StringTable.GetString13())
                            {
                                Defaults.Sway.RotationMax =
                                    MathHelpers.ParseVector3(value);
                            }
                            break;

                        case 553284403:
                            if (key == StringTable.GetString14())
                            {
                                Defaults.Sway.RotationSmoothing =
                                    float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            break;

                        case 3281566774:
                            if (key == StringTable.GetString15())
                            {
                                Defaults.Sway.MoveMultiplier =
                                    float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            break;


                    }
                }
            }
            // Clear out the list before filling it again.
            Items.Clear();
            // Items come from the second container. An item element with no matching children
            // still produces an item that holds only its constructor values.
            for (Int32 itemIndex = 0; itemIndex < Document.ChildNodes[0].ChildNodes[1].ChildNodes.Count; itemIndex++)
            {
                // Uses the same lower-case name filter as the settings loop but against a
                // different table string, so settings and items use distinct element names.
                if (Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].Name.ToLower() == StringTable.GetString17())
                {
                    // The item is built from one attribute of the item element. If that attribute
                    // is missing, the load throws before this item is added, while items added
                    // earlier stay in the list.
                    SettingItem item = new SettingItem(
                        Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].Attributes.GetNamedItem(StringTable.GetString18()).Value);
                    // Each nested entry sets one property of this item. A repeated key overwrites
                    // the earlier value.
                    for (Int32 entryIndex = 0; entryIndex < Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].ChildNodes.Count; entryIndex++)
                    {

                        // Only children with the expected entry name are read; other children are
                        // ignored without a warning.
                        if (Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].ChildNodes[entryIndex].Name.ToLower() == StringTable.GetString19())
                        {
                            // Entries use the same two attribute names as the global settings, one
                            // for the value and one for the key.
                            value = Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].ChildNodes[entryIndex].Attributes.GetNamedItem(StringTable.GetString2()).Value;
                            string entryKey = Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].ChildNodes[entryIndex].Attributes.GetNamedItem(StringTable.GetString3()).Value;
                            // Same hash-then-compare dispatch as above, except that a hash
                            // matching no case reaches the default branch and is logged.
                            switch (StringHasher.ComputeStringHash(entryKey))
                            {
                                case 1387494965:
                                    if (entryKey == StringTable.GetString20())
                                    {
                                        item.HipOffset =
                                            MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 1950711352:
                                    if (entryKey == StringTable.GetString21())
                                    {
                                        item.Rotation =
                                            MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 539534841:
                                    if (entryKey == StringTable.GetString22())
                                    {
                                        // Sway, Options, Zoom and the look sway fields store
                                        // wrapper objects built from the raw string, while
                                        // SightMeshName and ConstraintSourceName keep the string
                                        // as given.
                                        item.Sway =
                                            new TextValue(value);
                                    }
                                    break;

                                case 3523529120:
                                    if (entryKey == StringTable.GetString23())
                                    {
                                        item.Options =
                                            new ListValue(value);
                                    }
                                    break;

                                case 2175728421:
                                    if (entryKey == StringTable.GetString24())
                                    {
                                        // Stored verbatim, with no trimming or validation.
                                        item.SightMeshName =
                                            value;
                                    }
                                    break;

                                case 3419176595:
                                    if (entryKey == StringTable.GetString25())
                                    {
                                        item.ConstraintSourceName =
                                            value;
                                    }
                                    break;

                                case 3554763572:
                                    if (entryKey == StringTable.GetString26())
                                    {
                                        item.ModelRotation =
                                            MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 2010878811:

                                    if (entryKey == StringTable.GetString27())
                                    {
                                        // Entries for sights 0, 1 and 2 form three parallel groups
                                        // with the same fields. Sights must hold at least three
                                        // elements, or these assignments throw. Fov takes a pair
                                        // of floats from one string.
                                        item.Sights[0].Fov =
                                            MathHelpers.ParseFloatPair(value);
                                    }
                                    break;

                                case 3545208438:
                                    if (entryKey == StringTable.GetString28())
                                    {
                                        // Every occurrence of one table string is removed before
                                        // the integer parse. Int32.Parse throws on non-digit text
                                        // and on values outside the Int32 range, for example
                                        // 3000000000.
                                        item.Sights[0].Reticle.TextureIndex = 
                                            Int32.Parse(value.Replace(StringTable.GetString59(), StringTable.GetString0()));
                                    }
                                    break;

                                case 343912648:
                                    if (entryKey == StringTable.GetString29())
                                    {
                                        item.Sights[0].Reticle.Color =
                                            MathHelpers.ParseColor(value);
                                    }
                                    break;

                                case 2098176140:
                                    if (entryKey == StringTable.GetString30())
                                    {
                                        item.Sights[0].Reticle.Size =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 2326757032:
                                    if (entryKey == StringTable.GetString31())
                                    {
                                        // ReticleDepth, Reticle.Size and AimKick in every sight parse
                                        // as floats under the same culture rules as the global ones.
                                        item.Sights[0].ReticleDepth =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 3522790384:
                                    if (entryKey == StringTable.GetString32())
                                    {
                                        item.Sights[0].LookSway =
                                            new ColorValue(value);
                                    }
                                    break;

                                case 2804441632:
                                    if (entryKey == StringTable.GetString33())
                                    {
                                        // A value equal to one table string is treated as a
                                        // marker. For sight 0 it gives the zero vector, while sights
                                        // 1 and 2 turn the same marker into (99, 99, 99). Any
                                        // other value is parsed as three components.
                                        item.Sights[0].Parallax.Scale =
                                            value == StringTable.GetString60() ? new Vector3(0, 0, 0) : MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 878642884:
                                    if (entryKey == StringTable.GetString34())
                                    {
                                        // Fades use ParseFloatQuad rather than ParseVector3:
                                        // four numbers, read as a horizontal and a vertical pair.
                                        item.Sights[0].Parallax.Fade =
                                            MathHelpers.ParseFloatQuad(value);
                                    }
                                    break;

                                case 1548539526:
                                    if (entryKey == StringTable.GetString35())
                                    {
                                        // Zoom values are built from the raw string by the RangeValue
                                        // constructor.
                                        item.Sights[0].Zoom =
                                            new RangeValue(value);
                                    }
                                    break;

                                case 1330362664:
                                    if (entryKey == StringTable.GetString36())
                                    {
                                        item.Sights[0].AimKick =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 4110143477:
                                    if (entryKey == StringTable.GetString37())
                                    {
                                        item.Sights[1].Fov =
                                            MathHelpers.ParseFloatPair(value);
                                    }
                                    break;

                                case 3685819068:
                                    if (entryKey == StringTable.GetString38())
                                    {
                                        item.Sights[1].Reticle.TextureIndex =
                                            Int32.Parse(value.Replace(StringTable.GetString59(), StringTable.GetString0()));
                                    }
                                    break;

                                case 1491136530:
                                    if (entryKey == StringTable.GetString39())
                                    {
                                        item.Sights[1].Reticle.Color =
                                            MathHelpers.ParseColor(value);
                                    }
                                    break;

                                case 2044237554:
                                    if (entryKey == StringTable.GetString40())
                                    {
                                        item.Sights[1].Reticle.Size =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 1238258242:
                                    if (entryKey == StringTable.GetString41())
                                    {
                                        item.Sights[1].ReticleDepth =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 191350754:
                                    if (entryKey == StringTable.GetString42())
                                    {
                                        item.Sights[1].LookSway =
                                            new ColorValue(value);
                                    }
                                    break;

                                case 612609146:
                                    if (entryKey == StringTable.GetString43())
                                    {
                                        // The same marker string as in sight 0 yields (99, 99, 99)
                                        // here rather than zero.
                                        item.Sights[1].Parallax.Scale =
                                            value == StringTable.GetString60() ? new Vector3(99, 99, 99) : MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 2570868626:
                                    if (entryKey == StringTable.GetString44())
                                    {
                                        item.Sights[1].Parallax.Fade =
                                            MathHelpers.ParseFloatQuad(value);
                                    }
                                    break;

                                case 3650013404:
                                    if (entryKey == StringTable.GetString45())
                                    {
                                        item.Sights[1].Zoom =
                                            new RangeValue(value);
                                    }
                                    break;

                                case 402477010:
                                    if (entryKey == StringTable.GetString46())
                                    {
                                        item.Sights[1].AimKick =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 2208200673:
                                    if (entryKey == StringTable.GetString47())
                                    {
                                        // Third sight group; its keys differ from the first two
                                        // only by their table strings, and the fields are parsed
                                        // the same way.
                                        item.Sights[2].Fov =
                                            MathHelpers.ParseFloatPair(value);
                                    }
                                    break;

                                case 1810695360:
                                    if (entryKey == StringTable.GetString48())
                                    {
                                        item.Sights[2].Reticle.TextureIndex =
                                            Int32.Parse(value.Replace(StringTable.GetString59(), StringTable.GetString0()));
                                    }
                                    break;

                                case 3920453670:
                                    if (entryKey == StringTable.GetString49())
                                    {
                                        item.Sights[2].Reticle.Color =
                                            MathHelpers.ParseColor(value);
                                    }
                                    break;

                                case 2053606766:
                                    if (entryKey == StringTable.GetString50())
                                    {
                                        item.Sights[2].Reticle.Size =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 625037254:
                                    if (entryKey == StringTable.GetString51())
                                    {
                                        item.Sights[2].ReticleDepth =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 3445508614:
                                    if (entryKey == StringTable.GetString52())
                                    {
                                        item.Sights[2].LookSway =
                                            new ColorValue(value);
                                    }
                                    break;

                                case 954835470:
                                    if (entryKey == StringTable.GetString53())
                                    {
                                        item.Sights[2].Parallax.Scale =
                                            value == StringTable.GetString60() ? new Vector3(99, 99, 99) : MathHelpers.ParseVector3(value);
                                    }
                                    break;

                                case 1704442030:
                                    if (entryKey == StringTable.GetString54())
                                    {
                                        item.Sights[2].Parallax.Fade =
                                            MathHelpers.ParseFloatQuad(value);
                                    }
                                    break;

                                case 3266677112:
                                    if (entryKey == StringTable.GetString55())
                                    {
                                        item.Sights[2].Zoom =
                                            new RangeValue(value);
                                    }
                                    break;

                                case 4147512398:
                                    if (entryKey == StringTable.GetString56())
                                    {
                                        item.Sights[2].AimKick =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 3131127820:
                                    if (entryKey == StringTable.GetString57())
                                    {
                                        // AimFov and DefaultLookSway sit outside the sight groups and
                                        // apply to the item as a whole.
                                        item.AimFov =
                                            float.Parse(value, CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case 3944860313:
                                    if (entryKey == StringTable.GetString58())
                                    {
                                        item.DefaultLookSway =
                                            new ColorValue(value);
                                    }
                                    break;

                                // Reached only when the hash matches no case. A key whose hash
                                // matches a case but whose text differs leaves through that case's
                                // break and is not logged.
                                default:
                                    // The message places the key between two table strings. The
                                    // key is read again from the attribute, which gives the same
                                    // text as entryKey. Loading carries on with the next entry
                                    // after the warning.
                                    Debug.LogWarning(
                                        StringTable.GetString61() +
                                        Document.ChildNodes[0].ChildNodes[1].ChildNodes[itemIndex].ChildNodes[entryIndex].Attributes.GetNamedItem(StringTable.GetString3()).Value +
                                        StringTable.GetString62());
                                    break;




                            }
                        }

                    }
                    // We've loaded the contents of the item; we add it to our list
                    Items.Add(item);
                }
            }
        }
    }
}
