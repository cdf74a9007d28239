using System;

namespace Evrenia.FrameworkDAL.Poco.AddOnField
{
    /// <summary>
    /// An add-on field: a user-defined field of an entity.
    /// </summary>
    [Serializable]
    public class AddOnField
    {
        #region Fields
        private int id;
        private string fieldname;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>The column that holds the field's value (MADDONFIELD.FIELDNAME).</summary>
        public virtual string FieldName { get { return fieldname; } set { fieldname = value; } }
        #endregion
    }
}
