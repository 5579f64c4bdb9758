/*
 * The example: plays the engine's part for one small level built in code, driven by commands read
 * from standard input, one a line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static Text counterText;
    const string Commands = "commands: walk left N | walk right N | shift up|down|left|right | swipe x0 y0 x1 y1 | wait N";

    public static void Main()
    {
        // The level must be registered before Open looks it up by build index, because an
        // unregistered scene is only logged and nothing gets built.
        SceneBuilder.RegisterDemo();
        Engine.Open(SceneBuilder.Level);
        // Open runs Awake and OnEnable but not Start, which runs in the first frame, so one step
        // comes before the counter text is looked up and the first state is printed.
        Engine.Step();
        counterText = GameObject.Find("ShiftCounterText").GetComponent<Text>();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty words from repeated spaces are dropped, so an empty line gives no words; Run
            // rejects it and the command list is printed instead of the state.
            if (Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Print();
            else
                Console.WriteLine(Commands);
        }
    }

    static bool Run(string[] words)
    {
        int n;
        // Walking holds the axis at -1 or 1 for N frames, then runs one frame with it back at 0. A
        // zero or negative N runs no held frames.
        if (words.Length == 3 && words[0] == "walk" && (words[1] == "left" || words[1] == "right") && int.TryParse(words[2], out n))
        {
            Input.SetAxisRaw("Horizontal", words[1] == "left" ? -1 : 1);
            Engine.Step(n);
            Input.SetAxisRaw("Horizontal", 0);
            Engine.Step();
        }
        else if (words.Length == 2 && words[0] == "shift" && Enum.TryParse(char.ToUpper(words[1][0]) + words[1].Substring(1) + "Arrow", out KeyCode key))
        {
            SceneBuilder.PressKey(key);
            SceneBuilder.Settle();
        }
        else if (words.Length == 5 && words[0] == "swipe" && float.TryParse(words[1], out float x0) && float.TryParse(words[2], out float y0)
            && float.TryParse(words[3], out float x1) && float.TryParse(words[4], out float y1))
        {
            SceneBuilder.Swipe(new Vector2(x0, y0), new Vector2(x1, y1));
            SceneBuilder.Settle();
        }
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out n))
        {
            Engine.Step(n);
        }
        else
        {
            return false;
        }
        return true;
    }

    static void Print()
    {
        Console.WriteLine("player " + GameObject.FindGameObjectWithTag("Player").transform.position);
        foreach (GameObject platform in GameObject.FindGameObjectsWithTag("Platform"))
            Console.WriteLine("platform " + platform.name + " " + platform.transform.position);
        Console.WriteLine("shifts " + counterText.text);
        Console.WriteLine("exit " + (GameObject.FindGameObjectWithTag("Exit").GetComponent<Collider2D>().isTrigger ? "open" : "closed"));
        // The result line appears only once an object named LevelCompletedDialog can be found,
        // since a null GameObject converts to false.
        if (GameObject.Find("LevelCompletedDialog"))
            Console.WriteLine("level complete: " + LevelCompleteManager.newResult + " stars, " + (LevelCompleteManager.hasMedal ? "medal" : "no medal")
                + ", +" + LevelCompleteManager.coins + " coins");
    }
}
