using System;
namespace TalraVia.DTO.MeasureType
{
    /// <summary>
    /// Flat record for one measure type, carrying its unit of measure's id, code and name alongside
    /// its own fields so a screen can show them without a second lookup.
    /// </summary>
    public class MeasureTypeDTO
    {
        private int measuretypeid;
        public int MeasureTypeId
        {
            get { return measuretypeid; }
            set { measuretypeid = value; }
        }
        private string measuretypecode;
        public string MeasureTypeCode
        {
            get { return measuretypecode; }
            set { measuretypecode = value; }
        }
        private string measuretypename;
        public string MeasureTypeName
        {
            get { return measuretypename; }
            set { measuretypename = value; }
        }
        /// <summary>
        /// Byte, so the count of measures is held in 0 to 255; five dimension name slots follow, D1
        /// to D5.
        /// </summary>
        private byte measuretypenoofmeasure;
        public byte MeasureTypeNoOfMeasure
        {
            get { return measuretypenoofmeasure; }
            set { measuretypenoofmeasure = value; }
        }
        /// <summary>
        /// D1 to D5 are fixed slots rather than a list, so a sixth dimension needs a new property
        /// here and in every mapping that reads or writes these.
        /// </summary>
        private string measuretyped1name;
        public string MeasureTypeD1Name
        {
            get { return measuretyped1name; }
            set { measuretyped1name = value; }
        }
        private string measuretyped2name;
        public string MeasureTypeD2Name
        {
            get { return measuretyped2name; }
            set { measuretyped2name = value; }
        }
        private string measuretyped3name;
        public string MeasureTypeD3Name
        {
            get { return measuretyped3name; }
            set { measuretyped3name = value; }
        }
        private string measuretyped4name;
        public string MeasureTypeD4Name
        {
            get { return measuretyped4name; }
            set { measuretyped4name = value; }
        }
        private string measuretyped5name;
        public string MeasureTypeD5Name
        {
            get { return measuretyped5name; }
            set { measuretyped5name = value; }
        }
        private string measuretypetypeexpression;
        public string MeasureTypeTypeExpression
        {
            get { return measuretypetypeexpression; }
            set { measuretypetypeexpression = value; }
        }
        /// <summary>
        /// Starts at -1 rather than 0, so a record whose unit was never set can be told apart from
        /// one that holds an id of 0.
        /// </summary>
        private int uomid = -1;
        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        private string uomcode;
        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string uomname;
        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// Source type, status and version are stored as small numbers whose meanings are not
        /// defined in this class.
        /// </summary>
        private byte measuretypesourcetype;
        public byte MeasureTypeSourceType
        {
            get { return measuretypesourcetype; }
            set { measuretypesourcetype = value; }
        }
        private short measuretypesortorder;
        public short MeasureTypeSortOrder
        {
            get { return measuretypesortorder; }
            set { measuretypesortorder = value; }
        }
        private byte measuretypestatus;
        public byte MeasureTypeStatus
        {
            get { return measuretypestatus; }
            set { measuretypestatus = value; }
        }
        private short measuretypeversion;
        public short MeasureTypeVersion
        {
            get { return measuretypeversion; }
            set { measuretypeversion = value; }
        }
        private int measuretypecreatedbyid;
        public int MeasureTypeCreatedById
        {
            get { return measuretypecreatedbyid; }
            set { measuretypecreatedbyid = value; }
        }
        /// <summary>
        /// DateTime fields default to DateTime.MinValue when never assigned, since no initial value
        /// is given here.
        /// </summary>
        private DateTime measuretypecreatedon;
        public DateTime MeasureTypeCreatedOn
        {
            get { return measuretypecreatedon; }
            set { measuretypecreatedon = value; }
        }
        private int measuretypemodifiedbyid;
        public int MeasureTypeModifiedById
        {
            get { return measuretypemodifiedbyid; }
            set { measuretypemodifiedbyid = value; }
        }
        private DateTime measuretypemodifiedon;
        public DateTime MeasureTypeModifiedOn
        {
            get { return measuretypemodifiedon; }
            set { measuretypemodifiedon = value; }
        }
    }
}
