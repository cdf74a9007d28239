using System.Collections;

namespace Evrenia.FrameworkDAL.CustomCode.Pooling
{
    /// <summary>
    /// Hands out pooled instances of a class kept in a queue.
    /// </summary>
    public interface ISocketPool<T> where T : class
    {
        /// <summary>An instance taken from the front of the pool, or null where the pool is empty.</summary>
        T GetInstance(Queue Pool);
    }
}
