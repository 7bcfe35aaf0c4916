using UnityEngine;

namespace Game.Scripts.Upgrades
{
    /// <summary>
    /// Armour a unit wears: a look put under the unit's armour parent, and the health it gives.
    /// </summary>
    public class Armor : MonoBehaviour
    {
        [SerializeField] private float _maxHp;

        public float MaxHp => _maxHp;
    }
}
