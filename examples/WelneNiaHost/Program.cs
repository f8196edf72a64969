// Plays the game's part for the alert mod: loads it from its build folder, starts it through its
// InitMod as the game does, then fires the game events that it hooks, one command a line:
//   wandering X Y Z            a wandering horde sets off from X Y Z
//   scouts X Y Z               scouts spawn toward X Y Z
//   near X Y Z [can|cannot]    a horde near X Y Z: with no horde yet, or one that can or can't spawn more
//   dedicated on|off           the game runs as a dedicated server or not
//   client on|off              a remote player is connected or not
using System.Reflection;
using UnityEngine;

string modFolder = args.Length > 0 ? args[0]
    : Assembly.GetEntryAssembly().GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ModFolder").Value;
Assembly modAssembly = Assembly.LoadFrom(Path.Combine(modFolder, "WelneNia.dll"));
var mod = (IModApi)Activator.CreateInstance(modAssembly.GetTypes().First(t => typeof(IModApi).IsAssignableFrom(t)));
mod.InitMod(new Mod { Path = modFolder });

var world = new World();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line);
    Vector3 At() => new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
    switch (words[0])
    {
        case "wandering":
            new AIWanderingHordeSpawner(world.GetAIDirector(), AIWanderingHordeSpawner.SpawnType.Horde, null,
                new List<AIDirectorPlayerState>(), 0, At(), At(), At());
            break;
        case "scouts":
            world.GetAIDirector().GetComponent<AIDirectorChunkEventComponent>().SpawnScouts(At());
            break;
        case "near":
            var command = new AIScoutHordeSpawner.ZombieCommand();
            if (words.Length > 4)
            {
                command.Horde = new AIHorde { canSpawnMore = words[4] == "can" };
            }
            new AIScoutHordeSpawner().spawnHordeNear(world, command, At());
            break;
        case "dedicated":
            GameManager.IsDedicatedServer = words[1] == "on";
            break;
        case "client":
            ConnectionManager.Instance.ClientCount = words[1] == "on" ? 1 : 0;
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}
