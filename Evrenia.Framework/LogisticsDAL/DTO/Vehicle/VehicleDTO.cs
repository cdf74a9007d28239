/*
 * Carries a vehicle's fields between layers as a plain bag of values. Each property reads and
 * writes its backing field with no checks, so an unset number stays null, unset ids and weights
 * stay 0, and unset dates stay DateTime.MinValue. It holds the same ids, weights and ownership
 * byte as the Vehicle poco, plus creator and modifier ids and times, but has no counterpart of
 * that poco's SourceType.
 */
using System;

namespace Evrenia.LogisticsDAL.DTO.Vehicle
{
    /// <summary>
    /// A vehicle.
    /// </summary>
    public class VehicleDTO
    {
        int vehicleid;
        string vehiclenumber;
        int vehicletypeid;
        int driverid;
        int transporterid;
        int assetid;
        /// <summary>
        /// Kept as a byte, like OwnerShipType on the Vehicle poco, so a copy between the two needs
        /// no widening or narrowing.
        /// </summary>
        byte vehicleownershiptype;
        double vehicleemptyweight;
        double vehicletonnage;
        int vehiclecreatedbyid;
        DateTime vehiclecreatedon;
        int vehiclemodifiedbyid;
        DateTime vehiclemodifiedon;

        public int VehicleId { get { return vehicleid; } set { vehicleid = value; } }
        public string VehicleNumber { get { return vehiclenumber; } set { vehiclenumber = value; } }
        public int VehicleTypeId { get { return vehicletypeid; } set { vehicletypeid = value; } }
        public int DriverId { get { return driverid; } set { driverid = value; } }
        public int TransporterId { get { return transporterid; } set { transporterid = value; } }
        public int AssetId { get { return assetid; } set { assetid = value; } }
        public byte VehicleOwnerShipType { get { return vehicleownershiptype; } set { vehicleownershiptype = value; } }
        public double VehicleEmptyWeight { get { return vehicleemptyweight; } set { vehicleemptyweight = value; } }
        public double VehicleTonnage { get { return vehicletonnage; } set { vehicletonnage = value; } }
        public int VehicleCreatedById { get { return vehiclecreatedbyid; } set { vehiclecreatedbyid = value; } }
        public DateTime VehicleCreatedOn { get { return vehiclecreatedon; } set { vehiclecreatedon = value; } }
        public int VehicleModifiedById { get { return vehiclemodifiedbyid; } set { vehiclemodifiedbyid = value; } }
        public DateTime VehicleModifiedOn { get { return vehiclemodifiedon; } set { vehiclemodifiedon = value; } }
    }
}
