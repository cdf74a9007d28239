/*
 * Holds a template part's id, code and name, plus three byte-coded settings (type, item link type
 * and calculation method), as read-write properties. Each property stores and returns its private
 * field unchanged. No value is checked, so a caller can set any combination of the three codes.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
    public class ItemTemplatePartCriteria
    {
        private int itemtemplatepartcriteriaid;
        private string itemtemplatepartcriteriacode;
        private string itemtemplatepartcriterianame;
        /// <summary>
        /// The three byte fields each start at 0 and accept any value from 0 to 255. This class
        /// attaches no meaning to particular codes, so what each code means is not defined here.
        /// </summary>
        private byte itemtemplatepartcriteriatype;
        private byte itemtemplatepartcriteriaitemlinktype;
        private byte itemtemplatepartcriteriacalculationmethod;


        public int ItemTemplatePartCriteriaId
        {
            get { return this.itemtemplatepartcriteriaid; }
            set { this.itemtemplatepartcriteriaid = value; }
        }

        public string ItemTemplatePartCriteriaCode
        {
            get { return this.itemtemplatepartcriteriacode; }
            set { this.itemtemplatepartcriteriacode = value; }
        }

        public string ItemTemplatePartCriteriaName
        {
            get { return this.itemtemplatepartcriterianame; }
            set { this.itemtemplatepartcriterianame = value; }
        }

        public byte ItemTemplatePartCriteriaType
        {
            get { return this.itemtemplatepartcriteriatype; }
            set { this.itemtemplatepartcriteriatype = value; }
        }

        public byte ItemTemplatePartCriteriaItemLinkType
        {
            get { return this.itemtemplatepartcriteriaitemlinktype; }
            set { this.itemtemplatepartcriteriaitemlinktype = value; }
        }

        public byte ItemTemplatePartCriteriaCalculationMethod
        {
            get { return this.itemtemplatepartcriteriacalculationmethod; }
            set { this.itemtemplatepartcriteriacalculationmethod = value; }
        }
    }
}
