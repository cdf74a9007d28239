/*
 * Describes one needle row of a label. It holds the label it belongs to, its own type, combo,
 * needle option, Slno, needle number and pantone text, a main colour, five option colour groups
 * lettered A to E, an unlettered set of three RGB values with its shade type, and a count. Each
 * lettered group has the same shape: colour id, code, name, three int RGB values and a shade type.
 * Properties only read and write the private fields, and no member keeps the groups consistent
 * with each other.
 */
namespace TalraVia.DTO.Label
{
    /// <summary>
    /// No constructor is declared, so a new row has every int and byte at 0 and every string null
    /// except the needle option. An unset id therefore reads 0, not the -1 that LabelDTO gives its
    /// link ids.
    /// </summary>
    public class LabelNeedleDTO
    {
        private int labelneedleid;
        /// <summary>
        /// LabelId, LabelName and LabelCode repeat values held on the LabelDTO whose
        /// LabelNeedleDetailArray holds this row. Nothing here links the row to that object, so a
        /// caller must keep them in step.
        /// </summary>
        private int labelid;
        private string labelname;
        private string labelcode;
        /// <summary>
        /// A byte ranging from 0 to 255; the class names none of its values.
        /// </summary>
        private byte labelneedletype;
        /// <summary>
        /// Combo text is a free string with no format enforced here, and it starts null.
        /// </summary>
        private string labelneedlecombo;
        /// <summary>
        /// The one string field with an initializer, so LabelNeedleNeedleOption is never null on a
        /// new row. Its setter still accepts null.
        /// </summary>
        private string labelneedleneedleoption="";
        /// <summary>
        /// A short Slno ranging from -32768 to 32767, stored as given. Nothing here keeps it unique
        /// across the rows in a list.
        /// </summary>
        private short labelneedleslno;
        /// <summary>
        /// A byte needle number from 0 to 255. LabelDTO and LabelPicklistDTO each carry a
        /// NeedleNumber too, and nothing here checks that the values agree.
        /// </summary>
        private byte labelneedleneedlenumber;
        /// <summary>
        /// Pantone text is held as a string beside the colour ids. Nothing here matches it to
        /// ColorId or to any option group.
        /// </summary>
        private string labelneedlepantone;
        /// <summary>
        /// The main colour has an id, code and name but no RGB or shade fields of its own; the id
        /// starts at 0.
        /// </summary>
        private int colorid;
        private string colorcode;
        private string colorname;
        /// <summary>
        /// The option A group holds a colour id, code, name, three RGB ints and a shade type.
        /// Groups B to E repeat this shape field for field.
        /// </summary>
        private int opationacolorid;
        private string opationacolorcode;
        private string opationacolorname;
        /// <summary>
        /// These are ints, not bytes, so the RGB values carry no 0 to 255 bound; a value such as
        /// 300 or -1 is stored as given.
        /// </summary>
        private int opationargb1;
        private int opationargb2;
        private int opationargb3;
        /// <summary>
        /// The shade type for option A is a plain int, and no values are named here.
        /// </summary>
        private int colorshadetypea;
        /// <summary>
        /// Option B group; like A, it starts with id 0, null text and RGB values 0, 0, 0.
        /// </summary>
        private int opationbcolorid;
        private string opationbcolorcode;
        private string opationbcolorname;
        private int opationbrgb1;
        private int opationbrgb2;
        private int opationbrgb3;
        private int colorshadetypeb;
        /// <summary>
        /// Option C group, with the same shape and defaults as A and B.
        /// </summary>
        private int opationccolorid;
        private string opationccolorcode;
        private string opationccolorname;
        private int opationcrgb1;
        private int opationcrgb2;
        private int opationcrgb3;
        private int colorshadetypec;
        /// <summary>
        /// Option D group, with the same shape and defaults.
        /// </summary>
        private int opationdcolorid;
        private string opationdcolorcode;
        private string opationdcolorname;
        private int opationdrgb1;
        private int opationdrgb2;
        private int opationdrgb3;
        private int colorshadetyped;
        /// <summary>
        /// Option E group, with the same shape and defaults.
        /// </summary>
        private int opationecolorid;
        private string opationecolorcode;
        private string opationecolorname;
        private int opationergb1;
        private int opationergb2;
        private int opationergb3;
        private int colorshadetypee;
        /// <summary>
        /// The unlettered RGB set and ColorShadeType stand beside the five lettered groups, with no
        /// colour id, code or name of their own.
        /// </summary>
        private int opationrgb1;
        private int opationrgb2;
        private int opationrgb3;
        private int colorshadetype;
        /// <summary>
        /// Count id, name and code; the id starts at 0 and the text at null.
        /// </summary>
        private int countid;
        private string countname;
        private string countcode;
        #region Property
        /// <summary>
        /// Every property in this class directly gets and sets its field; none validates, converts
        /// or raises a change notice.
        /// </summary>
        public int LabelNeedleId
        {
            get
            {
                return labelneedleid;
            }

            set
            {
                labelneedleid = value;
            }
        }

