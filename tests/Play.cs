// Test helper: starts a scene of the example host and runs its commands, with the log kept quiet.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Start(string scene)
    {
        Engine.Output = line => { };
        Host.Start(scene);
    }

    /// <summary>Joins the players from the lobby (layouts 0 to 3), readies them and loads the game in Custom mode.</summary>
    public static void Lobby(GameType game, int players)
    {
        Start("MainMenu");
        string[] joins = { "E", "O", "Return", "Alpha0" };
        for (int ready = 0; ready < 2; ready++)
        {
            for (int i = 0; i < players; i++) Do(joins[i]);
            Do("wait 1");
        }
        Data.inst.StartGameMode(GameMode.Custom, new System.Collections.Generic.List<GameType> { game });
        Do("wait 1");
    }

    public static SlinkyController Slinky(int player)
    {
        return Find<SlinkyController>("Slinky(Clone)" + player);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Logged(string line)
    {
        return Engine.Lines.Contains(line);
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.Errors);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
    }
}
