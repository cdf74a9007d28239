using System.Text;
using Microsoft.Extensions.ObjectPool;

namespace Evrenia.FrameworkDAL.CustomCode.StringPoolClass
{
    /// <summary>
    /// One pool of string builders for the process: Get takes a builder, Return clears it and
    /// gives it back for the next caller.
    /// </summary>
    public static class StringPool
    {
        public static readonly ObjectPool<StringBuilder> Pool = new DefaultObjectPoolProvider().CreateStringBuilderPool();
    }
}