        public int LabelId
        {
            get
            {
                return labelid;
            }

            set
            {
                labelid = value;
            }
        }

        public string LabelName
        {
            get
            {
                return labelname;
            }

            set
            {
                labelname = value;
            }
        }

        public string LabelCode
        {
            get
            {
                return labelcode;
            }

            set
            {
                labelcode = value;
            }
        }

        public byte LabelNeedleType
        {
            get
            {
                return labelneedletype;
            }

            set
            {
                labelneedletype = value;
            }
        }

        public string LabelNeedleCombo
        {
            get
            {
                return labelneedlecombo;
            }

            set
            {
                labelneedlecombo = value;
            }
        }

        public string LabelNeedleNeedleOption
        {
            get
            {
                return labelneedleneedleoption;
            }

            set
            {
                labelneedleneedleoption = value;
            }
        }

        public short LabelNeedleSlno
        {
            get
            {
                return labelneedleslno;
            }

            set
            {
                labelneedleslno = value;
            }
        }

        public byte LabelNeedleNeedleNumber
        {
            get
            {
                return labelneedleneedlenumber;
            }

            set
            {
                labelneedleneedlenumber = value;
            }
        }

        public string LabelNeedlePantone
        {
            get
            {
                return labelneedlepantone;
            }

            set
            {
                labelneedlepantone = value;
            }
        }

        public int ColorId
        {
            get
            {
                return colorid;
            }

            set
            {
                colorid = value;
            }
        }

        public string ColorCode
        {
            get
            {
                return colorcode;
            }

            set
            {
                colorcode = value;
            }
        }

        public string ColorName
        {
            get
            {
                return colorname;
            }

            set
            {
                colorname = value;
            }
        }

        public int OpationAColorId
        {
            get
            {
                return opationacolorid;
            }

            set
            {
                opationacolorid = value;
            }
        }

        public string OpationAColorCode
        {
            get
            {
                return opationacolorcode;
            }

            set
            {
                opationacolorcode = value;
            }
        }

        public string OpationAColorName
        {
            get
            {
                return opationacolorname;
            }

            set
            {
                opationacolorname = value;
            }
        }

        /// <summary>
        /// The setter takes any int. Writing the value into a byte needs an explicit cast, which
        /// wraps values above 255, e.g. (byte)256 gives 0.
        /// </summary>
        public int OpationARGB1
        {
            get
            {
                return opationargb1;
            }

            set
            {
                opationargb1 = value;
            }
        }

        public int OpationARGB2
        {
            get
            {
                return opationargb2;
            }

            set
            {
                opationargb2 = value;
            }
        }

        public int OpationARGB3
        {
            get
            {
                return opationargb3;
            }

            set
            {
                opationargb3 = value;
            }
        }

        public int ColorShadeTypeA
        {
            get
            {
                return colorshadetypea;
            }

            set
            {
                colorshadetypea = value;
            }
        }

        public int OpationBColorId
        {
            get
            {
                return opationbcolorid;
            }

            set
            {
                opationbcolorid = value;
            }
        }

        public string OpationBColorCode
        {
            get
            {
                return opationbcolorcode;
            }

            set
            {
                opationbcolorcode = value;
            }
        }

        public string OpationBColorName
        {
            get
            {
                return opationbcolorname;
            }

            set
            {
                opationbcolorname = value;
            }
        }

        public int OpationBRGB1
        {
            get
            {
                return opationbrgb1;
            }

            set
            {
                opationbrgb1 = value;
            }
        }

        public int OpationBRGB2
        {
            get
            {
                return opationbrgb2;
            }

            set
            {
                opationbrgb2 = value;
            }
        }

        public int OpationBRGB3
        {
            get
            {
                return opationbrgb3;
            }

            set
            {
                opationbrgb3 = value;
            }
        }

        public int ColorShadeTypeB
        {
            get
            {
                return colorshadetypeb;
            }

            set
            {
                colorshadetypeb = value;
            }
        }

