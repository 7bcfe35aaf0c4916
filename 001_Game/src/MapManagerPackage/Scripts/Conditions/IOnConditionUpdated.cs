using System;

namespace MapManagerPackage.Scripts.Conditions
{
    /// <summary>
    /// A condition that reports its own changes; the subscriber tracking it sets the callback.
    /// </summary>
    public interface IOnConditionUpdated
    {
        Action ConditionUpdated { get; set; }
    }
}
