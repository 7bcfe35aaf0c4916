/*
 * Serializable pair of Armor values: a default view and a big view.
 */
using System;
using Game.Scripts.Upgrades;

[Serializable]
public class EnemyViewData
{
    public Armor DefaultView;
    public Armor BigView;
}
