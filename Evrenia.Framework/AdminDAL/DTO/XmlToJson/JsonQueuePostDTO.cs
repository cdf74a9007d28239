using System;

namespace Evrenia.AdminDAL.DTO.XmlToJson
{
    /// <summary>
    /// A message on the import queue: the entity the data is for and the data as JSON.
    /// </summary>
    public class JsonQueuePostDTO
    {
        #region Private Variables

        private int entityid;
        private string data;
        #endregion

        #region Public Properties

        /// <summary>
        /// Id of the entity (item category, subcategory, ...) whose service takes the data.
        /// </summary>
        public int EntityId { get { return entityid; } set { entityid = value; } }
        /// <summary>
        /// The entity's DTO serialized as JSON.
        /// </summary>
        public string Data { get { return data; } set { data = value; } }
        #endregion
    }
}
