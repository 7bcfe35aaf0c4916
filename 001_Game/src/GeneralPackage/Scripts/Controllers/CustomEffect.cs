using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Effect object that plays its particle systems whenever it is switched on and switches itself
    /// off when its lifetime runs out, so a pooled effect can be taken again.
    /// </summary>
    public class CustomEffect : MonoBehaviour
    {
        [SerializeField] private float _lifetime;

        private CustomEffectComponents _components;
        private Transform _holder;
        private Vector3 _holderOffset;
        private float _timeLeft;

        /// <summary>
        /// Makes a new instance of the data's effect under the data's parent and plays it at the
        /// position.
        /// </summary>
        public static CustomEffect Create(CustomEffectData data, Vector3 position, out CustomEffectComponents components)
        {
            var effect = Instantiate(data.Effect, data.Parent);
            effect.Play(position);

            components = effect._components;
            return effect;
        }

        private void Awake()
        {
            _components = new CustomEffectComponents(GetComponentsInChildren<ParticleSystem>(true));
        }

        private void OnEnable()
        {
            Play();
        }

        public void Init(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// Restarts the particle systems and the full lifetime.
        /// </summary>
        public void Play()
        {
            _timeLeft = _lifetime;

            foreach (var particleSystem in _components.ParticleSystems)
            {
                particleSystem.Play();
            }
        }

        public void Play(Vector3 position)
        {
            Init(position);
            Play();
        }

        /// <summary>
        /// Lengthens the current run, e.g. 2 more seconds on a lifetime of 1 ends it after 3.
        /// </summary>
        public void AddLifetime(float time)
        {
            _timeLeft += time;
        }

        /// <summary>
        /// The effect keeps its current offset from the holder while the holder moves.
        /// </summary>
        public void SetHolder(Transform holder)
        {
            _holder = holder;
            _holderOffset = transform.position - holder.position;
        }

        /// <summary>
        /// Stops the particle systems and switches the effect off.
        /// </summary>
        public void Stop()
        {
            foreach (var particleSystem in _components.ParticleSystems)
            {
                particleSystem.Stop();
            }

            gameObject.SetActive(false);
        }

        private void Update()
        {
            _timeLeft -= Time.deltaTime;

            if (_timeLeft <= 0)
                Stop();
        }

        private void LateUpdate()
        {
            if (_holder != null)
                transform.position = _holder.position + _holderOffset;
        }
    }
}
