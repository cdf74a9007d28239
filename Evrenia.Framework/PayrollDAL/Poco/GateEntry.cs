/*
 * Persists a gate entry through NHibernate and carries the same data as GateEntryDTO, except that
 * transaction type, OU and period are object references rather than ids. It extends GB4Transaction
 * and is marked Serializable. Its properties are virtual so NHibernate can override them in
 * lazy-loading proxy subclasses, and any member added here must be virtual as well.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.PayrollDAL.Poco
{
    /// <summary>
    /// An entry of goods or vehicles at the gate (TGATEENTRY).
    /// </summary>
    [Serializable]
    public class GateEntry : GB4Transaction
    {
        #region "Class Variables"

        /// <summary>
        /// No field has an initializer, so numbers start at zero, strings and references at null,
        /// and dates at DateTime.MinValue.
        /// </summary>
        private int id;
        private string number;
        private DateTime date;
        private DateTime datein;
        /// <summary>
        /// Time in and out are shorts stored apart from DateIn and DateOut, and Duration is stored
        /// as given rather than computed from them.
        /// </summary>
        private short timein;
        private DateTime dateout;
        private short timeout;
        private int duration;
        /// <summary>
        /// Nature and MaterialType are bytes whose values EnumGateEntryType and
        /// EnumGateEntryMaterialType name, but any byte is accepted.
        /// </summary>
        private byte nature;
        private byte entrystatus;
        private string referencenumber;
        private DateTime referencedate;
        private byte materialtype;
        /// <summary>
        /// Transporter, driver, vehicle type, vehicle, party, item and store are kept as plain ids,
        /// so loading an entry does not load those records.
        /// </summary>
        private int transporterid;
        private int driverid;
        private int vehicletypeid;
        private int vehicleid;
        private int partyid;
        private int itemid;
        private int assignedstoreid;
        private string description;
        private double loadingweight;
        private double grossweight;
        /// <summary>
        /// UnloadingWeight is a short, matching GateEntryDTO, while the other weights are doubles.
        /// </summary>
        private short unloadingweight;
        private double firstweightment;
        private double secondweightment;
        private byte ratefinalize;
        private double values;
        private string documentids;
        private string documentnumbers;
        /// <summary>
        /// These three are object references, so code that reads through them must handle null when
        /// they were never set.
        /// </summary>
        private BIZTransactionType biztransactiontype;
        private OrganizationUnit ou;
        private Period period;

        #endregion

        #region "Properties"

        /// <summary>
        /// Getters and setters pass values straight through, with no validation and no derived
        /// values.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }
        public virtual DateTime Date { get { return date; } set { this.date = value; } }
        public virtual DateTime DateIn { get { return datein; } set { this.datein = value; } }
        public virtual short TimeIn { get { return timein; } set { this.timein = value; } }
        public virtual DateTime DateOut { get { return dateout; } set { this.dateout = value; } }
        public virtual short TimeOut { get { return timeout; } set { this.timeout = value; } }
        public virtual int Duration { get { return duration; } set { this.duration = value; } }
        public virtual byte Nature { get { return nature; } set { this.nature = value; } }
        public virtual byte EntryStatus { get { return entrystatus; } set { this.entrystatus = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual byte MaterialType { get { return materialtype; } set { this.materialtype = value; } }
        public virtual int TransporterId { get { return transporterid; } set { this.transporterid = value; } }
        public virtual int DriverId { get { return driverid; } set { this.driverid = value; } }
        public virtual int VehicleTypeId { get { return vehicletypeid; } set { this.vehicletypeid = value; } }
        public virtual int VehicleId { get { return vehicleid; } set { this.vehicleid = value; } }
        public virtual int PartyId { get { return partyid; } set { this.partyid = value; } }
        public virtual int ItemId { get { return itemid; } set { this.itemid = value; } }
        public virtual int AssignedStoreId { get { return assignedstoreid; } set { this.assignedstoreid = value; } }
        public virtual string Description { get { return description; } set { this.description = value; } }
        public virtual double LoadingWeight { get { return loadingweight; } set { this.loadingweight = value; } }
        public virtual double GrossWeight { get { return grossweight; } set { this.grossweight = value; } }
        public virtual short UnloadingWeight { get { return unloadingweight; } set { this.unloadingweight = value; } }
        public virtual double FirstWeightment { get { return firstweightment; } set { this.firstweightment = value; } }
        public virtual double SecondWeightment { get { return secondweightment; } set { this.secondweightment = value; } }
        public virtual byte RateFinalize { get { return ratefinalize; } set { this.ratefinalize = value; } }
        public virtual double Values { get { return values; } set { this.values = value; } }
        public virtual string DocumentIds { get { return documentids; } set { this.documentids = value; } }
        public virtual string DocumentNumbers { get { return documentnumbers; } set { this.documentnumbers = value; } }
        /// <summary>
        /// Copying to GateEntryDTO means turning these three objects into BIZTransactionTypeId,
        /// OUId and PeriodId, and turning them back into objects when loading.
        /// </summary>
        public virtual BIZTransactionType BIZTransactionType { get { return biztransactiontype; } set { this.biztransactiontype = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { this.ou = value; } }
        public virtual Period Period { get { return period; } set { this.period = value; } }

        #endregion
    }
}
