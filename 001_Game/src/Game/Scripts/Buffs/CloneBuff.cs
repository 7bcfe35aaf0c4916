
namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class CloneBuff : Buff
    {
        private CloneBuffAsset CloneBuffAsset;

        public override bool IsFinished => false;

        public override void Activate()
        {
            // Skips silently when either controller is missing, so no bonuses are applied for this
            // activation.
            if (CloneBuffController.Instance == null || PlayerController.Instance == null)
                return;

            CloneHealth cloneHealth =
                (CloneHealth) PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Health);

            cloneHealth.SetBonus(true);
            
            // Percent becomes a multiplier: 25 gives 25/100 + 1 = 1.25.
            PlayerController.Instance.PlayerSettings.ChangeSpeedByBonus(CloneBuffAsset.AddMoveSpeedPercent/100 + 1);
            
            // Modifiers are keyed by field name, so Deactivate can remove exactly this entry.
            foreach (var spawnCloneBuilding in CloneBuffController.Instance.SpawnCloneBuildings)
                spawnCloneBuilding.TemporaryHandler.Add(nameof(CloneBuffAsset.AddAttackSpeedPercent), new ValueAdder(OperationType.Increase, CloneBuffAsset.AddAttackSpeedPercent));
            
            foreach (var spawnCloneByTriggerBuilding in CloneBuffController.Instance.SpawnCloneByTriggerBuildings)
                spawnCloneByTriggerBuilding.TemporaryHandler.Add(nameof(CloneBuffAsset.AddAttackSpeedPercent), new ValueAdder(OperationType.Increase, CloneBuffAsset.AddAttackSpeedPercent));

            PremiumParameter premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Weapon);
            premiumParameter.TemporaryHandler.Add(nameof(CloneBuffAsset.AddDamagePercent), new ValueAdder(OperationType.Increase, CloneBuffAsset.AddDamagePercent));
        }

        public override void Deactivate()
        {
            // Same guard as Activate; when either controller is gone, bonuses are left in place.
            if (CloneBuffController.Instance == null || PlayerController.Instance == null)
                return;
            
            CloneHealth cloneHealth =
                (CloneHealth) PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Health);

            cloneHealth.SetBonus(false);
            
            // Resets to 1 instead of dividing out the bonus, clearing any other speed bonus too.
            PlayerController.Instance.PlayerSettings.ChangeSpeedByBonus(1);
            
            foreach (var spawnCloneBuilding in CloneBuffController.Instance.SpawnCloneBuildings)
                spawnCloneBuilding.TemporaryHandler.Remove(nameof(CloneBuffAsset.AddAttackSpeedPercent));
            
            foreach (var spawnCloneByTriggerBuilding in CloneBuffController.Instance.SpawnCloneByTriggerBuildings)
                spawnCloneByTriggerBuilding.TemporaryHandler.Remove(nameof(CloneBuffAsset.AddAttackSpeedPercent));

            var premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Weapon);
            premiumParameter.TemporaryHandler.Remove(nameof(CloneBuffAsset.AddDamagePercent));
        }
    }
}
