/*
 * Holds one material line of an NCR record, together with the list of actions recorded against it.
 * It carries ids for the line, the parent NCR, the item, the SKU and a reason, with codes and
 * names for the last three. It also holds several double quantities, a rate, a value, stage,
 * detail and remark text, and an NCRActionArray of NCRActionDTO objects from the NCTAction
 * namespace. The class only stores these values and computes none of them, so NCRMaterialNCRValue
 * is not derived here from the rate or the quantities.
 */
using System.Collections.Generic;
using TalraVia.DTO.NCTAction;

namespace TalraVia.DTO.NCRMaterial
{
    public class NCRMaterialDTO
    {
        #region Properties

        private int ncrmaterialid;
        public int NCRMaterialId
        {
            get { return ncrmaterialid; }
            set { ncrmaterialid = value; }
        }

        private int ncrid;
        public int NCRId
        {
            get { return ncrid; }
            set { ncrid = value; }
        }

        /// <summary>
        /// The serial number is a short, capped at 32767.
        /// </summary>
        private short ncrmaterialslno;
        public short NCRMaterialSlNo
        {
            get { return ncrmaterialslno; }
            set { ncrmaterialslno = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        /// <summary>
        /// The quantity fields are independent doubles, and nothing in this class keeps NCR,
        /// rejected, rework, other and plain quantity in any sum relationship. Arithmetic on
        /// doubles is inexact in binary; for example, 0.1 + 0.2 does not equal 0.3 exactly.
        /// </summary>
        private double ncrmaterialncrquantity;
        public double NCRMaterialNCRQuantity
        {
            get { return ncrmaterialncrquantity; }
            set { ncrmaterialncrquantity = value; }
        }

        private double ncrmaterialrejectedquantity;
        public double NCRMaterialRejectedQuantity
        {
            get { return ncrmaterialrejectedquantity; }
            set { ncrmaterialrejectedquantity = value; }
        }

        private double ncrmaterialreworkquantity;
        public double NCRMaterialReworkQuantity
        {
            get { return ncrmaterialreworkquantity; }
            set { ncrmaterialreworkquantity = value; }
        }

        private double ncrmaterialotherquantity;
        public double NCRMaterialOtherQuantity
        {
            get { return ncrmaterialotherquantity; }
            set { ncrmaterialotherquantity = value; }
        }

        private double ncrmaterialrate;
        public double NCRMaterialRate
        {
            get { return ncrmaterialrate; }
            set { ncrmaterialrate = value; }
        }

        private double ncrmaterialncrvalue;
        public double NCRMaterialNCRValue
        {
            get { return ncrmaterialncrvalue; }
            set { ncrmaterialncrvalue = value; }
        }

        private string ncrmaterialncrstage;
        public string NCRMaterialNCRStage
        {
            get { return ncrmaterialncrstage; }
            set { ncrmaterialncrstage = value; }
        }

        private string ncrmaterialncrdetails;
        public string NCRMaterialNCRDetails
        {
            get { return ncrmaterialncrdetails; }
            set { ncrmaterialncrdetails = value; }
        }

        private int reasonid;
        public int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }

        private string reasoncode;
        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }

        private string reasonname;
        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }

        private string ncrmaterialremarks;
        public string NCRMaterialRemarks
        {
            get { return ncrmaterialremarks; }
            set { ncrmaterialremarks = value; }
        }

        private double ncrmaterialquantity;
        public double NCRMaterialQuantity
        {
            get { return ncrmaterialquantity; }
            set { ncrmaterialquantity = value; }
        }

        /// <summary>
        /// Initialized to an empty list, so a new instance returns a list here unless a caller
        /// assigns null. The setter stores the given list reference, so the caller and this object
        /// then share one list, and changes made through either show in both.
        /// </summary>
        private List<NCRActionDTO> ncractionarray = new List<NCRActionDTO>();
        public List<NCRActionDTO> NCRActionArray
        {
            get { return ncractionarray; }
            set { ncractionarray = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The empty constructor relies on the field initializer above for the list; all other
        /// fields keep their type defaults.
        /// </summary>
        public NCRMaterialDTO()
        {
        }
        #endregion
    }
}
