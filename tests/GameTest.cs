using System;
using System.IO;
using System.Linq;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityGameFramework.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with its own settings folder and fixed random numbers.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string m_SettingsFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Application.persistentDataPath = m_SettingsFolder;
        UnityEngine.Random.InitState(7);
        Restart();
    }

    /// <summary>The procedure that the last opened form was handed.</summary>
    protected ProcedureMenu Procedure { get; private set; }

    /// <summary>Quits and starts the game again as the host does.</summary>
    protected void Restart()
    {
        Host.Start();
        GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId,
            (sender, e) => Procedure = ((OpenUIFormSuccessEventArgs)e).UserData as ProcedureMenu ?? Procedure);
        Engine.Frames(1);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("exception"));
        if (Directory.Exists(m_SettingsFolder))
        {
            Directory.Delete(m_SettingsFolder, true);
        }
    }

    protected static T Form<T>() where T : UIFormLogic =>
        GameEntry.UI.GetAllLoadedUIForms().Select(f => f.Logic).OfType<T>().FirstOrDefault();

    protected static T Shown<T>() where T : EntityLogic =>
        GameEntry.Entity.GetAllLoadedEntities().Select(e => e.Logic).OfType<T>().FirstOrDefault();

    protected static bool Logged(string line) => Engine.Log.Contains(line);

    protected static int Count(string line) => Engine.Log.Count(l => l == line);

    /// <summary>How many times the game asked the Android activity for this call.</summary>
    protected static int Android(string call) => Count("android com.unity3d.player.UnityPlayer.currentActivity." + call);

    protected static Transform Part(Component root, string path) =>
        path.Split('/').Aggregate(root.transform, (parent, name) => parent.Find(name));

    protected static T Part<T>(Component root, string path) => Part(root, path).GetComponent<T>();

    /// <summary>Story mode from the menu, then the level form's start button.</summary>
    protected static Player StartRun()
    {
        Host.Execute("click MenuForm.OnStartGameBtnClick");
        Host.Execute("click LevelForm.OnStartBtnClick");
        Engine.Frames(1);
        return Shown<Player>();
    }

    protected static void Fire<T>() where T : GameFramework.Event.GameEventArgs, new()
    {
        GameEntry.Event.FireNow(null, GameFramework.ReferencePool.Acquire<T>());
    }

    /// <summary>Puts an entity on the ground, the player facing +z from the origin.</summary>
    protected static void Place(Component entity, float x, float z)
    {
        entity.transform.position = new Vector3(x, 0f, z);
        entity.transform.rotation = Quaternion.identity;
    }
}
