using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Gives access to the project's configuration assets set on the scene object.
    /// </summary>
    public class ConfigsController : Singleton<ConfigsController>
    {
        [SerializeField] private ProjectConfigAsset _unlocalizedProject;

        public ProjectConfigAsset UnlocalizedProject => _unlocalizedProject;
    }
}
