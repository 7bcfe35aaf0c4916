using GeneralPackage.Scripts.Controllers;
using Start;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as a user does: on a fresh save (consent given) or again on the same save, until the map plays.
    /// </summary>
    internal static class Launch
    {
        public static Device NewGame()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            var device = Boot();
            device.Execute("tap OkButton");
            device.Execute("wait 1");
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
