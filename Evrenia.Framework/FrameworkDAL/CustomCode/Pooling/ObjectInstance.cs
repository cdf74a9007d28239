using System.Collections;

namespace Evrenia.FrameworkDAL.CustomCode.Pooling
{
    /// <summary>
    /// Hands out pooled instances of a class kept in a queue; the pool is locked while an
    /// instance is taken, as several wrappers share it.
    /// </summary>
    public class ObjectInstance<T> : ISocketPool<T> where T : class
    {
        public T GetInstance(Queue Pool)
        {
            if (Pool == null)
            {
                return null;
            }
            lock (Pool.SyncRoot)
            {
                return Pool.Count > 0 ? Pool.Dequeue() as T : null;
            }
        }
    }
}
