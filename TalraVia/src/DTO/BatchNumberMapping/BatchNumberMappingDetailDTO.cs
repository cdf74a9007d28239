/*
 * Carries one lot-mapping detail row. It holds lot, lot-detail, production and object ids, the
 * production number, date and reference number, and ids for transaction type, party branch,
 * transaction class, item, SKU and lots. The eight ids declared first start at -1, while the later
 * ids start at 0.
 */
using System;

namespace TalraVia.DTO.BatchNumberMapping
{
    public class BatchNumberMappingDetailDTO
    {
        /// <summary>
        /// These eight start at -1 rather than 0, so a new instance reports -1 for each until it is
        /// set. Callers that treat 0 as "not set" must assign these fields explicitly.
        /// </summary>
        private int biztransactiontypeid = -1;
        private int partybranchid = -1;
        private int biztransactionclassid = -1;
        private int itemid = -1;
        private int skuid = -1;
        private int outputlotid = -1;
        private int inputlotdetailid = -1;
        private int findinputlotid = -1;

        /// <summary>
        /// These fields take CLR defaults: 0 for the ids, null for the strings and
        /// DateTime.MinValue for the production date.
        /// </summary>
        private int usedinlotid;
        private int objectheaderid;
        private int objectid;
        private string lotnumber;
        private int lotid;
        private int productionid;
        private int lotdetailid;
        private string productionnumber;
        private DateTime productiondate;
        private string productionreferencenumber;
        private int selectedlotdetailid; 

        public int UsedInLotId { get => usedinlotid; set => usedinlotid = value; }
        public int ObjectHeaderId { get => objectheaderid; set => objectheaderid = value; }
        public int ObjectId { get => objectid; set => objectid = value; }
        public string LotNumber { get => lotnumber; set => lotnumber = value; }
        public int LotId { get => lotid; set => lotid = value; }
        public int ProductionId { get => productionid; set => productionid = value; }
        public int LotDetailId { get => lotdetailid; set => lotdetailid = value; }
        public int BizTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string ProductionNumber { get => productionnumber; set => productionnumber = value; }
        public DateTime ProductionDate { get => productiondate; set => productiondate = value; }
        public string ProductionReferenceNumber { get => productionreferencenumber; set => productionreferencenumber = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public int BiztransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }

        public int ItemId { get => itemid; set => itemid = value; }
        public int SkuId { get => skuid; set => skuid = value; }

        public int OutputLotId { get => outputlotid; set => outputlotid = value; }
        public int InputLotDetailId { get => inputlotdetailid; set => inputlotdetailid = value; }


        public int FindInputLotId { get => findinputlotid; set => findinputlotid = value; }

        /// <summary>
        /// Separate from LotDetailId. Each is set on its own, and nothing here keeps the two equal.
        /// </summary>
        public int SelectedLotDetailId { get => selectedlotdetailid; set => selectedlotdetailid = value; }
    }


}
