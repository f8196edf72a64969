using System.Globalization;
using System.Xml;
using App.Text;

namespace FpSwayHost;

/// <summary>
/// Writes the mod's settings file. Every element, attribute and key is named by the mod's own
/// StringTable getter, taken by its number at run time; values are the host's own.
/// </summary>
public class SettingsFile
{
    readonly XmlDocument document = new XmlDocument();
    readonly XmlElement settings;
    readonly XmlElement items;

    public SettingsFile()
    {
        XmlNode root = document.AppendChild(document.CreateElement("config"));
        settings = (XmlElement)root.AppendChild(document.CreateElement("settings"));
        items = (XmlElement)root.AppendChild(document.CreateElement("items"));
    }

    public static string Text(int getter) => (string)typeof(StringTable).GetMethod("GetString" + getter).Invoke(null, null);

    /// <summary>A global setting under key getter 4 to 15.</summary>
    public SettingsFile Setting(int key, string value)
    {
        Entry(settings, 1, key, value);
        return this;
    }

    /// <summary>A weapon, with its entries as pairs of key getter (20 to 58) and value.</summary>
    public SettingsFile Item(string name, params (int key, string value)[] entries)
    {
        var item = (XmlElement)items.AppendChild(document.CreateElement(Text(17)));
        item.SetAttribute(Text(18), name);
        foreach (var (key, value) in entries)
            Entry(item, 19, key, value);
        return this;
    }

    void Entry(XmlElement parent, int element, int key, string value)
    {
        var entry = (XmlElement)parent.AppendChild(document.CreateElement(Text(element)));
        entry.SetAttribute(Text(2), value);
        entry.SetAttribute(Text(3), Text(key));
    }

    public void Save(string path) => document.Save(path);

    /// <summary>
    /// The entries of sight k: Fov, reticle texture, colour and size, depth, sway, parallax scale
    /// (the marker, getter 60, for the first), fade, zoom, aim kick.
    /// </summary>
    public static (int, string)[] Sight(int k, float fov) => new[]
    {
        (27 + 10 * k, $"{F(fov)},{F(fov * 0.75f)}"), (28 + 10 * k, Text(59) + (k + 1)), (29 + 10 * k, "255,40,0"),
        (30 + 10 * k, "0.5"), (31 + 10 * k, "0.1"), (32 + 10 * k, "0.8,0.8,0.3,0.3"), (33 + 10 * k, k == 0 ? Text(60) : "1,1,1"),
        (34 + 10 * k, "1,0.5,1,0.25"), (35 + 10 * k, "0.5,0.1,0.2"), (36 + 10 * k, "0.02"),
    };

    static string F(float value) => value.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The example's file: global sway, a rifle with all three sights, its sight mesh and a
    /// constraint source of its own, and a pistol whose sight mesh is the table's (getter 80),
    /// with iron sights only.
    /// </summary>
    public static SettingsFile Sample() => new SettingsFile()
        .Setting(4, "true").Setting(5, "true,1,1,0.5,0.5,2,2,1").Setting(6, "false,0,0,0,0,0,0,0")
        .Setting(7, "1,1,1").Setting(8, "-0.05,-0.05,-0.05").Setting(9, "0.05,0.05,0.05").Setting(10, "0.5")
        .Setting(11, "1,1,1").Setting(12, "-2,-2,-2").Setting(13, "2,2,2").Setting(14, "0.5").Setting(15, "3")
        .Item("rifle", new[]
        {
            (20, "0.05,-0.02,0"), (21, "1,2,0"), (22, "1,0.5,0,0.01,0.005,0,0.2,1,0.5,1"), (23, "2,3,1,0.02,-0.01,0"),
            (24, "rifle_sight"), (25, "rifle_body"), (26, "0,0,2"), (57, "40"), (58, "1,1,0.5,0.5"),
        }.Concat(Sight(0, 40)).Concat(Sight(1, 20)).Concat(Sight(2, 8)).ToArray())
        .Item("pistol", new[]
        {
            (20, "0.03,-0.01,0"), (21, "0.5,1,0"), (22, "0.5,0.5,0,0.005,0.005,0,0.2,1,0.5,1"), (23, "1,1,0,0.01,0,0"),
            (24, Text(80)), (26, "0,0,0"), (57, "50"), (58, "1,1,0.5,0.5"),
        }.Concat(Sight(0, 45)).ToArray());
}
