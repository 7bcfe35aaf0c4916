using GeneralPackage.Scripts.Controllers;
using Start;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as a user does: on a fresh save (consent given, the tutorial on) or again on the same save, until
    /// the map plays.
    /// </summary>
    internal static class Launch
    {
        /// <param name="finishTutorial">Plays the tutorial a new player starts with to its end first, through its own
        /// windows, target and income point, and walks back to the start.</param>
        public static Device NewGame(bool finishTutorial = false)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            var device = Boot();
            device.Execute("tap OkButton");
            device.Execute("wait 1");
            if (finishTutorial)
                foreach (var command in new[] { "tap TutorialCloseButton", "hold 1 0 1.5", "hold 0 -1 1", "tap TutorialCloseButton", "hold 0 1 1", "hold -1 0 1.5" })
                    device.Execute(command);
            return device;
        }

        public static Device Again()
        {
            var device = Boot();
            device.Execute("wait 1");
            return device;
        }

        private static Device Boot()
        {
            Scenes.Boot();
            var device = new Device();
            device.Execute("wait 0.1");
            return device;
        }
    }
}
