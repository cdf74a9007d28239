/*
 * Maps a vehicle master row: its id and number, its type, driver, transporter and asset ids, two
 * byte-coded kinds and two weights, with further members inherited from GB4Master. Every property
 * is virtual and simply reads and writes its field, so nothing here checks any relation between
 * them, such as empty weight against tonnage.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// A vehicle that carries goods (MVEHICLE).
    /// </summary>
    [Serializable]
    public class Vehicle : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string number;
        /// <summary>
        /// The linked type, driver, transporter and asset are held as plain int ids rather than
        /// object references, so reading them loads nothing further, and an unset one stays 0.
        /// </summary>
        private int vehicletypeid;
        private int driverid;
        private int transporterid;
        private int assetid;
        private byte ownershiptype;
        private double emptyweight;
        private double tonnage;
        private byte sourcetype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }
        public virtual int VehicleTypeId { get { return vehicletypeid; } set { this.vehicletypeid = value; } }
        public virtual int DriverId { get { return driverid; } set { this.driverid = value; } }
        public virtual int TransporterId { get { return transporterid; } set { this.transporterid = value; } }
        public virtual int AssetId { get { return assetid; } set { this.assetid = value; } }
        public virtual byte OwnerShipType { get { return ownershiptype; } set { this.ownershiptype = value; } }
        public virtual double EmptyWeight { get { return emptyweight; } set { this.emptyweight = value; } }
        public virtual double Tonnage { get { return tonnage; } set { this.tonnage = value; } }
        public virtual byte SourceType { get { return sourcetype; } set { this.sourcetype = value; } }

        #endregion
    }
}
