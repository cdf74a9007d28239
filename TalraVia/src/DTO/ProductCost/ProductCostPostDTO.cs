/*
 * Gathers the options for a product-cost posting request: a type, a start date, a login, costing
 * and valuation settings, a cost analysis id, and unit, item and store ids. Every value is a plain
 * field behind a get/set property, so the defaults below are what a caller sends when it leaves a
 * member unset.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.ProductCost
{
    public class ProductCostPostDTO
    {
        private int type;
        private DateTime startdate;
        private LoginDTO logindto;
        /// <summary>
        /// Stock valuation is off and CostingType is 0 unless the caller sets them.
        /// </summary>
        private bool isstockvaluation = false;
        private int costingtype = 0;
        /// <summary>
        /// CostAnalysisId has no initializer and so starts at 0.
        /// </summary>
        private int costanalysisid;

        /// <summary>
        /// IncludeStock starts at 2 rather than 0, so a caller that needs another setting must
        /// assign it.
        /// </summary>
        private int includestock = 2;

        /// <summary>
        /// The unit, item and store ids start at -1, not 0, so any of them left unset is sent as
        /// -1.
        /// </summary>
        private int ouid = -1;
        private int itemid = -1;
        private int storeid = -1;
        public int Type { get => type; set => type = value; }
        public DateTime StartDate { get => startdate; set => startdate = value; }
        public LoginDTO LoginDTO { get => logindto; set => logindto = value; }
        public int CostAnalysisId { get => costanalysisid; set => costanalysisid = value; }

        public bool IsStockValuation { get => isstockvaluation; set => isstockvaluation = value; }
        public int CostingType { get => costingtype; set => costingtype = value; }

        public int IncludeStock { get => includestock; set => includestock = value; }
        public int OUId { get => ouid; set => ouid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public int StoreId { get => storeid; set => storeid = value; }
    }
}
