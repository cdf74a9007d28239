/*
 * Holds one needle row of a label: its parent Label, a type code, combo and needle-option text, an
 * order number, a needle number and colour data in Pantone, Color and Count. Every property is a
 * virtual pass-through to a private field with no validation. The Label reference is the only link
 * back to the parent. It is not set when the row is placed in Label.LabelNeedleDetailArray, so the
 * caller must assign it.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco;

namespace TalraVia.Poco
{
    public class LabelNeedle
    {
        int id;
        Label label;
        /// <summary>
        /// Type and NeedleNumber are bytes, range 0..255. An explicit cast such as (byte)300 wraps
        /// to 44 in unchecked code before the value is stored.
        /// </summary>
        byte type;
        string combo;
        string needleoption;
        /// <summary>
        /// Slno orders the rows, but nothing here keeps it unique or gap-free across one label's
        /// needles. Duplicate or negative values are stored as given.
        /// </summary>
        short slno;
        byte needlenumber;
        /// <summary>
        /// Pantone is free text and Color is a reference. The two are stored separately and are not
        /// kept consistent with each other.
        /// </summary>
        string pantone;
        Color color;
        MCount count;
        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual Label Label
        {
            set
            {
                label = value;
            }
            get
            {
                return label;
            }
        }
        public virtual byte Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }
        public virtual string Combo
        {
            set
            {
                combo = value;
            }
            get
            {
                return combo;
            }
        }
        public virtual string NeedleOption
        {
            set
            {
                needleoption = value;
            }
            get
            {
                return needleoption;
            }
        }
        public virtual short Slno
        {
            set
            {
                slno = value;
            }
            get
            {
                return slno;
            }
        }
        public virtual byte NeedleNumber
        {
            set
            {
                needlenumber = value;
            }
            get
            {
                return needlenumber;
            }
        }
        public virtual string Pantone
        {
            set
            {
                pantone = value;
            }
            get
            {
                return pantone;
            }
        }
        public virtual Color Color
        {
            set
            {
                color = value;
            }
            get
            {
                return color;
            }
        }
        public virtual MCount Count
        {
            set
            {
                count = value;
            }
            get
            {
                return count;
            }
        }
    }
}
