/*
 * Exposes an inspector-set player checker and the transform a tutorial arrow points at.
 */
using UnityEngine;

public class GoToTarget : MonoBehaviour
{
    [SerializeField] private PlayerChecker _playerChecker;

    [SerializeField] private Transform _tutorialArrowTarget;

    public Transform TutorialArrowTarget => _tutorialArrowTarget;
    public PlayerChecker PlayerChecker => _playerChecker;
}
