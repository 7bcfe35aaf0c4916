/*
 * A generic List that also stores a current index into its items, exposed through CurrentIndex
 * next to its navigation properties.
 */
using System.Collections.Generic;

namespace Game.Scripts.Clone.AI
{
    public class CycleNavigationList<T> : List<T>
    {
        private int _currentIndex;

        public int CurrentIndex
        {
            get => _currentIndex;
            set
            {
                
            }
        }
        
        public T MoveNext => default;

        public T MovePrevious => default;

        public T Current => default;

        public T CurrentAndMoveNext => default;
    }
}
