using System;
using UnityEngine;

/// <summary>
/// Starts the game at build index 0 and reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
            Console.WriteLine("== scene " + scene.buildIndex + " " + scene.name + " loaded ==");
        Engine.Start();

        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
    }
}
