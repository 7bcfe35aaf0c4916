/*
 * Names three building save modes, None, Always and Match, with fixed numbers.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    public enum SaveBuildingType
    {
        None = 0,
        Always = 1,
        Match = 2
    }
}
