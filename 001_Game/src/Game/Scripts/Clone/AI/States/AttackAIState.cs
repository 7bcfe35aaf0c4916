using System;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class AttackAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.Attack;

        /// <summary>
        /// Snaps to the resolver's position, then faces it and stops the agent; non-red units
        /// immediately leave for Run.
        /// </summary>
        public override void Start()
        {
            var transform = Data.MoveAgent.transform;
            transform.position = Data.Resolver.GetNextPosition();
            
            Data.AnimatorHolder.OnAttackAnimEvent = OnAttackAnim;
            Data.AnimatorHolder.OnEndAttackAnimEvent = OnEndAttackAnim;

            UpdateRotation();
            StopMove();

            if (!Data.CloneSide.IsRedSide())
                _context.ChangeState(UnitActionType.Run);
            else
            {
                // Red units head for the first point of the current blue patrol path; with no blue
                // path data they stay stopped.
                var bluePathData = Data.CloneEnemyData.MoveBehavior.BlueSidePatrolPathData;
                
                if(bluePathData == null)
                    return;
                
                // Throws if the current path has no points.
                var pos = bluePathData.PatrolPathDataSelector.GetCurrentPatrolPathData.Points[0]
                    .Position;
                
                Data.MoveAgent.Agent.SetDestination(pos);
            }
        }

        public override void DoUpdate(float delta)
        {
            // For base targets the state ends once the target is dying; otherwise attacking
            // continues below.
            if (Data.CloneTargetType.IsBase())
                if (!TryEnd())
                    return;

            var resolver = Data.Resolver;

            if (Data.CloneSide.IsRedSide())
            {
                var bluePathData = Data.CloneEnemyData.MoveBehavior.BlueSidePatrolPathData;
                
                if(bluePathData == null)
                    return;
                
                var currentPos = bluePathData.PatrolPathDataSelector.GetCurrentPatrolPathData.Points[0]
                    .Position;
                
                var pos = resolver.GetNextPosition();
                
                // Velocity is set directly each frame toward the path's first point at full agent
                // speed, bypassing the path the agent would compute.
                var dir = (currentPos - pos).normalized;
                
                var desiredVelocity = dir * _context.Data.MoveAgent.Agent.speed;

                _context.Data.MoveAgent.Agent.velocity = desiredVelocity;
            }

            UpdateRotation();
            _context.Data.AnimatorHolder.DoUpdate();
        }

        /// <summary>
        /// Animation events can arrive after a state switch, so they are ignored unless Attack is
        /// current.
        /// </summary>
        private void OnAttackAnim()
        {
            if (!_context.CurrentActionType.IsAttack())
                return;

            if (Data.CloneTargetType.IsBase())
                return;

            bool isRedSide = Data.CloneSide == CloneSide.Red;

            // Red units get an orange tint during the attack and blue ones blue.
            foreach (var modelRenderer in Data.CloneEnemyData.WeaponsHolder.ModelRenderers)
            {
                if (isRedSide)
                    modelRenderer.material.SetColor("_Base_Color", new Color(1, 0.4f, 0f, 1));
                else
                    modelRenderer.material.SetColor("_Base_Color", Color.blue);

                modelRenderer.material.SetColor("_BumpScale", new Color(0f, 0.02f, 0.949f, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(9.188f, 0.911f, 0.017f, 0.255f));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(1, 1, 1, 1));

                modelRenderer.material.SetFloat("_Metallic", 0);
            }

            foreach (var attackEffect in Data.CloneEnemyData.AttackModelEffects)
            {
                // Each attack effect must implement IStartable, otherwise the cast gives null and
                // Start throws.
                var effect = attackEffect as IStartable;
                effect.Start();
            }
        }

        /// <summary>
        /// Sets the opposite side's tint to the one used at the attack hit.
        /// </summary>
        private void OnEndAttackAnim()
        {
            if (!_context.CurrentActionType.IsAttack())
                return;

            if (Data.CloneTargetType.IsBase())
                return;

            bool isRedSide = Data.CloneSide == CloneSide.Red;

            foreach (var modelRenderer in Data.CloneEnemyData.WeaponsHolder.ModelRenderers)
            {
                if (!isRedSide)
                    modelRenderer.material.SetColor("_Base_Color", new Color(1, 0.4f, 0f, 1));
                else
                    modelRenderer.material.SetColor("_Base_Color", Color.blue);
                
                modelRenderer.material.SetColor("_BumpScale", new Color(0f, 0.02f, 0.949f, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(9.188f, 0.911f, 0.017f, 0.255f));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(1, 1, 1, 1));

                modelRenderer.material.SetFloat("_Metallic", 0);
            }
        }

        /// <summary>
        /// Returns false after switching to Run when the target is dying, so the caller stops this
        /// frame's update.
        /// </summary>
        private bool TryEnd()
        {
            var targetData = Data.CloneTargetType.GetTarget();

            if (targetData.Health.IsDying)
            {
                Data.AnimatorHolder.SetMoveMagnitude(0);
                Data.AnimatorHolder.SetAttack(false);

                _context.ChangeState(UnitActionType.Run);
                return false;
            }

            return true;
        }

        private void UpdateRotation()
        {
            var point = Data.Resolver.GetNextPosition();

            var direction = point - Data.MoveAgent.transform.position;
            // Height is flattened so the unit only turns around the vertical axis.
            direction.y = 0;

            // A zero vector cannot give a look rotation, so rotation is kept when already at the
            // point.
            if (direction != Vector3.zero)
                Data.MoveAgent.transform.rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>
        /// Unhooks animation callbacks so late events cannot reach this state after leaving it.
        /// </summary>
        public override void End()
        {
            _context.OnAttackAnim = null;
            _context.OnEndAttackAnim = null;

            Data.AnimatorHolder.OnAttackAnimEvent = null;
            Data.AnimatorHolder.OnEndAttackAnimEvent = null;
        }

        /// <summary>
        /// Restores weapon material values to their non-attack settings when the unit is reset.
        /// </summary>
        public override void Clear()
        {
            foreach (var modelRenderer in Data.CloneEnemyData.WeaponsHolder.ModelRenderers)
            {
                modelRenderer.material.SetColor("_Base_Color", new Color(1, 1, 1, 1));
                modelRenderer.material.SetColor("_BumpScale", new Color(0, 1, 0, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(0, 1, 0, 0));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(0, 1, 0, 1));

                modelRenderer.material.SetFloat("_Metallic", 1);
            }
        }
    }
}
