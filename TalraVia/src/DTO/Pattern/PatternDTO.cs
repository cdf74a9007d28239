/*
 * Holds one pattern master record: code, name and type, references to a party, grade, UOM, item,
 * several parameter sets and pattern materials, weights and costing figures, life and shot counts,
 * audit fields, and a list of PatternDetailDTO lines. Each reference is kept as an id beside its
 * code and name, and the three are set independently, so the code that fills the object must keep
 * them in step. Most referenced ids start at -1, while the pattern's own id starts at 0. The
 * detail list starts empty and is handed out directly, so callers add lines to the very list the
 * object holds.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Pattern
{
    /// <summary>
    /// The class has no logic beyond its field initializers: no constructor, no validation and no
    /// computed property.
    /// </summary>
    public class PatternDTO
    {
        /// <summary>
        /// patternid has no initializer, so a new object reports PatternId 0, unlike the referenced
        /// ids below that start at -1.
        /// </summary>
        private int patternid;
        private string patterncode;
        private string patternname;
        private byte patterntype;
        private string partycode;
        /// <summary>
        /// partyid starts at -1, as do the parameter set, UOM, grade, material and item ids. A
        /// reference that is never assigned therefore reads -1 rather than 0.
        /// </summary>
        private int partyid = -1;
        private string partyname;
        private string parametersetcode;
        private int parametersetid = -1;
        private string parametersetname;
        /// <summary>
        /// The pouring, total and runner weights are independent doubles. Setting pouring to 12.5
        /// and runner to 2.5 leaves PatternTotalWeight at 0 until it is assigned, because nothing
        /// adds them here.
        /// </summary>
        private double patternpouringweight;
        private int uomid = -1;
        private string uomcode;
        private string uomname;
        private int gradeid = -1;
        private string gradecode;
        private string gradename;
        private double patterntotalweight;
        private double patternrunnerweight;
        private string patternremarks;
        /// <summary>
        /// Source type, sort order, status and version are small integer codes stored as given. The
        /// byte fields accept 0 to 255 and the short fields -32768 to 32767, limited by type alone,
        /// and nothing here increments PatternVersion.
        /// </summary>
        private byte patternsourcetype;
        private short patternsortorder;
        private byte patternstatus;
        private short patternversion;
        /// <summary>
        /// The created and modified ids and dates are plain values that nothing here stamps. Their
        /// DateTime fields read DateTime.MinValue until set.
        /// </summary>
        private int patterncreatedbyid;
        private DateTime patterncreatedon;
        private int patternmodifiedbyid;
        private DateTime patternmodifiedon;
        /// <summary>
        /// patternnature and the count fields below are set explicitly to 0, which matches their
        /// default, so they read the same as if left without an initializer.
        /// </summary>
        private byte patternnature = 0;
        private double patternlifecount = 0;
        /// <summary>
        /// patternstart is the only DateTime given an initializer, a fixed non-default date.
        /// PatternStart therefore never reads DateTime.MinValue on a new object, unlike the
        /// created, modified and first-sample dates.
        /// </summary>
        private DateTime patternstart = new DateTime(1899, 12, 31);
        private double patterntransactioncount = 0;
        private double patternopeningcount = 0;
        /// <summary>
        /// The balance count is stored, not derived. An opening count of 100 and a transaction
        /// count of 30 leave PatternBalanceCount at 0 until a caller sets it.
        /// </summary>
        private double patternbalancecount = 0;
        private byte patternapprovestatus;
        /// <summary>
        /// The yield percentage is a plain double, and nothing in this class limits it to 0 to 100.
        /// </summary>
        private double patternyieldpercentage;
        /// <summary>
        /// Box size and sprue cup size are free strings that nothing here parses into numbers.
        /// </summary>
        private string patternboxsize;
        private string patternsprucecupsize;
        private DateTime patternfirstsamplemadeon;
        private double patterncorelabourcharge;
        private short patternnumberofcorebox;

        /// <summary>
        /// The detail list is created once per object. The setter replaces the reference outright,
        /// so assigning null makes PatternDetailArray null, and assigning another list makes both
        /// holders share it.
        /// </summary>
        private List<PatternDetailDTO> patterndetailarray = new List<PatternDetailDTO>();
        /// <summary>
        /// The grade, pouring and knockout parameter sets are kept apart from the general
        /// ParameterSetId. Each has its own id, code and name, and each id starts at -1.
        /// </summary>
        private int gradeparametersetid = -1;
        private string gradeparametersetcode;
        private string gradeparametersetname;
        private int pouringparametersetid = -1;
        private string pouringparametersetcode;
        private string pouringparametersetname;
        private int knockoutparametersetid = -1;
        private string knockoutparametersetcode;
        private string knockoutparametersetname;
        /// <summary>
        /// The general, top and bottom pattern materials each carry their own id, code and name,
        /// and none is derived from another.
        /// </summary>
        private int patternmaterialid = -1;
        private string patternmaterialcode;
        private string patternmaterialname;
        private int patternmaterialtopid = -1;
        private string patternmaterialtopcode;
        private string patternmaterialtopname;
        private int patternmaterialbottomid = -1;
        private string patternmaterialbottomcode;
        private string patternmaterialbottomname;
        /// <summary>
        /// itemid starts at -1 like the other references here, whereas the item ids in
        /// PatternDetailDTO start at 0.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int PatternMaterialId
        {
            get { return patternmaterialid; }
            set { patternmaterialid = value; }
        }
        public string PatternMaterialCode
        {
            get { return patternmaterialcode; }
            set { patternmaterialcode = value; }
        }
        public string PatternMaterialName
        {
            get { return patternmaterialname; }
            set { patternmaterialname = value; }
        }

        public int PatternMaterialTopId
        {
            get { return patternmaterialtopid; }
            set { patternmaterialtopid = value; }
        }
        public string PatternMaterialTopCode
        {
            get { return patternmaterialtopcode; }
            set { patternmaterialtopcode = value; }
        }
        public string PatternMaterialTopName
        {
            get { return patternmaterialtopname; }
            set { patternmaterialtopname = value; }
        }

        public int PatternMaterialBottomId
        {
            get { return patternmaterialbottomid; }
            set { patternmaterialbottomid = value; }
        }
        public string PatternMaterialBottomCode
        {
            get { return patternmaterialbottomcode; }
            set { patternmaterialbottomcode = value; }
        }
        public string PatternMaterialBottomName
        {
            get { return patternmaterialbottomname; }
            set { patternmaterialbottomname = value; }
        }

        public int GradeParameterSetId
        {
            get { return gradeparametersetid; }
            set { gradeparametersetid = value; }
        }

        public string GradeParameterSetCode
        {
            get { return gradeparametersetcode; }
            set { gradeparametersetcode = value; }
        }

        public string GradeParameterSetName
        {
            get { return gradeparametersetname; }
            set { gradeparametersetname = value; }
        }
        public int PouringParameterSetId
        {
            get { return pouringparametersetid; }
            set { pouringparametersetid = value; }
        }

        public string PouringParameterSetCode
        {
            get { return pouringparametersetcode; }
            set { pouringparametersetcode = value; }
        }

        public string PouringParameterSetName
        {
            get { return pouringparametersetname; }
            set { pouringparametersetname = value; }
        }
        public int KnockoutParameterSetId
        {
            get { return knockoutparametersetid; }
            set { knockoutparametersetid = value; }
        }

        public string KnockoutParameterSetCode
        {
            get { return knockoutparametersetcode; }
            set { knockoutparametersetcode = value; }
        }

        public string KnockoutParameterSetName
        {
            get { return knockoutparametersetname; }
            set { knockoutparametersetname = value; }
        }


        public byte PatternApproveStatus
        {
            get { return patternapprovestatus; }
            set { patternapprovestatus = value; }
        }

        public double PatternYieldPercentage
        {
            get { return patternyieldpercentage; }
            set { patternyieldpercentage = value; }
        }

        public string PatternBoxSize
        {
            get { return patternboxsize; }
            set { patternboxsize = value; }
        }

        public string PatternSpruceCupSize
        {
            get { return patternsprucecupsize; }
            set { patternsprucecupsize = value; }
        }

        /// <summary>
        /// This property's name drops the Pattern prefix that its field patternfirstsamplemadeon
        /// uses, so code that looks members up by name must use FirstSampleMadeOn.
        /// </summary>
        public DateTime FirstSampleMadeOn
        {
            get { return patternfirstsamplemadeon; }
            set { patternfirstsamplemadeon = value; }
        }

        public double PatternCoreLabourCharge
        {
            get { return patterncorelabourcharge; }
            set { patterncorelabourcharge = value; }
        }

        /// <summary>
        /// PatternNumberofCoreBox is a short, so it holds only whole numbers from -32768 to 32767.
        /// </summary>
        public short PatternNumberofCoreBox
        {
            get { return patternnumberofcorebox; }
            set { patternnumberofcorebox = value; }
        }


        public int PatternId
        {
            get { return patternid; }
            set { patternid = value; }
        }
        public string PatternCode
        {
            get { return patterncode; }
            set { patterncode = value; }
        }
        public string PatternName
        {
            get { return patternname; }
            set { patternname = value; }
        }
        public byte PatternType
        {
            get { return patterntype; }
            set { patterntype = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        public double PatternPouringWeight
        {
            get { return patternpouringweight; }
            set { patternpouringweight = value; }
        }
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        public int GradeId
        {
            get { return gradeid; }
            set { gradeid = value; }
        }

        public string GradeCode
        {
            get { return gradecode; }
            set { gradecode = value; }
        }
        public string GradeName
        {
            get { return gradename; }
            set { gradename = value; }
        }
        public double PatternTotalWeight
        {
            get { return patterntotalweight; }
            set { patterntotalweight = value; }
        }

        public double PatternRunnerWeight
        {
            get { return patternrunnerweight; }
            set { patternrunnerweight = value; }
        }

        public string PatternRemarks
        {
            get { return patternremarks; }
            set { patternremarks = value; }
        }
        public byte PatternSourceType
        {
            get { return patternsourcetype; }
            set { patternsourcetype = value; }
        }
        public short PatternSortOrder
        {
            get { return patternsortorder; }
            set { patternsortorder = value; }
        }
        public byte PatternStatus
        {
            get { return patternstatus; }
            set { patternstatus = value; }
        }
        public short PatternVersion
        {
            get { return patternversion; }
            set { patternversion = value; }
        }
        public int PatternCreatedById
        {
            get { return patterncreatedbyid; }
            set { patterncreatedbyid = value; }
        }
        public DateTime PatternCreatedOn
        {
            get { return patterncreatedon; }
            set { patterncreatedon = value; }
        }
        public int PatternModifiedById
        {
            get { return patternmodifiedbyid; }
            set { patternmodifiedbyid = value; }
        }
        public DateTime PatternModifiedOn
        {
            get { return patternmodifiedon; }
            set { patternmodifiedon = value; }
        }
        public byte PatternNature
        {
            get { return patternnature; }
            set { patternnature = value; }
        }
        public double PatternLifeCount
        {
            get { return patternlifecount; }
            set { patternlifecount = value; }
        }
        public DateTime PatternStart
        {
            get { return patternstart; }
            set { patternstart = value; }
        }
        public double PatternOpeningCount
        {
            get { return patternopeningcount; }
            set { patternopeningcount = value; }
        }
        public double PatternTransactionCount
        {
            get { return patterntransactioncount; }
            set { patterntransactioncount = value; }
        }
        public double PatternBalanceCount
        {
            get { return patternbalancecount; }
            set { patternbalancecount = value; }
        }

        /// <summary>
        /// Returns the held list itself, not a copy, so adding or removing lines through this
        /// property changes the object's details directly.
        /// </summary>
        public List<PatternDetailDTO> PatternDetailArray
        {
            get { return patterndetailarray; }
            set { patterndetailarray = value; }
        }
    }
}
