using Game.Scripts.Clone.AI.ActionResolvers;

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

            // Only DefaultClone and Asp have resolvers; any other type yields null, which
            // SetResolver stores as is.
            if (data.EnemyData.Type == CloneEnemyType.DefaultClone)
                return new DefaultCloneActionResolver(unitAI);
            else if (data.EnemyData.Type == CloneEnemyType.Asp)
                return new AspCloneActionResolver(unitAI);

            return null;
        }
    }
}
