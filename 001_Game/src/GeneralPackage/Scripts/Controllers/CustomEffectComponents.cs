using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// The particle systems one effect instance is made of, gathered once when it wakes.
    /// </summary>
    public class CustomEffectComponents
    {
        public CustomEffectComponents(ParticleSystem[] particleSystems)
        {
            ParticleSystems = particleSystems;
        }

        public ParticleSystem[] ParticleSystems { get; }
    }
}
