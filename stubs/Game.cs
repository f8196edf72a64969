// Stand-in for the game that loads the mods, not the real game: its mod entry, log, network and
// AI director types, with only the members the mods call. The host (an example or a test) plays
// the game's part: it sets these fields and calls the methods the mods patch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public interface IModApi
{
    void InitMod(Mod _modInstance);
}

public class Mod
{
    /// <summary>The folder the mod was loaded from.</summary>
    public string Path { get; set; }
}

public static class Log
{
    public static void Out(string _s) => Console.WriteLine("INF " + _s);

    public static void Warning(string _s) => Console.WriteLine("WRN " + _s);

    public static void Error(string _s) => Console.WriteLine("ERR " + _s);
}

public class GameManager
{
    /// <summary>Set by the host: a dedicated server has no local player to hear anything.</summary>
    public static bool IsDedicatedServer;
}

public class SingletonMonoBehaviour<T> where T : new()
{
    public static T Instance { get; } = new T();
}

public class PooledBinaryWriter : BinaryWriter
{
    public PooledBinaryWriter(Stream output) : base(output)
    {
    }
}

public class PooledBinaryReader : BinaryReader
{
    public PooledBinaryReader(Stream input) : base(input)
    {
    }
}

public abstract class NetPackage
{
    /// <summary>The package's id goes first, so the receiver knows which package to make.</summary>
    public virtual void write(PooledBinaryWriter _bw)
    {
        _bw.Write(NetPackageManager.GetPackageId(GetType()));
    }

    public abstract void read(PooledBinaryReader _br);

    public abstract void ProcessPackage(World _world, GameManager _callbacks);

    public abstract int GetLength();
}

/// <summary>Hands out packages and numbers their types in the order they are first asked for.</summary>
public static class NetPackageManager
{
    static readonly List<Type> packageTypes = new List<Type>();

    public static T GetPackage<T>() where T : NetPackage, new()
    {
        GetPackageId(typeof(T));
        return new T();
    }

    public static int GetPackageId(Type type)
    {
        if (!packageTypes.Contains(type))
        {
            packageTypes.Add(type);
        }
        return packageTypes.IndexOf(type);
    }

    public static NetPackage GetPackage(int id) => (NetPackage)Activator.CreateInstance(packageTypes[id]);
}

public class ConnectionManager : SingletonMonoBehaviour<ConnectionManager>
{
    /// <summary>Set by the host: how many remote players are connected.</summary>
    public int ClientCount;

    /// <summary>
    /// Writes the package to bytes, then each connected client reads a fresh package of that type
    /// from those bytes and processes it.
    /// </summary>
    public void SendToClientsOrServer(NetPackage _package)
    {
        var stream = new MemoryStream();
        _package.write(new PooledBinaryWriter(stream));
        byte[] bytes = stream.ToArray();
        for (int client = 1; client <= ClientCount; client++)
        {
            var reader = new PooledBinaryReader(new MemoryStream(bytes));
            NetPackage received = NetPackageManager.GetPackage(reader.ReadInt32());
            received.read(reader);
            Console.WriteLine($"[client {client}] received {received.GetType().Name} ({bytes.Length} bytes)");
            received.ProcessPackage(null, null);
        }
    }
}

public class World
{
    readonly AIDirector director = new AIDirector();

    public AIDirector GetAIDirector() => director;
}

public class AIDirectorPlayerState
{
}

public class AIDirector
{
    readonly AIDirectorChunkEventComponent chunkEvents = new AIDirectorChunkEventComponent();

    public T GetComponent<T>() where T : class => chunkEvents as T;
}

public class AIHorde
{
    /// <summary>Set by the host; a new horde can spawn.</summary>
    public bool canSpawnMore = true;
}

public class AIDirectorChunkEventComponent
{
    public AIHorde CreateHorde(Vector3 _position) => new AIHorde();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnScouts(Vector3 targetPos)
    {
        Console.WriteLine($"[game] scouts spawn toward {targetPos}");
    }
}

public class AIScoutHordeSpawner
{
    public class ZombieCommand
    {
        public AIHorde Horde;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void spawnHordeNear(World world, ZombieCommand command, Vector3 target)
    {
        Console.WriteLine(command.Horde != null && command.Horde.canSpawnMore
            ? $"[game] horde spawns near {target}"
            : $"[game] no horde spawns near {target}");
    }
}

public class AIWanderingHordeSpawner
{
    public enum SpawnType
    {
        Horde
    }

    public delegate void HordeArrivedDelegate();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AIWanderingHordeSpawner(AIDirector _director, SpawnType _spawnType, HordeArrivedDelegate _arrivedCallback,
        List<AIDirectorPlayerState> _targets, ulong _endTime, Vector3 _startPos, Vector3 _pitStopPos, Vector3 _endPos)
    {
        Console.WriteLine($"[game] wandering horde sets off from {_startPos}");
    }
}
