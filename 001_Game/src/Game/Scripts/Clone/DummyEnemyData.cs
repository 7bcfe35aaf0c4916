/*
 * Enemy data that stores whatever enemy is set, yet always reports having none.
 */
using Game.Scripts.Clone.AI;

namespace Game.Scripts.Clone
{
    public class DummyEnemyData : AbstractEnemyData
    {
        public override bool HasEnemy() => false;

        public override void SetEnemy(ITargetData enemy)
        {
            Enemy = enemy;
        }
    }
}
