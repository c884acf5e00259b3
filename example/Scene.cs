using System;
using UnityEngine;

/// <summary>
/// A scene run by the host: `wait SECONDS` runs frames of 1/60 s and prints the screen, `key
/// NAME` presses a KeyCode, `down` and `up` press and release the left mouse button, all for
/// the next frame.
/// </summary>
public abstract class Scene
{
    public virtual void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Host.Run(float.Parse(words[1]));
                Console.WriteLine($"-- {Time.time:0.00} s --");
                Print();
                break;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "down":
                Host.MouseDown();
                break;
            case "up":
                Host.MouseUp();
                break;
            default:
                Console.WriteLine("(unknown command " + words[0] + ")");
                break;
        }
    }

    protected abstract void Print();
}
