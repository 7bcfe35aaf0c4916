/*
 * A singleton gear UI whose visibility is set through the static Set. Set shows or hides the
 * instance when it is awake and always tells OnCogSet listeners.
 */
using GeneralPackage.Scripts.Common.Singleton;

namespace MapManagerPackage.Scripts.UI
{
    public class UICog : Singleton<UICog>
    {
        public delegate void OnCogSetDelegate(bool set);

        public static OnCogSetDelegate OnCogSet;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public static void Set(bool enable)
        {
            // With no awake instance, only the listeners hear the change.
            if (IsAwake)
            {
                if (enable)
                    Instance.Show();
                else
                    Instance.Hide();
            }

            OnCogSet?.Invoke(enable);
        }

        public static void Remove()
        {
            CloseIfAwaken();
        }
    }
}
