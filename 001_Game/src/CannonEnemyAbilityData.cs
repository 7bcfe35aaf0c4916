/*
 * Field-less ability data; EnemyAbility.Use answers it by starting a CannonShotController shot.
 */
using System;

[Serializable]
public class CannonEnemyAbilityData : EnemyAbilityData
{
    public override EnemyAbilityDataType Type => EnemyAbilityDataType.Cannon;
}
