using System;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The start: does what the Unity player does (runs the game's start-up methods, loads the first scene, runs
    /// frames) and stands in for the device, taking its commands on standard input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Boot();
            var device = new Device();
            Console.WriteLine($"Started in scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}. Commands: {Device.Help}");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line)) continue;
                var answer = device.Execute(line);
                if (answer is null) break;
                if (answer.Length > 0) Console.WriteLine(answer);
            }
            Host.Quit();
        }
    }
}
