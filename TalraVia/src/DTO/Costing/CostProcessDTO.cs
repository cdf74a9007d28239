/*
 * Holds one projected process cost keyed by process id, item id and SKUId; CostingDTO gathers
 * these objects in its CostProcessDTO list.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Costing
{
  [Serializable()]
	public class CostProcessDTO
	{
        #region Variables

        private int processid;
        private int itemid;
        private int skuid;
        /// <summary>
        /// ProjectedCost is a double that defaults to 0, as the int ids do, so an unset cost reads
        /// as 0 rather than as missing.
        /// </summary>
        private double projectedcost;

        #endregion

        #region Constructor

        public CostProcessDTO()
        {
        }

        #endregion

        #region Properties

        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public double ProjectedCost
        {
            get
            {
                return projectedcost;
            }
            set
            {
                projectedcost = value;
            }
        }

        #endregion
    }
}
