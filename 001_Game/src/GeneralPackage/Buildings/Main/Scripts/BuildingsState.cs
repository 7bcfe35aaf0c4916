/*
 * Keeps saved building states keyed by id and hands one out, creating and storing it the first
 * time an id is asked for.
 */
using System;
using System.Collections.Generic;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class BuildingsState : ISaveState
    {
        /// <summary>
        /// Made empty with the state; a loaded save brings its own.
        /// </summary>
        [SerializeReference]
        public Dictionary<string, BuildingState> BuildingPlaceStates = new Dictionary<string, BuildingState>();
        
        public T TryGetOrCreateNew<T>(string id) where T : BuildingState, new()
        {
            // An existing entry of another BuildingState subtype makes the as-cast return null.
            if (TryGet(id, out BuildingState result))
                return result as T;

            // The new state's Id is its key, so a later call with that id finds it.
            T newState = new T { Id = id };
            BuildingPlaceStates.Add(newState.Id, newState);
            return newState;
        }
        
        public bool TryGet(string id, out BuildingState result)
        {
            return BuildingPlaceStates.TryGetValue(id, out result);
        }
    }
}
