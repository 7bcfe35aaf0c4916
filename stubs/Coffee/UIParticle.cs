// Stand-in for Coffee.UIExtensions (UIParticle): a UI graphic that plays the particle systems under it at a scale.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIParticle : MaskableGraphic
    {
        [SerializeField] private float m_Scale = 10;

        public float scale { get => m_Scale; set => m_Scale = value; }

        /// <summary>Plays every particle system on this object and under it.</summary>
        public void Play()
        {
            foreach (var particles in GetComponentsInChildren<ParticleSystem>(true)) particles.Play(false);
        }
    }
}
