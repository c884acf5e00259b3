/*
 * Builds the two DOTween demo scenes. Each factory adds the demo component to a new object, gives
 * it fresh cubes placed on the x axis, and keeps those cubes so Print can list their position,
 * rotation and scale after each wait.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes of the two DOTween demos: the demo script on an object, and the objects it moves.
/// </summary>
public class DemoScene : Scene
{
    private readonly Transform[] moved;

    private DemoScene(params Transform[] moved)
    {
        this.moved = moved;
    }

    private static Transform Cube(string name, float x)
    {
        var cube = new GameObject(name).transform;
        cube.position = new Vector3(x, 0, 0);
        return cube;
    }

    public static DemoScene Basics()
    {
        var basics = new GameObject("Basics").AddComponent<Basics>();
        basics.cubeA = Cube("cubeA", -2);
        basics.cubeB = Cube("cubeB", 2);
        // Only the cubes are kept for printing; the object holding the demo script is not
        // reported.
        return new DemoScene(basics.cubeA, basics.cubeB);
    }

    public static DemoScene Sequences()
    {
        var sequences = new GameObject("Sequences").AddComponent<Sequences>();
        sequences.target = Cube("target", 0);
        return new DemoScene(sequences.target);
    }

    protected override void Print()
    {
        foreach (var t in moved)
        {
            Console.WriteLine($"{t.name}: position {t.position} rotation {t.eulerAngles} scale {t.localScale}");
        }
    }
}
