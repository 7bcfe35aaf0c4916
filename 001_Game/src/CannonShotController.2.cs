using Assembly_CSharp.CannonShot.Scripts;
using Assembly_CSharp.CannonShot.Scripts.Controllers.ShowStackViewLogic;
using Assembly_CSharp.CannonShot.Scripts.EnergyViewCannonPackage;
using Assembly_CSharp.CannonShot.Scripts.Helpers;
using ComplexJoysticksPackage.Scripts.JoystickActions.CannonLauncher;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.ForSceneData.Scripts.DynamicJoystickControllers;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.ForSceneData.Scripts;
using GeneralPackage.Scripts.UI.ResourceCounter;
using GeneralPackage.Scripts.Wallet;
using ModestTree;
using UnityEngine;
using Zenject;

/// <summary>
/// Singleton base class gives one shared instance reachable from other scripts.
/// </summary>
public class CannonShotController : Singleton<CannonShotController>
{
}
