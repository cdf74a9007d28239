/*
 * Holds one projected purchase cost keyed by item id and SKUId. It has the fields of
 * CostProcessDTO without ProcessId, and CostingDTO collects these objects in its CostPurchaseDTO
 * list.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Costing
{
	[Serializable()]
	public class CostPurchaseDTO
	{
        #region Variables

        private int itemid;
        private int skuid;
        /// <summary>
        /// Like the ids, ProjectedCost defaults to 0, so an object that was never filled reads the
        /// same as a real zero cost.
        /// </summary>
        private double projectedcost;

        #endregion

        #region Constructor

        public CostPurchaseDTO()
        {
        }

        #endregion

        #region Properties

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
