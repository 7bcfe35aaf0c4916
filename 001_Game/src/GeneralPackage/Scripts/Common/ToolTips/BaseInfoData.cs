/*
 * Holds an icon and a callback that decides whether the info can show.
 */
using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    public class BaseInfoData
    {
        public Sprite Icon;

        public Func<bool> CanShow;
    }
}
