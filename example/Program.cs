/*
 * Reads console lines until input ends. Each known command becomes a space key event, a run of
 * frames or a direct call on a scene script; one more frame then runs and the screen state is
 * printed. The scene is loaded and one frame is run before the loop starts. Scripts are found
 * again with FindObjectOfType on every line rather than kept. An unknown command, a missing
 * argument or a number that fails to parse prints the command list and skips the frame.
 */
using System;
using System.Globalization;
using System.Linq;
using Drarofen.BraviNo;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: loads the scene, then turns each typed command into a key press or a
/// button click, runs a frame and prints what the screen shows.
/// </summary>
static class Program
{
    const string Commands = "Commands: press, release, wait S, restart, sound, share, rate, leaderboard, sumzero N N ..., test";

    static void Main()
    {
        GameScene.Load();
        // One frame runs before the first printout, so any script that has not started gets Start
        // first.
        Frames.Next();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            PlayerView view = Object.FindObjectOfType<PlayerView>();
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "press": Frames.Key(true); break;
                    case "release": Frames.Key(false); break;
                    // At timeScale 1, "wait 1" runs Round(1 / 0.02) = 50 frames, plus the one
                    // frame after the switch.
                    case "wait": Frames.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "restart": view.OnRestartClick(); break;
                    case "sound": view.ToggleSound(); break;
                    case "share": view.Share(); break;
                    case "rate": ActionsManager.Instance.RateUs(); break;
                    case "leaderboard": view.OnLeaderboardClick(); break;
                    case "sumzero":
                        SumZero sumZero = Object.FindObjectOfType<SumZero>();
                        // "sumzero 1 -1 2" gives a = {1, -1, 2}; with no numbers, a is empty.
                        sumZero.a = words.Skip(1).Select(int.Parse).ToArray();
                        sumZero.OnClick();
                        break;
                    case "test": Object.FindObjectOfType<test>().PlaySound(); break;
                    default: Console.WriteLine(Commands); continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Commands);
                continue;
            }
            Frames.Next();
            Show();
        }
    }

    static void Show()
    {
        PlayerView view = Object.FindObjectOfType<PlayerView>();
        string panels = string.Join(" ", new[] { view.MenuUI, view.GameplayUI, view.GameOverUI, view.PauseUI }.Where(p => p.activeSelf).Select(p => p.name));
        if (view.GameOverUI.activeSelf)
            panels += $" ({view.GameOverUIScore.text}, {view.GameOverUIHighScore.text})";
        Console.WriteLine($"Score {view.Score.text} | Speed {view.Speed.text} | {panels} | boost {(view.Boost.activeSelf ? "on" : "off")} | icon {view.SoundIcon.sprite.name} | music {(view.BGMAudio.mute ? "off" : "on")} | coins {PlayerPrefs.GetInt("Coins")}");
        Console.WriteLine($"player {view.transform.position} | camera {Camera.main.transform.position}");
        // Clones are picked out by the (Clone) suffix that Instantiate gives them, so templates
        // and scene objects are left out.
        Console.WriteLine("spawned: " + string.Join(", ", Frames.Objects.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name + " " + g.transform.position)));
    }
}
