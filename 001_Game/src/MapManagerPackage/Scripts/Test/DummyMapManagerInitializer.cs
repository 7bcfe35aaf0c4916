using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace MapManagerPackage.Scripts.Test
{
    public class DummyMapManagerInitializer : MonoBehaviour
    {
        void Awake()
        {
        }
    }
}