        /// <summary>
        /// Property order does not follow field order. The unlettered OpationRGB1 to 3 sit between
        /// the B and C groups, ColorShadeTypeC sits before the C colour id, and ColorShadeTypeD,
        /// ColorShadeType and ColorShadeTypeE each precede the D or E group. Each property still
        /// backs the field of its own name.
        /// </summary>
        public int OpationRGB1
        {
            get
            {
                return opationrgb1;
            }

            set
            {
                opationrgb1 = value;
            }
        }

        public int OpationRGB2
        {
            get
            {
                return opationrgb2;
            }

            set
            {
                opationrgb2 = value;
            }
        }

        public int OpationRGB3
        {
            get
            {
                return opationrgb3;
            }

            set
            {
                opationrgb3 = value;
            }
        }

        /// <summary>
        /// Backs colorshadetypec, the option C shade type, even though it sits beside the
        /// unlettered RGB properties.
        /// </summary>
        public int ColorShadeTypeC
        {
            get
            {
                return colorshadetypec;
            }

            set
            {
                colorshadetypec = value;
            }
        }

        public int OpationCColorId
        {
            get
            {
                return opationccolorid;
            }

            set
            {
                opationccolorid = value;
            }
        }

        public string OpationCColorCode
        {
            get
            {
                return opationccolorcode;
            }

            set
            {
                opationccolorcode = value;
            }
        }

        public string OpationCColorName
        {
            get
            {
                return opationccolorname;
            }

            set
            {
                opationccolorname = value;
            }
        }

        public int OpationCRGB1
        {
            get
            {
                return opationcrgb1;
            }

            set
            {
                opationcrgb1 = value;
            }
        }

        public int OpationCRGB2
        {
            get
            {
                return opationcrgb2;
            }

            set
            {
                opationcrgb2 = value;
            }
        }

        public int OpationCRGB3
        {
            get
            {
                return opationcrgb3;
            }

            set
            {
                opationcrgb3 = value;
            }
        }

        public int ColorShadeTypeD
        {
            get
            {
                return colorshadetyped;
            }

            set
            {
                colorshadetyped = value;
            }
        }

        public int OpationDColorId
        {
            get
            {
                return opationdcolorid;
            }

            set
            {
                opationdcolorid = value;
            }
        }

        public string OpationDColorCode
        {
            get
            {
                return opationdcolorcode;
            }

            set
            {
                opationdcolorcode = value;
            }
        }

        public string OpationDColorName
        {
            get
            {
                return opationdcolorname;
            }

            set
            {
                opationdcolorname = value;
            }
        }

        public int OpationDRGB1
        {
            get
            {
                return opationdrgb1;
            }

            set
            {
                opationdrgb1 = value;
            }
        }

        public int OpationDRGB2
        {
            get
            {
                return opationdrgb2;
            }

            set
            {
                opationdrgb2 = value;
            }
        }

        public int OpationDRGB3
        {
            get
            {
                return opationdrgb3;
            }

            set
            {
                opationdrgb3 = value;
            }
        }

        /// <summary>
        /// Backs colorshadetype, the shade type of the unlettered RGB set, not any lettered group.
        /// </summary>
        public int ColorShadeType
        {
            get
            {
                return colorshadetype;
            }

            set
            {
                colorshadetype = value;
            }
        }

        public int ColorShadeTypeE
        {
            get
            {
                return colorshadetypee;
            }

            set
            {
                colorshadetypee = value;
            }
        }

        public int OpationEColorId
        {
            get
            {
                return opationecolorid;
            }

            set
            {
                opationecolorid = value;
            }
        }

        public string OpationEColorCode
        {
            get
            {
                return opationecolorcode;
            }

            set
            {
                opationecolorcode = value;
            }
        }

        public string OpationEColorName
        {
            get
            {
                return opationecolorname;
            }

            set
            {
                opationecolorname = value;
            }
        }

        public int OpationERGB1
        {
            get
            {
                return opationergb1;
            }

            set
            {
                opationergb1 = value;
            }
        }

        public int OpationERGB2
        {
            get
            {
                return opationergb2;
            }

            set
            {
                opationergb2 = value;
            }
        }

        public int OpationERGB3
        {
            get
            {
                return opationergb3;
            }

            set
            {
                opationergb3 = value;
            }
        }

        public int CountId
        {
            get
            {
                return countid;
            }

            set
            {
                countid = value;
            }
        }

        public string CountName
        {
            get
            {
                return countname;
            }

            set
            {
                countname = value;
            }
        }

        public string CountCode
        {
            get
            {
                return countcode;
            }

            set
            {
                countcode = value;
            }
        }
        #endregion
    }
}
