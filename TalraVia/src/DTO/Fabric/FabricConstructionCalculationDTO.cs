/*
 * Holds the inputs and results of a fabric construction calculation for one line, as private
 * fields behind public get/set properties that do no checking or computing. Each property returns
 * exactly what was last assigned, so unset numbers read as 0 and unset strings as null. Colour,
 * count, single count, weight per metre and length per kg appear once on their own and again in
 * First, Second and Third groups. Nothing links these groups, so a caller filling one must fill
 * each related field itself.
 */
namespace TalraVia.DTO.Fabric
{
    /// <summary>
    /// A mutable class, so any holder of a reference can change any value. Assignment copies the
    /// reference, not the object, so a change made through one variable is seen through every other
    /// variable pointing at it.
    /// </summary>
    public class FabricConstructionCalculationDTO
    {
        private int fabricid;
        /// <summary>
        /// Stored as a byte, so it holds 0 to 255; the shown code gives no meaning to particular
        /// values and accepts any of them.
        /// </summary>
        private byte constructiontype;
        /// <summary>
        /// A short holds -32768 to 32767; a serial number computed as an int must be cast, and in
        /// an unchecked context 32768 wraps to -32768.
        /// </summary>
        private short slno;
        /// <summary>
        /// Ends here are double, while FabricConstructionDTO keeps its ends as decimal, so moving a
        /// value between them needs an explicit cast. Converting a double that is NaN, infinite or
        /// too large to decimal throws OverflowException.
        /// </summary>
        private double totalends;
        private int colorid;
        private int countid;
        private double singlecount;
        private double ends;
        /// <summary>
        /// The four repeat and repeat-mark values are bytes; adding two bytes yields an int, and
        /// casting back wraps in an unchecked context, so 200 plus 100 stored here becomes 44.
        /// </summary>
        private byte innerrepeat;
        private byte innerrepeatmark;
        private byte outerrepeat;
        private byte outerrepeatmark;
        private double yarnwt;
        private double weightpermeter;
        private double lengthperkg;
        /// <summary>
        /// These two flags are bytes rather than bool, so any value from 0 to 255 can be stored;
        /// nothing here limits them to 0 and 1.
        /// </summary>
        private byte istwistcount;
        private byte istwistcolor;
        /// <summary>
        /// Ids default to 0 when never assigned, so within this class an unset id and an id of 0
        /// look the same.
        /// </summary>
        private int firstcolorid;
        private int secondcolorid;
        private int thirdcolorid;
        /// <summary>
        /// String names start as null, not empty, so callers that format or compare them must allow
        /// for null.
        /// </summary>
        private string colorname;
        private string firstcolorname;
        private string secondcolorname;
        private string thirdcolorname;
        private int firstcountid;
        private int secondcountid;
        private int thirdcountid;
        private string countname;
        private string firstcountname;
        private string secondcountname;
        private string thirdcountname;
        /// <summary>
        /// Each of the three slot groups keeps weight per metre, single count and length per kg as
        /// separate doubles; nothing derives one from another, so all must be set by the caller.
        /// </summary>
        private double firstweightpermeter;
        private double secondweightpermeter;
        private double thirdweightpermeter;
        private double firstsinglecount;
        private double secondsinglecount;
        private double thirdsinglecount;
        private double firstlengthperkg;
        private double secondlengthperkg;
        private double thirdlengthperkg;
        private double pick;
        private double width;
        /// <summary>
        /// Waste and crimp figures are plain doubles with no range check, so negative or very large
        /// values are kept as given. The code does not fix whether they are whole percentages or
        /// fractions.
        /// </summary>
        private double procurementwastepercentage;
        private double selvedgewastepercentage;
        private double dyeingwastepercentage;
        private double warpingsizingwastepercentage;
        private double weaverwastepercentage;
        private double ikatwastepercentage;
        private double countwastepercentage;
        private double sswastepercentage;
        private double twistwastepercentage;
        private double weavercrimppercentage;
        private double fringewastepercentage;

        private byte ssikattype;

        /// <summary>
        /// Net yarn weight is stored apart from yarnwt; setting either leaves the other untouched.
        /// </summary>
        private double netyarnwt;

        /// <summary>
        /// Warping and sizing metres are independent doubles that start at 0 like every other
        /// number here.
        /// </summary>
        private double warpingmeters;
        private double sizingmeters;



        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public byte ConstructionType
        {
            get { return constructiontype; }
            set { constructiontype = value; }
        }
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public double TotalEnds
        {
            get { return totalends; }
            set { totalends = value; }
        }
        public int ColorId
        {
            get { return colorid; }
            set { colorid = value; }
        }
        public int CountId
        {
            get { return countid; }
            set { countid = value; }
        }
        public double Ends
        {
            get { return ends; }
            set { ends = value; }
        }
        public byte InnerRepeat
        {
            get { return innerrepeat; }
            set { innerrepeat = value; }
        }
        public byte InnerRepeatMark
        {
            get { return innerrepeatmark; }
            set { innerrepeatmark = value; }
        }
        public byte OuterRepeat
        {
            get { return outerrepeat; }
            set { outerrepeat = value; }
        }
        public byte OuterRepeatMark
        {
            get { return outerrepeatmark; }
            set { outerrepeatmark = value; }
        }
        public double YarnWt
        {
            get { return yarnwt; }
            set { yarnwt = value; }
        }

