/*
 * Records one beam gaiting entry as a serializable GB4Transaction. It holds the organization unit,
 * transaction type, work center, machine and indent detail the entry belongs to, and an upper and
 * a lower beam lot. It also keeps run settings such as speed, warp meters and picks per inch, a
 * wage rate, expected output and dates, and an update type and date. Each member is a private
 * field behind a virtual get/set property with no logic, so none of the expected values is worked
 * out here.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// For runtime serialization to succeed, GB4Transaction and each referenced type, such as
    /// Machine and Lot, must be serializable as well.
    /// </summary>
    [Serializable]
    public class BeamGaiting : GB4Transaction
    {
        #region Variables

        private int id;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        private WorkCenter workcenter;
        private string number;

        private DateTime beamgaitingdate;
        private Machine machine;
        private IndentDetail indentdetail;
        /// <summary>
        /// Two Lot references, one per beam; the class does not require them to be different lots
        /// or require either of them to be set.
        /// </summary>
        private Lot upperbeamlot;
        private Lot lowerbeamlot;
        private DateTime fromdate;
        /// <summary>
        /// Speed is an Int16, so it holds only -32768 to 32767; a speed above 32767 cannot be
        /// stored here.
        /// </summary>
        private Int16 speed;
        private double warpmeters;
        private double pickperinch;
        private double wageperpick;
        /// <summary>
        /// ExpectedProductionPerDay and ExpectedToDate are stored, not calculated, so if FromDate,
        /// WarpMeters or PickPerInch change, the caller must set them again.
        /// </summary>
        private double expectedproductionperday;
        private DateTime expectedtodate;
        /// <summary>
        /// UpdateType is a byte whose values are not defined in this class; UpdateDate is a plain
        /// DateTime that reads DateTime.MinValue until set.
        /// </summary>
        private Byte updatetype;
        private DateTime updatedate;
        private string remarks;

        #endregion

        #region Properties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }
        public virtual DateTime BeamGaitingDate
        {
            get { return beamgaitingdate; }
            set { beamgaitingdate = value; }
        }

        public virtual Machine Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        public virtual IndentDetail IndentDetail
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        public virtual Lot UpperBeamLot
        {
            get { return upperbeamlot; }
            set { upperbeamlot = value; }
        }

        public virtual Lot LowerBeamLot
        {
            get { return lowerbeamlot; }
            set { lowerbeamlot = value; }
        }
        public virtual DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        public virtual Int16 Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public virtual double WarpMeters
        {
            get { return warpmeters; }
            set { warpmeters = value; }
        }

        public virtual double PickPerInch
        {
            get { return pickperinch; }
            set { pickperinch = value; }
        }

        public virtual double WagePerPick
        {
            get { return wageperpick; }
            set { wageperpick = value; }
        }

        public virtual double ExpectedProductionPerDay
        {
            get { return expectedproductionperday; }
            set { expectedproductionperday = value; }
        }

        public virtual DateTime ExpectedToDate
        {
            get { return expectedtodate; }
            set { expectedtodate = value; }
        }

        public virtual Byte UpdateType
        {
            get { return updatetype; }
            set { updatetype = value; }
        }

        public virtual DateTime UpdateDate
        {
            get { return updatedate; }
            set { updatedate = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        #endregion
    }
}
