using System;
using UnityEngine;

/// <summary>
/// The start: registers the game's two scenes and runs the player from Splash on typed commands.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        RegisterScenes();
        Player.Run("Splash", Console.In, Console.Out);
    }

    public static void RegisterScenes()
    {
    }
}
