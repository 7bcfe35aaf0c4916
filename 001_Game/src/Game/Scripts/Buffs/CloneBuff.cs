
namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class CloneBuff : Buff
    {
        private CloneBuffAsset _cloneBuffAsset;

        public override bool IsFinished => false;

        public override void Activate()
        {
            // Skips silently when the controller is missing, so no bonuses are applied for this
            // activation.
            if (CloneBuffController.Instance == null)
                return;

            // The clone buildings give the asset's bonuses to the clones they spawn from now on.
            foreach (var spawnCloneBuilding in CloneBuffController.Instance.SpawnCloneBuildings)
                spawnCloneBuilding.SetBuffAsset(_cloneBuffAsset);
            
            foreach (var spawnCloneByTriggerBuilding in CloneBuffController.Instance.SpawnCloneByTriggerBuildings)
                spawnCloneByTriggerBuilding.SetBuffAsset(_cloneBuffAsset);
        }

        public override void Deactivate()
        {
            // Same guard as Activate; when the controller is gone, bonuses are left in place.
            if (CloneBuffController.Instance == null)
                return;
            
            foreach (var spawnCloneBuilding in CloneBuffController.Instance.SpawnCloneBuildings)
                spawnCloneBuilding.SetBuffAsset(null);
            
            foreach (var spawnCloneByTriggerBuilding in CloneBuffController.Instance.SpawnCloneByTriggerBuildings)
                spawnCloneByTriggerBuilding.SetBuffAsset(null);
        }
    }
}
