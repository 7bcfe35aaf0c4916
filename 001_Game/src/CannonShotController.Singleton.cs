using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.UI.ResourceCounter;

/// <summary>
/// Singleton base class gives one shared instance reachable from other scripts.
/// </summary>
public partial class CannonShotController : Singleton<CannonShotController>
{
}
