/*
 * Describes a fabric as a master record that derives from GB4Master. It holds identity and people
 * links, reed, pick and width figures for finished, on-loom and on-table states, end counts, a
 * group of waste percentages, and three child lists. FabricDetail, FabricConstruction and
 * FabricProcess rows each point back to a Fabric, and FabricDetail also names a sub-fabric, so one
 * fabric can be built from others. Every property is a virtual pass-through, so no figure here is
 * derived from another.
 */
namespace TalraVia.Poco
{
    using System;
    using System.Collections.Generic;
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using PayrollPoco = Evrenia.PayrollDAL.Poco;
    using Evrenia.AccountsDAL.Poco;

    public class Fabric : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string name;
        /// <summary>
        /// Date is a DateTime value and reads as DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime date;
        private string referenceno;
        private string construction;
        /// <summary>
        /// Party is a single reference from the accounts layer, and a null value is accepted.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Party party;
        /// <summary>
        /// Designer and Merchandiser are both User references. They may hold the same user or be
        /// null, and nothing here tells them apart beyond the field.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.User.User designer;
        private Evrenia.FrameworkDAL.Poco.User.User merchandiser;
        /// <summary>
        /// ClothType is a byte code and Type is free text. The two are stored independently, and
        /// neither is checked against the other.
        /// </summary>
        private byte clothtype;
        private string type;
        /// <summary>
        /// IsOnlyforCosting is an int rather than a bool, so any integer is accepted. Code that
        /// reads it decides how values other than 0 and 1 are treated.
        /// </summary>
        private int isonlyforcosting;
        /// <summary>
        /// Reed and pick counts are shorts and widths are doubles. The finished, on-loom and
        /// on-table sets are unrelated fields, so changing FinishedWidth does not touch OnLoomWidth
        /// or OnTableWidth.
        /// </summary>
        private short finishedreed;
        private short finishedpick;
        private double finishedwidth;
        private short onloomreed;
        private short ontablepick;
        private double onloomwidth;
        private short ontablereed;
        private double ontablewidth;
        /// <summary>
        /// TotalEnds is a double, while WarpEnds, WeftEnds, NoOfRepeats and BalanceEnds are ints,
        /// and it is not computed from them. For instance, assigning WarpEnds 2400 leaves TotalEnds
        /// at whatever was last assigned.
        /// </summary>
        private double totalends;
        private string combo;
        /// <summary>
        /// Each waste percentage below is a separate double with no range or total check. Values
        /// such as 2, 3 and 5 are stored as given and are never summed here.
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
        /// <summary>
        /// WarpConstruction and WeftConstruction are strings kept apart from Construction. No text
        /// in them is parsed or checked against the reed and pick numbers.
        /// </summary>
        private string warpconstruction;
        private string weftconstruction;
        private string remarks;
        /// <summary>
        /// The four end counts are ints that default to 0. The class does not relate NoOfRepeats or
        /// BalanceEnds to WarpEnds, so any breakdown of ends is done by the caller.
        /// </summary>
        private int warpends;
        private int weftends;
        private int noofrepeats;
        private int balanceends;
        /// <summary>
        /// The three child lists stay null until assigned. Each child row's Fabric setter is
        /// independent of these lists, so adding a row here does not set its Fabric, and setting a
        /// row's Fabric does not add it here.
        /// </summary>
        private IList<FabricDetail> fabricdetail;
        private IList<FabricConstruction> fabricconstruction;
        private IList<FabricProcess> fabricprocess;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public virtual DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public virtual string ReferenceNo
        {
            get
            {
                return referenceno;
            }
            set
            {
                referenceno = value;
            }
        }

        public virtual string Construction
        {
            get
            {
                return construction;
            }
            set
            {
                construction = value;
            }
        }

