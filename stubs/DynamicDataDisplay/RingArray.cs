// Stand-in for DynamicDataDisplay's RingArray (the library is not served by any registry here):
// keeps the last Capacity items, dropping the oldest, and reports each change.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Research.DynamicDataDisplay.Common
{
    public class RingArray<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private readonly Queue<T> items = new Queue<T>();

        public RingArray(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; }

        public int Count => items.Count;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void Add(T item)
        {
            items.Enqueue(item);
            while (items.Count > Capacity)
            {
                items.Dequeue();
            }
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
