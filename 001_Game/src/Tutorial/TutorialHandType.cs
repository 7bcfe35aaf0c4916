/*
 * Tutorial hand hint kinds; None is zero, the default value.
 */
namespace Tutorial
{
    public enum TutorialHandType
    {
        None = 0,
        BuyCloneSpawnBuilding = 1,
        LEFT_BOTTOM_CLICK = 2,
        RIGHT_BOTTOM_CLICK = 3,
        RIGHT_CENTER = 4,
    }
}
