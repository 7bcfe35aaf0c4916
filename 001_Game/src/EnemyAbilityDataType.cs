/// <summary>
/// Tags ability data as None, Buff, Clone or Cannon.
/// </summary>
public enum EnemyAbilityDataType
{
    None,
    Buff,
    Clone,
    Cannon
}
