using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved tutorial progress; a new save starts inside the tutorial.
    /// </summary>
    [Serializable]
    public class TutorialState : ISaveState
    {
        public bool IsTutorial = true;
    }
}
