/*
 * Lends one CommonFunctionFrameDAL from a process-wide object pool for the life of each wrapper.
 * The field initializer takes the instance when the wrapper is constructed. Every forwarding
 * member reaches it through the Common property, and Dispose hands it back once. After Dispose,
 * the members throw ObjectDisposedException, so use belongs inside a using block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// A CommonFunctionFrameDAL taken from a pool of the process for the time of a call; Dispose
    /// gives it back. The members work as those of CommonFunctionFrameDAL.
    /// </summary>
    public class PooledCommonFunctionFrameDAL : IDisposable
    {
        /// <summary>
        /// Shared by all wrappers in the process. The default provider's pool creates a
        /// CommonFunctionFrameDAL with its parameterless constructor when the pool is empty, and
        /// keeps returned instances for reuse, so state left in one instance can reach the next
        /// borrower.
        /// </summary>
        static readonly ObjectPool<CommonFunctionFrameDAL> pool = new DefaultObjectPoolProvider().Create<CommonFunctionFrameDAL>();
        /// <summary>
        /// Taken at construction, not on first use. A wrapper that is never disposed never gives
        /// its instance back, and the pool then creates new ones for later callers.
        /// </summary>
        CommonFunctionFrameDAL common = pool.Get();

        public string SerializeJson<T>(T Value) { return Common.SerializeJson(Value); }
        public string SerializeJosn(object Value) { return Common.SerializeJosn(Value); }
        public string ReadValueFromCommonConfig(string Key) { return Common.ReadValueFromCommonConfig(Key); }
        public T GenericConversionPocoToDTo<T>(object Poco) { return Common.GenericConversionPocoToDTo<T>(Poco); }
        public List<T> GenericConversionPocoListToDToList<T>(IEnumerable PocoList) { return Common.GenericConversionPocoListToDToList<T>(PocoList); }
        public List<T> GenericConversionPocoListToPicklist<T>(IEnumerable PocoList) { return Common.GenericConversionPocoListToPicklist<T>(PocoList); }
        public T GenericConversionDToToPoco<T>(object DTO) { return Common.GenericConversionDToToPoco<T>(DTO); }
        public string ChangedByNamedParam(string Query, string[] Names, object[] Values) { return Common.ChangedByNamedParam(Query, Names, Values); }
        public int PostEventTrigger(object DTO, int EventTypeId, DTO.Login.LoginDTO LoginDTO, int ObjectHeaderId = -1, int ObjectId = -1, int ObjectTypeId = -1) { return Common.PostEventTrigger(DTO, EventTypeId, LoginDTO, ObjectHeaderId, ObjectId, ObjectTypeId); }
        public string GZipCompress(string Text) { return Common.GZipCompress(Text); }

        CommonFunctionFrameDAL Common
        {
            get
            {
                // Null only after Dispose, so every forwarding member reports use after Dispose as
                // ObjectDisposedException rather than a NullReferenceException.
                if (common == null)
                {
                    throw new ObjectDisposedException(nameof(PooledCommonFunctionFrameDAL));
                }
                return common;
            }
        }

        public void Dispose()
        {
            if (common != null)
            {
                pool.Return(common);
                // Clearing the field makes a second Dispose do nothing, so one instance is never
                // returned twice and handed to two borrowers at once.
                common = null;
            }
        }
    }
}
