/*
 * Produces the rows, or just a row count, for a report that follows each document-pegging record
 * from a generated indent line back to the source document line it came from. Each row is enriched
 * with item, SKU, pack, party, address, lot, stock and earlier-document details.
 * GetWorkOrderGenerationSOPrintReport first pulls the period dates and OUId out of the caller's
 * criteria and picks either the full select or a count(*) text. It then passes that text through
 * ApplyWorkOrderGenerationSOPrintReport twice, first with the request criteria and then with the
 * login's user criteria. Finally it substitutes named parameters and runs the text through the
 * generic executor, paged for the list or counted for the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Returns one page of report rows when Count is false. When Count is true it returns a
        /// one-element list whose only filled value is NumberOfRecords, so one entry point serves
        /// both the grid and its pager. LoginDTO must not be null, because its UserCriteriaDTO is
        /// read unconditionally before the query runs. CriteriaDTO may be null: no period or OUId
        /// values are then extracted, and only the user criteria on the login are applied to the
        /// text.
        /// </summary>
        public List<WorkOrderGenerationSOPrintReport> GetWorkOrderGenerationSOPrintReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created on every call and dropped in the finally block, so no
            // helper state carries over from one call to the next.
            IGenericFrameDAL oGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // sql is replaced by one of the two query texts below before it is used. The three
                // strings collect the values that are later bound to the periodfromdate,
                // periodtodate and ouid named parameters.
                string sql = " ";
                String OUId = "";
                String PeriodFromDate = "";
                String PeriodToDate = "";


                // Without a criteria object the three values keep their initial values and the
                // loop is skipped entirely. The query is still built, filtered by user criteria
                // and run.
                if (CriteriaDTO != null)
                {
                    // Only the first section of the criteria is scanned, so a CriteriaDTO whose
                    // SectionCriteriaList is empty throws here. A FieldName that is null throws at
                    // ToLower. If the same field appears twice, the later entry overwrites the
                    // earlier value.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // Names are compared after ToLower, so "PeriodFromDate", "PERIODFROMDATE"
                        // and "periodfromdate" all match this branch.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue must be something Convert.ToInt64 accepts; otherwise a
                            // FormatException is raised before any SQL is built. FromEpoch turns
                            // the number into a date, and the yyyy/MM/dd format keeps only the
                            // calendar day, so any time of day carried by the value is dropped
                            // here.
                            PeriodFromDate = oCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        // Read the same way as the start date: parsed to Int64, converted by
                        // FromEpoch and formatted as yyyy/MM/dd. Only the date part reaches the
                        // parameter.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            PeriodToDate = oCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        // The literal is lower-cased at run time, so this test compares against
                        // "ouid", just as the two checks above use lower-case literals.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("OUId").ToLower())
                        {
                            // The OU value is kept as text without any numeric parsing, so
                            // whatever the criterion holds is passed on to the ouid parameter.
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                    }

                }


                // Both texts share their core joins. PRE pairs a type-0 allocation on a document
                // line with a type-1 allocation whose AllotedAllocationId points to it and whose
                // own header and object are this row's source document and line c. PRE is
                // therefore the earlier document allocated against c. Party, branch, ship-to
                // address and city are taken from PRE, not from b. Both texts end inside the outer
                // WHERE clause, after the biztype condition, with no GROUP BY or ORDER BY
                // following it.
                if (!Count)
                {
                    // Pegging row a ties a generated indent d and detail e to a source header b
                    // and line c. i and s are resolved from the source item and SKU ids, m and sk
                    // from the generated ones, and pr from the indent's process, all as inner
                    // joins, so a pegging row lacking any of them drops out. Left joins add
                    // production lots (summed packs, highest lot number per production line) and
                    // net stock per item and SKU. Ledger rows with stockposttype 0 add
                    // goodquantity and all others subtract, so 10 in and 4 out gives 6. Delivery,
                    // balance and despatch quantities are constant 0.0.
                    sql = "select\r\n" +
                        "                a.GENERATEDDOCUMENTNUMBER as IndentNumber,\r\n" +
                        "                a.GENERATEDDOCUMENTDATE as IndentDate,\r\n" +
                        "                a.GENERATEDREFERENCENUMBER as ReferenceNumber,\r\n" +
                        "                a.GENERATEDREFERENCEDATE as ReferecenDate,\r\n" +
                        "                a.SOURCEDOCUMENTNUMBER as DocumentNumber,\r\n" +
                        "                a.SOURCEDOCUMENTDATE as DocumentDate,\r\n" +
                        "            b.referencenumber as DocumentReferenceNumber,\r\n" +
                        "            b.referencedate as DocumentReferenceDate,\r\n" +
                        "                b.partyreferencenumber as DocumentPartyReferenceNumber,\r\n" +
                        "            b.partyreferencedate as DocumentPartyReferenceDate,\r\n" +
                        "                i.ITEMCODE as GeneratedItemCode,\r\n" +
                        "                i.ITEMNAME as GeneratedItemName,\r\n" +
                        "                s.SKUCODE as GeneratedSKUCode,\r\n" +
                        "                s.SKUNAME as GeneratedSkuName,\r\n" +
                        "                m.ITEMCODE as SourceItemCode,\r\n" +
                        "                m.ITEMNAME as SourceItemName,\r\n" +
                        "                sk.SKUCODE as SourceSkuCode,\r\n" +
                        "                sk.SKUNAME as SourceSkuName,\r\n" +
                        "                a.PEGGEDQUANTITY as PeggedQuantity,\r\n" +
                        "                c.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,\r\n" +
                        "                e.PLANNEDQUANTITY AS PlannedQuantity,\r\n" +
                        "                st.SIZEVALUE as SizeValue,\r\n" +
                        "                sk.D1 as D1,\r\n" +
                        "                sk.D2 as D2,\r\n" +
                        "                sk.D3 as D3,\r\n" +
                        "                sk.D4 as D4,\r\n" +
                        "                sk.D5 as D5,\r\n" +
                        "                u.UOMCODE as UOMCode,\r\n" +
                        "                p.PACKCODE as PackCode,\r\n" +
                        "                p.PACKNAME as PackName,\r\n" +
                        "                pk.PACKSETCODE as PackSetCode,\r\n" +
                        "                pk.PACKSETNAME as PackSetName,\r\n" +
                        "                party.PARTYCODE as PartyCode,\r\n" +
                        "                party.PARTYNAME as PartyName,\r\n" +
                        "                c.REMARKS as ItemRemarks,\r\n" +
                        "                b.TOTALQUANTITY as TotalQuantity,\r\n" +
                        "                linkparty.partyname as LinkedPartyName,\r\n" +
                        "                city.CITYNAME as Destination,\r\n" +
                        "                PRE.DocumentNumber as PreDocumentNumber,\r\n" +
                        "                PRE.DocumentDate as PreDocumentDate,\r\n" +
                        "                preitem.ITEMCODE as PreItemCode,\r\n" +
                        "                preitem.ITEMNAME as PreItemName,\r\n" +
                        "                prebiztransaction.BIZTRANSACTIONNAME as PreBIZTransactionName,\r\n" +
                        "                lot.NumberOfPacks as NumberOfPacks,\r\n" +
                        "            lot.lotnumber as LotNumber,\r\n" +
                        "            p.conversionfactor as NoofSheets,\r\n" +
                        "\t        pkd.CONVERSIONFACTOR as ReamWeight,\r\n" +
                        "\t        pre.DocumentDetailSlNo as LineNumber,\r\n" +
                        "\t        stk.StockQuantity as StockQuantity,\r\n" +
                        "\t        d.processid as ProcessId,\r\n" +
                        "\t        pr.processcode as ProcessCode,\r\n" +
                        "\t        pr.processname as ProcessName,\r\n" +
                        "\t        b.referencedate as DeliveryDate,\r\n" +
                        "\t        0.0 as DeliveryQuantity,\r\n" +
                        "\t        0.0 as Balance,\r\n" +
                        "\t        b.referencedate as DespatchDate,\r\n" +
                        "\t        0.0 as DespatchQuantity,\r\n" +
                        "\t        '' as Remarks,\r\n" +
                        "\t        consr.partyname as ConsignorName,\r\n" +
                        "\t        consg.partyname as ConsigneeName\r\n" +
                        "            from \r\n" +
                        "                TDOCUMENTPEGGING a,\r\n" +
                        "                tindent d,\r\n" +
                        "                TINDENTDETAIL e\r\n" +
                        "                left outer join TPRODUCTIONDETAIL tpd on (tpd.indentdetailid=e.indentdetailid)\r\n" +
                        "                left outer join TPRODUCTION tp on (tp.productionid=tpd.productionid)\r\n" +
                        "                    left outer join (select \r\n" +
                        "                    --l.lotid as LotId,\r\n" +
                        "                    max(l.lotnumber) as Lotnumber,\r\n" +
                        "                    sum(lt.packquantity) as NumberOfPacks,\r\n" +
                        "                    lt.objectheaderid as ObjectHeaderId,\r\n" +
                        "                    lt.objectid as ObjectId\r\n" +
                        "                    from\r\n" +
                        "                    TLOTDETAIL lt,TLOT l \r\n" +
                        "                    where 1=1\r\n" +
                        "                    and lt.lotid=l.lotid\r\n" +
                        "                    and lt. ObjectHeaderTypeId=-1399999705\r\n" +
                        "                    and lt.ObjectTypeId=-1399999703\r\n" +
                        "                    group by lt.objectheaderid,lt.objectid\r\n" +
                        "                    ) lot on (lot.ObjectId=tpd.productiondetailid and lot.ObjectHeaderId=tpd.productionid)\r\n" +
                        "            left outer join(select \r\n" +
                        "            sum(case when stk.stockposttype=0 then stk.goodquantity else stk.goodquantity*-1 end) as StockQuantity,\r\n" +
                        "            stk.itemid as ItemId,\r\n" +
                        "            stk.skuid as SKUId\r\n" +
                        "            from tstockledger stk\r\n" +
                        "            where 1=1 \r\n" +
                        "            group by stk.itemid,stk.skuid)stk on (stk.ItemId=e.itemid and stk.skuid=e.skuid),  \r\n" +
                        "                TMMHEAD b\r\n" +
                        "                left outer join TMMDETAIL c on( b.DOCUMENTID  =c.DOCUMENTID )\r\n" +
                        "                left outer join mpack p on (c.packid=p.packid)\r\n" +
                        "                left outer join MPACKSETDETAIL pkd on (p.packid=pkd.packid)\r\n" +
                        "                left outer join MPACKSET pk on (pk.PACKSETID =pkd.PACKSETID)\r\n" +
                        "                    LEFT OUTER JOIN ( Select\r\n" +
                        "                                    mmhead.DOCUMENTID as DocumentId,\r\n" +
                        "                                    mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                        "                                    mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                        "                                    mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n" +
                        "                                    mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n" +
                        "                                    mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n" +
                        "                                    mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n" +
                        "            mmhead.PARTYID  as PartyId,\r\n" +
                        "                        mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
                        "                        mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
                        "                        mmhead.BillToAddressId as BillToAddressId,\r\n" +
                        "\r\n" +
                        "                                    muser.USERNAME as DocumentModifiedBy,\r\n" +
                        "                                    mmhead.MODIFIEDON as DocumentModifiedOn,\r\n" +
                        "                                    tmmd.DOCUMENTDETAILID AS DocumentDetailId,\r\n" +
                        "                                    allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                        "                                    allocation1.ObjectId as ObjectId,\r\n" +
                        "                                    allocation.Quantity as AllocationQuantity,\r\n" +
                        "                                    tmmd.TransactionQuantity as TransactionQuantity,\r\n" +
                        "                                    tmmd.TransactionActualQuantity as TransactionActualQuantity,\r\n" +
                        "                                    tmmd.ActualQuantity as ActualQuantity,\r\n" +
                        "                                    tmmd.SlNo as DocumentDetailSlNo,\r\n" +
                        "                                    tmmd.itemid as ItemId,\r\n" +
                        "                                    mmhead.BizTransactionTypeId\r\n" +
                        "                                from \r\n" +
                        "                                    TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n" +
                        "                                    TMMDetail tmmd,MUSER muser \r\n" +
                        "                                where 1=1 \r\n" +
                        "                                    and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                        "                                    and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
                        "                                    and tmmd.DocumentId = mmhead.DOCUMENTID\r\n" +
                        "                                    and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n" +
                        "                                    and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
                        "                                    and allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
                        "                                    and allocation1.ObjectTypeId = -1899997854\r\n" +
                        "                                    and allocation1.ALLOCATIONTYPE = 1\r\n" +
                        "                                    and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = c.DocumentId and PRE.ObjectId = c.DocumentDetailId ) \r\n" +
                        "                                    left outer join MITEM preitem on (preitem.itemid=pre.itemid)\r\n" +
                        "                                    left outer join MBIZTRANSACTIONTYPE prebiztype on (pre.BizTransactionTypeId=prebiztype.BizTransactionTypeId)\r\n" +
                        "                                    left outer join MBIZTRANSACTION prebiztransaction on (prebiztransaction.biztransactionid=prebiztype.biztransactionid)\r\n" +
                        "            left outer join maddress preadd on (preadd.ADDRESSID =pre.ShipToAddressId )\r\n" +
                        "                left outer join mparty consr on (consr.partyid =preadd.objectid )\r\n" +
                        "            left outer join maddress prebill on (prebill.ADDRESSID =pre.billtoaddressid )\r\n" +
                        "            left outer join mparty consg on (consg.partyid =prebill.objectid )\r\n" +
                        "                        left outer join MCITY city on (city.CITYID =preadd.CITYID )\r\n" +
                        "                        left outer join MPARTY party on (party.partyid=pre.partyid)\r\n" +
                        "        left outer join mpartybranch mp on (mp.partybranchid=pre.partybranchid)\r\n" +
                        "        outer apply (select * from MPARTY  where PARTYID  in (select * from DBO.comma2row(CAST(mp.LINKEDPARTIES  as varchar(200))))) linkparty,\r\n" +
                        "            --                       left outer join (Select \r\n" +
                        "            --       packdetail.ObjectId as PackDocumentDetailId,\r\n" +
                        "            --       packnumber.ItemId as ItemId,\r\n" +
                        "            --       item.ITEMCODE as ItemCode,\r\n" +
                        "            --       item.ITEMNAME as ItemName,\r\n" +
                        "            --       packnumber.SKUId as SKUId,\r\n" +
                        "            --       sku.SKUCODE as SKUCode,\r\n" +
                        "            --       sku.SKUNAME as SKUName,\r\n" +
                        "            --       CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,\r\n" +
                        "            --       CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,\r\n" +
                        "            --       min(packdetail.ExciseSlno) as CEXMinNumber,\r\n" +
                        "            --       max(packdetail.ExciseSlno) as CEXMaxNumber,\r\n" +
                        "            --       min(packnumber.PACKNUMBER) as MINPackNumber,\r\n" +
                        "            --       max(packnumber.PACKNUMBER) as MAXPackNumber,\r\n" +
                        "            --       max(lot.LotNumber) as PackLotNumber,\r\n" +
                        "            --       count(packnumber.PACKNUMBER) as NumberOfPacks,\r\n" +
                        "            --       max(packing.PackDimension) as PackDimension,\r\n" +
                        "            --       CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight\r\n" +
                        "            --     from \r\n" +
                        "            --       TPACKDETAIL packdetail,tPackNumber packnumber,mItem item,mSKU sku,tLot lot,mPack pack,tPacking packing\r\n" +
                        "            --     where \r\n" +
                        "            --       packdetail.ObjectHeaderTypeId = -1899997952\r\n" +
                        "            --       and packdetail.ObjectTypeId = -1899997854\r\n" +
                        "            --       --and packdetail.ObjectHeaderId = -1499399737 \r\n" +
                        "            --       --and packdetail.ObjectId in( -1,-1499399727,-1499399712 )\r\n" +
                        "            --       and packdetail.PackNumberId = packnumber.packnumberId\r\n" +
                        "            --       and packnumber.ItemId = item.itemId\r\n" +
                        "            --       and packnumber.SKUId = sku.skuId\r\n" +
                        "            --       and packnumber.LotId = lot.lotId\r\n" +
                        "            --       and packnumber.PackId = pack.packId\r\n" +
                        "            --       and packing.PackNumberId=packnumber.packnumberId\r\n" +
                        "            --     Group by \r\n" +
                        "            --       packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName)packdetail on (packdetail.PackDocumentDetailId=PRE.documentdetailid),\r\n" +
                        "            mitem i,\r\n" +
                        "                MSKU s,\r\n" +
                        "                MITEM m,\r\n" +
                        "                MSKU sk,\r\n" +
                        "                MSIZESETDETAIL st,\r\n" +
                        "                MUOM u,\r\n" +
                        "            --    MPARTY party,\r\n" +
                        "            --    mpartybranch mp\r\n" +
                        "            --    outer apply (select * from MPARTY  where PARTYID  in (select * from DBO.comma2row(CAST(mp.LINKEDPARTIES  as varchar(200))))) linkparty,\r\n" +
                        "            --    MCITY city,\r\n" +
                        "            mbiztransactiontype biztype,mprocess pr\r\n" +
                        "                where 1=1\r\n" +
                        "                and a.GENERATEDOBJECTHEADERID =d.INDENTID \r\n" +
                        "                and a.GENERATEDOBJECTID =e.INDENTDETAILID \r\n" +
                        "                and a.SOURCEOBJECTHEADERID =b.DOCUMENTID \r\n" +
                        "                and a.sourceobjectid=c.documentdetailid \r\n" +
                        "                and a.SOURCEITEMID =i.ITEMID \r\n" +
                        "                and a.SOURCESKUID =s.SKUID \r\n" +
                        "                and a.GENERATEDITEMID =m.ITEMID \r\n" +
                        "                and a.GENERATEDSKUID =sk.SKUID \r\n" +
                        "                and sk.sizeid =st.SIZESETDETAILID \r\n" +
                        "                and c.TRANSACTIONRATEUOMID =u.UOMID \r\n" +
                        "                and pr.processid=d.processid \r\n" +
                        "            --   and b.PARTYID =party.PARTYID \r\n" +
                        "            --   and party.PARTYID =mp.PARTYBRANCHID \r\n" +
                        "            --   and city.CITYID =b.TOPORTID \r\n" +
                        "            and biztype.biztransactiontypeid=b.biztransactiontypeid  \r\n";



                }
                else
                {
                    // Counts rows over nearly the same joins as the list query. These include the
                    // outer apply that yields one row per MPARTY row whose id comma2row returns
                    // for the branch's LINKEDPARTIES text. A branch with three linked parties
                    // therefore yields three rows per pegging line, and a branch with none yields
                    // one row with nulls. The pack-set-detail join repeats a line for each pack
                    // set holding its pack. Any change to filters or row-multiplying joins in the
                    // list query needs the same change here, or the pager total will not match the
                    // rows returned.
                    sql = "select\r\n" +
                        "            count(*)\r\n" +
                        "\r\n" +
                        "                from \r\n" +
                        "                TDOCUMENTPEGGING a,\r\n" +
                        "                tindent d,\r\n" +
                        "                TINDENTDETAIL e\r\n" +
                        "                left outer join TPRODUCTIONDETAIL tpd on (tpd.indentdetailid=e.indentdetailid)\r\n" +
                        "                left outer join TPRODUCTION tp on (tp.productionid=tpd.productionid)\r\n" +
                        "                    left outer join (select\r\n" +
                        "                    --l.lotid as LotId,\r\n" +
                        "                    max(l.lotnumber) as Lotnumber,\r\n" +
                        "                    sum(lt.packquantity) as NumberOfPacks,\r\n" +
                        "                    lt.objectheaderid as ObjectHeaderId,\r\n" +
                        "                    lt.objectid as ObjectId\r\n" +
                        "                    from\r\n" +
                        "                    TLOTDETAIL lt,TLOT l \r\n" +
                        "                    where 1=1\r\n" +
                        "                    and lt.lotid=l.lotid\r\n" +
                        "                    and lt. ObjectHeaderTypeId=-1399999705\r\n" +
                        "                    and lt.ObjectTypeId=-1399999703\r\n" +
                        "                    group by lt.objectheaderid,lt.objectid\r\n" +
                        "                    ) lot on (lot.ObjectId=tpd.productiondetailid and lot.ObjectHeaderId=tpd.productionid)\r\n" +
                        "            left outer join(select\r\n" +
                        "            sum(case when stk.stockposttype=0 then stk.goodquantity else stk.goodquantity*-1 end) as StockQuantity,\r\n" +
                        "            stk.itemid as ItemId,\r\n" +
                        "            stk.skuid as SKUId\r\n" +
                        "            from tstockledger stk\r\n" +
                        "            where 1=1\r\n" +
                        "            group by stk.itemid,stk.skuid)stk on (stk.ItemId=e.itemid and stk.skuid=e.skuid), \r\n" +
                        "                TMMHEAD b\r\n" +
                        "                left outer join TMMDETAIL c on( b.DOCUMENTID  =c.DOCUMENTID )\r\n" +
                        "                left outer join mpack p on (c.packid=p.packid)\r\n" +
                        "                left outer join MPACKSETDETAIL pkd on (p.packid=pkd.packid)\r\n" +
                        "                left outer join MPACKSET pk on (pk.PACKSETID =pkd.PACKSETID)\r\n" +
                        "                    LEFT OUTER JOIN ( Select\r\n" +
                        "                                    mmhead.DOCUMENTID as DocumentId,\r\n" +
                        "                                    mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                        "                                    mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                        "                                    mmhead.REFERENCENUMBER as DocumentReferenceNumber,\r\n" +
                        "                                    mmhead.REFERENCEDATE as DocumentReferenceDate,\r\n" +
                        "                                    mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber,\r\n" +
                        "                                    mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate,\r\n" +
                        "            mmhead.PARTYID  as PartyId,\r\n" +
                        "                        mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
                        "                        mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
                        "                                    muser.USERNAME as DocumentModifiedBy,\r\n" +
                        "                                    mmhead.MODIFIEDON as DocumentModifiedOn,\r\n" +
                        "                                    tmmd.DOCUMENTDETAILID AS DocumentDetailId,\r\n" +
                        "                                    allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                        "                                    allocation1.ObjectId as ObjectId,\r\n" +
                        "                                    allocation.Quantity as AllocationQuantity,\r\n" +
                        "                                    tmmd.TransactionQuantity as TransactionQuantity,\r\n" +
                        "                                    tmmd.TransactionActualQuantity as TransactionActualQuantity,\r\n" +
                        "                                    tmmd.ActualQuantity as ActualQuantity,\r\n" +
                        "                                    tmmd.SlNo as DocumentDetailSlNo,\r\n" +
                        "                                    tmmd.itemid as ItemId,\r\n" +
                        "                                    mmhead.BizTransactionTypeId\r\n" +
                        "                                from \r\n" +
                        "                                    TMMHead mmhead,TAllocation allocation, TAllocation allocation1,\r\n" +
                        "                                    TMMDetail tmmd,MUSER muser \r\n" +
                        "                                where 1=1 \r\n" +
                        "                                    and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                        "                                    and mmhead.DOCUMENTID = allocation.ObjectHeaderId\r\n" +
                        "                                    and tmmd.DocumentId = mmhead.DOCUMENTID\r\n" +
                        "                                    and tmmd.DOCUMENTDETAILID = allocation.ObjectId\r\n" +
                        "                                    and allocation.ALLOCATIONID = allocation1.AllotedAllocationId\r\n" +
                        "                                    and allocation1.ObjectHeaderTypeId = -1899997952\r\n" +
                        "                                    and allocation1.ObjectTypeId = -1899997854\r\n" +
                        "                                    and allocation1.ALLOCATIONTYPE = 1\r\n" +
                        "                                    and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = c.DocumentId and PRE.ObjectId = c.DocumentDetailId ) \r\n" +
                        "                                    left outer join MITEM preitem on (preitem.itemid=pre.itemid)\r\n" +
                        "                                    left outer join MBIZTRANSACTIONTYPE prebiztype on (pre.BizTransactionTypeId=prebiztype.BizTransactionTypeId)\r\n" +
                        "                                    left outer join MBIZTRANSACTION prebiztransaction on (prebiztransaction.biztransactionid=prebiztype.biztransactionid)\r\n" +
                        "            left outer join maddress preadd on (preadd.ADDRESSID =pre.ShipToAddressId )\r\n" +
                        "                        left outer join MCITY city on (city.CITYID =preadd.CITYID )\r\n" +
                        "                        left outer join MPARTY party on (party.partyid=pre.partyid)\r\n" +
                        "            left outer join mpartybranch mp on (mp.partybranchid=pre.partybranchid)\r\n" +
                        "            outer apply (select * from MPARTY  where PARTYID  in (select * from DBO.comma2row(CAST(mp.LINKEDPARTIES  as varchar(200))))) linkparty,\r\n" +
                        "                --                       left outer join (Select \r\n" +
                        "                --       packdetail.ObjectId as PackDocumentDetailId,\r\n" +
                        "                --       packnumber.ItemId as ItemId,\r\n" +
                        "                --       item.ITEMCODE as ItemCode,\r\n" +
                        "                --       item.ITEMNAME as ItemName,\r\n" +
                        "                --       packnumber.SKUId as SKUId,\r\n" +
                        "                --       sku.SKUCODE as SKUCode,\r\n" +
                        "                --       sku.SKUNAME as SKUName,\r\n" +
                        "                --       CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,\r\n" +
                        "                --       CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,\r\n" +
                        "                --       min(packdetail.ExciseSlno) as CEXMinNumber,\r\n" +
                        "                --       max(packdetail.ExciseSlno) as CEXMaxNumber,\r\n" +
                        "                --       min(packnumber.PACKNUMBER) as MINPackNumber,\r\n" +
                        "                --       max(packnumber.PACKNUMBER) as MAXPackNumber,\r\n" +
                        "                --       max(lot.LotNumber) as PackLotNumber,\r\n" +
                        "                --       count(packnumber.PACKNUMBER) as NumberOfPacks,\r\n" +
                        "                --       max(packing.PackDimension) as PackDimension,\r\n" +
                        "                --       CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight\r\n" +
                        "                --     from \r\n" +
                        "                --       TPACKDETAIL packdetail,tPackNumber packnumber,mItem item,mSKU sku,tLot lot,mPack pack,tPacking packing\r\n" +
                        "                --     where \r\n" +
                        "                --       packdetail.ObjectHeaderTypeId = -1899997952\r\n" +
                        "                --       and packdetail.ObjectTypeId = -1899997854\r\n" +
                        "                --       --and packdetail.ObjectHeaderId = -1499399737 \r\n" +
                        "                --       --and packdetail.ObjectId in( -1,-1499399727,-1499399712 )\r\n" +
                        "                --       and packdetail.PackNumberId = packnumber.packnumberId\r\n" +
                        "                --       and packnumber.ItemId = item.itemId\r\n" +
                        "                --       and packnumber.SKUId = sku.skuId\r\n" +
                        "                --       and packnumber.LotId = lot.lotId\r\n" +
                        "                --       and packnumber.PackId = pack.packId\r\n" +
                        "                --       and packing.PackNumberId=packnumber.packnumberId\r\n" +
                        "                --     Group by \r\n" +
                        "                --       packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName)packdetail on (packdetail.PackDocumentDetailId=PRE.documentdetailid),\r\n" +
                        "            mitem i,\r\n" +
                        "                MSKU s,\r\n" +
                        "                MITEM m,\r\n" +
                        "                MSKU sk,\r\n" +
                        "                MSIZESETDETAIL st,\r\n" +
                        "                MUOM u,\r\n" +
                        "                --    MPARTY party,\r\n" +
                        "                --    mpartybranch mp\r\n" +
                        "                --    outer apply (select * from MPARTY  where PARTYID  in (select * from DBO.comma2row(CAST(mp.LINKEDPARTIES  as varchar(200))))) linkparty,\r\n" +
                        "                --    MCITY city,\r\n" +
                        "            mbiztransactiontype biztype\r\n" +
                        "                where 1=1\r\n" +
                        "                and a.GENERATEDOBJECTHEADERID =d.INDENTID \r\n" +
                        "                and a.GENERATEDOBJECTID =e.INDENTDETAILID \r\n" +
                        "                and a.SOURCEOBJECTHEADERID =b.DOCUMENTID \r\n" +
                        "                and a.sourceobjectid=c.documentdetailid \r\n" +
                        "                and a.SOURCEITEMID =i.ITEMID \r\n" +
                        "                and a.SOURCESKUID =s.SKUID \r\n" +
                        "                and a.GENERATEDITEMID =m.ITEMID \r\n" +
                        "                and a.GENERATEDSKUID =sk.SKUID \r\n" +
                        "                and sk.sizeid =st.SIZESETDETAILID \r\n" +
                        "                and c.TRANSACTIONRATEUOMID =u.UOMID \r\n" +
                        "                --   and b.PARTYID =party.PARTYID \r\n" +
                        "                --   and party.PARTYID =mp.PARTYBRANCHID \r\n" +
                        "                --   and city.CITYID =b.TOPORTID \r\n" +
                        "            and biztype.biztransactiontypeid=b.biztransactiontypeid \r\n";
                }

                // The first pass maps the request's own criteria into the text. A null CriteriaDTO
                // leaves the text unchanged, and the apply method checks for that case.
                sql = ApplyWorkOrderGenerationSOPrintReport(sql, CriteriaDTO, LoginDTO);
                // The second pass applies the criteria held on the login to the text that already
                // carries the request criteria. Both passes use the same field-to-column table, so
                // a field can be restricted from either source.
                sql = ApplyWorkOrderGenerationSOPrintReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Names and values are paired by position, so the two arrays must keep the same
                // order. The names are lower-case, matching the lower-cased comparisons in the
                // extraction loop.
                String[] ParameterName = { "periodfromdate", "periodtodate", "ouid" };
                // A value is still in its initial state when the matching criterion was absent or
                // CriteriaDTO was null.
                Object[] ParametrValue = { PeriodFromDate, PeriodToDate, OUId };

                // Substitutes the extracted period dates and OU value for their named parameters
                // in the fully assembled text.
                sql = oCommonFunctionFrameDAL.ChangedByNamedParam(sql, ParameterName, ParametrValue);
                sql = oCommonFunctionFrameDAL.ChangedByNamedParam(sql, ParameterName, ParametrValue);

                // The same Count flag that chose the query text now chooses how it runs. The count
                // text never goes through the paged executor, and the list text never goes through
                // TotalCountSql.
                if (!Count)
                {

                    // Only the list path uses FirstNumber and MaxResult, which are passed to the
                    // executor together with the final text and the login.
                    return oGenericFrameDAL.ExceuteSelectQuery<WorkOrderGenerationSOPrintReport>(sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {

                    // The count is wrapped in a report object so both modes can share one return
                    // type. Every property of that object except NumberOfRecords keeps its
                    // default.
                    List<WorkOrderGenerationSOPrintReport> ss2 = new List<WorkOrderGenerationSOPrintReport>();
                    WorkOrderGenerationSOPrintReport oParameteDTO = new WorkOrderGenerationSOPrintReport();
                    // TotalCountSql runs the count(*) text and returns the total as an int.
                    int count = oGenericFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    oParameteDTO.NumberOfRecords = count;
                    ss2.Add(oParameteDTO);

                    // The list always holds exactly one element on this path, even when the count
                    // is zero.
                    return ss2;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                oGenericFrameDAL = null;
                oCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps this report's criteria field names to the SQL expressions they restrict and hands
        /// the work to the shared ApplyCriteria helper. It returns the incoming text unchanged when
        /// CriteriaDTO is null. The report method calls it twice, once with request criteria and
        /// once with the login's user criteria, and feeds each result into the next step.
        /// </summary>
        public string ApplyWorkOrderGenerationSOPrintReport(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Created per call and released in the finally block, like the helpers in the report
            // method.
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object skips the mapping and returns sql as given. This is what
                // makes the unguarded UserCriteriaDTO pass acceptable when no user criteria exist.
                if (CriteriaDTO != null)
                {
                    // Every alias used on the right (a, b, d, i, biztype) appears in both the list
                    // and the count query, so each criterion works in either mode. A new entry
                    // must use an alias present in both texts. PeriodFromDate and PeriodToDate
                    // both point at the pegging row's generated document date. ItemId goes through
                    // alias i, which the queries join on a.SOURCEITEMID. PartyId goes through
                    // b.partyid on the source header, while the displayed PartyCode comes from
                    // PRE's party.
                    String[,] FieldNames =   {
                                         {"OUId","a.ouid"},
                                         {"PeriodFromDate","a.GeneratedDOCUMENTDATE"},
                                         {"PeriodToDate","a.GeneratedDOCUMENTDATE"},
                                        {"DocumentId","b.documentid"},
                                           {"IndentId","d.indentid"},
                        {"BIZTransactionTypeId","biztype.BIZTRANSACTIONTYPEID"},
                        {"BIZTransactionClassId","biztype.BIZTransactionClassId"},
                        {"BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
                        {"BIZTransactionId","biztype.BIZTransactionId"},

                        {"PartyId","b.partyid"},
                        {"ItemId","i.itemid"},
                        {"ProcessId","d.PROCESSID"}};

                    // The mapping table, criteria and login go to ApplyCriteria, and its returned
                    // text replaces sql. The caller relies on that return value rather than on any
                    // change to the string passed in.
                    sql = oCommonFunctionFrameDAL.ApplyCriteria(sql, FieldNames, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                oCommonFunctionFrameDAL = null;
            }
        }
    }
}
