namespace Game.Scripts.Clone.AI.Datas
{
    /// <summary>
    /// How strongly a unit holds on to the enemy it picked; a lower priority does not replace a
    /// higher one.
    /// </summary>
    public enum TargetFilterableUnitPriority
    {
        Default,
    }
}
