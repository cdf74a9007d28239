using System.Collections.Concurrent;

namespace Evrenia.FrameworkDAL.CustomCode.PooledObject
{
    /// <summary>
    /// A pool of reusable objects of one type that keeps at most the given number of them
    /// between uses: Get takes a kept one or a new one, Release gives one back.
    /// </summary>
    public class PooledObject<T> where T : class, new()
    {
        private readonly ConcurrentBag<T> kept = new ConcurrentBag<T>();
        private readonly int maximumRetained;

        public PooledObject(int MaximumRetained)
        {
            maximumRetained = MaximumRetained;
        }

        public T Get()
        {
            T item;
            return kept.TryTake(out item) ? item : new T();
        }

        /// <summary>Keeps the object for a later Get, unless the pool is full or it is null.</summary>
        public void Release(T Item)
        {
            if (Item != null && kept.Count < maximumRetained)
            {
                kept.Add(Item);
            }
        }

        /// <summary>The number of objects the pool keeps now.</summary>
        public int getCount()
        {
            return kept.Count;
        }
    }
}
