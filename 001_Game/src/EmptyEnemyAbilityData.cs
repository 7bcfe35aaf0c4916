using System;

[Serializable]
public class EmptyEnemyAbilityData : EnemyAbilityData
{
    /// <summary>
    /// No fields of its own; Type None is its only difference.
    /// </summary>
    public override EnemyAbilityDataType Type => EnemyAbilityDataType.None;
}
