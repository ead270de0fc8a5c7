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
