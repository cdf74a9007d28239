/*
 * Holds one parameter value attached to a BOM line, naming the parameter by id, code and name and
 * recording its type, input type and value. A value can be carried both as a number in
 * ItemTemplateBOMDetailParameterParameterValue and as text in
 * ItemTemplateBOMDetailParameterParameterTextValue. The two are independent fields, and neither is
 * derived from the other.
 */
namespace TalraVia.DTO.ItemTemplate
{
    public class ItemTemplateBOMDetailParameterDTO
    {
        #region Members
        private int itemtemplatebomdetailparameterid;
        /// <summary>
        /// Back-reference to the owning BOM line's id, kept as a plain int. The containing
        /// ItemTemplateBOMDetailDTO does not set it.
        /// </summary>
        private int itemtemplatebomdetailid;
        private short itemtemplatebomdetailparameterslno;
        private int parameterid;
        private string parametercode;
        private string parametername;
        private byte itemtemplatebomdetailparameterparametertype;
        /// <summary>
        /// Type and input type are raw bytes with no checks, so any value from 0 to 255 is
        /// accepted.
        /// </summary>
        private byte itemtemplatebomdetailparameterparameterinputtype;
        /// <summary>
        /// The numeric value defaults to 0 and the text value to null. On a new instance,
        /// therefore, a stored 0 cannot be told apart from a value that was never set.
        /// </summary>
        private double itemtemplatebomdetailparameterparametervalue;
        private string itemtemplatebomdetailparameterparametertextvalue;
        #endregion

        #region Properties

        public int ItemTemplateBOMDetailParameterId
        {
            get { return itemtemplatebomdetailparameterid; }
            set { itemtemplatebomdetailparameterid = value; }
        }

        public int ItemTemplateBOMDetailId
        { 
            get { return itemtemplatebomdetailid; }
            set { itemtemplatebomdetailid = value; }
        }

        public short ItemTemplateBOMDetailParameterSlNo
        { 
            get { return itemtemplatebomdetailparameterslno; }
            set { itemtemplatebomdetailparameterslno = value; }
        }

        public int ParameterId
        { 
            get { return parameterid; }
            set { parameterid = value; }
        }

        public string ParameterCode
        { 
            get { return parametercode; }
            set { parametercode = value; }
        }

        public string ParameterName
        { 
            get { return parametername; }
            set { parametername = value; }
        }

        public byte ItemTemplateBOMDetailParameterParameterType
        { 
            get { return itemtemplatebomdetailparameterparametertype; }
            set { itemtemplatebomdetailparameterparametertype = value; }
        }

        public byte ItemTemplateBOMDetailParameterParameterInputType
        { 
            get { return itemtemplatebomdetailparameterparameterinputtype; }
            set { itemtemplatebomdetailparameterparameterinputtype = value; }
        }

        public double ItemTemplateBOMDetailParameterParameterValue
        { 
            get { return itemtemplatebomdetailparameterparametervalue; }
            set { itemtemplatebomdetailparameterparametervalue = value; }
        }

        public string ItemTemplateBOMDetailParameterParameterTextValue
        { 
            get { return itemtemplatebomdetailparameterparametertextvalue; }
            set { itemtemplatebomdetailparameterparametertextvalue = value; }
        }
        #endregion
    }
}
