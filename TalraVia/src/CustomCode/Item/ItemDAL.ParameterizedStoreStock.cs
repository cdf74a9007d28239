/*
 * Builds and runs one of several SQL or object queries that list items with their store stock, and
 * returns one page of ItemStockStoreDTO rows between FromNumber and ToNumber. The query is chosen
 * from flags read out of a CriteriaDTO. The method first scans every section and attribute of the
 * criteria, turning known field names into local flags and search strings; most flags default to
 * 1, and a value of 0 switches a feature on. It then takes the first matching path in a fixed
 * order: the mobile item list, the arrival-scan lot list, the trip-based movement stock, and
 * finally the general item search, which splits into a local SQL query or an item-party object
 * query. A plain data-access object serves the arrival-scan and item-party paths, while a
 * lazy-loading one tied to the login runs the rest and is committed after its reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using TalraVia.DTO;
using TalraVia.DTO.Item;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;

using TalraVia.DTO.Costing;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL: IItemDAL
    {

        /// <summary>
        /// LoginDTO must be non-null, since its WorkOUId, ClientId and UserCriteriaDTO are read on
        /// various paths. CriteriaDTO may be null, in which case every flag keeps its default. When
        /// a storeid attribute is present, the caller's CriteriaDTO is changed in place.
        /// </summary>
        private List<ItemStockStoreDTO> GetItemStockBasedOnSKUSTOREParametarized(CriteriaDTO CriteriaDTO, int FromNumber, int ToNumber, LoginDTO LoginDTO)
        {

            // Only the arrival-scan path and the item-party path use this object, and both of them
            // return without calling Commit.
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            // This is declared before the try so the finally block can clear it, and it is
            // assigned inside the try; if construction fails, finally still sees null.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenerichNibernateFrameDAL = null;
            try
            {
            
            // Every flag below starts at 1, and a criteria value of 0 turns the matching behaviour
            // on; for example, an attribute ismobile=0 selects the mobile path. storeid and
            // partyBranchId start at -1 and are written into SQL as plain numbers.
            int isLocalSearch = 1;
            int ismobile = 1;
            int partyBranchId = -1;
            int modelPropertyType = 1;
            string itemCode = "";
            string itemName = "";
            // These two markers start at -1 and become 0 whenever an itemcode or itemname
            // attribute is present, even with an empty value. The later filters test these markers
            // rather than the strings.
            int IsitemCode = -1;
            int IsitemName = -1;
            int extSearch = 1;
            string itemCodeExact = "";
            int IstripApplicable = 1;
            int lotsearchflag = 1;
            int storeid = -1;
            int arrivalscan = 1;
            string lotnum="";
            int lotstoc = 1;
            int aliasrequired = 1;
            int availablestockitems = 1;
            int allsku=1;
            
            // Created with the login so its queries run for that user; the two false arguments are
            // passed as they stand. This object carries the session that the mobile path's temp
            // table and its follow-up select share.
            GenerichNibernateFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            // Holds the query text for the trip and general paths; it starts as a single space and
            // is replaced on each path that builds a base query.
            string id = " ";
            // Filled by the Apply...CriteriaSQLNew helpers and handed to
            // ExceuteSelectQueryParameter together with the criteria; it stays null on paths that
            // never call those helpers.
            string[,] stockDescription = null;
            
            // With a null CriteriaDTO, control falls through to the general local search using the
            // alias-free query with no text filters, only the OU condition.
            if (CriteriaDTO != null)
            {
                // Every attribute of every section is checked against every known name. If the
                // same name appears twice, the later attribute wins, because each match simply
                // overwrites the variable.
                for (int SCount = 0; SCount < CriteriaDTO.SectionCriteriaList.Count; SCount++)
                {
                    for (int ACount = 0; ACount < CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList.Count; ACount++)
                    {
                       // Names are compared in lower case, so ItemCode and ITEMCODE both match.
                       // Integer flags go through Convert.ToInt32: a non-numeric value throws and
                       // is rethrown by the catch block, while a null value converts to 0 and so
                       // switches that flag on.
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "itempartyitemstock")
                        {
                            // A value of 1 selects the local SQL search and 0 the item-party
                            // object query; both are built in the general branch further down.
                            isLocalSearch= Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);
                        }
                      if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "itemcode")
                        {
                            // Stored raw; quotes are doubled later, at each point where the code
                            // is written into query text.
                            itemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);
                            IsitemCode = 0;
                        }
                        if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "itemname")
                        {
                            itemName = Convert.ToString(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);
                            // Quotes are doubled at parse time, so every later use of itemName
                            // already holds the escaped form; for example O'Ring becomes O''Ring.
                            itemName = itemName.Replace("'","''");
                            IsitemName = 0;

                        }
                        if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "extsearchenabled")
                        {
                            // A value of 0 enables word-by-word search across name, code,
                            // catalogue, drawing, barcode and group columns in the local path.
                            extSearch = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "itemexactcode")
                        {
                            // Later code only checks whether this is non-empty, in which case an
                            // exact item code condition is added.
                            itemCodeExact = Convert.ToString(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "tripapplicable")
                        {
                            IstripApplicable = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "lotsearchappl")
                        {
                            lotsearchflag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "storeid")
                        {
                            storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);
                            // Besides recording the store, this sets the attribute's operation to
                            // Equal on the caller's own CriteriaDTO. The criteria later passed to
                            // ExceuteSelectQueryParameter therefore carry an exact store
                            // comparison, and the change stays visible to the caller after return.
                            CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].OperationType=CriteriaDTO.OperationType.Equal;
                        }
                       if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "arrivalscan")
                        {
                            // A value of 0 selects the arrival-scan lot listing, provided the
                            // mobile flag is not also 0.
                            arrivalscan = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "lotnum")
                        {
                            // Used only by the arrival-scan path, where a non-empty value limits
                            // the result to one exact lot number.
                            lotnum = Convert.ToString(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "lotstoc")
                        {
                            // A value of 0 keeps only arrival-scan rows whose store stock position
                            // is above zero.
                            lotstoc = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "ismobile")
                        {
                            // A value of 0 selects the mobile path, which is checked before every
                            // other path.
                            ismobile = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "partybranchid")
                        {
                            // Used only by the mobile path, where the branch decides the sales
                            // price list, the party id and the duty transaction type.
                            partyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                        
                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "modelsearch")
                        {
                            // The default of 1 filters on item code and name fields; 0 matches the
                            // model name instead. Neither applies when extsearchenabled is 0.
                            modelPropertyType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "aliasrequired")
                        {
                            // The default of 1 selects the query variants and search terms that do
                            // not use the alias table; any other value keeps alias names and alias
                            // groups.
                            aliasrequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "allsku")
                        {
                            // A value of 0 replaces the base query with one that pairs every SKU
                            // with every store.
                            allsku = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);
                        }

                         if (CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldName.ToLower() == "availablestockitems")
                        {
                            // A value of 0 appends a stock-above-zero condition on the mobile and
                            // local search paths.
                            availablestockitems = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SCount].AttributesCriteriaList[ACount].FieldValue);

                        }
                      
                    }
                }
            }

            	// The paths are tested in a fixed order, and only the first whose flag is 0 runs:
            	// mobile, arrival scan, trip, then the general search. For example, with
            	// ismobile=1, arrivalscan=0 and tripapplicable=0, only the arrival-scan query
            	// runs.
            	if (ismobile == 0)
					{
                        // Duty table add-on fields SGST, CGST, IGST and GSTCESS must exist.
                        string strAddOnQuery = "select FIELDNAME as AddOnFieldFieldName from MADDONFIELDS where ENTITYID=-1399999950";
                        // Passes -1 for both paging bounds, so the whole add-on field list for the
                        // fixed entity id is read regardless of the caller's page.
                        List<AddOnFieldDTO> lstAddOnField = GenerichNibernateFrameDAL.ExceuteSelectQuery<AddOnFieldDTO>(strAddOnQuery, LoginDTO,-1, -1);
                        // The check runs only when the entity has at least one add-on field. With
                        // no rows at all nothing is validated, and the item query below still
                        // runs.
                        if(lstAddOnField.Count>0)
                        {
                            // Each marker starts at 1, meaning missing, and is cleared to 0 when a
                            // field with exactly that name is found; the comparison is
                            // case-sensitive.
                            int iIsSGSTGSTPresent 	= 1;
                            int iIsCGST				= 1;
                            int iIsIGST 			= 1;
                            int iIsGSTCess 			= 1;
                            for(int i=0;i<lstAddOnField.Count;i++)
                            {
                                if(lstAddOnField[i].AddOnFieldFieldName == "SGST")
                                {
                                    iIsSGSTGSTPresent 	= 0;
                                }
                                if(lstAddOnField[i].AddOnFieldFieldName == "CGST")
                                {
                                    iIsCGST	= 0;
                                }
                                if(lstAddOnField[i].AddOnFieldFieldName == "IGST")
                                {
                                    iIsIGST = 0;
                                }
                                if(lstAddOnField[i].AddOnFieldFieldName == "GSTCESS")
                                {
                                    iIsGSTCess	= 0;
                                }
                              }
                            
                            // The checks throw in a fixed order, so when several fields are
                            // missing only the first one, starting with SGST, is reported.
                            if(iIsSGSTGSTPresent == 1)
                            {
                                throw new ValidationFaliedException("SGST Field is not availabe in Duty Table Addon.Please Create it.");
                            }
                             if(iIsCGST == 1)
                            {
                                throw new ValidationFaliedException("CGST Field is not availabe in Duty Table Addon.Please Create it.");
                            }
                             if(iIsIGST == 1)
                            {
                                throw new ValidationFaliedException("IGST Field is not availabe in Duty Table Addon.Please Create it.");
                            }
                            if(iIsGSTCess == 1)
                            {
                                throw new ValidationFaliedException("GSTCESS Field is not availabe in Duty Table Addon.Please Create it.");
                            }
                        }
                          // ItemRate uses the latest effective party rate when RATETYPE is 0 and
                          // the latest effective price-list rate when it is 1; every other case
                          // gives 1, as does a missing rate row. Stock comes from the store's
                          // stock position for SKU -1 and defaults to 0. Tax columns default to 0
                          // when the item has no duty table row.
                          string SP_getTITEMLISTAPI;
                         // One batch first reads the party branch's price list, party id and duty
                         // transaction type into variables. It then fills the session temp table
                         // #tempItemListAPI with items that are stocked in the store, enabled for
                         // the OU, and whose code, name or alias name contains the search text.
                         // Colon-prefixed tokens are replaced by plain text substitution below,
                         // not bound as parameters.
                         SP_getTITEMLISTAPI = @"Declare @storeid  int
            Declare @ouid  int
            Declare @partybranchid int
            Declare @biztransactionclassid int 
            Declare @searchtext  nvarchar(50)
            Declare @partyid int
            Declare @SalesPricelistid int
            declare @DUTYTRANSACTIONTYPEID int
            Set @storeid = :storeid 
            Set @ouid    = :ouid 
            set @partybranchid  = :partybranchid 
            set @biztransactionclassid = -1799999905   
            Set @searchtext =':srchtxt' 
            Select 
            @SalesPricelistid = a.SALESPRICELISTID, 
            @partyid = a.partyid ,
            @DUTYTRANSACTIONTYPEID = b.DUTYTRANSACTIONTYPEID
            from MPARTYBRANCH a,
                MPARTYTAXTYPEDETAIL  b
            where a.PARTYBRANCHID = @partybranchid
            and b.partytaxtypeid= a.taxtypeid
            and b.biztransactionclassid = @biztransactionclassid
            SELECT
            ITM.ITEMID as ItemId,
            ITM.ITEMCODE AS  ItemCode,
            ISNULL(ITMALIAS.ALIASITEMNAME,ITM.ITEMNAME) AS ItemName,
            ISNULL(STKPOS.QUANTITY,0) AS Stock,
            CASE 
            WHEN ITM.RATETYPE=0 THEN ISNULL(ITMPARTYRATE.RATE,1)
            WHEN ITM.RATETYPE=1 THEN ISNULL(PRICELISTRATE.RATE,1) 
            ELSE 1 END AS ItemRate,
            isnull(TAXVALUES.SGST,0) as SGST,
            isnull(TAXVALUES.CGST,0) as CGST,
            isnull(TAXVALUES.IGST,0) as IGST,
            isnull(TAXVALUES.GSTCESS,0) as GSTCESS 
            into #tempItemListAPI FROM 
            MITEM ITM 
            LEFT OUTER JOIN MITEMALIAS ITMALIAS ON 
            (ITMALIAS.ITEMID=ITM.ITEMID) 
            LEFT OUTER JOIN TSTOCKPOSITION STKPOS ON 
            (STKPOS.ITEMID=ITM.ITEMID AND STKPOS.STOREID=@storeid
            and stkpos.SKUID = -1
            AND STKPOS.OUID=@ouid)
            OUTER APPLY (
                        select top 1 ITPARTYDETAIL.RATE AS RATE 
                        from MITEMPARTY ITMPARTY,MITEMPARTYDETAIL 
                        ITPARTYDETAIL where
                        ITPARTYDETAIL.ITEMPARTYID=ITMPARTY.ITEMPARTYID
                        AND ITMPARTY.ITEMID=ITM.ITEMID
                        and ITMPARTY.PARTYID = @partyid
                        and ITPARTYDETAIL.EFFECTIVETO >= getdate()
                        and ITPARTYDETAIL.EFFECTIVEFROM <= getdate()
                        order by ITPARTYDETAIL.EFFECTIVEFROM desc)  ITMPARTYRATE
            OUTER APPLY (
            select top 1
            PRICELISTDETAIL.RATE AS RATE  
            from  
            MPRICELIST PRICELIST,
            MPRICELISTDETAIL PRICELISTDETAIL 
            where 
                PRICELIST.EFFECTIVETO >= getdate()     
            and PRICELIST.EFFECTIVEFROM <= getdate()  
            AND PRICELIST.ITEMID=ITM.ITEMID
            and Pricelist.skuid  = -1  
            and pricelist.ouid = @ouid
            and PRICELISTDETAIL.PRICELISTID=PRICELIST.PRICELISTID 
            and pricelistdetail.PRICELISTTYPEID = @SalesPricelistid 
            order by PRICELIST.EFFECTIVEFROM desc)  PRICELISTRATE 
            OUTER APPLY (
            SELECT 
            DUTYADDON.SGST,DUTYADDON.CGST,DUTYADDON.IGST,DUTYADDON.GSTCESS,
            dtd.DUTYTABLEDETAILID 
            FROM   
            MDUTYTABLEDETAIL DTD 
            ,MDUTYTABLEDETAILADDON DUTYADDON
            where 
            ITM.GSTTABLEID = dtd.dutytableid
            and dtd.TRANSACTIONTYPEID = @dutytransactiontypeid 
            and dUTYADDON.DUTYTABLEDETAILID=DTD.DUTYTABLEDETAILID 
            ) TAXVALUES                
            ,MITEMSTOCK ITSTOCK,MITEMOU ITO
            WHERE
            1=1
            AND ITM.ITEMID = ITSTOCK.ITEMID
            AND ITM.ITEMID=ITO.ITEMID
            AND ITSTOCK.STOREID= @storeid 
            AND ITO.OUID=@ouid
            and (ITM.ITEMCODE like '%'+@searchtext+'%' or ITM.ITEMNAME like '%'+@searchtext+'%' or ITMALIAS.ALIASITEMNAME like '%'+@searchtext+'%') 
";
                        // Every occurrence of each placeholder is replaced. The store, the login's
                        // working OU and the party branch are written into the text as numbers.
                        SP_getTITEMLISTAPI = SP_getTITEMLISTAPI.Replace(":storeid", storeid.ToString());
                        SP_getTITEMLISTAPI = SP_getTITEMLISTAPI.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        SP_getTITEMLISTAPI = SP_getTITEMLISTAPI.Replace(":partybranchid", partyBranchId.ToString());
                        // The search text sits inside quotes in the batch, so quotes in the code
                        // are doubled first; itemName was escaped when it was parsed. The first
                        // replacement removes the placeholder, so an item code takes precedence
                        // when both code and name are given.
                        if (itemCode != "")
                        {
                            SP_getTITEMLISTAPI = SP_getTITEMLISTAPI.Replace(":srchtxt", itemCode.Replace("'", "''"));
                        }
                        if (itemName != "")
                        {
                            SP_getTITEMLISTAPI = SP_getTITEMLISTAPI.Replace(":srchtxt", itemName);
                        }
                        // Runs the batch on the lazy DAL's session. The temp table it creates
                        // exists only in that session, which is why the read below uses the
                        // same-session call.
                        GenerichNibernateFrameDAL.ExceuteQuery(SP_getTITEMLISTAPI, LoginDTO);
					
                         string SP_getTITEMLISTAPIAARTH;
                         // Reads back from the temp table; GSTCESS is computed into the table but
                         // not selected here.
                         SP_getTITEMLISTAPIAARTH = @"select 
             ItemId as ItemId, 
             ItemCode as ItemCode, 
             ItemName as ItemName, 
             Stock as Stock, 
             ItemRate as ItemRate, 
             SGST as SGST, 
             CGST as CGST, 
             IGST as IGST 
             FROM 
             #tempItemListAPI where 1=1   
";
                       // With availablestockitems set to 0, only rows whose stock is above zero
                       // are returned; a missing stock counts as 0.
                       if (availablestockitems == 0)
                        {
              SP_getTITEMLISTAPIAARTH =   SP_getTITEMLISTAPIAARTH +@"
  and isnull(Stock,0)>0  ";
                       }



                        // Paging by FromNumber and ToNumber applies to this read only; the batch
                        // that filled the temp table took every matching item.
                        List<ItemStockStoreDTO>lstItemStockStore = GenerichNibernateFrameDAL.ExceuteSelectQuerySameSession<ItemStockStoreDTO>(SP_getTITEMLISTAPIAARTH, LoginDTO,FromNumber, ToNumber);
                        // As on the other lazy-DAL paths, Commit is called after the read and
                        // before the list is returned.
                        GenerichNibernateFrameDAL.Commit();
                        return lstItemStockStore;
					}
                
                    else if (arrivalscan==0)
                    {
                        // Lists lots with their net quantity. GoodQuantity counts as positive for
                        // post type 0 and negative for post type 1, the only two types kept; a lot
                        // with 50 received and 12 issued shows LotStock 38. Stock is the item's
                        // stock position for that SKU and store, or 0 when there is none.
                        String strArrivalScanLot1;
                        strArrivalScanLot1 = @"Select  
            a.LOTID as LotId,
            a.LOTNUMBER as LotNumber,
            a.LOTEXPIRYDATE as LotExpiryDate,
            a.ITEMID as ItemId,
            IT.ITEMCODE as ItemCode,
            IT.ITEMNAME as ItemName,
            IT.ISUNIQUEBATCH as UniqueBatch,
            IT.ISBATCHSTOCK as BatchStock,
            IT.STOCKUOMID as SalesUOMId,
            stkuom.UOMCODE as SalesUOMCode,
            stkuom.UOMNAME as SalesUOMName,
            a.skuid as SKUId,
            SK.SKUCODE as SKUCode,
            SK.SKUNAME as SKUName,
            Sum(CASE
                    WHEN B.stockposttype = 0 THEN GoodQuantity
                    ELSE GoodQuantity * -1
                END)    AS LotStock,
            case when stkp.QUANTITY Is null then 0 else stkp.QUANTITY end as Stock
                FROM   TLOT a,
            TLOTDETAIL b ,MITEM IT ,MSKU SK,MUOM stkuom,MITEMSTOCK ITST left outer join TSTOCKPOSITION stkp on (stkp.ITEMID=ITST.ITEMID and ITST.skuid=stkp.SKUID and ITST.storeid=stkp.STOREID)
                WHERE  a.lotid = b.lotid
            AND IT.ITEMID=a.ITEMID	
            AND IT.STOCKUOMID=stkuom.UOMID
            AND SK.SKUID=a.SKUID	
            AND ITST.ITEMID=a.ITEMID	
            AND ITST.SKUID=a.SKUID	
            AND ITST.STOREID=b.STOREID	
            AND b.STOCKPOSTTYPE IN ( 0, 1 ) 
";
                        // Store and working OU are appended as literal numbers. The GROUP BY must
                        // come after these WHERE conditions, and the HAVING after that, so the
                        // order of the appends matters.
                        strArrivalScanLot1 = strArrivalScanLot1 + "AND b.STOREID =" + storeid.ToString();
                        strArrivalScanLot1 = strArrivalScanLot1 + "AND b.OUID =" + LoginDTO.WorkOUId.ToString();
                        if (lotnum != "")
                        {
                            // Exact lot number match; quotes are doubled because the value is
                            // written inside a quoted literal.
                            strArrivalScanLot1 = strArrivalScanLot1 + "AND a.LOTNUMBER ='" + lotnum.Replace("'", "''") + "'";
                        }
                        // Groups by every selected non-aggregate column, including stkp.QUANTITY,
                        // which lets the optional HAVING clause below refer to it.
                        strArrivalScanLot1 = strArrivalScanLot1 + @"GROUP  BY  a.LOTID,       a.LOTNUMBER,	   a.LOTEXPIRYDATE,	   a.ITEMID,	   IT.ITEMCODE,	   IT.ITEMNAME,IT.ISUNIQUEBATCH,IT.ISBATCHSTOCK,	   IT.STOCKUOMID,	   stkuom.UOMCODE,	   stkuom.UOMNAME,	   a.skuid,	   SK.SKUCODE,	   SK.SKUNAME,	   stkp.QUANTITY";                       

                       if (lotstoc==0)
                        {
                            strArrivalScanLot1 = strArrivalScanLot1+ " having case when stkp.QUANTITY Is null then 0 else stkp.QUANTITY end>0 ";
                        }

                       // Runs on the plain DAL with the caller's page bounds and returns without a
                       // Commit, unlike the lazy-DAL paths.
                       return GenericFrameDAL.ExceuteSelectQuery<ItemStockStoreDTO>(strArrivalScanLot1, LoginDTO,FromNumber,ToNumber);
                    }
                    else  if (IstripApplicable == 0)
                    {
                       // Net stock from movement documents: quantities on documents of one
                       // transaction class are added and those of the other are subtracted, so 30
                       // in and 8 out give Stock 22. Every other class contributes 0 through
                       // isnull. The text itself carries no store or OU condition.
                       id = @"select
                item.ITEMID as ItemId,
                item.ITEMCODE as ItemCode,
                item.ITEMNAME as ItemName,
                item.defaultskuid as DefaultSKUId,
                
                SUM(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999809
                then  mmd.GOODQUANTITY end,0)) +  sum(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999808
                then  mmd.GOODQUANTITY *-1 end,0)) as Stock
            from
                TMMHEAD mmh,TMMDETAIL mmd,MITEM item,MBIZTRANSACTIONTYPE bizt
            where
                1=1
                and mmh.DOCUMENTID=mmd.DOCUMENTID
                and bizt.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID
                
                and mmd.itemid=item.ITEMID 
";
                        // The helper receives the base text and returns the description array for
                        // the execution call. id is not reassigned here, so the query text stays
                        // as built.
                        stockDescription = ApplyTripStockCriteriaSQLNew(id, LoginDTO);
                        String strGroupBy1;
                        strGroupBy1="";
                        // Passed as a separate argument rather than appended to id, together with
                        // the HAVING text below.
                        strGroupBy1 = strGroupBy1 + @"
group by item.ITEMID,item.ITEMCODE,item.ITEMNAME,item.defaultskuid
";
                        String strHavingBy1;
                        strHavingBy1="";
                        // Always applied on this path, so only items with net stock above zero are
                        // listed, whatever availablestockitems says.
                        strHavingBy1 = strHavingBy1 + @"
having SUM(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999809 then  mmd.GOODQUANTITY end,0)) +  sum(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999808 then  mmd.GOODQUANTITY *-1 end,0)) >0
";
                        
                      // Runs on the lazy DAL with the criteria, the description array, paging, and
                      // the separate group and having strings; the session is committed before the
                      // list is returned.
                      List<ItemStockStoreDTO>  stockList = GenerichNibernateFrameDAL.ExceuteSelectQueryParameter<ItemStockStoreDTO>(id, CriteriaDTO, stockDescription, LoginDTO, FromNumber, ToNumber, null, "",strGroupBy1,strHavingBy1);

                        GenerichNibernateFrameDAL.Commit();

                        return stockList;
                    }
                    else
                    {


                        // The local SQL search: a base query is picked here, and the lot columns,
                        // stock filter and search terms are added below.
                        if (isLocalSearch == 1)
                        {

                            // A login whose ClientId equals this fixed value gets its own base
                            // query; the allsku check further down can still replace it.
                            if (LoginDTO.ClientId==-1399999876)
                            {


                            // Takes a single MITEMSTOCK row per item through CROSS APPLY TOP(1),
                            // filtered by the :storeid placeholder. A store of -1 means any store:
                            // the CASE turns each row's store into -1, so the comparison holds for
                            // every row. Alias joins are kept, and the SKU is not limited to the
                            // item's default SKU.
                            id = @"Select
            ITEM.ITEMId as ItemId, 
            isnull(b.itemaliasid,-1) as ItemAliasId,
            ITEM.ITEMCODE as ItemCode, 
            isnull(b.aliasitemname,ITEM.itemname ) as ItemName, 
            isnull(b.AliasCATALOGUENUMBER,ITEM.CATALOGUENUMBER) as ItemCatalogueNumber, 
            PURCHASEUOM.UOMID as PurchaseUOMId, 
            PURCHASEUOM.UOMCODE as PurchaseUOMCode, 
            PURCHASEUOM.UOMNAME as PurchaseUOMName, 
            CAST(ITEM.ConversionFactor AS DOUBLE PRECISION) as PurchaseConversionFactor, 
            STOCKUOM.UOMID as SalesUOMId, 
            STOCKUOM.UOMCODE as SalesUOMCode, 
            STOCKUOM.UOMNAME as SalesUOMName, 
            ITEM.TolleranceType as ItemTolleranceType, 
            ITEM.IsStockPosting as IsStockPosting, 
            ITEM.ISBATCHSTOCK as BatchStock, 
            ITEM.ISUNIQUEBATCH as UniqueBatch, 
            CAST(ITEM.TolleranceValue AS DOUBLE PRECISION) as ItemTolleranceValue, 
            itmmod.MODELNAME as ItemModelName,
            itembrand.ITEMBRANDNAME   as ItemBrandName,
            dtariff.DUTYTARIFFNAME as ItemSOLVOFENNo,
            SKU.SKUID as SKUId, 
            SKU.SKUCODE as SKUCode, 
            SKU.SKUNAME as SKUName, 
            STORE.STOREID as StoreId, 
            STORE.STORECODE as StoreCode, 
            STORE.STORENAME as StoreName, 
            CAST(ITEMSTOCK.StockOnHand AS DOUBLE PRECISION) as StockOnHand 
            ,ITEM.DefaultCmsId as ItemDefaultCmsId,ITEM.DefaultSKUId as DefaultSKUId,case when stockposition.QUANTITY Is null then 0 else stockposition.QUANTITY end as Stock,isnull(barcode.BARCODEID,-1) as BarCodeId :selecttab
            FROM 
            MITEM ITEM left outer join MBARCODE barcode on (barcode.itemid=item.ITEMID) left outer join mitemalias  b on (ITEM.itemid=b.itemid) left outer join MITEMGROUP c on   ( b.AliasITEMGROUPID = c.ITEMGROUPID  ) :fromtab
            cross apply (Select top(1) ITEMSTOCK.* from  MITEMSTOCK ITEMSTOCK where ITEMSTOCK.ITEMID=ITEM.ITEMID and Case when :storeid=-1 then -1 else ITEMSTOCK.storeid end  =:storeid) ITEMSTOCK   left outer join TSTOCKPOSITION stockposition on (stockposition.STOREID=ITEMSTOCK.STOREID and ITEMSTOCK.ITEMID=stockposition.ITEMID and stockposition.SKUID=ITEMSTOCK.SKUID)
            ,MITEMBRAND ITEMBRAND,MITEMGROUP ITEMGROUP,MITEMCATEGORY ITEMCATEGORY,MMODEL itmmod,MDUTYTARIFF dtariff,
            MITEMSUBCATEGORY ITEMSUBCATEGORY, MSKU SKU,MITEMOU ITEMOU,
            MSTORE STORE,MUOM PURCHASEUOM,MUOM STOCKUOM
     
            WHERE
            1=1
            AND PURCHASEUOM.UOMID=ITEM.PURCHASEUOMID
            AND STOCKUOM.UOMID=ITEM.STOCKUOMID
            AND ITEM.ITEMID=ITEMOU.ITEMID
            AND ITEMBRAND.ITEMBRANDID=ITEM.ITEMBRANDID
            AND ITEMGROUP.ITEMGROUPID=ITEM.ITEMGROUPID
            AND ITEMCATEGORY.ITEMCATEGORYID=ITEM.CATEGORYID
            AND ITEMSUBCATEGORY.ITEMSUBCATEGORYID=ITEM.SUBCATEGORYID
            AND itmmod.MODELID=ITEM.MODELID
            AND dtariff.DUTYTARIFFID=ITEM.GSTTARIFFID
            AND ITEMSTOCK.ITEMID=ITEM.ITEMID
            AND ITEM.STATUS=1 
            AND ITEM.ISTRANSACTABLE=0 
            AND STORE.STOREID=ITEMSTOCK.STOREID
            AND ITEMSTOCK.SKUID=SKU.SKUID 
";
                            }
                            else
                            {
                            // Joins every MITEMSTOCK row of the item and prefers alias names,
                            // catalogue numbers, drawing numbers and alias groups through isnull.
                            // It keeps only the item's default SKU through
                            // ITEM.DefaultSKUId=SKU.SKUID. Several barcode or alias rows for one
                            // item repeat that item's row.
                            id = @"Select
                ITEM.ITEMId as ItemId, 
                isnull(b.itemaliasid,-1) as ItemAliasId,
                ITEM.ITEMCODE as ItemCode, 
                isnull(b.aliasitemname,ITEM.itemname ) as ItemName, 
                isnull(b.AliasCATALOGUENUMBER,ITEM.CATALOGUENUMBER) as ItemCatalogueNumber, 
                isnull(b.ALIASDRAWINGNUMBER,ITEM.DRAWINGNUMBER) as ItemAliasDrawingNumber,
                isnull(c.ITEMGROUPNAME,ITEMGROUP.ITEMGROUPNAME) as ItemAliasGroupName,
                PURCHASEUOM.UOMID as PurchaseUOMId, 
                PURCHASEUOM.UOMCODE as PurchaseUOMCode, 
                PURCHASEUOM.UOMNAME as PurchaseUOMName, 
                CAST(ITEM.ConversionFactor AS DOUBLE PRECISION) as PurchaseConversionFactor, 
                STOCKUOM.UOMID as SalesUOMId, 
                STOCKUOM.UOMCODE as SalesUOMCode, 
                STOCKUOM.UOMNAME as SalesUOMName, 
                ITEM.TolleranceType as ItemTolleranceType, 
                ITEM.IsStockPosting as IsStockPosting, 
                ITEM.ISBATCHSTOCK as BatchStock, 
                ITEM.ISUNIQUEBATCH as UniqueBatch, 
                CAST(ITEM.TolleranceValue AS DOUBLE PRECISION) as ItemTolleranceValue, 
                itmmod.MODELNAME as ItemModelName,
                itembrand.ITEMBRANDNAME   as ItemBrandName,
                dtariff.DUTYTARIFFNAME as ItemSOLVOFENNo,
                SKU.SKUID as SKUId, 
                SKU.SKUCODE as SKUCode, 
                SKU.SKUNAME as SKUName, 
                STORE.STOREID as StoreId, 
                STORE.STORECODE as StoreCode, 
                STORE.STORENAME as StoreName, 
                CAST(ITEMSTOCK.StockOnHand AS DOUBLE PRECISION) as StockOnHand 
                ,ITEM.DefaultCmsId as ItemDefaultCmsId,ITEM.DefaultSKUId as DefaultSKUId,SKU.SKUCODE as DefaultSKUCode,SKU.SKUNAME as DefaultSKUName,case when stockposition.QUANTITY Is null then 0 else stockposition.QUANTITY end as Stock,isnull(barcode.BARCODEID,-1) as BarCodeId :selecttab
            FROM 
            MITEM ITEM left outer join MBARCODE barcode on (barcode.itemid=item.ITEMID) left outer join mitemalias  b on (ITEM.itemid=b.itemid) left outer join MITEMGROUP c on   (   b.AliasITEMGROUPID = c.ITEMGROUPID ) :fromtab ,MITEMBRAND ITEMBRAND,MITEMGROUP ITEMGROUP,MITEMCATEGORY ITEMCATEGORY,

            MITEMSUBCATEGORY ITEMSUBCATEGORY, MSKU SKU,MITEMOU ITEMOU,MMODEL itmmod,MDUTYTARIFF dtariff,
            MSTORE STORE,MUOM PURCHASEUOM,MUOM STOCKUOM,
            MITEMSTOCK ITEMSTOCK left outer join TSTOCKPOSITION stockposition on (stockposition.STOREID=ITEMSTOCK.STOREID and ITEMSTOCK.ITEMID=stockposition.ITEMID and stockposition.SKUID=ITEMSTOCK.SKUID)
            WHERE
            1=1
            AND PURCHASEUOM.UOMID=ITEM.PURCHASEUOMID
            AND STOCKUOM.UOMID=ITEM.STOCKUOMID
            AND ITEM.ITEMID=ITEMOU.ITEMID
            AND ITEMBRAND.ITEMBRANDID=ITEM.ITEMBRANDID
            AND itmmod.MODELID=ITEM.MODELID
            AND itembrand.ITEMBRANDID=ITEM.ITEMBRANDID
            AND dtariff.DUTYTARIFFID=ITEM.GSTTARIFFID
            AND ITEMGROUP.ITEMGROUPID=ITEM.ITEMGROUPID
            AND ITEMCATEGORY.ITEMCATEGORYID=ITEM.CATEGORYID
            AND ITEMSUBCATEGORY.ITEMSUBCATEGORYID=ITEM.SUBCATEGORYID
            AND ITEMSTOCK.ITEMID=ITEM.ITEMID
            AND ITEM.STATUS=1 
            AND ITEM.ISTRANSACTABLE=0 
            AND STORE.STOREID=ITEMSTOCK.STOREID
            AND ITEM.DefaultSKUId=SKU.SKUID
            AND ITEMSTOCK.SKUID=SKU.SKUID 
";
                                if (aliasrequired==1)
                                {
                            // With aliasrequired at its default of 1, the alias query is replaced
                            // by one with no alias or alias-group join. ItemAliasId is -1, names
                            // come from the item itself, and without the default-SKU condition
                            // every stocked SKU appears.
                            id = @"Select
                ITEM.ITEMId as ItemId, 
                -1 as ItemAliasId,
                ITEM.ITEMCODE as ItemCode, 
                ITEM.itemname as ItemName, 
                ITEM.CATALOGUENUMBER as ItemCatalogueNumber, 
                ITEM.DRAWINGNUMBER as ItemAliasDrawingNumber,
                ITEMGROUP.ITEMGROUPNAME as ItemAliasGroupName,
                PURCHASEUOM.UOMID as PurchaseUOMId, 
                PURCHASEUOM.UOMCODE as PurchaseUOMCode, 
                PURCHASEUOM.UOMNAME as PurchaseUOMName, 
                CAST(ITEM.ConversionFactor AS DOUBLE PRECISION) as PurchaseConversionFactor, 
                STOCKUOM.UOMID as SalesUOMId, 
                STOCKUOM.UOMCODE as SalesUOMCode, 
                STOCKUOM.UOMNAME as SalesUOMName, 
                ITEM.TolleranceType as ItemTolleranceType, 
                ITEM.IsStockPosting as IsStockPosting, 
                ITEM.ISBATCHSTOCK as BatchStock, 
                ITEM.ISUNIQUEBATCH as UniqueBatch, 
                CAST(ITEM.TolleranceValue AS DOUBLE PRECISION) as ItemTolleranceValue, 
                SKU.SKUID as SKUId, 
                SKU.SKUCODE as SKUCode, 
                SKU.SKUNAME as SKUName, 
                STORE.STOREID as StoreId, 
                STORE.STORECODE as StoreCode, 
                STORE.STORENAME as StoreName, 
                itmmod.MODELNAME as ItemModelName,
                itembrand.ITEMBRANDNAME   as ItemBrandName,
                dtariff.DUTYTARIFFNAME as ItemSOLVOFENNo,
                CAST(ITEMSTOCK.StockOnHand AS DOUBLE PRECISION) as StockOnHand 
                ,ITEM.DefaultCmsId as ItemDefaultCmsId,ITEM.DefaultSKUId as DefaultSKUId,case when stockposition.QUANTITY Is null then 0 else stockposition.QUANTITY end as Stock,isnull(barcode.BARCODEID,-1) as BarCodeId :selecttab
            FROM 
            MITEM ITEM left outer join MBARCODE barcode on (barcode.itemid=item.ITEMID)  :fromtab ,MITEMBRAND ITEMBRAND,MITEMGROUP ITEMGROUP,MITEMCATEGORY ITEMCATEGORY,
            MITEMSUBCATEGORY ITEMSUBCATEGORY, MSKU SKU,MITEMOU ITEMOU,MMODEL itmmod,MDUTYTARIFF dtariff,
            MSTORE STORE,MUOM PURCHASEUOM,MUOM STOCKUOM,
            MITEMSTOCK ITEMSTOCK left outer join TSTOCKPOSITION stockposition on (stockposition.STOREID=ITEMSTOCK.STOREID and ITEMSTOCK.ITEMID=stockposition.ITEMID and stockposition.SKUID=ITEMSTOCK.SKUID)
            WHERE
            1=1
            AND PURCHASEUOM.UOMID=ITEM.PURCHASEUOMID
            AND STOCKUOM.UOMID=ITEM.STOCKUOMID
            AND ITEM.ITEMID=ITEMOU.ITEMID
            AND ITEMBRAND.ITEMBRANDID=ITEM.ITEMBRANDID
            AND ITEMGROUP.ITEMGROUPID=ITEM.ITEMGROUPID
            AND ITEMCATEGORY.ITEMCATEGORYID=ITEM.CATEGORYID
            AND ITEMSUBCATEGORY.ITEMSUBCATEGORYID=ITEM.SUBCATEGORYID
            AND itmmod.MODELID=ITEM.MODELID
            AND dtariff.DUTYTARIFFID=ITEM.GSTTARIFFID
            AND ITEMSTOCK.ITEMID=ITEM.ITEMID
            AND ITEM.STATUS=1 
            AND ITEM.ISTRANSACTABLE=0 
            AND STORE.STOREID=ITEMSTOCK.STOREID
            AND ITEMSTOCK.SKUID=SKU.SKUID 
";

                                }
                            }
                                if (allsku==0)
                                        {
                                // Overrides whichever query was chosen above, including the
                                // client-specific one. ITEMSTOCK becomes a derived table pairing
                                // each SKU with every store except -1 at StockOnHand 0, so each
                                // SKU of the item is listed in each store whether or not a stock
                                // row exists; 3 SKUs and 4 stores give 12 rows per item before
                                // other filters.
                                id = @"Select
                ITEM.ITEMId as ItemId, 
                -1 as ItemAliasId,
                ITEM.ITEMCODE as ItemCode, 
                ITEM.itemname as ItemName, 
                ITEM.CATALOGUENUMBER as ItemCatalogueNumber, 
                ITEM.DRAWINGNUMBER as ItemAliasDrawingNumber,
                ITEMGROUP.ITEMGROUPNAME as ItemAliasGroupName,
                PURCHASEUOM.UOMID as PurchaseUOMId, 
                PURCHASEUOM.UOMCODE as PurchaseUOMCode, 
                PURCHASEUOM.UOMNAME as PurchaseUOMName, 
                CAST(ITEM.ConversionFactor AS DOUBLE PRECISION) as PurchaseConversionFactor, 
                STOCKUOM.UOMID as SalesUOMId, 
                STOCKUOM.UOMCODE as SalesUOMCode, 
                STOCKUOM.UOMNAME as SalesUOMName, 
                ITEM.TolleranceType as ItemTolleranceType, 
                ITEM.IsStockPosting as IsStockPosting, 
                ITEM.ISBATCHSTOCK as BatchStock, 
                ITEM.ISUNIQUEBATCH as UniqueBatch, 
                CAST(ITEM.TolleranceValue AS DOUBLE PRECISION) as ItemTolleranceValue, 
                SKU.SKUID as SKUId, 
                SKU.SKUCODE as SKUCode, 
                SKU.SKUNAME as SKUName, 
                STORE.STOREID as StoreId, 
                STORE.STORECODE as StoreCode, 
                STORE.STORENAME as StoreName, 
                itmmod.MODELNAME as ItemModelName,
                itembrand.ITEMBRANDNAME   as ItemBrandName,
                dtariff.DUTYTARIFFNAME as ItemSOLVOFENNo,
                CAST(ITEMSTOCK.StockOnHand AS DOUBLE PRECISION) as StockOnHand 
                ,ITEM.DefaultCmsId as ItemDefaultCmsId,ITEM.DefaultSKUId as DefaultSKUId,case when stockposition.QUANTITY Is null then 0 else stockposition.QUANTITY end as Stock,isnull(barcode.BARCODEID,-1) as BarCodeId :selecttab
                FROM 
                MITEM ITEM left outer join MBARCODE barcode on (barcode.itemid=item.ITEMID)  :fromtab ,MITEMBRAND ITEMBRAND,MITEMGROUP ITEMGROUP,MITEMCATEGORY ITEMCATEGORY,
                MITEMSUBCATEGORY ITEMSUBCATEGORY, MSKU SKU,MITEMOU ITEMOU,MMODEL itmmod,MDUTYTARIFF dtariff,
                MSTORE STORE,MUOM PURCHASEUOM,MUOM STOCKUOM,
                (select a.skuid,a.itemid, b.storeid,0 as StockOnHand from MSKU a, Mstore b where 1=1 and b.storeid<>-1 ) ITEMSTOCK left outer join TSTOCKPOSITION stockposition on (stockposition.STOREID=ITEMSTOCK.STOREID and ITEMSTOCK.ITEMID=stockposition.ITEMID and stockposition.SKUID=ITEMSTOCK.SKUID)
                WHERE
                1=1
                AND PURCHASEUOM.UOMID=ITEM.PURCHASEUOMID
                AND STOCKUOM.UOMID=ITEM.STOCKUOMID
                AND ITEM.ITEMID=ITEMOU.ITEMID
                AND ITEMBRAND.ITEMBRANDID=ITEM.ITEMBRANDID
                AND ITEMGROUP.ITEMGROUPID=ITEM.ITEMGROUPID
                AND ITEMCATEGORY.ITEMCATEGORYID=ITEM.CATEGORYID
                AND ITEMSUBCATEGORY.ITEMSUBCATEGORYID=ITEM.SUBCATEGORYID
                AND itmmod.MODELID=ITEM.MODELID
                AND dtariff.DUTYTARIFFID=ITEM.GSTTARIFFID
                AND ITEMSTOCK.ITEMID=ITEM.ITEMID
                AND ITEM.STATUS=1 
                AND ITEM.ISTRANSACTABLE=0 
                AND STORE.STOREID=ITEMSTOCK.STOREID
                AND ITEMSTOCK.SKUID=SKU.SKUID 
";
                                        }

                           

                                // Only the client-specific query contains :storeid, so for the
                                // other variants this replacement changes nothing.
                                id = id.Replace(":storeid", storeid.ToString());

                                // Called once the base text is fixed but before the lot columns
                                // and search terms are added; the returned array is passed to
                                // ExceuteSelectQueryParameter at the end.
                                stockDescription = ApplyStockCriteriaSQLNew(id,itemCode,itemName,itemCodeExact,LoginDTO);
                                // Both start empty, so the :fromtab and :selecttab placeholders
                                // simply vanish when lot search is off.
                                string fromtabstr = "";
                                string selecttabstr = "";
                        if (lotsearchflag == 0)
                        {
                            // For each item, this apply yields one row per lot in the store whose
                            // net quantity is non-zero; post type 0 adds and 1 subtracts.
                            // AvailableLotQuantity then subtracts the marked quantity, so 20 in, 5
                            // out and 4 marked give LotStock 15 and AvailableLotQuantity 11. The
                            // lot number or MRP rate must match :InnerItemName. An item keeps one
                            // row with null lot columns when no lot matches.
                            fromtabstr = @" OUTER apply (select    lt.lotid,   lt.lotnumber,    lt.mrprate,                 lt.lotexpirydate,Isnull(Sum(CASE WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0)  AS lotstock,sum(isnull(ltd.MARKEDGOODQUANTITY,0)) as MarkedGoodQuantity, (Isnull(Sum(CASE WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0) -sum(isnull(ltd.MARKEDGOODQUANTITY,0))) as AvailableLotQuantity  from tlot lt,tlotdetail ltd where lt.lotid =  ltd.lotid and ltd.storeid =  " + storeid+ " and lt.itemid =  item.itemid    AND( isnull(lt.LOTNUMBER,'''') like :InnerItemName                   or isnull(lt.MRPRATE,0) like :InnerItemName)         GROUP BY lt.lotid,   lt.lotnumber,    lt.mrprate,  lt.lotexpirydate HAVING Isnull(Sum(CASE  WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0) <>0)  LTDS ";

                                if (aliasrequired==1)
                                        {
                            // The same lot aggregation without the :InnerItemName filter, so every
                            // lot with non-zero stock is listed; this matches the alias-free query
                            // variants.
                            fromtabstr = @" OUTER apply (select    lt.lotid,   lt.lotnumber,    lt.mrprate,                 lt.lotexpirydate,Isnull(Sum(CASE WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0)  AS lotstock,sum(isnull(ltd.MARKEDGOODQUANTITY,0)) as MarkedGoodQuantity, (Isnull(Sum(CASE WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0) -sum(isnull(ltd.MARKEDGOODQUANTITY,0))) as AvailableLotQuantity  from tlot lt,tlotdetail ltd where lt.lotid =  ltd.lotid and ltd.storeid =  " + storeid + " and lt.itemid =  item.itemid GROUP BY lt.lotid,   lt.lotnumber,    lt.mrprate,  lt.lotexpirydate HAVING Isnull(Sum(CASE  WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0) <>0)  LTDS ";
                                        }
                            // For an item with no matching lot, the null lot columns become -1, an
                            // empty lot number, zero quantities and the current date as the
                            // expiry.
                            selecttabstr = ",isnull(ltDS.LOTID,-1) as LotId,isnull(ltDS.LOTNUMBER,'') as LotNumber,isnull(ltDS.LOTID,-1) as LotId,isnull(ltDS.MRPRATE,0) as LotMRPRate,isnull(ltDS.LOTEXPIRYDATE,GETDATE()) as LotExpiryDate,isnull(ltDS.LOTSTOCK,0) as LotStock,isnull(ltDS.MarkedGoodQuantity,0) as MarkedGoodQuantity,isnull(ltDS.AvailableLotQuantity,0) as AvailableLotQuantity ";

                        }


                        // Both placeholders are always replaced, with empty strings when lot
                        // search is off, so no colon token is left in the FROM or SELECT lists.
                        id = id.Replace(":fromtab", fromtabstr);
                        id = id.Replace(":selecttab", selecttabstr);
                       
                        if (availablestockitems == 0)
                        {
  // Uses the stock position quantity, not StockOnHand, and counts a missing position as 0.
  id = id + @"
  and isnull(stockposition.Quantity,0)>0  ";
                       }

                            }
                        else if(isLocalSearch== 0)
                        {
                            // This text uses entity and property paths such as itemparty.Item.Code
                            // rather than table columns, and it is run through
                            // GetDistinctFieldsFromEachTableQuerySelectList. It lists each item
                            // linked to a party with its stock per SKU and store, excluding items
                            // with Status 4 or ItemorTemplate 1.
                            id = @"Select
                    itemparty.Item.Id as ItemId, 
                    itemparty.Item.Code as ItemCode, 
                    itemparty.Item.Name as ItemName, 
                    itemparty.Item.PurchaseUOM.Id as PurchaseUOMId, 
                    itemparty.Item.PurchaseUOM.Code as PurchaseUOMCode, 
                    itemparty.Item.PurchaseUOM.Name as PurchaseUOMName, 
                    itemparty.Item.ConversionFactor as PurchaseConversionFactor, 
                    itemparty.Item.StockUOM.Id as SalesUOMId, 
                    itemparty.Item.StockUOM.Code as SalesUOMCode, 
                    itemparty.Item.StockUOM.Name as SalesUOMName, 
                    itemparty.Item.TolleranceType as ItemTolleranceType, 
                    itemparty.Item.IsStockPosting as IsStockPosting, 
                    itemparty.Item.TolleranceValue as ItemTolleranceValue, 
                    itemparty.Item.Model.Name as ItemModelName, 
                    itemparty.Item.ItemBrand.Name as ItemBrandName, 
                    sku.Id as SKUId, 
                    sku.Code as SKUCode, 
                    sku.Name as SKUName, 
                    store.Id as StoreId, 
                    store.Code as StoreCode, 
                    store.Name as StoreName, 
                    itemstock.StockOnHand as StockOnHand 
                ,itemparty.Item.DefaultCmsId as ItemDefaultCmsId 
            from  
                    ItemParty itemparty,SKU sku, 
                    ItemStock itemstock,Store store 
            where 1=1 
                    and itemstock.SKU.Id= sku.Id 
                    and itemstock.Store.Id= store.Id and itemparty.Item.Status!=4 and itemparty.Item.ItemorTemplate!=1 
                    and itemstock.Item.Id= itemparty.Item.Id 
";

                            // Criteria are applied twice: first the request's own criteria, then
                            // the login's UserCriteriaDTO. Each call returns the extended text.
                            id = ApplyStockItemPartyCriteriaNew(id, CriteriaDTO, LoginDTO);
                            id = ApplyStockItemPartyCriteriaNew(id, LoginDTO.UserCriteriaDTO, LoginDTO);

                        }
        
                // Adds the text-search conditions; the item-party query and the local SQL use
                // different column names, so each has its own branch.
                if (isLocalSearch== 0)
                {

                    if (IsitemCode == 0)
                    {
                        string escapedItemCode = itemCode.Replace("'", "''");
                        // The code term is matched anywhere in code, short name, model name or
                        // brand name. Quotes are doubled here because itemCode was stored raw.
                        id = id + "AND (itemparty.Item.Code like '%" + escapedItemCode + "%' or itemparty.Item.ShortName like '%" + escapedItemCode + "%' or itemparty.Item.Model.Name like '%" + escapedItemCode + "%'  or itemparty.Item.ItemBrand.Name like '%" + escapedItemCode + "%')";
                    }
                    if (IsitemName == 0)
                    {
                        // itemName was escaped when it was parsed, so it is used as it stands.
                        id = id + "AND (itemparty.Item.Name like '%" + itemName + "%' or itemparty.Item.ShortName like '%" + itemName + "%'  or itemparty.Item.Model.Name like '%" + itemName + "%'  or itemparty.Item.ItemBrand.Name like '%" + itemName + "%')";
                    }


                }
                else
                {
                    // The OU is left as the named placeholder :LoginOuId instead of being written
                    // into the text. Because it is appended after :fromtab and :selecttab were
                    // filled, it lands in the WHERE clause.
                    id = id + @" and ITEMOU.OUID=:LoginOuId";

                    // Word search takes the place of the modelsearch, itemcode and itemexactcode
                    // terms, which are only used when extsearchenabled is not 0.
                    if (extSearch==0)
                    {
                        if (itemName!="")
                        {
                             // Each space-separated word gets its own AND group whose columns are
                             // OR-ed, so every word must match at least one column. For hex bolt,
                             // the groups use ItemNameExactSearch1 and ItemNameExactSearch2, with
                             // the same suffix on the code, catalogue, drawing, barcode and group
                             // placeholders. Two spaces in a row give an empty word that still
                             // gets a group.
                             string[] searchSpliter = itemName.Split(' ');
                            for (int i = 0; i < searchSpliter.Length; i++)
                            {
                                int j = i + 1;
                                id += @" AND (  
";
                                   // With aliasrequired at 1, only item columns are searched,
                                   // matching the query variants that have no alias table b or
                                   // alias group c.
                                   if (aliasrequired==1)
                                        {
                              id = id +@" ITEM.itemname  like :ItemNameExactSearch" + Convert.ToString(j) + @"
";
                                        }     
                                        else
                                        {
                            id = id +@" isnull(b.aliasitemname,ITEM.itemname ) like :ItemNameExactSearch" + Convert.ToString(j) + @"
";                  
                                        }
                                        if (aliasrequired==1)
                                        {
                                                                               id = id +@" OR isnull(ITEM.ITEMCODE,'') like :ItemCodeExactSearch" + Convert.ToString(j) + @"
";
id = id +@" OR isnull(ITEM.CATALOGUENUMBER,ITEM.CATALOGUENUMBER) like :ItemCatelogueExactSearch" + Convert.ToString(j) + @"
";
                                        id = id +@" OR isnull(ITEM.DRAWINGNUMBER,ITEM.DRAWINGNUMBER ) like :ItemDrawingExactSearch" + Convert.ToString(j) + @"
";
id = id +@" OR isnull(barcode.BARCODE,'' ) like :ItemBarCodeExactSearch" + Convert.ToString(j) + @"
";
 id = id +@" OR isnull(ITEMGROUP.ITEMGROUPNAME,ITEMGROUP.ITEMGROUPNAME ) like :ItemGroupExactSearch" + Convert.ToString(j) + @"
";
                                      } 
                                else
                                        {
                              // Otherwise alias values are preferred over item values through
                              // isnull, which relies on the alias joins present in the alias query
                              // variants.
                              id = id +@" OR isnull(ITEM.ITEMCODE,'') like :ItemCodeExactSearch" + Convert.ToString(j) + @"
";
id = id +@" OR isnull(b.ALIASCATALOGUENUMBER,ITEM.CATALOGUENUMBER) like :ItemCatelogueExactSearch" + Convert.ToString(j) + @"
";
                                        id = id +@" OR isnull(b.ALIASDRAWINGNUMBER,ITEM.DRAWINGNUMBER ) like :ItemDrawingExactSearch" + Convert.ToString(j) + @"
";
id = id +@" OR isnull(barcode.BARCODE,'' ) like :ItemBarCodeExactSearch" + Convert.ToString(j) + @"
";
 id = id +@" OR isnull(c.ITEMGROUPNAME,ITEMGROUP.ITEMGROUPNAME ) like :ItemGroupExactSearch" + Convert.ToString(j) + @"
";
                                        }             
                                 id = id + @"  )
";

                            }

                        }
                        
                    }else
                    {
                        // A value of 1 filters on code and name fields; 0 matches only the model
                        // name.
                        if (modelPropertyType == 1)
                        {
                        // Update the Stock Criteria
                        if (IsitemCode == 0)
                        {

                            String SearchOptionItemCode="";
                            // When lot search is on, :srclt expands to extra OR terms on the lot
                            // number and MRP rate from the LTDS apply; otherwise it is replaced by
                            // an empty string.
                            if (lotsearchflag==0)
                            {
                                SearchOptionItemCode = @"or isnull(ltDS.LOTNUMBER,'') like :InnerItemCode or isnull(ltDS.MRPRATE,0) like :InnerItemCode";
                            }
                            // :InnerItemCode is left as a named placeholder, and the code value
                            // itself is not written into the text here.
                            id = id + @" AND (ITEM.ITEMCODE like :InnerItemCode or ITEM.ITEMSHORTNAME like :InnerItemCode or barcode.BARCODE like :InnerItemCode or barcode.BARCODEID like :InnerItemCode :srclt)";
                            id = id.Replace(":srclt",SearchOptionItemCode);

                        }
                        if (IsitemName == 0)
                        {
                            String SearchOptionItemName="";
                            if (lotsearchflag==0)
                            {
                                SearchOptionItemName = @"or isnull(ltDS.LOTNUMBER,'') like :InnerItemName or isnull(ltDS.MRPRATE,0) like :InnerItemName";
                            }
                            // The alias-free term searches item name, code, catalogue number and
                            // barcode. The alias term also covers drawing number and group name,
                            // preferring alias values.
                            if (aliasrequired==1)
                                        {
                                            id = id +" AND (ITEM.itemname  like :InnerItemName or ITEM.ITEMCODE like :InnerItemName or ITEM.CATALOGUENUMBER like :InnerItemName or barcode.BARCODE like :InnerItemName or barcode.BARCODEID like :InnerItemName :srclt)";
                                        }
                                        else
                                        {
                            id = id +" AND (isnull(b.aliasitemname,ITEM.itemname ) like :InnerItemName or ITEM.ITEMCODE like :InnerItemName or isnull(b.ALIASCATALOGUENUMBER,ITEM.CATALOGUENUMBER )  like :InnerItemName or isnull(b.ALIASDRAWINGNUMBER,ITEM.DRAWINGNUMBER )  like :InnerItemName or isnull(c.ITEMGROUPNAME,ITEMGROUP.ITEMGROUPNAME)  like :InnerItemName or barcode.BARCODE like :InnerItemName or barcode.BARCODEID like :InnerItemName :srclt)";
                                        }
                            id = id.Replace(":srclt",SearchOptionItemName);
                        }
                        if (itemCodeExact!="")
                        {
                             id = id + @"AND (ITEM.ITEMCODE=':InnerItemExact')";
                                
                        }
                        }
                    else if (modelPropertyType == 0  )
                        {
                        // Model search ignores the code and name markers and matches only the
                        // model name against :InnerItemName.
                        id = id + @" AND (itmmod.MODELNAME like :InnerItemName ) ";
                        }
                    }
                }

                }
                  if (isLocalSearch == 0)
                {
                    // The item-party query goes through the plain DAL's distinct-field select with
                    // the caller's page bounds and returns without a Commit.
                    return GenericFrameDAL.GetDistinctFieldsFromEachTableQuerySelectList<ItemStockStoreDTO>(id, LoginDTO, FromNumber, ToNumber);
                    }
               
                else
                {
                   // Runs the local SQL with the criteria, the description array from
                   // ApplyStockCriteriaSQLNew, paging, and empty group and having strings. The
                   // lazy DAL's session is committed before the list is returned.
                   List<ItemStockStoreDTO> stockList = GenerichNibernateFrameDAL.ExceuteSelectQueryParameter<ItemStockStoreDTO>(id, CriteriaDTO, stockDescription, LoginDTO, FromNumber, ToNumber, null, "","","");
                    GenerichNibernateFrameDAL.Commit();

                    return stockList;

               
                }


                }
            catch (Exception ex)
            {
                // Any exception, including the add-on field validation errors from the mobile
                // path, passes on to the caller once the finally block has run.
                throw ex;
            }
            finally
            {
                // Clears both references on every exit, whether a list was returned or an
                // exception was rethrown.
                GenericFrameDAL = null;
                GenerichNibernateFrameDAL = null;
            }
        }
    }
}
