// The start: loads level 1 the way Unity would and plays it on commands typed one a line:
//   axis NAME VALUE   holds an input axis (Horizontal, Vertical, Mouse X)
//   key NAME          presses a key for one frame (T)
//   button NAME       presses a button for one frame (Fire1, Fire2)
//   skip              presses the intro's skip button
//   revive            presses the revive button
//   wait SECONDS      runs the level that long at 50 frames a second and prints its status
// The first argument picks the first form: bike (the default), deer or aircraft.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Level level = new Level(args.Length > 0 ? args[0] : "bike");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.Length == 0 ? "" : words[0])
    {
        case "axis":
            Input.SetAxis(words[1], float.Parse(words[2]));
            break;
        case "key":
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
            break;
        case "button":
            Input.PressButton(words[1]);
            break;
        case "skip":
            level.cinematic.Skip();
            break;
        case "revive":
            level.player.gameObject.SendMessage("OnRevive");
            break;
        case "wait":
            for (int i = 0; i < Math.Round(float.Parse(words[1]) * 50); i++)
            {
                Host.Frame(0.02f);
            }
            Character player = level.player;
            Console.WriteLine("{0} at {1} health {2:F0} aiming {3} | enemy {4} health {5:F0} | tower health {6:F0} | objectives {7} {8} | {9} | {10} | {11}",
                player.currentController.name, player.currentController.transform.position, player.myHealth.CurrentHealth, player.aiming,
                level.enemy.AIState, level.enemy.GetComponent<Health>().CurrentHealth, level.tower.GetComponent<Health>().CurrentHealth,
                LevelManager.Instance.Objectives, GameManager.Instance.GameStatus, level.objectivesText.text.Replace("\n", " "),
                level.tutorialText.text, level.instructionText.text);
            break;
        case "":
            break;
        default:
            Console.Error.WriteLine("unknown command: " + line);
            break;
    }
}
