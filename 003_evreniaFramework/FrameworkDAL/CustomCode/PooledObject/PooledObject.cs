using Microsoft.Extensions.ObjectPool;

namespace Evrenia.FrameworkDAL.CustomCode.PooledObject
{
    /// <summary>
    /// A pool of reusable objects of one type that keeps at most the given number of them
    /// between uses.
    /// </summary>
    public class PooledObject<T> where T : class, new()
    {
        public ObjectPool<T> Pool { get; private set; }

        public PooledObject(int MaximumRetained)
        {
            Pool = new DefaultObjectPool<T>(new DefaultPooledObjectPolicy<T>(), MaximumRetained);
        }
    }
}
