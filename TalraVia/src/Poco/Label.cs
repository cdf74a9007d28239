/*
 * Holds one label record as a set of private fields, each behind a virtual property whose setter
 * stores the value as given and whose getter returns it, with no checks, defaults or derived
 * values. Other records are held as object references: Party, Gcm, Employee, Diecut and Item. The
 * label also holds three child lists of LabelNeedle, LabelParty and ItemLink rows. LabelNeedle and
 * LabelParty each carry a Label property that points back to the parent, but nothing here links
 * the two sides. A caller that adds a row to one of these lists has to set that row's Label
 * itself. No call order is required, and any property can be set at any time.
 */
using System;
using System.Collections.Generic;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.AccountsDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Every property is virtual, so a derived type can override its get and set. The class adds no
    /// constructor and no logic on top of GB4Master.
    /// </summary>
    public class Label : GB4Master
    {
        /// <summary>
        /// Representative is declared ahead of the fields but reads and writes the representative
        /// field like every other property does. It may be null, and nothing checks it.
        /// </summary>
        public virtual Employee Representative
        {
            set
            {
                representative = value;
            }
            get
            {
                return representative;
            }
        }
        /// <summary>
        /// No field has an initializer. A new Label therefore starts with null references and
        /// strings, zero numbers and default(DateTime) until a caller sets each value.
        /// </summary>
        int id;
        string name;
        string code;
        Party party;
        Gcm warptype;
        Gcm software;
        Employee designer;
        /// <summary>
        /// PicksPerCms and PicksPerLabel are short, range -32768..32767. An int such as 40000 needs
        /// an explicit cast, and in the default unchecked context that cast wraps the value to
        /// -25536 before it is stored.
        /// </summary>
        short pickspercms;
        short picksperlabel;
        /// <summary>
        /// DateTime is a value type, so an unset DesignDate reads as DateTime.MinValue rather than
        /// null. Code that tests whether a date was entered has to compare against that value.
        /// </summary>
        DateTime designdate;
        string codeno;
        Gcm quality;
        Gcm labeltype;
        double efficiency;
        string imageid;
        /// <summary>
        /// NoOfRepeats and Waste are stored shorts with no range check, so negative values are kept
        /// as given.
        /// </summary>
        short noofrepeats;
        short waste;
        string designno;
        Employee representative;
        /// <summary>
        /// SquareInch, Width and Length are separate doubles, and nothing computes SquareInch from
        /// the other two. For example, setting Width = 2 and Length = 3 leaves SquareInch at
        /// whatever was last assigned, 0 by default, not 6.
        /// </summary>
        double squareinch;
        double width;
        double length;
        /// <summary>
        /// ExtraRate and FinalRate are stored independently. FinalRate is not recalculated when
        /// ExtraRate changes.
        /// </summary>
        double extrarate;
        double finalrate;
        /// <summary>
        /// NoOfColor is not checked against FrontColor and BackColor. For example, NoOfColor = 4
        /// with FrontColor = 3 and BackColor = 3 is stored unchanged.
        /// </summary>
        short noofcolor;
        short frontcolor;
        short backcolor;
        /// <summary>
        /// labeltypes is a byte code, 0..255, and is separate from the Gcm-typed labeltype field,
        /// which is spelled one letter shorter. The two are not kept in step.
        /// </summary>
        byte labeltypes;
        Gcm finishtype;
        Diecut diecut;
        Gcm foil;
        Item item;

        /// <summary>
        /// All three child lists start null. On a new Label, a foreach over LabelNeedleDetailArray
        /// throws NullReferenceException unless the list is checked for null or assigned first.
        /// </summary>
        IList<LabelNeedle> labelneedledetailarray;
        IList<LabelParty> labelpartydetailarray;
        IList<ItemLink> itemlinkdetailarray;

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
        public virtual string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        public virtual string Code
        {
            set
            {
                code = value;
            }
            get
            {
                return code;
            }
        }
        public virtual Party Party
        {
            set
            {
                party = value;
            }
            get
            {
                return party;
            }
        }
        public virtual Gcm WarpType
        {
            set
            {
                warptype = value;
            }
            get
            {
                return warptype;
            }
        }
        public virtual Gcm Software
        {
            set
            {
                software = value;
            }
            get
            {
                return software;
            }
        }
        public virtual Employee Designer
        {
            set
            {
                designer = value;
            }
            get
            {
                return designer;
            }
        }
        public virtual short PicksPerCms
        {
            set
            {
                pickspercms = value;
            }
            get
            {
                return pickspercms;
            }
        }
        public virtual short PicksPerLabel
        {
            set
            {
                picksperlabel = value;
            }
            get
            {
                return picksperlabel;
            }
        }
        public virtual DateTime DesignDate
        {
            set
            {
                designdate = value;
            }
            get
            {
                return designdate;
            }
        }
        public virtual string CodeNo
        {
            set
            {
                codeno = value;
            }
            get
            {
                return codeno;
            }
        }
        public virtual Gcm Quality
        {
            set
            {
                quality = value;
            }
            get
            {
                return quality;
            }
        }
        public virtual Gcm LabelType
        {
            set
            {
                labeltype = value;
            }
            get
            {
                return labeltype;
            }
        }
        public virtual double Efficiency
        {
            set
            {
                efficiency = value;
            }
            get
            {
                return efficiency;
            }
        }
        public virtual string ImageId
        {
            set
            {
                imageid = value;
            }
            get
            {
                return imageid;
            }
        }
        public virtual short NoOfRepeats
        {
            set
            {
                noofrepeats = value;
            }
            get
            {
                return noofrepeats;
            }
        }
        public virtual short Waste
        {
            set
            {
                waste = value;
            }
            get
            {
                return waste;
            }
        }
        public virtual string DesignNo
        {
            set
            {
                designno = value;
            }
            get
            {
                return designno;
            }
        }
        public virtual double SquareInch
        {
            set
            {
                squareinch = value;
            }
            get
            {
                return squareinch;
            }
        }
        public virtual double Width
        {
            set
            {
                width = value;
            }
            get
            {
                return width;
            }
        }
        public virtual double Length
        {
            set
            {
                length = value;
            }
            get
            {
                return length;
            }
        }
        public virtual double ExtraRate
        {
            set
            {
                extrarate = value;
            }
            get
            {
                return extrarate;
            }
        }
        public virtual double FinalRate
        {
            set
            {
                finalrate = value;
            }
            get
            {
                return finalrate;
            }
        }
        public virtual short NoOfColor
        {
            set
            {
                noofcolor = value;
            }
            get
            {
                return noofcolor;
            }
        }
        public virtual short FrontColor
        {
            set
            {
                frontcolor = value;
            }
            get
            {
                return frontcolor;
            }
        }
        public virtual short BackColor
        {
            set
            {
                backcolor = value;
            }
            get
            {
                return backcolor;
            }
        }
        public virtual byte LabelTypes
        {
            set
            {
                labeltypes = value;
            }
            get
            {
                return labeltypes;
            }
        }
        public virtual Gcm FinishType
        {
            set
            {
                finishtype = value;
            }
            get
            {
                return finishtype;
            }
        }
        public virtual Diecut Diecut
        {
            set
            {
                diecut = value;
            }
            get
            {
                return diecut;
            }
        }
        public virtual Gcm Foil
        {
            set
            {
                foil = value;
            }
            get
            {
                return foil;
            }
        }
        public virtual Item Item
        {
            set
            {
                item = value;
            }
            get
            {
                return item;
            }
        }
        /// <summary>
        /// The setter keeps the list reference itself, not a copy. Items later added through the
        /// caller's list therefore show up through this getter, and the reverse is also true.
        /// </summary>
        public virtual IList<LabelNeedle> LabelNeedleDetailArray
        {
            set
            {
                labelneedledetailarray = value;
            }
            get
            {
                return labelneedledetailarray;
            }
        }
        public virtual IList<LabelParty> LabelPartyDetailArray
        {
            set
            {
                labelpartydetailarray = value;
            }
            get
            {
                return labelpartydetailarray;
            }
        }
        public virtual IList<ItemLink> ItemLinkDetailArray
        {
            set
            {
                itemlinkdetailarray = value;
            }
            get
            {
                return itemlinkdetailarray;
            }
        }
    }
}
