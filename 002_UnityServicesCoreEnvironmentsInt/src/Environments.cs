/*
 * Stores one string as the Current value of IEnvironments, readable by any caller but settable
 * only within the assembly.
 */
using Unity.Services.Core.Environments.Internal;
using Unity.Services.Core.Internal;

namespace Unity.Services.Core.Environments.Internal
{
    class Environments : IEnvironments, IServiceComponent
    {
        /// <summary>
        /// Stays null until code in the same assembly sets Current.
        /// </summary>
        string m_Current;

        public string Current
        {
            get => m_Current;
            internal set => m_Current = value;
        }
    }
}
