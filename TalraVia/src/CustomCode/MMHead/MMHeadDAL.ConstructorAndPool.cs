/*
 * Part of the MMHead data access class, holding its empty default constructor and a static pool of
 * picklist DTO lists that every instance can draw on.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using TalraVia.DTO.MMHead;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.PooledObject;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region Constructors

        /// <summary>
        /// Default Consttructor
        /// </summary>
        public MMHeadDAL()
        {

        }

        #endregion Constructors

        #region pools
        /// <summary>
        /// Being static, this single pool is shared by every MMHeadDAL instance.
        /// </summary>
        private static PooledObject<List<MMHeadPicklistDTO>> PooledMMHeadPicklistDTOs = new PooledObject<List<MMHeadPicklistDTO>>(2);
        #endregion pools
    }
}
