
/*
 * Base for a unit's AI abilities: each reads its unit through the AI passed to Init, and counts
 * one cooldown down until it reaches zero.
 */
namespace Game.Scripts.Clone.AI.Abilities
{
    public abstract class Ability
    {
        protected AbilityUnitAI _context;
        protected float _cooldown;

        protected IAbilityUnitData Data => _context.Data;
        protected AbstractEnemyData EnemyData => Data.EnemyData;

        /// <summary>
        /// Gives the ability the AI it runs in, through which it reads its unit.
        /// </summary>
        public void Init(AbilityUnitAI context)
        {
            _context = context;
        }

        public abstract bool IsAvailable();
        public abstract bool IsPlay();
        public virtual void Prepare() { }
        /// <summary>
        /// Ready at zero or below; the cooldown can go negative, since DoUpdateCooldown subtracts
        /// with no floor.
        /// </summary>
        protected bool IsReadyToUse() => _cooldown <= 0;
        public void DoUpdateCooldown(float delta) { _cooldown -= delta; }
        public abstract void Play();
        public abstract void DoUpdate(float delta);
        public virtual void Clear(bool onDestroy) { }
    }
}
