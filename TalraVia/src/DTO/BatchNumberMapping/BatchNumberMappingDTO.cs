/*
 * Defines three data shapes for linking batch numbers. The first is a mapping row that ties a
 * production output item and SKU to input lot details and the lot it was used in, and carries a
 * list of child detail rows. The second is a lot pick-list entry carrying a good quantity, and the
 * third is an entry object whose id fields start at -1 and whose LoadFromDeliveryRunNumber starts
 * at 1. Every property is a plain get/set over a field, so those initial values and the pre-built
 * list are the only state set up before a caller assigns values.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.BatchNumberMapping
{
    /// <summary>
    /// Unset int ids here read 0 and strings read null. In SeparateBatchNumberEntryDTO the ids
    /// start at -1, so a 0 here and a -1 there can both mean not set.
    /// </summary>
    public class BatchNumberMappingDTO
    {
        private int productionid;
        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        private int productiondetailid;
        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }

        /// <summary>
        /// Output ids come first, while their codes and names sit further down after
        /// UsedInLotNumber; each id and its text are set separately.
        /// </summary>
        private int outputitemid;
        public int OutputItemId
        {
            get { return outputitemid; }
            set { outputitemid = value; }
        }

        private int outputskuid;
        public int OutputSkuId
        {
            get { return outputskuid; }
            set { outputskuid = value; }
        }

        /// <summary>
        /// LotDetailId sits beside the separate InputLotDetailId and OutputLotDetailId further
        /// down; each is its own field, and none is copied from another.
        /// </summary>
        private int lotdetailid;
        public int LotDetailId
        {
            get { return lotdetailid; }
            set { lotdetailid = value; }
        }

        /// <summary>
        /// A short, so serial numbers above 32767 do not fit, and an int cast to short wraps
        /// silently in an unchecked context.
        /// </summary>
        private short slno;
        public short Slno
        {
            get { return slno; }
            set { slno = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// The input item and SKU are each held as id, code and name, kept apart from the output
        /// item and SKU fields.
        /// </summary>
        private int inputitemid;
        public int InputItemId
        {
            get { return inputitemid; }
            set { inputitemid = value; }
        }

        private int inputskuid;
        public int InputSkuId
        {
            get { return inputskuid; }
            set { inputskuid = value; }
        }

        private string inputskucode;
        public string InputSkuCode
        {
            get { return inputskucode; }
            set { inputskucode = value; }
        }

        private string inputskuname;
        public string InputSkuName
        {
            get { return inputskuname; }
            set { inputskuname = value; }
        }

        private string inputitemcode;
        public string InputItemCode
        {
            get { return inputitemcode; }
            set { inputitemcode = value; }
        }

        private string inputitemname;
        public string InputItemName
        {
            get { return inputitemname; }
            set { inputitemname = value; }
        }

        /// <summary>
        /// OUId, OUCode and OUName form one id, code and name triple, and nothing ties the text to
        /// the id.
        /// </summary>
        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        /// <summary>
        /// UsedInLotId and UsedInLotNumber form their own id and text pair, apart from LotId,
        /// InputLotId and their numbers.
        /// </summary>
        private int usedinlotid;
        public int UsedInLotId
        {
            get { return usedinlotid; }
            set { usedinlotid = value; }
        }

        private string usedinlotnumber;
        public string UsedInLotNumber
        {
            get { return usedinlotnumber; }
            set { usedinlotnumber = value; }
        }

        private string outputitemcode;
        public string OutputItemCode
        {
            get { return outputitemcode; }
            set { outputitemcode = value; }
        }

        private string outputitemname;
        public string OutputItemName
        {
            get { return outputitemname; }
            set { outputitemname = value; }
        }

        private string outputskucode;
        public string OutputSkuCode
        {
            get { return outputskucode; }
            set { outputskucode = value; }
        }

        private string outputskuname;
        public string OutputSkuName
        {
            get { return outputskuname; }
            set { outputskuname = value; }
        }

        /// <summary>
        /// Decimal quantity; nothing here checks it against the detail rows or against any lot
        /// quantity.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private int outputlotdetailid;
        public int OutputLotDetailId
        {
            get { return outputlotdetailid; }
            set { outputlotdetailid = value; }
        }

        /// <summary>
        /// Created empty with each object, so a fresh mapping enumerates zero detail rows instead
        /// of throwing. The setter replaces the list wholesale with whatever is assigned.
        /// </summary>
        List<BatchNumberMappingDetailDTO> batchnumbermappingdetailarray = new List<BatchNumberMappingDetailDTO>();
        public List<BatchNumberMappingDetailDTO> BatchNumberMappingDetailArray
        {
            get { return batchnumbermappingdetailarray; }
            set { batchnumbermappingdetailarray = value; }
        }

        private int inputlotid;
        public int InputLotId
        {
            get { return inputlotid; }
            set { inputlotid = value; }
        }

        private string inputlotnumber;
        public string InputLotNumber
        {
            get { return inputlotnumber; }
            set { inputlotnumber = value; }
        }

        private int inputlotdetailid;
        public int InputLotDetailId
        {
            get { return inputlotdetailid; }
            set { inputlotdetailid = value; }
        }

        /// <summary>
        /// Id is distinct from ProductionId and ProductionDetailId, and nothing here sets it.
        /// </summary>
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
    /// <summary>
    /// Unlike the mapping row, this carries a LotPicklistPackId and a GoodQuantity; its ids read 0
    /// and its quantity reads 0m until set.
    /// </summary>
    public class LotPicklistinBatchNumberMappingDTO
    {
        private int lotdetailid;
        public int LotDetailId
        {
            get { return lotdetailid; }
            set { lotdetailid = value; }
        }
        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private int lotpicklistpackid;
        public int LotPicklistPackId
        {
            get { return lotpicklistpackid; }
            set { lotpicklistpackid = value; }
        }

        private int skuid;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        /// <summary>
        /// Decimal, so partial quantities stay exact in base ten.
        /// </summary>
        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
    }
    /// <summary>
    /// Every id field declared at the top starts at -1 rather than 0, which lets a reader tell a
    /// value never assigned from a real id of 0. For example, a new entry reports ItemId -1 until
    /// it is set.
    /// </summary>
    public class SeparateBatchNumberEntryDTO
    {
        /// <summary>
        /// These fields have no access modifier and so are private. The properties below read and
        /// write them directly instead of declaring their own backing fields.
        /// </summary>
        int itemid = -1;
        int skuid = -1;
        int lotid = -1;
        int biztransactiontypeid = -1;
        int objectheaderid = -1;
        int partybranchid = -1;
        int lotdetailid = -1;
        int objectheadertypeid = -1;
        int objecttypeid = -1;
        int objectid = -1;
        int documentdetailid = -1;
        int documentid = -1;
        /// <summary>
        /// Starts at 1, not -1 like the ids above, so a new entry reports LoadFromDeliveryRunNumber
        /// 1 until changed.
        /// </summary>
        int loadfromdeliveryrunnumber = 1;

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }


        private string skucode;
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// A byte with no initial value, so it reads 0 until set, and only 0 to 255 fit.
        /// </summary>
        private byte stockposttype;
        public byte StockPosttype
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        /// <summary>
        /// The int properties from here through DocumentId wrap fields initialised to -1, so each
        /// reports -1 until assigned.
        /// </summary>
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { objectheaderid = value; }
        }
        /// <summary>
        /// ProductionNumber and ProductionReferenceNumber are text with no default, so they read
        /// null while the ids around them read -1.
        /// </summary>
        private string productionnumber;
        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }
        /// <summary>
        /// Dates have no -1 style marker and read DateTime.MinValue when never set.
        /// </summary>
        private DateTime productiondate;
        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }
        private string productionreferencenumber;
        public string ProductionReferenceNumber
        {
            get { return productionreferencenumber; }
            set { productionreferencenumber = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public int LotDetailId
        {
            get { return lotdetailid; }
            set { lotdetailid = value; }
        }
        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// DocumentNumber and DocumentDate are independent of DocumentId above; the number reads
        /// null and the date reads DateTime.MinValue when never set.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// Held as text, separate from the integer LoadFromDeliveryRunNumber below; setting one
        /// does not touch the other.
        /// </summary>
        private string deliveryrunnumber;
        public string DeliveryRunNumber
        {
            get { return deliveryrunnumber; }
            set { deliveryrunnumber = value; }
        }

        public int LoadFromDeliveryRunNumber
        {
            get { return loadfromdeliveryrunnumber; }
            set { loadfromdeliveryrunnumber = value; }
        }
    }

}
