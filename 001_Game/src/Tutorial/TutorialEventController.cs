/*
 * Global static event: NotifyOnTutorialEvent invokes every handler attached to OnTutorialEvent, if
 * any.
 */
using System;

namespace Tutorial
{
    public static class TutorialEventController
    {
        public static Action OnTutorialEvent;
        
        public static void NotifyOnTutorialEvent()
        {
            OnTutorialEvent?.Invoke();
        }
    }
}
