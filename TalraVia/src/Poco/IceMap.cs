using System;

namespace TalraVia.Poco
{
    /// <summary>
    /// An import map: the named mapping of the columns of an imported file to the fields they fill
    /// (read by the item import of MMBAL).
    /// </summary>
    [Serializable]
    public class IceMap
    {
        private int id;
        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private string code;
        public virtual string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        private string name;
        public virtual string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }

    /// <summary>
    /// One column of an import map: the source field of the file and the destination field it
    /// fills, with its value and data types.
    /// </summary>
    [Serializable]
    public class IceMapDetails
    {
        private int id;
        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private IceMap icemap;
        public virtual IceMap IceMap
        {
            get { return this.icemap; }
            set { this.icemap = value; }
        }
        private string sourcefieldname;
        public virtual string SourceFieldName
        {
            get { return this.sourcefieldname; }
            set { this.sourcefieldname = value; }
        }
        private string destinationfieldname;
        public virtual string DestinationFieldName
        {
            get { return this.destinationfieldname; }
            set { this.destinationfieldname = value; }
        }
        private byte valuetype;
        public virtual byte ValueType
        {
            get { return this.valuetype; }
            set { this.valuetype = value; }
        }
        private byte datatype;
        public virtual byte DataType
        {
            get { return this.datatype; }
            set { this.datatype = value; }
        }
    }
}
