using GeneralPackage.Scripts.Common.Utils;
using MapManagerPackage.Scripts.Conditions;

public class EnemyAbility : IGetWeight
{
    private ConditionSubscriber _conditionSubscriber;

    public EnemyAbilityData Data { get; private set; }
    public bool IsReady => _conditionSubscriber.IsReady;
    
    private void InitConditionSubscriber()
    {
        _conditionSubscriber = new ConditionSubscriber(Data.ActiveConditions);
    }
    
    public void Clear()
    {
    }

    /// <summary>
    /// Returns 0 when Data is null instead of throwing; otherwise Data.Weight.
    /// </summary>
    public float GetWeight => Data?.Weight ?? 0f;
}
