/*
 * Holds one sizing production record as plain state: each property is a virtual getter and setter
 * over its own private field, with no validation, defaulting or cross-field logic. It extends
 * GB4Transaction and adds the production date and number, a reference number and date, the
 * organization unit and transaction type, and where the work ran: work center, process, store,
 * shift and machine. It also holds the beams involved and the input, output and weight figures.
 * Callers fill it and read it back, and nothing here enforces an order. Unset references stay null
 * and unset dates stay DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Binary and SOAP formatters serialize every private field below by name, so renaming or
    /// retyping a field changes the serialized form. The attribute is not inherited, so a subclass
    /// must carry its own.
    /// </summary>
    [Serializable]
    public class SizingProduction : GB4Transaction
    {
        #region Variables

        private int id;
        /// <summary>
        /// A new instance holds DateTime.MinValue here and in referencedate until set. No setter
        /// rejects that value, so code reading these dates must treat it as unset.
        /// </summary>
        private DateTime productiondate;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        private string productionnumber;
        private string referencenumber;
        private DateTime referencedate;
        private WorkCenter workcenter;
        private Process process;
        private Store store;
        private Shift shift;
        private Machine machine;
        /// <summary>
        /// Kept as a raw byte, so any value from 0 to 255 is accepted; nothing here maps it to
        /// named cases.
        /// </summary>
        private byte linktype;
        private IndentDetail indentdetail;
        /// <summary>
        /// WarpBeam and Beam both use Machine and are stored independently of each other and of
        /// beamtype. Nothing here checks that they differ or that a beam matches the beam type.
        /// </summary>
        private Machine warpbeam;
        private MachineType beamtype;
        private Machine beam;
        private int beamlotid;
        private string beamstickernumber;
        /// <summary>
        /// The three quantities are stored as given. Output and sized weight are not derived from
        /// input, so updating one leaves the others unchanged, and negative or NaN doubles are
        /// accepted.
        /// </summary>
        private double inputquantity;
        private double outputqty;
        private double sizedweight;
        private string mixtype;
        private string remarks;
        #endregion
        #region Properties

        /// <summary>
        /// Starts at 0 on a new instance and changes only through this setter.
        /// </summary>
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

        public virtual DateTime ProductionDate
        {
            get
            {
                return productiondate;
            }
            set
            {
                productiondate = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }

        public virtual string ProductionNumber
        {
            get
            {
                return productionnumber;
            }
            set
            {
                productionnumber = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }

        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public virtual WorkCenter WorkCenter
        {
            get
            {
                return workcenter;
            }
            set
            {
                workcenter = value;
            }
        }

        public virtual Process Process
        {
            get
            {
                return process;
            }
            set
            {
                process = value;
            }
        }

        public virtual Store Store
        {
            get
            {
                return store;
            }
            set
            {
                store = value;
            }
        }

        public virtual Shift Shift
        {
            get
            {
                return shift;
            }
            set
            {
                shift = value;
            }
        }

        public virtual Machine Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
            }
        }

        public virtual byte LinkType
        {
            get
            {
                return linktype;
            }
            set
            {
                linktype = value;
            }
        }

        public virtual IndentDetail IndentDetail
        {
            get
            {
                return indentdetail;
            }
            set
            {
                indentdetail = value;
            }
        }

        public virtual Machine WarpBeam
        {
            get
            {
                return warpbeam;
            }
            set
            {
                warpbeam = value;
            }
        }

        public virtual MachineType BeamType
        {
            get
            {
                return beamtype;
            }
            set
            {
                beamtype = value;
            }
        }

        public virtual Machine Beam
        {
            get
            {
                return beam;
            }
            set
            {
                beam = value;
            }
        }

        /// <summary>
        /// Holds a plain int rather than an object reference, so unlike Beam it is not resolved to
        /// an object here; it starts at 0.
        /// </summary>
        public virtual int BeamLotId
        {
            get
            {
                return beamlotid;
            }
            set
            {
                beamlotid = value;
            }
        }

        public virtual string BeamStickerNumber
        {
            get
            {
                return beamstickernumber;
            }
            set
            {
                beamstickernumber = value;
            }
        }

        public virtual double InputQuantity
        {
            get
            {
                return inputquantity;
            }
            set
            {
                inputquantity = value;
            }
        }

        public virtual double OutputQty
        {
            get
            {
                return outputqty;
            }
            set
            {
                outputqty = value;
            }
        }

        public virtual double SizedWeight
        {
            get
            {
                return sizedweight;
            }
            set
            {
                sizedweight = value;
            }
        }

        public virtual string MixType
        {
            get
            {
                return mixtype;
            }
            set
            {
                mixtype = value;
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
        #endregion
    }
}
