// The start: builds the level, then for each line of standard input ("<frames>, item, item...")
// holds those keys for that many frames and prints one status line of what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// A button is held only on lines that name it: each line releases every button it leaves out.
    /// </summary>
    static readonly string[] buttons = { "Fire1", "Fire2", "Take Left Weapon", "Take Right Weapon" };

    public static void Main()
    {
        Level.Load();
        // The mouse starts at the right edge, half way up the screen, until a mouse item moves it.
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Example: "30, Fire1, Horizontal=1" gives 30 frames, holds Fire1 and sets Horizontal
            // to 1 for all of them; empty items from doubled commas are dropped.
            string[] items = line.Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
            if (items.Length == 0 || !int.TryParse(items[0], out int frames))
            {
                Console.Error.WriteLine("expected: <frames>, item, item...");
                continue;
            }
            foreach (string b in buttons) Input.SetButton(b, items.Contains(b));
            // Both axes return to 0 on every line unless an item sets them again.
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
            foreach (string item in items.Skip(1).Where(i => !buttons.Contains(i)))
            {
                string[] pair = item.Split('=');
                // Retry acts at once, before the frames run; with no GUI - Retry object the item
                // does nothing.
                if (item == "Retry") GameObject.FindWithTag("GUI - Retry")?.GetComponent<MenuScript>().RetryScene();
                else if (pair[0] == "mouse")
                {
                    // The form is mouse=x y, with one space, for example mouse=400 300.
                    float[] xy = pair[1].Split(' ').Select(Number).ToArray();
                    Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                }
                else if (pair.Length == 2) Input.SetAxis(pair[0], Number(pair[1]));
                else Console.Error.WriteLine("unknown item: " + item);
            }
            // A count of 0 or less runs no frame and prints the status as it stands.
            for (int i = 0; i < frames; i++) Engine.Frame();
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same on any locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string Bar(string tag)
    {
        // Needs an object with this tag and a Slider at or below it, or this throws.
        Slider s = GameObject.FindWithTag(tag).GetComponentInChildren<Slider>();
        return $"{s.value:0.##}/{s.maxValue:0.##}";
    }

    static string Hand(GameObject hand) => hand.GetComponentInChildren<WeaponScript>()?.weaponName ?? "-";

    static string Status()
    {
        var game = Object.FindObjectOfType<GameController>();
        var player = Object.FindObjectOfType<PlayerController>();
        string popups = string.Join(", ", Object.FindObjectsOfType<FloatingDamage>().Select(f => f.GetComponentInChildren<TMP_Text>().text));
        // player is null when no PlayerController is found, printed as gone, with both hands as -.
        return $"frame {Time.frameCount} | player {(player ? ((Vector2)player.transform.position).ToString() : "gone")}"
            + $" | health {Bar("GUI - HealthBar")} | shield {Bar("GUI - ShieldBar")}"
            + $" | score \"{game.scoreText.text}\" | combo \"{game.comboText.text}\""
            + $" | left {(player ? Hand(player.leftHand) : "-")} | right {(player ? Hand(player.rightHand) : "-")}"
            + $" | enemies {Object.FindObjectsOfType<EnemyV2Script>().Length} | shots {Object.FindObjectsOfType<GraineShotScript>().Length}"
            + $" | popups [{popups}] | game over \"{game.gameOverText.text}\" | killed by \"{game.deathByText.text}\""
            + $" | retry {(game.retryButton.activeSelf ? "shows" : "hidden")}";
    }
}
