namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Unit data for clone enemies, adding movement, animation and the chosen resolver.
    /// </summary>
    public class UnitAIData : UnitData
    {
        public MoveAgent MoveAgent => _moveAgent;
        public IAnimatorHolder AnimatorHolder => _animatorHolder;
        public UnitActionResolver Resolver => _resolver;
        public CloneEnemyData CloneEnemyData => _cloneEnemyData;

        public override AbstractEnemyData EnemyData => _cloneEnemyData;

        private MoveAgent _moveAgent;
        private IAnimatorHolder _animatorHolder;
        private UnitActionResolver _resolver;

        private readonly CloneEnemyData _cloneEnemyData;

        public void SetResolver(UnitActionResolver resolver)
        {
            _resolver = resolver;
        }

        /// <summary>
        /// GetNearestEnemy here always returns null, so this is always false.
        /// </summary>
        public bool IsNearEnemy()
        {
            return GetNearestEnemy() != null;
        }

        public override ITargetData GetNearestEnemy()
        {
            return default;
        }
    }
}
