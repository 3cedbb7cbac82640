using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's level afresh and plays it as a player would.</summary>
public static class Play
{
    static readonly string[] buttons = { "Fire1", "Fire2", "Take Left Weapon", "Take Right Weapon" };

    /// <summary>Without waves, no meteor comes in to get in a test's way.</summary>
    public static void Load(bool waves = false)
    {
        Random.InitState(1);
        Hold();
        Level.Load();
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
        Frames(1);
        if (!waves) Find<MeteorManager>().StopAllCoroutines();
    }

    /// <summary>Holds these buttons and axes ("Horizontal=1") and releases the rest.</summary>
    public static void Hold(params string[] items)
    {
        foreach (string b in buttons) Input.SetButton(b, items.Contains(b));
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        foreach (string[] axis in items.Select(i => i.Split('=')).Where(a => a.Length == 2))
            Input.SetAxis(axis[0], float.Parse(axis[1]));
    }

    public static void Frames(int count, params string[] items)
    {
        Hold(items);
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Walks by the axes at the player's speed of 20 units a second.</summary>
    public static void Walk(float dx, float dy)
    {
        if (dx != 0) Frames((int)Math.Round(Math.Abs(dx) / 0.4), "Horizontal=" + Math.Sign(dx));
        if (dy != 0) Frames((int)Math.Round(Math.Abs(dy) / 0.4), "Vertical=" + Math.Sign(dy));
        Frames(1);
    }

    /// <summary>Walks onto a lying weapon and holds a take button for more than a second.</summary>
    public static WeaponScript Equip(int index, string take = "Take Left Weapon")
    {
        Vector3 at = Find<PlayerController>().transform.position;
        Walk(Level.weaponX[index] - at.x, 10 - at.y);
        Frames(60, take);
        return Find<PlayerController>().GetComponentsInChildren<WeaponScript>().Last();
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    public static PlayerStatistic Player => Find<PlayerStatistic>();
}
