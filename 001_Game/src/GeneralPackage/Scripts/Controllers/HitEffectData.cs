/*
 * Plain holder pairing a Transform point with a CustomEffect.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public class HitEffectData
    {
        public Transform Point;

        public CustomEffect Effect;
    }
}
