using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Starts the game as the Unity player would, then reads the player's and the device's events from
// standard input, one a line: wait SECONDS, tap NAME, background, foreground.
MarketScenes.Start();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    switch (words[0])
    {
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            MarketScenes.Wait(seconds);
            break;
        case "tap" when words.Length == 2:
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("No object named " + words[1] + " in the scene");
            }
            else if (target.GetComponent<Button>() is Button button)
            {
                button.onClick.Invoke();
            }
            else
            {
                target.SendMessage("OnMouseDown");
            }
            break;
        case "background":
            Engine.ApplicationPause(true);
            break;
        case "foreground":
            Engine.ApplicationPause(false);
            break;
        default:
            Console.WriteLine("Unknown line: " + line);
            break;
    }
}
