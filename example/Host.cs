// The host example: it does the engine's part and no more. It builds the launch scene, starts
// GameEntry on it, then reads lines from standard input until it ends, each one what a player or
// the engine would do, runs the engine's frames, and prints after each line what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public static class Host
{
    private static Dictionary<string, string> s_Shown = new Dictionary<string, string>();

    /// <summary>
    /// Builds the launch scene (camera, ground, born points, water pool) and starts the game on it.
    /// </summary>
    public static GameObject Start()
    {
        Engine.Reset();
        Physics.GroundLayer = Constant.Layer.BuildingLayer;
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 10f, -10f);
        var ground = new GameObject("Ground") { layer = Constant.Layer.BuildingLayer };
        BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
        groundCollider.center = new Vector3(0f, -0.5f, 0f);
        groundCollider.size = new Vector3(600f, 1f, 600f);
        var bornPoint = new GameObject("BornPoint") { tag = "BornPoint" };
        bornPoint.transform.localScale = new Vector3(8f, 0f, 8f);
        var waterPool = new GameObject("WaterPool") { layer = Constant.Layer.WaterPoolrLayer };
        waterPool.transform.position = new Vector3(20f, 0f, 0f);
        BoxCollider water = waterPool.AddComponent<BoxCollider>();
        water.isTrigger = true;
        water.size = new Vector3(4f, 2f, 4f);
        var entry = new GameObject("GameEntry");
        entry.AddComponent<GameEntry>();
        return entry;
    }

    /// <summary>
    /// Carries out one input line: frames N, click Form.Method, joystick x y,
    /// anim Player|Monster|Aircraft Method [arg].
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "click":
                string[] target = words[1].Split('.');
                UIFormLogic form = GameEntry.UI.GetAllLoadedUIForms().Select(f => f.Logic)
                    .First(l => l.GetType().Name == target[0]);
                form.GetType().GetMethod(target[1], Type.EmptyTypes).Invoke(form, null);
                break;
            case "joystick":
                ETCJoystick joystick = ETCInput.GetControlJoystick("Joystick");
                joystick.axisX.axisValue = float.Parse(words[1], CultureInfo.InvariantCulture);
                joystick.axisY.axisValue = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "anim":
                string logic = words[1] == "Monster" ? nameof(GroundMonster) : words[1] == "Aircraft" ? nameof(AircraftMonster) : words[1];
                UnityGameFramework.Runtime.Entity entity = GameEntry.Entity.GetAllLoadedEntities().First(e => e.Logic.GetType().Name == logic);
                MonoBehaviour animation = entity.GetComponentInChildren<Animator>().gameObject.GetComponents<MonoBehaviour>()
                    .First(b => b is PlayerAnimation || b is AbsMonsterAnimation);
                MethodInfo method = animation.GetType().GetMethod(words[2]);
                ParameterInfo[] parameters = method.GetParameters();
                method.Invoke(animation, parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(words[3], parameters[0].ParameterType, CultureInfo.InvariantCulture) });
                break;
            default:
                throw new ArgumentException("Unknown command: " + line);
        }
    }

    /// <summary>
    /// What a player would see now that differs from the last call: texts, images and shown
    /// parts of the open forms, and where the entities stand.
    /// </summary>
    public static IEnumerable<string> Changes()
    {
        var shown = new Dictionary<string, string>();
        foreach (UIForm form in GameEntry.UI.GetAllLoadedUIForms())
        {
            foreach (Text text in form.GetComponentsInChildren<Text>())
            {
                shown[PathOf(text.transform)] = "text '" + text.text + "'" + (text.enabled ? "" : " (hidden)");
            }

            foreach (Image image in form.GetComponentsInChildren<Image>())
            {
                shown[PathOf(image.transform)] = "image " + image.sprite + " fill " + image.fillAmount.ToString("0.00");
            }

            foreach (Transform part in form.GetComponentsInChildren<Transform>())
            {
                shown[PathOf(part) + " shown"] = part.gameObject.activeSelf.ToString();
            }
        }

        foreach (UnityGameFramework.Runtime.Entity entity in GameEntry.Entity.GetAllLoadedEntities())
        {
            shown[entity.EntityAssetName + "#" + entity.Id] = "at " + entity.transform.position;
        }

        string[] changes = shown.Where(p => !s_Shown.TryGetValue(p.Key, out string old) || old != p.Value)
            .Select(p => p.Key + ": " + p.Value).ToArray();
        s_Shown = shown;
        return changes;
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
