namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Maps an enemy type to the resolver that drives its decisions.
    /// </summary>
    public static class UnitActionFactory
    {
        public static UnitActionResolver GetResolver(UnitAI unitAI)
        {
            var data = unitAI.Data;

            // Only clones have resolvers, a miner's or an attacker's by its target; any other type
            // yields null, which SetResolver stores as is.
            if (data.EnemyData is CloneEnemyData && data.CloneTargetType == CloneTargetType.MiningObject)
                return new MiningActionResolver(unitAI);
            else if (data.EnemyData is CloneEnemyData)
                return new AttackActionResolver(unitAI);

            return null;
        }
    }
}
