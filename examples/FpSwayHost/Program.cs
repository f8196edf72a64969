// Plays the game's part for the weapon view mod: writes a settings file into a mod folder, starts
// the mod through its InitMod as the game does, builds a player holding a weapon, then reads one
// command a line:
//   hold NAME|none             hold a weapon (rifle and pistol have settings) with a fresh model, or nothing
//   fit small|medium|large|laser|none   the sight or laser mod on the held weapon
//   aim on|off, crouch on|off  aim down sights, crouch
//   move walk|run|stop         move the player
//   look DX DY                 look input each frame from now on
//   shoot                      fire once (the game asks for the kickback)
//   overlay                    the game draws the zoom overlay
//   run N                      run N frames, then print the weapon view and the scope
using System.Globalization;
using FpSwayHost;
using FpSwayMod;
using UnityEngine;
using UnityEngine.Animations;
using static FpSwayHost.SettingsFile;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
string modFolder = Path.Combine(AppContext.BaseDirectory, "Mod");
Directory.CreateDirectory(modFolder);
SettingsFile.Sample().Save(Path.Combine(modFolder, Text(66)));
new ModEntry().InitMod(new Mod { Path = modFolder });

var scene = new Scene();
scene.Hold("rifle");
var fits = new Dictionary<string, int[]>
{
    ["small"] = new[] { 91 }, ["medium"] = new[] { 92 }, ["large"] = new[] { 93 }, ["laser"] = new[] { 94 }, ["none"] = new int[0],
};
string line;
int frame = 0;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    switch (words[0])
    {
        case "hold": scene.Hold(words[1] == "none" ? null : words[1]); break;
        case "fit": scene.Fit(fits[words[1]]); break;
        case "aim": scene.Player.AimingGun = words[1] == "on"; break;
        case "crouch": scene.Player.IsCrouching = words[1] == "on"; break;
        case "move": scene.Move(words[1]); break;
        case "look": scene.Look = new Vector2(float.Parse(words[1]), float.Parse(words[2])); break;
        case "shoot": scene.Shoot(); break;
        case "overlay": scene.Overlay(); break;
        case "run":
            scene.Frames(int.Parse(words[1]));
            frame += int.Parse(words[1]);
            Show();
            break;
        default: Console.WriteLine("unknown command: " + line); break;
    }
}

void Show()
{
    EntityPlayerLocal player = scene.Player;
    vp_FPWeapon weapon = player.vp_FPWeapon;
    Console.WriteLine($"frame {frame}, {Time.time:F3} s");
    Console.WriteLine($"  weapon camera: local position {player.weaponCameraTransform.localPosition}, angles {player.weaponCameraTransform.localEulerAngles}, rendering FOV {weapon.RenderingFieldOfView}");
    Console.WriteLine($"  zoom sensitivity {scene.Controller.mouseZoomSensitivity:F3}; springs: position pivot {weapon.m_PositionPivotSpring.Force}, rotation pivot {weapon.m_RotationPivotSpring.Force}, rotation {weapon.m_RotationSpring.Force}, position {weapon.m_PositionSpring.Force}");
    if (scene.Model == null)
        return;
    string Shown(int getter) => $"{getter} {(scene.Part(getter).gameObject.active ? "on" : "off")}";
    Camera scope = scene.Part(75).GetComponent<Camera>();
    ParentConstraint follow = scene.Part(64).FindInChilds(Text(72)).GetComponent<ParentConstraint>();
    ParentConstraint source = scene.Part(64).FindInChilds(Text(81)).GetComponent<ParentConstraint>();
    Console.WriteLine($"  scope: camera FOV {scope.fieldOfView:F3}, angles {scope.transform.localEulerAngles}, culling mask {scope.cullingMask}; parts {string.Join(", ", new[] { 70, 71, 73, 82, 83, 84, 90 }.Select(Shown))}");
    Console.WriteLine($"  constraints: 72 {(follow.constraintActive ? "active" : "released")}; 81 {(source.constraintActive ? "active" : "idle")} with {source.Sources.Count} source(s) {string.Join(" ", source.TranslationOffsets)}; anchor 64 at {scene.Part(64).localPosition}");
    Material reticle = scene.Part(76).GetComponent<Renderer>().materials[0];
    string Value(int getter) => reticle.Values.TryGetValue(Text(getter), out object value)
        ? $"{getter}={(value is Texture texture ? "texture " + MathHelpers.Textures.IndexOf(texture) : value)}" : $"{getter} unset";
    Console.WriteLine($"  reticle: {string.Join(", ", new[] { 77, 79, 87, 88, 89 }.Select(Value))}; blur 86={scene.Part(85).GetComponent<Renderer>().materials[0].Values.GetValueOrDefault(Text(86))}");
    Console.WriteLine($"  light 78 at {scene.Part(78).localPosition}; crouch blend {WeaponAimPatch.CrouchBlend.Blend:F2}");
}
