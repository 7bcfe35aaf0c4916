using UnityEngine;

namespace Assets.Scripts.Water
{
    /// <summary>
    /// The water's property setter, placed on the water object and assigned to a WaterArea in the
    /// Inspector.
    /// </summary>
    public class WaterPropertyBlockSetter : MonoBehaviour
    {
    }
}
