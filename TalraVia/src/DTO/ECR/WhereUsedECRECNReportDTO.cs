/*
 * Describes the ECR/ECN where-used report. WhereUsedECRECNReportDTO derives from
 * ReportPaginationDTO and holds one flat set of properties plus three child lists, while the two
 * smaller classes here give the entry shapes for two of those lists. The flat properties form
 * groups whose names match the child classes: the link fields match
 * WhereUsedECRECNReportLinkItemsDTO, the ...ForStock fields and their unsuffixed neighbours match
 * WhereUsedECRECNStockDTO, and the ...ForOpenDocuments fields match
 * WhereUsedECRECNOpenDocumentsDTO. No code here copies values between the flat properties and the
 * lists, so the classes only store what callers assign.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ECR
{
    /// <summary>
    /// Every property is a getter and setter over a private field, so reading one back returns the
    /// last value assigned. No property derives its value from another.
    /// </summary>
    public class WhereUsedECRECNReportDTO : ReportPaginationDTO
    {
        #region Property

        /// <summary>
        /// Type and Nature share their names with WhereUsedECRECNStockDTO, while
        /// TypeForOpenDocuments and NatureForOpenDocuments further down are the open-documents
        /// pair.
        /// </summary>
        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private string nature;
        public string Nature
        {
            get { return nature; }
            set { nature = value; }
        }

        /// <summary>
        /// Level, ParentItemId, LinkCode, LinkName, UsedInItemId, UsedInItemCode, UsedInItemName,
        /// MainItemQty, QtyPer and TotQtyUsed together carry the same names and types as every
        /// property of WhereUsedECRECNReportLinkItemsDTO.
        /// </summary>
        private int level;
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        private int usedinitemid;
        public int UsedInItemId
        {
            get { return usedinitemid; }
            set { usedinitemid = value; }
        }

        /// <summary>
        /// SKUId, UsedInSKUCode and UsedInSKUName use upper-case SKU, matching
        /// WhereUsedECRECNStockDTO. The open-documents group spells it Sku (SkuIdForOpenDocuments),
        /// so the two groups differ in casing as well as in suffix.
        /// </summary>
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string usedinitemcode;
        public string UsedInItemCode
        {
            get { return usedinitemcode; }
            set { usedinitemcode = value; }
        }

        private string usedinitemname;
        public string UsedInItemName
        {
            get { return usedinitemname; }
            set { usedinitemname = value; }
        }

        private string usedinskucode;
        public string UsedInSKUCode
        {
            get { return usedinskucode; }
            set { usedinskucode = value; }
        }

        private string usedinskuname;
        public string UsedInSKUName
        {
            get { return usedinskuname; }
            set { usedinskuname = value; }
        }

        /// <summary>
        /// MainItemQty, QtyPer and TotQtyUsed are separate stored values. Nothing here multiplies
        /// or sums them, so changing one leaves the others as they were.
        /// </summary>
        private decimal mainitemqty;
        public decimal MainItemQty
        {
            get { return mainitemqty; }
            set { mainitemqty = value; }
        }

        private decimal qtyper;
        public decimal QtyPer
        {
            get { return qtyper; }
            set { qtyper = value; }
        }

        /// <summary>
        /// OUId and StoreId default to 0 when unassigned, which reads the same as an explicit 0.
        /// </summary>
        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }



        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }



        /// <summary>
        /// Store is a single string kept apart from StoreCode and StoreName below, and assigning
        /// one does not fill the others.
        /// </summary>
        private string store;
        public string Store
        {
            get { return store; }
            set { store = value; }
        }



        /// <summary>
        /// SOH is a decimal with no sign or range check and reads 0m when never set.
        /// WhereUsedECRECNStockDTO has a property of the same name and type.
        /// </summary>
        private decimal soh;
        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }



        private decimal totqtyused;
        public decimal TotQtyUsed
        {
            get { return totqtyused; }
            set { totqtyused = value; }
        }



        /// <summary>
        /// BIZTransactionTypeName, DocumentNumber, DocumentDate, PendingDate and PendingQuantity
        /// have no suffix, yet they match WhereUsedECRECNOpenDocumentsDTO properties of the same
        /// names rather than anything in the link or stock classes.
        /// </summary>
        private string biztransactiontypename;

        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }



        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// DocumentDate and PendingDate are non-nullable, so an unassigned one reads as
        /// DateTime.MinValue. No check ties PendingDate to DocumentDate.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }



        private DateTime pendingdate;

        public DateTime PendingDate
        {
            get { return pendingdate; }
            set { pendingdate = value; }
        }



        /// <summary>
        /// Code and Name have no counterpart in any of the three child classes;
        /// CodeForOpenDocuments and NameForOpenDocuments are the open-documents pair.
        /// </summary>
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }



        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }



        private decimal pendingquantity;

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }



        /// <summary>
        /// ParentItemId is an int defaulting to 0, and nothing here checks that it refers to
        /// another row's UsedInItemId.
        /// </summary>
        private int parentitemid;
        public int ParentItemId
        {
            get { return parentitemid; }
            set { parentitemid = value; }
        }



        /// <summary>
        /// LinkCode and LinkName are plain strings, and left unset they read as null, not as empty
        /// strings.
        /// </summary>
        private string linkcode;
        public string LinkCode
        {
            get { return linkcode; }
            set { linkcode = value; }
        }



        private string linkname;
        public string LinkName
        {
            get { return linkname; }
            set { linkname = value; }
        }


        /// <summary>
        /// The ...ForStock fields, together with Type, Nature, SKUId, UsedInSKUCode, UsedInSKUName,
        /// OUId, StoreId, StoreCode, StoreName, SOH, WorkCenterId and PartyBranchId, carry the same
        /// names and types as every property of WhereUsedECRECNStockDTO.
        /// </summary>
        private int levelforstock;
        public int LevelForStock
        {
            get { return levelforstock; }
            set { levelforstock = value; }
        }



        private int usedinitemidforstock;
        public int UsedInItemIdForStock
        {
            get { return usedinitemidforstock; }
            set { usedinitemidforstock = value; }
        }



        private string usedinitemcodeforstock;
        public string UsedInItemCodeForStock
        {
            get { return usedinitemcodeforstock; }
            set { usedinitemcodeforstock = value; }
        }



        private string usedinitemnameforstock;
        public string UsedInItemNameForStock
        {
            get { return usedinitemnameforstock; }
            set { usedinitemnameforstock = value; }
        }



        private decimal mainitemqtyforstock;
        public decimal MainItemQtyForStock
        {
            get { return mainitemqtyforstock; }
            set { mainitemqtyforstock = value; }
        }



        private decimal qtyperforstock;
        public decimal QtyPerForStock
        {
            get { return qtyperforstock; }
            set { qtyperforstock = value; }
        }



        /// <summary>
        /// TotQtyUsedForStock is stored exactly as given and is not derived from
        /// MainItemQtyForStock and QtyPerForStock.
        /// </summary>
        private decimal totqtyusedforstock;
        public decimal TotQtyUsedForStock
        {
            get { return totqtyusedforstock; }
            set { totqtyusedforstock = value; }
        }



        /// <summary>
        /// WorkCenterId and PartyBranchId read 0 when never assigned.
        /// </summary>
        private int workcenterid;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }



        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }



        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }



        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }



        /// <summary>
        /// From here on, each ...ForOpenDocuments property matches a
        /// WhereUsedECRECNOpenDocumentsDTO property of identical name and type.
        /// </summary>
        private string typeforopendocuments;

        public string TypeForOpenDocuments
        {
            get { return typeforopendocuments; }
            set { typeforopendocuments = value; }
        }

        private string natureforopendocuments;

        public string NatureForOpenDocuments
        {
            get { return natureforopendocuments; }
            set { natureforopendocuments = value; }
        }

        private int levelforopendocuments;

        public int LevelForOpenDocuments
        {
            get { return levelforopendocuments; }
            set { levelforopendocuments = value; }
        }

        private int usedinitemidforopendocuments;

        public int UsedInItemIdForOpenDocuments
        {
            get { return usedinitemidforopendocuments; }
            set { usedinitemidforopendocuments = value; }
        }

        private int skuidforopendocuments;

        public int SkuIdForOpenDocuments
        {
            get { return skuidforopendocuments; }
            set { skuidforopendocuments = value; }
        }

        private string usedinitemcodeforopendocuments;

        public string UsedInItemCodeForOpenDocuments
        {
            get { return usedinitemcodeforopendocuments; }
            set { usedinitemcodeforopendocuments = value; }
        }

        private string usedinitemnameforopendocuments;

        public string UsedInItemNameForOpenDocuments
        {
            get { return usedinitemnameforopendocuments; }
            set { usedinitemnameforopendocuments = value; }
        }

        private string usedinskucodeforopendocuments;

        public string UsedInSkuCodeForOpenDocuments
        {
            get { return usedinskucodeforopendocuments; }
            set { usedinskucodeforopendocuments = value; }
        }

        private string usedinskunameforopendocuments;

        public string UsedInSkuNameForOpenDocuments
        {
            get { return usedinskunameforopendocuments; }
            set { usedinskunameforopendocuments = value; }
        }

        private decimal mainitemqtyforopendocuments;

        public decimal MainItemQtyForOpenDocuments
        {
            get { return mainitemqtyforopendocuments; }
            set { mainitemqtyforopendocuments = value; }
        }

        private decimal qtyperforopendocuments;

        public decimal QtyPerForOpenDocuments
        {
            get { return qtyperforopendocuments; }
            set { qtyperforopendocuments = value; }
        }

        /// <summary>
        /// OuIdForOpenDocuments spells Ou, unlike the flat OUId above.
        /// </summary>
        private int ouidforopendocuments;
        public int OuIdForOpenDocuments
        {
            get { return ouidforopendocuments; }
            set { ouidforopendocuments = value; }
        }



        private int storeidforopendocuments;
        public int StoreIdForOpenDocuments
        {
            get { return storeidforopendocuments; }
            set { storeidforopendocuments = value; }
        }



        private decimal totqtyusedforopendocuments;
        public decimal TotQtyUsedForOpenDocuments
        {
            get { return totqtyusedforopendocuments; }
            set { totqtyusedforopendocuments = value; }
        }



        /// <summary>
        /// The transaction-type id and the object header type, object type, object header and
        /// object ids are independent ints. Each defaults to 0, and no relation between them is
        /// checked.
        /// </summary>
        private int biztransactiontypeidforopendocuments;
        public int BiztransactionTypeIdForOpenDocuments
        {
            get { return biztransactiontypeidforopendocuments; }
            set { biztransactiontypeidforopendocuments = value; }
        }




        private int objectheadertypeidforopendocuments;
        public int ObjectHeaderTypeIdForOpenDocuments
        {
            get { return objectheadertypeidforopendocuments; }
            set { objectheadertypeidforopendocuments = value; }
        }




        private int objecttypeidforopendocuments;
        public int ObjectTypeIdForOpenDocuments
        {
            get { return objecttypeidforopendocuments; }
            set { objecttypeidforopendocuments = value; }
        }




        private int objectheaderidforopendocuments;
        public int ObjectHeaderIdForOpenDocuments
        {
            get { return objectheaderidforopendocuments; }
            set { objectheaderidforopendocuments = value; }
        }



        private int objectidforopendocuments;
        public int ObjectIdForOpenDocuments
        {
            get { return objectidforopendocuments; }
            set { objectidforopendocuments = value; }
        }



        private int workcenteridforopendocuments;
        public int WorkCenterIdForOpenDocuments
        {
            get { return workcenteridforopendocuments; }
            set { workcenteridforopendocuments = value; }
        }




        private int partybranchidforopendocuments;
        public int PartyBranchIdForOpenDocuments
        {
            get { return partybranchidforopendocuments; }
            set { partybranchidforopendocuments = value; }
        }




        private string codeforopendocuments;
        public string CodeForOpenDocuments
        {
            get { return codeforopendocuments; }
            set { codeforopendocuments = value; }
        }





        private string nameforopendocuments;
        public string NameForOpenDocuments
        {
            get { return nameforopendocuments; }
            set { nameforopendocuments = value; }
        }


        /// <summary>
        /// Each list starts as an empty instance, so items can be added to a new report without a
        /// null check. The getter returns that same list, so items added through it are stored in
        /// this object.
        /// </summary>
        private List<WhereUsedECRECNReportLinkItemsDTO> whereusedecrecnreportlinkitemsarray = new List<WhereUsedECRECNReportLinkItemsDTO>();
        public List<WhereUsedECRECNReportLinkItemsDTO> WhereUsedECRECNReportLinkItemsArray
        {
            get { return whereusedecrecnreportlinkitemsarray; }
            // The setter stores whatever reference it is given, null included. After null is
            // assigned, the property returns null, and calling a member on it throws
            // NullReferenceException.
            set { whereusedecrecnreportlinkitemsarray = value; }
        }
        /// <summary>
        /// Entries of this list have the WhereUsedECRECNOpenDocumentsDTO shape. The flat
        /// ...ForOpenDocuments properties above are stored separately and are not filled from this
        /// list.
        /// </summary>
        private List<WhereUsedECRECNOpenDocumentsDTO> whereusedecrecnopendocumentsdtoarray = new List<WhereUsedECRECNOpenDocumentsDTO>();
        public List<WhereUsedECRECNOpenDocumentsDTO> WhereUsedECRECNOpenDocumentsArray
        {
            get { return whereusedecrecnopendocumentsdtoarray; }
            set { whereusedecrecnopendocumentsdtoarray = value; }
        }
        /// <summary>
        /// Entries of this list are WhereUsedECRECNStockDTO rows. As with the other two lists,
        /// assigning a list replaces the reference rather than copying its items.
        /// </summary>
        private List<WhereUsedECRECNStockDTO> whereusedecrecnstockdtoarray = new List<WhereUsedECRECNStockDTO>();
        public List<WhereUsedECRECNStockDTO> WhereUsedECRECNStockArray
        {
            get { return whereusedecrecnstockdtoarray; }
            set { whereusedecrecnstockdtoarray = value; }
        }


        #endregion
    }

    /// <summary>
    /// Gives the shape of each entry in WhereUsedECRECNReportLinkItemsArray. It has no base class,
    /// so its entries carry none of the ReportPaginationDTO members.
    /// </summary>
    public class WhereUsedECRECNReportLinkItemsDTO
    {

        #region Property

        /// <summary>
        /// Level is an int with no range check, and a row never given a level reads 0.
        /// </summary>
        private int level;
        public int Level
        {
            get { return level; }
            set { level = value; }
        }



        /// <summary>
        /// ParentItemId and UsedInItemId are ints defaulting to 0, and nothing links one row's
        /// ParentItemId to another row's UsedInItemId.
        /// </summary>
        private int parentitemid;
        public int ParentItemId
        {
            get { return parentitemid; }
            set { parentitemid = value; }
        }



        private string linkcode;
        public string LinkCode
        {
            get { return linkcode; }
            set { linkcode = value; }
        }



        private string linkname;
        public string LinkName
        {
            get { return linkname; }
            set { linkname = value; }
        }



        private int usedinitemid;
        public int UsedInItemId
        {
            get { return usedinitemid; }
            set { usedinitemid = value; }
        }



        private string usedinitemcode;
        public string UsedInItemCode
        {
            get { return usedinitemcode; }
            set { usedinitemcode = value; }
        }



        private string usedinitemname;
        public string UsedInItemName
        {
            get { return usedinitemname; }
            set { usedinitemname = value; }
        }



        /// <summary>
        /// MainItemQty, QtyPer and TotQtyUsed are stored separately here too, and no property
        /// computes TotQtyUsed from the other two.
        /// </summary>
        private decimal mainitemqty;
        public decimal MainItemQty
        {
            get { return mainitemqty; }
            set { mainitemqty = value; }
        }



        private decimal qtyper;
        public decimal QtyPer
        {
            get { return qtyper; }
            set { qtyper = value; }
        }



        private decimal totqtyused;
        public decimal TotQtyUsed
        {
            get { return totqtyused; }
            set { totqtyused = value; }
        }
        #endregion
    }
    /// <summary>
    /// Gives the shape of each entry in WhereUsedECRECNStockArray, with no base class. It mixes
    /// suffixed names such as LevelForStock and UsedInItemIdForStock with unsuffixed ones such as
    /// Type, SKUId and SOH, matching the report's flat names exactly.
    /// </summary>
    public class WhereUsedECRECNStockDTO
    {

        #region Property

        /// <summary>
        /// Type and Nature are free-form strings, with no fixed set of values enforced.
        /// </summary>
        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }



        private string nature;
        public string Nature
        {
            get { return nature; }
            set { nature = value; }
        }



        /// <summary>
        /// LevelForStock is an int with no range check, and it reads 0 when unset.
        /// </summary>
        private int levelforstock;
        public int LevelForStock
        {
            get { return levelforstock; }
            set { levelforstock = value; }
        }



        private int usedinitemidforstock;
        public int UsedInItemIdForStock
        {
            get { return usedinitemidforstock; }
            set { usedinitemidforstock = value; }
        }



        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }



        private string usedinitemcodeforstock;
        public string UsedInItemCodeForStock
        {
            get { return usedinitemcodeforstock; }
            set { usedinitemcodeforstock = value; }
        }



        private string usedinitemnameforstock;
        public string UsedInItemNameForStock
        {
            get { return usedinitemnameforstock; }
            set { usedinitemnameforstock = value; }
        }



        private string usedinskucode;
        public string UsedInSKUCode
        {
            get { return usedinskucode; }
            set { usedinskucode = value; }
        }



        private string usedinskuname;
        public string UsedInSKUName
        {
            get { return usedinskuname; }
            set { usedinskuname = value; }
        }



        private decimal mainitemqtyforstock;
        public decimal MainItemQtyForStock
        {
            get { return mainitemqtyforstock; }
            set { mainitemqtyforstock = value; }
        }



        private decimal qtyperforstock;
        public decimal QtyPerForStock
        {
            get { return qtyperforstock; }
            set { qtyperforstock = value; }
        }



        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }



        /// <summary>
        /// StoreId, StoreCode and StoreName are stored apart, so setting the id does not look up or
        /// fill the code or name.
        /// </summary>
        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }



        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }



        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }



        /// <summary>
        /// SOH is a decimal with no sign check and reads 0m when not set, so an unfilled row reads
        /// zero.
        /// </summary>
        private decimal soh;
        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }



        private decimal totqtyusedforstock;
        public decimal TotQtyUsedForStock
        {
            get { return totqtyusedforstock; }
            set { totqtyusedforstock = value; }
        }



        /// <summary>
        /// WorkCenterId and PartyBranchId default to 0, and the class does not require either to be
        /// set.
        /// </summary>
        private int workcenterid;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }



        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        #endregion
    }
}
