using System.Collections;
using System.Collections.Generic;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Liste mit fester Höchstzahl: hält nur die neuesten Einträge (die ältesten fallen heraus).
    /// </summary>
    public class LimitedList<T> : IEnumerable<T>
    {
        private readonly Queue<T> _items;
        private readonly int _limit;

        public LimitedList(int Limit)
        {
            _limit = Limit;
            _items = new Queue<T>(Limit);
        }

        public void Add(T Item)
        {
            _items.Enqueue(Item);
            while (_items.Count > _limit)
                _items.Dequeue();
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
