using System.Collections.Generic;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// The enemy sides shown at the start of a match, and which side of the arena the player starts on.
    /// </summary>
    public class StartBaseInfoController : Singleton<StartBaseInfoController>
    {
        [SerializeField] private List<EnemySideData> _enemySideDatas;
        [SerializeField] private bool _isPlayerLeft;

        public List<EnemySideData> EnemySideDatas => _enemySideDatas;
        public bool IsPlayerLeft => _isPlayerLeft;
    }
}
