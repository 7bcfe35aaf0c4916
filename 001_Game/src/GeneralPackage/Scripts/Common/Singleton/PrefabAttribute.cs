/*
 * Names the Resources prefab that Factory loads for a class; subclasses inherit it unless they
 * declare their own.
 */
using System;

namespace GeneralPackage.Scripts.Common.Singleton
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PrefabAttribute : Attribute
    {
        private string _name;

        public PrefabAttribute(string name)
        {
            _name = name;
        }

        public string Name => _name;
    }
}