        public virtual Evrenia.AccountsDAL.Poco.Party Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }  

        public virtual Evrenia.FrameworkDAL.Poco.User.User Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.User.User Merchandiser
        {
            get
            {
                return merchandiser;
            }
            set
            {
                merchandiser = value;
            }
        }

        public virtual byte ClothType
        {
            get
            {
                return clothtype;
            }
            set
            {
                clothtype = value;
            }
        }

        public virtual string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public virtual int IsOnlyforCosting
        {
            get
            {
                return isonlyforcosting;
            }
            set
            {
                isonlyforcosting = value;
            }
        }

        public virtual short FinishedReed
        {
            get
            {
                return finishedreed;
            }
            set
            {
                finishedreed = value;
            }
        }

        public virtual short FinishedPick
        {
            get
            {
                return finishedpick;
            }
            set
            {
                finishedpick = value;
            }
        }

        public virtual double FinishedWidth
        {
            get
            {
                return finishedwidth;
            }
            set
            {
                finishedwidth = value;
            }
        }

        public virtual short OnLoomReed
        {
            get
            {
                return onloomreed;
            }
            set
            {
                onloomreed = value;
            }
        }

        public virtual short OnTablePick
        {
            get
            {
                return ontablepick;
            }
            set
            {
                ontablepick = value;
            }
        }

        public virtual double OnLoomWidth
        {
            get
            {
                return onloomwidth;
            }
            set
            {
                onloomwidth = value;
            }
        }

        public virtual short OnTableReed
        {
            get
            {
                return ontablereed;
            }
            set
            {
                ontablereed = value;
            }
        }

        public virtual double OnTableWidth
        {
            get
            {
                return ontablewidth;
            }
            set
            {
                ontablewidth = value;
            }
        }

        public virtual double TotalEnds
        {
            get
            {
                return totalends;
            }
            set
            {
                totalends = value;
            }
        }

        public virtual string Combo
        {
            get
            {
                return combo;
            }
            set
            {
                combo = value;
            }
        }

        public virtual double ProcurementWastePerCentage
        {
            get
            {
                return procurementwastepercentage;
            }
            set
            {
                procurementwastepercentage = value;
            }
        }

        public virtual double SelvedgeWastePerCentage
        {
            get
            {
                return selvedgewastepercentage;
            }
            set
            {
                selvedgewastepercentage = value;
            }
        }

        public virtual double DyeingWastePerCentage
        {
            get
            {
                return dyeingwastepercentage;
            }
            set
            {
                dyeingwastepercentage = value;
            }
        }

        public virtual double WarpingSizingWastePerCentage
        {
            get
            {
                return warpingsizingwastepercentage;
            }
            set
            {
                warpingsizingwastepercentage = value;
            }
        }

        public virtual double WeaverWastePercentage
        {
            get
            {
                return weaverwastepercentage;
            }
            set
            {
                weaverwastepercentage = value;
            }
        }

        public virtual double IkatWastePercentage
        {
            get
            {
                return ikatwastepercentage;
            }
            set
            {
                ikatwastepercentage = value;
            }
        }

        public virtual double CountWastePercentage
        {
            get
            {
                return countwastepercentage;
            }
            set
            {
                countwastepercentage = value;
            }
        }

        public virtual double SSWastePercentage
        {
            get
            {
                return sswastepercentage;
            }
            set
            {
                sswastepercentage = value;
            }
        }

        public virtual double TwistWastePercentage
        {
            get
            {
                return twistwastepercentage;
            }
            set
            {
                twistwastepercentage = value;
            }
        }

        public virtual double WeaverCrimpPercentage
        {
            get
            {
                return weavercrimppercentage;
            }
            set
            {
                weavercrimppercentage = value;
            }
        }

        public virtual double FringeWastePercentage
        {
            get
            {
                return fringewastepercentage;
            }
            set
            {
                fringewastepercentage = value;
            }
        }

        public virtual string WarpConstruction
        {
            get
            {
                return warpconstruction;
            }
            set
            {
                warpconstruction = value;
            }
        }

        public virtual string WeftConstruction
        {
            get
            {
                return weftconstruction;
            }
            set
            {
                weftconstruction = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        public virtual int WarpEnds
        {
            get
            {
                return warpends;
            }
            set
            {
                warpends = value;
            }
        }

        public virtual int WeftEnds
        {
            get
            {
                return weftends;
            }
            set
            {
                weftends = value;
            }
        }

        public virtual int NoOfRepeats
        {
            get
            {
                return noofrepeats;
            }
            set
            {
                noofrepeats = value;
            }
        }

        public virtual int BalanceEnds
        {
            get
            {
                return balanceends;
            }
            set
            {
                balanceends = value;
            }
        }

        /// <summary>
        /// The getter returns the same list instance the setter received, so edits made through the
        /// returned IList change that list directly.
        /// </summary>
        public virtual IList<FabricDetail> FabricDetailArray
        {
            get
            {
                return fabricdetail;
            }
            set
            {
                fabricdetail = value;
            }
        }

        /// <summary>
        /// Construction rows hold decimal end counts, which need an explicit cast before they can
        /// be combined with the double TotalEnds on this class.
        /// </summary>
        public virtual IList<FabricConstruction> FabricConstructionArray
        {
            get
            {
                return fabricconstruction;
            }
            set
            {
                fabricconstruction = value;
            }
        }

        /// <summary>
        /// Process rows carry their own SlNo values, which this list does not keep ordered or
        /// unique.
        /// </summary>
        public virtual IList<FabricProcess> FabricProcessArray
        {
            get
            {
                return fabricprocess;
            }
            set
            {
                fabricprocess = value;
            }
        }
    }
}
