/*
 * Describes a color record and, separately, a light id/code/name pick-list entry. The ColorDTO
 * properties are plain storage, except that setting ColorType or ColorIsTwistColor also refreshes
 * a matching display string taken from Gb4EnumDTO enum names. Up to three other colors are
 * referenced by id, code and name. Shade, dyeing loss, dyeing rate, audit fields, sort order,
 * status and version are stored as given, with no checks.
 */
using System;

using Evrenia.DevadminDAL.DTO.Enum;

namespace TalraVia.DTO.Color
{
    public class ColorDTO
    {
        #region Variables
        /// <summary>
        /// Code and name share one declaration; both start as null, just like every other string
        /// field here.
        /// </summary>
        private int colorid; private string colorcode, colorname;
        private string colornameinnative;
        /// <summary>
        /// The type and twist flag are raw bytes; the readable form lives in the public string
        /// fields at the end of the class.
        /// </summary>
        private byte colortype;
        private byte coloristwistcolor;
        /// <summary>
        /// Each referenced color is kept as an id plus copies of its code and name. Nothing here
        /// checks that the copies match the id or that the id differs from ColorId.
        /// </summary>
        private int firstcolorid; private string firstcolorcode, firstcolorname;
        private int secondcolorid; private string secondcolorcode, secondcolorname;
        private int thirdcolorid; private string thirdcolorcode, thirdcolorname;
        /// <summary>
        /// The three RGB parts are ints with no range check, so values outside 0 to 255 are stored
        /// unchanged.
        /// </summary>
        private int colorrgbvalue1;
        private int colorrgbvalue2;
        private int colorrgbvalue3;
        private byte colorshadetype;
        private double colordyeinglosspercentage;
        private double colordyeingrate;
        /// <summary>
        /// Created and modified audit data each pair an id and a name with a timestamp; the name is
        /// a copy that is not looked up from the id.
        /// </summary>
        private int colorcreatedbyid; private DateTime colorcreatedon; private string colorcreatedbyname;
        private int colormodifiedbyid; private DateTime colormodifiedon; private string colormodifiedbyname;
        private short colorsortorder;
        private byte colorstatus;
        private short colorversion;
        #endregion 
        #region Properties
        public int ColorId { get { return colorid; } set { colorid = value; } }
        public string ColorCode { get { return colorcode; } set { colorcode = value; } }
        public string ColorName { get { return colorname; } set { colorname = value; } }
        public string ColorNameInNative { get { return colornameinnative; } set { colornameinnative = value; } }
        /// <summary>
        /// The setter casts the byte to Gb4EnumDTO.ColorTypeValue and stores its ToString result. A
        /// value with a named member yields that name; a value with no member yields its digits,
        /// for example 7 becomes "7". Reading the getter never touches ColorTypeValue.
        /// </summary>
        public byte ColorType { get { return colortype; } set { colortype = value; ColorTypeValue = ((Gb4EnumDTO.ColorTypeValue)colortype).ToString(); } }
        /// <summary>
        /// This works the same way as ColorType. If the field is written only through the
        /// constructor defaults, ColorIsTwistColorValue stays null even though the byte reads 0.
        /// </summary>
        public byte ColorIsTwistColor { get { return coloristwistcolor; } set { coloristwistcolor = value; ColorIsTwistColorValue = ((Gb4EnumDTO.ColorIsTwistColorValue)coloristwistcolor).ToString(); } }
        public int FirstColorId { get { return firstcolorid; } set { firstcolorid = value; } }
        public string FirstColorCode { get { return firstcolorcode; } set { firstcolorcode = value; } }
        public string FirstColorName { get { return firstcolorname; } set { firstcolorname = value; } }
        public int SecondColorId { get { return secondcolorid; } set { secondcolorid = value; } }
        public string SecondColorCode { get { return secondcolorcode; } set { secondcolorcode = value; } }
        public string SecondColorName { get { return secondcolorname; } set { secondcolorname = value; } }
        public int ThirdColorId { get { return thirdcolorid; } set { thirdcolorid = value; } }
        public string ThirdColorCode { get { return thirdcolorcode; } set { thirdcolorcode = value; } }
        public string ThirdColorName { get { return thirdcolorname; } set { thirdcolorname = value; } }
        public int ColorRGBValue1 { get { return colorrgbvalue1; } set { colorrgbvalue1 = value; } }
        public int ColorRGBValue2 { get { return colorrgbvalue2; } set { colorrgbvalue2 = value; } }
        public int ColorRGBValue3 { get { return colorrgbvalue3; } set { colorrgbvalue3 = value; } }
        public byte ColorShadeType { get { return colorshadetype; } set { colorshadetype = value; } }
        public double ColorDyeingLossPercentage { get { return colordyeinglosspercentage; } set { colordyeinglosspercentage = value; } }
        public double ColorDyeingRate { get { return colordyeingrate; } set { colordyeingrate = value; } }
        public int ColorCreatedById { get { return colorcreatedbyid; } set { colorcreatedbyid = value; } }
        public DateTime ColorCreatedOn { get { return colorcreatedon; } set { colorcreatedon = value; } }
        public string ColorCreatedByName { get { return colorcreatedbyname; } set { colorcreatedbyname = value; } }
        public int ColorModifiedById { get { return colormodifiedbyid; } set { colormodifiedbyid = value; } }
        public DateTime ColorModifiedOn { get { return colormodifiedon; } set { colormodifiedon = value; } }
        public string ColorModifiedByName { get { return colormodifiedbyname; } set { colormodifiedbyname = value; } }
        public short ColorSortOrder { get { return colorsortorder; } set { colorsortorder = value; } }
        public byte ColorStatus { get { return colorstatus; } set { colorstatus = value; } }
        public short ColorVersion { get { return colorversion; } set { colorversion = value; } }
        #endregion
        #region Editor Control properties
        /// <summary>
        /// These are public fields, not properties, so direct writes bypass the enum lookup and can
        /// disagree with ColorType or ColorIsTwistColor until the next time their setter runs.
        /// </summary>
        public string ColorTypeValue;
        public string ColorIsTwistColorValue;
        #endregion
    }

    /// <summary>
    /// As a struct, each assignment or pass copies all three fields, so setting Code on a copy
    /// leaves the original unchanged. A default instance has Id 0 and null Code and Name.
    /// </summary>
    public struct ColorPicklistDTO
    {
        #region Variables
        int id; string code, name;
        #endregion
        #region Properties
        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
        #endregion
    }

}
