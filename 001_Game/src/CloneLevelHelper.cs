/*
 * Gives level 0 for any armor and weapon list.
 */
using System.Collections.Generic;
using Game.Scripts.Upgrades;

public static class CloneLevelHelper
{
    public static int GetLevel(Armor armor, List<Weapon> weapons)
    {
        return 0;
    }
}
