using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// The name a boss prefab shows, set on the prefab.
    /// </summary>
    public class BossName : MonoBehaviour
    {
        [SerializeField] private string _nameOfBoss;

        public string NameOfBoss => _nameOfBoss;
    }
}
