/*
 * Describes one row of an unassigned-bin report: the bin type, the bin's own id, number and
 * status, and its warehouse, with type and warehouse each given as id plus code and name. It
 * derives from ReportPaginationDTO, so one object carries both the row values and whatever members
 * that base declares.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemStock
{
    public class UnAssignedBinDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Ids start at 0 and texts at empty strings, so a row built without a warehouse or bin
        /// type reads 0 and empty rather than null.
        /// </summary>
        int bintypeid = 0;
        string bintypecode = string.Empty;
        string bintypename = string.Empty;
        int binid = 0;
        string binnumber = string.Empty;
        /// <summary>
        /// BinStatus is free text; nothing here limits it to a set of values, so comparisons must
        /// match the exact stored string.
        /// </summary>
        string binstatus = string.Empty;
        int warehouseid = 0;
        string warehousecode = string.Empty;
        string warehousename = string.Empty;

        public int BinTypeId
        {
            get
            {
                return bintypeid;
            }
            set
            {
                bintypeid = value;
            }
        }
        public string BinTypeCode
        {
            get
            {
                return bintypecode;
            }
            set
            {
                bintypecode = value;
            }
        }
        public string BinTypeName
        {
            get
            {
                return bintypename;
            }
            set
            {
                bintypename = value;
            }
        }
        public int BinId
        {
            get
            {
                return binid;
            }
            set
            {
                binid = value;
            }
        }
        public string BinNumber
        {
            get
            {
                return binnumber;
            }
            set
            {
                binnumber = value;
            }
        }
        public string BinStatus
        {
            get
            {
                return binstatus;
            }
            set
            {
                binstatus = value;
            }
        }
        /// <summary>
        /// The warehouse members are spelled WareHouse, and any name-based mapping must use that
        /// exact spelling.
        /// </summary>
        public int WareHouseId
        {
            get
            {
                return warehouseid;
            }
            set
            {
                warehouseid = value;
            }
        }
        public string WareHouseCode
        {
            get
            {
                return warehousecode;
            }
            set
            {
                warehousecode = value;
            }
        }
        public string WareHouseName
        {
            get
            {
                return warehousename;
            }
            set
            {
                warehousename = value;
            }
        }
    }
}
