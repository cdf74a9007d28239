/*
 * Holds one line of an item's quality and specification data sheet: the item and SKU, the quality
 * parameter set the line comes from, and one parameter within it. Each line has a serial number,
 * section, unit, specification text, minimum and maximum, and plus and minus tolerance
 * percentages. Further string fields carry the type of info, LOV type name, rejection type and
 * remarks. Every property is a plain get/set over its own private field.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class ItemQualityandSpecificationDataSheetDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Type is a byte, so it holds only values from 0 to 255.
        /// </summary>
        private byte type;
        private int qualityparametersetid;
        private string parametersetcode;
        private string parametersetname;
        /// <summary>
        /// SlNo is a short, which caps the serial number at 32767.
        /// </summary>
        private short slno;
        private string section;
        private int parameterid;
        private string parametercode;
        private string parametername;
        private string uomcode;
        private string uomname;
        private string specification;
        /// <summary>
        /// Minimum and Maximum are separate decimals with no link between them here. Both read 0
        /// when unset, which cannot be told apart from a real limit of 0.
        /// </summary>
        private decimal minimum;
        private decimal maximum;
        /// <summary>
        /// The tolerance percentages are stored as given and are not applied to Minimum or Maximum
        /// here; any widening of the limits must happen in code that reads them.
        /// </summary>
        private decimal tolleranceminusperc;
        private decimal tolleranceplusperc;
        private string txttypeofinfo;
        private string lovtypename;
        private string txtrejectiontype;
        private string remarks;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public byte Type { get => type; set => type = value; }
        public int QualityParameterSetId { get => qualityparametersetid; set => qualityparametersetid = value; }
        public string ParameterSetCode { get => parametersetcode; set => parametersetcode = value; }
        public string ParameterSetName { get => parametersetname; set => parametersetname = value; }
        public short SlNo { get => slno; set => slno = value; }
        public string Section { get => section; set => section = value; }
        public int ParameterId { get => parameterid; set => parameterid = value; }
        public string ParameterCode { get => parametercode; set => parametercode = value; }
        public string ParameterName { get => parametername; set => parametername = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public string Specification { get => specification; set => specification = value; }
        public decimal Minimum { get => minimum; set => minimum = value; }
        public decimal Maximum { get => maximum; set => maximum = value; }
        public decimal TolleranceMinusPerc { get => tolleranceminusperc; set => tolleranceminusperc = value; }
        public decimal TollerancePlusPerc { get => tolleranceplusperc; set => tolleranceplusperc = value; }
        public string TxtTypeofInfo { get => txttypeofinfo; set => txttypeofinfo = value; }
        public string LOVTypeName { get => lovtypename; set => lovtypename = value; }
        public string TxtRejectionType { get => txtrejectiontype; set => txtrejectiontype = value; }
        public string Remarks { get => remarks; set => remarks = value; }
    }
}