        public double NetYarnWt
        {
            get { return netyarnwt; }
            set { netyarnwt = value; }
        }
        public double WeightPerMeter
        {
            get { return weightpermeter; }
            set { weightpermeter = value; }
        }
        public double LengthPerKg
        {
            get { return lengthperkg; }
            set { lengthperkg = value; }
        }

        public double FirstLengthPerKg
        {
            get { return firstlengthperkg; }
            set { firstlengthperkg = value; }
        }

        public double SecondLengthPerKg
        {
            get { return secondlengthperkg; }
            set { secondlengthperkg = value; }
        }

        public double ThirdLengthPerKg
        {
            get { return thirdlengthperkg; }
            set { thirdlengthperkg = value; }
        }

        public byte IsTwistCount
        {
            get { return istwistcount; }
            set { istwistcount = value; }
        }

        public byte IsTwistColor
        {
            get { return istwistcolor; }
            set { istwistcolor = value; }
        }

        public int FirstColorId
        {
            get { return firstcolorid; }
            set { firstcolorid = value; }
        }

        public int SecondColorId
        {
            get { return secondcolorid; }
            set { secondcolorid = value; }
        }

        public int ThirdColorId
        {
            get { return thirdcolorid; }
            set { thirdcolorid = value; }
        }

        public int FirstCountId
        {
            get { return firstcountid; }
            set { firstcountid = value; }
        }

        public int SecondCountId
        {
            get { return secondcountid; }
            set { secondcountid = value; }
        }

        public int ThirdCountId
        {
            get { return thirdcountid; }
            set { thirdcountid = value; }
        }

        public double FirstWeightPerMeter
        {
            get { return firstweightpermeter; }
            set { firstweightpermeter = value; }
        }

        public double SecondWeightPerMeter
        {
            get { return secondweightpermeter; }
            set { secondweightpermeter = value; }
        }

        public double ThirdWeightPerMeter
        {
            get { return thirdweightpermeter; }
            set { thirdweightpermeter = value; }
        }


        public double Pick
        {
            get { return pick; }
            set { pick = value; }
        }
        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// The first four waste properties are spelled PerCentage and the rest Percentage. Anything
        /// that maps values by property name must use these exact spellings.
        /// </summary>
        public double ProcurementWastePerCentage
        {
            get { return procurementwastepercentage; }
            set { procurementwastepercentage = value; }
        }

        public double SelvedgeWastePerCentage
        {
            get { return selvedgewastepercentage; }
            set { selvedgewastepercentage = value; }
        }

        public double DyeingWastePerCentage
        {
            get { return dyeingwastepercentage; }
            set { dyeingwastepercentage = value; }
        }

        public double WarpingSizingWastePerCentage
        {
            get { return warpingsizingwastepercentage; }
            set { warpingsizingwastepercentage = value; }
        }

        public double WeaverWastePercentage
        {
            get { return weaverwastepercentage; }
            set { weaverwastepercentage = value; }
        }

        public double IkatWastePercentage
        {
            get { return ikatwastepercentage; }
            set { ikatwastepercentage = value; }
        }

        public double CountWastePercentage
        {
            get { return countwastepercentage; }
            set { countwastepercentage = value; }
        }

        public double SSWastePercentage
        {
            get { return sswastepercentage; }
            set { sswastepercentage = value; }
        }

        public double TwistWastePercentage
        {
            get { return twistwastepercentage; }
            set { twistwastepercentage = value; }
        }

        public double FringeWastePercentage
        {
            get { return fringewastepercentage; }
            set { fringewastepercentage = value; }
        }

        /// <summary>
        /// Crimp sits with the waste figures but is kept in its own field; no total of the
        /// percentages is computed here.
        /// </summary>
        public double WeaverCrimpPercentage
        {
            get { return weavercrimppercentage; }
            set { weavercrimppercentage = value; }
        }

        /// <summary>
        /// A byte marker like ConstructionType, accepting any value from 0 to 255 with no check.
        /// </summary>
        public byte SSIkatType
        {
            get { return ssikattype; }
            set { ssikattype = value; }
        }
        public double SingleCount
        {
            get { return singlecount; }
            set { singlecount = value; }
        }

        public double FirstSingleCount
        {
            get { return firstsinglecount; }
            set { firstsinglecount = value; }
        }

        public double SecondSingleCount
        {
            get { return secondsinglecount; }
            set { secondsinglecount = value; }
        }

        public double ThirdSingleCount
        {
            get { return thirdsinglecount; }
            set { thirdsinglecount = value; }
        }

        public string FirstColorName
        {
            get { return firstcolorname; }
            set { firstcolorname = value; }
        }

        public string SecondColorName
        {
            get { return secondcolorname; }
            set { secondcolorname = value; }
        }

        public string ThirdColorName
        {
            get { return thirdcolorname; }
            set { thirdcolorname = value; }
        }

        public string ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }


        public string FirstCountName
        {
            get { return firstcountname; }
            set { firstcountname = value; }
        }

        public string SecondCountName
        {
            get { return secondcountname; }
            set { secondcountname = value; }
        }

        public string ThirdCountName
        {
            get { return thirdcountname; }
            set { thirdcountname = value; }
        }

        public string CountName
        {
            get { return countname; }
            set { countname = value; }
        }

        public double WarpingMeters
        {
            get { return warpingmeters; }
            set { warpingmeters = value; }
        }

        public double SizingMeters
        {
            get { return sizingmeters; }
            set { sizingmeters = value; }
        }
    }
}
