/*
 * Maps a device by its id, code and name. TAction refers to it as an object rather than an id, and
 * its properties are virtual for NHibernate proxies.
 */
using System;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A device an action was entered from.
    /// </summary>
    [Serializable]
    public class Device
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }

        #endregion
    }
}
