/*
 * Describes an attribute type as a simple StandardFrame record with an id, a code, a name and
 * remarks, each a private field behind a virtual get/set property with no validation.
 */
namespace TalraVia.Poco
{
    using Evrenia.FrameworkDAL.Poco.Base;

    public class AttributeType : StandardFrame
    {
        private int id;
        private string code;
        private string name;
        private string remarks;

        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Code and Name are unchecked strings, so null or duplicate values are stored as given.
        /// </summary>
        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
    }
}
