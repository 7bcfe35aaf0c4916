/*
 * Wraps one ability's data with a ConditionSubscriber built from its ActiveConditions and exposes
 * readiness and a weight for weighted picking. Use dispatches on the data's runtime type, and
 * Clear releases the subscriber.
 */
using GeneralPackage.Scripts.Common.Utils;
using MapManagerPackage.Scripts.Conditions;

public class EnemyAbility : IGetWeight
{
    private ConditionSubscriber _conditionSubscriber;

    public EnemyAbilityData Data { get; private set; }
    public bool IsReady => _conditionSubscriber.IsReady;
    
    public EnemyAbility(EnemyAbilityData data)
    {
        Data = data;
        InitConditionSubscriber();
    }

    /// <summary>
    /// Carries out the ability for the brain's side; an empty ability does nothing.
    /// </summary>
    public void Use(EnemyBrain brain)
    {
        switch (Data)
        {
            case BigCloneEnemyAbilityData bigCloneData:
                brain.SpawnBigClone(bigCloneData);
                break;
            case BuffEnemyAbilityData buffData:
                brain.AddBuff(buffData.BuffAsset);
                break;
            // The shot fires for the brain's side, and the returned coroutine is not kept.
            case CannonEnemyAbilityData:
                CannonShotController.Instance.Play(brain.CloneSide);
                break;
        }
    }
    
    private void InitConditionSubscriber()
    {
        // This is built once from the constructor, so Data must not be null here.
        _conditionSubscriber = new ConditionSubscriber(Data.ActiveConditions);
    }
    
    public void Clear()
    {
        _conditionSubscriber.Clear();
    }

    /// <summary>
    /// Null data gives a weight of 0.
    /// </summary>
    public float GetWeight => Data?.Weight ?? 0f;
}
