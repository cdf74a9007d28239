/*
 * Builds and runs HQL for a GST item-level report over material-movement documents, and returns
 * one page of grouped rows with the grand totals copied onto each row. GetDutyItemLevel first
 * scans the request criteria for markers and values. It then builds two query texts for the chosen
 * report Type: a grouped, ordered page query and an ungrouped totals query. Each text passes
 * through ApplyDutyDocumentItemLevel twice, once with the request criteria and once with the login
 * user's criteria, before the Type-specific join, grouping, optional HAVING filter and ordering
 * are appended in that order. Both finished texts go through ChangedByNamedParam and then
 * ExceuteSelectQuery; the page query is paged with FirstNumber and MaxResult and the totals query
 * is not.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Types 0 and 1 give one row per item, per duty and tax transaction type and per effective
        /// tariff. Type 0 joins the transaction type through DutyTransactionTypeId and Type 1
        /// through TaxTransactionTypeId. Type 2 drops the item and transaction-type columns and
        /// groups by the item's GST tariff, class, module and UOM. FirstNumber and MaxResult page
        /// only the detail rows. CriteriaDTO must hold at least one section, because
        /// SectionCriteriaList[0] is read directly.
        /// </summary>
        public List<DutyItemLevelReportDTO> GetDutyItemLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // The lazy-loading DAL is bound to LoginDTO here and runs both finished queries at
                // the end of the method.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Flag becomes 1 when any criterion names a business transaction id, type, class
                // or subclass. In that case the "transaction type <> -1" clause appended further
                // down is not added to either query.
                int Flag = 0;
                // StrOuId and valueType stay empty strings unless their criteria appear. An empty
                // StrOuId skips the organization-group filter, and any valueType other than "0"
                // skips the non-zero HAVING filter.
                string StrOuId = "";
                string valueType = "";
                // Field names are compared after ToLower, so "BizTransactionTypeId" and
                // "biztransactiontypeid" both match. If the same field appears twice, the later
                // entry's value overwrites the earlier one for ougroupid and valuetype.
                for (int icounter = 0; icounter < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; icounter++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == "biztransactionid")
                    {
                        Flag = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        Flag = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == "biztransactionclassid")
                    {
                        Flag = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        Flag = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == ("ougroupid").ToLower())
                    {
                        StrOuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldName.ToLower() == ("valuetype").ToLower())
                    {
                        valueType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[icounter].FieldValue);
                    }
                }

                // The Type branches below fill both strings; until then the page text is a single
                // space and the totals text is empty.
                string StrReportHQL = " ";
                string StrReportHQLTotal = "";


                // Types 0 and 1 share this select and FROM list and differ only in the
                // transaction-type join and the ordering appended later. The left outer joins keep
                // detail lines whose item has no mitemparty row for the document's party. For
                // those lines mitp.TARIFFID is null, the "<> -1" test is not true, and each CASE
                // falls back to the item's GST tariff.
                if (Type == 0 || Type == 1)
                {
                    // When the item-party link gives a tariff other than -1, that party-specific
                    // tariff overrides the item's own GST tariff for the SOLVOFEN id, code and name.
                    // The :type parameter picks the duty or tax transaction type column.
                    StrReportHQL = @"Select 
              mmdetail.ItemId as ItemId,
              item.itemCode as ItemCode,
              item.itemName as ItemName,
              --gsttariff .DUTYTARIFFCODE as SOLVOFENCode,
case when mitp.TARIFFID<>-1 then mitp.TARIFFID else item.GSTTariffId end as SOLVOFENId,
case when mitp.TARIFFID<>-1 then   itptariff.DUTYTARIFFCODE else gsttariff .DUTYTARIFFCODE end as SOLVOFENCode,
 case when mitp.TARIFFID<>-1 then  itptariff.DUTYTARIFFname   else gsttariff .DUTYTARIFFname end as SOLVOFENName,
               uom.uomCode as UOMCode ,
              case :type
                  when 0 then mmhead.DutyTransactionTypeId
                  when 1 then mmhead.TaxTransactionTypeId
              end as TransactionTypeId,
              transactiontype.transactiontypeCode as TransactionTypeCode,
              transactiontype.transactiontypeName as TransactionTypeName,
              biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
              cl.moduleid as ModuleId,
             
              --GST NATURE
              MAX(dutytaxview.CGSTINPUT) as CGSTInput,
              MAX(dutytaxview.SGSTINPUT) as SGSTInput,
              MAX(dutytaxview.IGSTINPUT) as IGSTInput,
              MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
              MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
              MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
              MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
              MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,

              
        SUM(dutytaxview.CGSTvalue) as CGSTAmount,
          SUM(dutytaxview.SGSTvalue) as SGSTAmount,
          SUM(dutytaxview.IGSTvalue) as IGSTAmount,
          SUM(dutytaxview.CESSGSTvalue) as CESSGSTAmount,
          SUM(dutytaxview.CGSTINvalue) as CGSTINAmount,
          SUM(dutytaxview.SGSTINvalue) as SGSTINAmount,
          SUM(dutytaxview.IGSTINvalue) as IGSTINAmount,
          SUM(dutytaxview.CESSGSTINvalue) as CESSGSTINAmount,

 max(dutytaxview.SGSTTCSINPUT)	as SGSTTCSINPUT,
                 max(dutytaxview.CGSTTCSINPUT)	as CGSTTCSINPUT,
                 max(dutytaxview.IGSTTCSINPUT)	as IGSTTCSININPUT,

sum(dutytaxview.CGSTITCvalue)	as CGSTITCAMOUNT,
                 sum(dutytaxview.SGSTITCvalue)	as SGSTITCAMOUNT,
                 sum(dutytaxview.IGSTITCvalue)	as IGSTITCAMOUNT,
                 sum(dutytaxview.CESSGSTITCvalue)	as CESSGSTITCAMOUNT,

          SUM(dutytaxview.aval) as TaxableValue,
              SUM(mmdetail.TransactionActualQuantity) as TotalQty,
              SUM(mmdetail.BillValueDetail) as ItemValue,
              sum(mmdetail.ItemBasicValue) as ItemBasicValue
            from 
              tMMHead mmhead
--tMMDetail mmdetail
left outer join tmmdetail mmdetail on (mmhead.documentid=mmdetail.documentid)
left outer join mitemparty mitp on (mmdetail.ItemId = mitp.ItemId and mmhead.partyid = mitp.partyid)
left outer join mDutyTariff itptariff on (itptariff.DUTYTARIFFID=mitp.tariffid),
mItem item,tmmchargesPivot dutytaxview,mParty party,
              mTransactionType transactiontype,mBIZTransactionType biztransactiontype,mDutyTariff gsttariff,mUOM uom,mbiztransactionclass cl
            where 1=1
              and mmhead.documentId = dutytaxview.DocumentId
              and mmhead.PartyId = party.partyId
              and mmdetail.DocumentDetailId=dutytaxview.DocumentDetailId
              and mmdetail.ItemId = item.ItemId
              and biztransactiontype.BIZTransactionClassId=cl.BIZTransactionClassId
              and item.GSTTariffId=gsttariff.DUTYTARIFFID
           and item.StockUOMId=uom.uomId
              and mmdetail.ItemId<>-1
              and mmhead.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
";

                    // The first pass applies the request's filters and the second applies those
                    // held on LoginDTO.UserCriteriaDTO. Each pass receives the text returned by
                    // the one before, so the second pass works on text the first has already
                    // extended.
                    StrReportHQL = ApplyDutyDocumentItemLevel(StrReportHQL, CriteriaDTO, LoginDTO);
                    StrReportHQL = ApplyDutyDocumentItemLevel(StrReportHQL, LoginDTO.UserCriteriaDTO, LoginDTO);


                    // The totals query has no GROUP BY, so its aggregates fold every matching
                    // detail line into a single row. It uses inner joins throughout and also
                    // requires item.VatCommodityId to match an mGcm row. It applies no item-party
                    // tariff override and selects ItemRealisationValue, which the Type 0 and 1
                    // page query does not.
                    StrReportHQLTotal = @"Select 
          
           --GST NATURE
              MAX(dutytaxview.CGSTINPUT) as CGSTInput,
              MAX(dutytaxview.SGSTINPUT) as SGSTInput,
              MAX(dutytaxview.IGSTINPUT) as IGSTInput,
              MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
              MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
              MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
              MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
              MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,
                 SUM(dutytaxview.CGSTvalue) as CGSTAmount,
          SUM(dutytaxview.SGSTvalue) as SGSTAmount,
          SUM(dutytaxview.IGSTvalue) as IGSTAmount,
          SUM(dutytaxview.CESSGSTvalue) as CESSGSTAmount,
          SUM(dutytaxview.CGSTINvalue) as CGSTINAmount,
          SUM(dutytaxview.SGSTINvalue) as SGSTINAmount,
          SUM(dutytaxview.IGSTINvalue) as IGSTINAmount,
          SUM(dutytaxview.CESSGSTINvalue) as CESSGSTINAmount,



sum(dutytaxview.CGSTITCvalue)	as CGSTITCAMOUNT,
                 sum(dutytaxview.SGSTITCvalue)	as SGSTITCAMOUNT,
                 sum(dutytaxview.IGSTITCvalue)	as IGSTITCAMOUNT,
                 sum(dutytaxview.CESSGSTITCvalue)	as CESSGSTITCAMOUNT,

          SUM(dutytaxview.aval) as TaxableValue,
             SUM(mmdetail.BillValueDetail) as ItemValue,
             SUM(mmdetail.ItemBasicValue) as ItemBasicValue,
             SUM(mmdetail.ItemRealisationValue) as ItemRealisationValue
           from 
              tMMHead mmhead,tMMDetail mmdetail,mItem item,tmmchargesPivot dutytaxview,mParty party,mGcm gcm,
              mTransactionType transactiontype,mBIZTransactionType biztransactiontype,mDutyTariff gsttariff,mUOM uom
            where 1=1
              and mmhead.DocumentId = dutytaxview.DocumentId
              and mmhead.PartyId = party.PartyId
              and mmdetail.DocumentDetailId=dutytaxview.DocumentDetailId
              and mmdetail.ItemId = item.ItemId
              and item.VatCommodityId=gcm.gcmId
              and item.GSTTariffId=gsttariff.DUTYTARIFFID
              and item.StockUOMId=uom.UOMId
              and mmdetail.ItemId<>-1
              and mmhead.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
";

                    // The same two criteria passes, in the same order, keep the totals filtered
                    // like the page rows.
                    StrReportHQLTotal = ApplyDutyDocumentItemLevel(StrReportHQLTotal, CriteriaDTO, LoginDTO);
                    StrReportHQLTotal = ApplyDutyDocumentItemLevel(StrReportHQLTotal, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // ToIdList turns StrOuId into the IN list, and LoginDTO.UserId is written into
                    // the text. Together they restrict mmhead.OUId to units listed in
                    // VORGANIZATIONGROUP under the chosen groups that also have a
                    // museraccessrights row with type 0 for the login user. The clause goes on
                    // both queries so the totals cover the same documents as the rows.
                    if (StrOuId != "")
                    {
                        string StrOuIdList = ToIdList(StrOuId);
                        StrReportHQL = StrReportHQL + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + StrOuIdList + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        StrReportHQLTotal = StrReportHQLTotal + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + StrOuIdList + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                }
                // Type 2 reports per GST tariff rather than per item. The item-party override is
                // not joined, so each line is classed under item.GSTTariffId, and neither Type 2
                // query lists mTransactionType.
                if (Type == 2)
                {
                    StrReportHQL = @"Select 
--case when mitp.TARIFFID<>-1 then mitp.TARIFFID else 
item.GSTTariffId  as SOLVOFENId,
--case when mitp.TARIFFID<>-1 then   itptariff.DUTYTARIFFCODE else 
gsttariff .DUTYTARIFFCODE  as SOLVOFENCode,
 --case when mitp.TARIFFID<>-1 then  itptariff.DUTYTARIFFname   else 
gsttariff .DUTYTARIFFname  as SOLVOFENName,
          biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
cl.moduleid as ModuleId,
          uom.uomCode as UOMCode ,
         
        --GST NATURE
          MAX(dutytaxview.CGSTINPUT) as CGSTInput,
          MAX(dutytaxview.SGSTINPUT) as SGSTInput,
          MAX(dutytaxview.IGSTINPUT) as IGSTInput,
          MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
          MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
          MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
          MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
          MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,

        SUM(dutytaxview.CGSTvalue) as CGSTAmount,
          SUM(dutytaxview.SGSTvalue) as SGSTAmount,
          SUM(dutytaxview.IGSTvalue) as IGSTAmount,
          SUM(dutytaxview.CESSGSTvalue) as CESSGSTAmount,
          SUM(dutytaxview.CGSTINvalue) as CGSTINAmount,
          SUM(dutytaxview.SGSTINvalue) as SGSTINAmount,
          SUM(dutytaxview.IGSTINvalue) as IGSTINAmount,
          SUM(dutytaxview.CESSGSTINvalue) as CESSGSTINAmount,

   max(dutytaxview.SGSTTCSINPUT)	as SGSTTCSINPUT,
                 max(dutytaxview.CGSTTCSINPUT)	as CGSTTCSINPUT,
                 max(dutytaxview.IGSTTCSINPUT)	as IGSTTCSININPUT,

sum(dutytaxview.CGSTITCvalue)	as CGSTITCAMOUNT,
                 sum(dutytaxview.SGSTITCvalue)	as SGSTITCAMOUNT,
                 sum(dutytaxview.IGSTITCvalue)	as IGSTITCAMOUNT,
                 sum(dutytaxview.CESSGSTITCvalue)	as CESSGSTITCAMOUNT,
                 

          SUM(dutytaxview.aval) as TaxableValue,
          SUM(mmdetail.BillValueDetail) as ItemValue,
           SUM(mmdetail.ItemBasicValue) as ItemBasicValue,
           SUM(mmdetail.ItemRealisationValue) as ItemRealisationValue,
         SUM(mmdetail.TransactionActualQuantity) as TotalQty


        from 
          tMMHead mmhead
--tMMDetail mmdetail
left outer join tmmdetail mmdetail on (mmhead.documentid=mmdetail.documentid)
--left outer join mitemparty mitp on (mmdetail.ItemId = mitp.ItemId and mmhead.partyid = mitp.partyid)
--left outer join mDutyTariff itptariff on (itptariff.DUTYTARIFFID=mitp.tariffid)
,mItem item,
tmmchargesPivot  dutytaxview,mParty party,
          mBIZTransactionType biztransactiontype,mDutyTariff gsttariff,mUOM uom,mBIZTransactionclass cl
        where 1=1
          and mmhead.DocumentId = dutytaxview.DocumentId
          and mmhead.PartyId = party.PartyId
          and mmdetail.DocumentDetailId=dutytaxview.DocumentDetailId
          and mmdetail.ItemId = item.ItemId
         and biztransactiontype.BIZTransactionClassId=cl.BIZTransactionClassId
          and item.GSTTariffId=gsttariff.DUTYTARIFFID
          and item.StockUOMId=uom.UOMId
          and mmdetail.ItemId<>-1
          and mmhead.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
";
                    // Same two criteria passes as for Types 0 and 1, request criteria first and
                    // user criteria second.
                    StrReportHQL = ApplyDutyDocumentItemLevel(StrReportHQL, CriteriaDTO, LoginDTO);
                    StrReportHQL = ApplyDutyDocumentItemLevel(StrReportHQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Matches the Type 0 and 1 totals query except that mTransactionType is left
                    // out of the FROM list, in line with Type 2 getting no transaction-type join.
                    StrReportHQLTotal = @"Select 
          
           --GST NATURE
              MAX(dutytaxview.CGSTINPUT) as CGSTInput,
              MAX(dutytaxview.SGSTINPUT) as SGSTInput,
              MAX(dutytaxview.IGSTINPUT) as IGSTInput,
              MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
              MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
              MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
              MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
              MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,
                 SUM(dutytaxview.CGSTvalue) as CGSTAmount,
          SUM(dutytaxview.SGSTvalue) as SGSTAmount,
          SUM(dutytaxview.IGSTvalue) as IGSTAmount,
          SUM(dutytaxview.CESSGSTvalue) as CESSGSTAmount,
          SUM(dutytaxview.CGSTINvalue) as CGSTINAmount,
          SUM(dutytaxview.SGSTINvalue) as SGSTINAmount,
          SUM(dutytaxview.IGSTINvalue) as IGSTINAmount,
          SUM(dutytaxview.CESSGSTINvalue) as CESSGSTINAmount,



sum(dutytaxview.CGSTITCvalue)	as CGSTITCAMOUNT,
                 sum(dutytaxview.SGSTITCvalue)	as SGSTITCAMOUNT,
                 sum(dutytaxview.IGSTITCvalue)	as IGSTITCAMOUNT,
                 sum(dutytaxview.CESSGSTITCvalue)	as CESSGSTITCAMOUNT,

          SUM(dutytaxview.aval) as TaxableValue,
             SUM(mmdetail.BillValueDetail) as ItemValue,
             SUM(mmdetail.ItemBasicValue) as ItemBasicValue,
             SUM(mmdetail.ItemRealisationValue) as ItemRealisationValue
           from 
              tMMHead mmhead,tMMDetail mmdetail,mItem item,tmmchargesPivot dutytaxview,mParty party,mGcm gcm,
              mBIZTransactionType biztransactiontype,mDutyTariff gsttariff,mUOM uom
            where 1=1
              and mmhead.DocumentId = dutytaxview.DocumentId
              and mmhead.PartyId = party.PartyId
              and mmdetail.DocumentDetailId=dutytaxview.DocumentDetailId
              and mmdetail.ItemId = item.ItemId
              and item.VatCommodityId=gcm.gcmId
              and item.GSTTariffId=gsttariff.DUTYTARIFFID
              and item.StockUOMId=uom.UOMId
              and mmdetail.ItemId<>-1
              and mmhead.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
";

                    StrReportHQLTotal = ApplyDutyDocumentItemLevel(StrReportHQLTotal, CriteriaDTO, LoginDTO);
                    StrReportHQLTotal = ApplyDutyDocumentItemLevel(StrReportHQLTotal, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Same organization-group restriction as in the Type 0 and 1 branch, added to
                    // both Type 2 queries.
                    if (StrOuId != "")
                    {
                        string StrOuIdList = ToIdList(StrOuId);
                        StrReportHQL = StrReportHQL + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + StrOuIdList + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        StrReportHQLTotal = StrReportHQLTotal + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + StrOuIdList + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                }


                // The transaction type join is added after the shared clauses because the column
                // it joins on depends on Type. Type 2 gets no such join, and neither of its
                // queries lists mTransactionType.
                if (Type == 0)
                {
                    // This condition ties each Type 0 row to one mTransactionType row, and the
                    // select's TransactionTypeCode and TransactionTypeName depend on it.
                    StrReportHQL += @"   and mmhead.DutyTransactionTypeId = transactiontype.transactiontypeId 
";
                    // When no business transaction criterion was given, documents whose
                    // DutyTransactionTypeId is -1 are excluded from both queries.
                    if (Flag == 0)
                    {
                        StrReportHQL += @"   and mmhead.DutyTransactionTypeId <> -1
";
                    }
                    StrReportHQLTotal += @"   and mmhead.DutyTransactionTypeId = transactiontype.transactiontypeId 
";
                    if (Flag == 0)
                    {
                        StrReportHQLTotal += @"   and mmhead.DutyTransactionTypeId <> -1
";
                    }

                }
                // Mirrors the Type 0 branch using TaxTransactionTypeId. This is also the column
                // the select's CASE on :type returns as TransactionTypeId when Type is 1.
                if (Type == 1)
                {
                    StrReportHQL += @"   and mmhead.TaxTransactionTypeId = transactiontype.transactiontypeId 
";
                    if (Flag == 0)
                    {
                        StrReportHQL += @"   and mmhead.TaxTransactionTypeId <> -1
";
                    }
                    StrReportHQLTotal += @"   and mmhead.TaxTransactionTypeId = transactiontype.transactiontypeId 
";
                    if (Flag == 0)
                    {
                        StrReportHQLTotal += @"   and mmhead.TaxTransactionTypeId <> -1
";
                    }

                }




                // GROUP BY is added only to the page query; the totals query stays ungrouped so it
                // yields one row.
                if (Type == 0 || Type == 1)
                {

                    StrReportHQL += @" group by 
";
                    // Both DutyTransactionTypeId and TaxTransactionTypeid are grouped for Types 0
                    // and 1. An item therefore gets a separate row for each combination of the
                    // two, although only one of them is shown as TransactionTypeId.
                    StrReportHQL += @"  mmdetail.ItemId,item.itemCode,item.itemName,mmhead.DutyTransactionTypeId,biztransactiontype.BIZTransactionClassId,
";
                    // mitp.TARIFFID and the itptariff columns are grouped because the select's
                    // CASE expressions read them. Grouping on them also splits an item's lines
                    // with parties that have different tariff overrides into separate rows.
                    StrReportHQL += @"  mmhead.TaxTransactionTypeid,transactiontype.transactiontypeCode,transactiontype.transactiontypeName,GSTTariff.DUTYTARIFFCODE,GSTTariff.DUTYTARIFFname,uom.uomCode,mitp.TARIFFID,itptariff.DUTYTARIFFCODE,itptariff.DUTYTARIFFname,item.GSTTariffId,cl.moduleid
";
                }

                // In SQL, GROUP BY must come after the WHERE conditions and before HAVING and
                // ORDER BY, which is why these clauses are appended only after every filter above.
                if (Type == 2)
                {

                    StrReportHQL += @" group by 
";
                    // Type 2 rows are keyed by tariff, business transaction class, module and UOM,
                    // so one tariff code appears once for each such combination.
                    StrReportHQL += @"gsttariff.DUTYTARIFFCODE,gsttariff.DUTYTARIFFname,biztransactiontype.BIZTransactionClassId,item.GSTTariffId,cl.moduleid,uom.uomCode
";
                }







                if (Type == 0)
                {
                    // When valueType is "0", only groups whose GST amounts and ITC values add up
                    // to non-zero are kept. The test checks the overall sum: CGST 9 and SGST -9
                    // with every other amount 0 sums to 0, so that group is dropped.
                    if (valueType == "0")
                    {
                        StrReportHQL += @" having 
";
                        StrReportHQL += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue))
";
                        StrReportHQL += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";


                        // On the totals query the same HAVING applies to its single ungrouped row.
                        // If the grand total of these amounts is zero, the totals query returns no
                        // rows.
                        StrReportHQLTotal += @" having 
";
                        StrReportHQLTotal += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue)) 
";
                        StrReportHQLTotal += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";
                    }

                    // Type 0 rows are ordered by item and then by effective SOLVOFEN code. This gives
                    // stable paging across calls.
                    StrReportHQL += @" ORDER BY 
";
                    StrReportHQL += @" mmdetail.ItemId,case when mitp.TARIFFID<>-1 then   itptariff.DUTYTARIFFCODE else gsttariff .DUTYTARIFFCODE end
";
                }
                // Type 1 applies the same HAVING rule as Type 0 to both queries.
                if (Type == 1)
                {
                    if (valueType == "0")
                    {
                        StrReportHQL += @" having 
";
                        StrReportHQL += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue))
";
                        StrReportHQL += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";


                        StrReportHQLTotal += @" having 
";
                        StrReportHQLTotal += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue)) 
";
                        StrReportHQLTotal += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";
                    }


                    // Ordering by item and then tax transaction type keeps the row order fixed
                    // from one page request to the next.
                    StrReportHQL += @" order by 
";
                    StrReportHQL += @" mmdetail.ItemId,mmhead.TaxTransactionTypeId
";
                }
                // Type 2 applies the same HAVING rule to both of its queries.
                if (Type == 2)
                {
                    if (valueType == "0")
                    {
                        StrReportHQL += @" having 
";
                        StrReportHQL += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQL += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue))
";
                        StrReportHQL += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";


                        StrReportHQLTotal += @" having 
";
                        StrReportHQLTotal += @" (SUM(dutytaxview.CGSTvalue)+SUM(dutytaxview.SGSTvalue) +SUM(dutytaxview.IGSTvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.CESSGSTvalue)+SUM(dutytaxview.CGSTINvalue)+SUM(dutytaxview.SGSTINvalue)
";
                        StrReportHQLTotal += @"+SUM(dutytaxview.IGSTINvalue)+SUM(dutytaxview.CESSGSTINvalue)) 
";
                        StrReportHQLTotal += @"+sum( dutytaxview.CGSTITCvalue)+sum( dutytaxview.SGSTITCvalue)+sum( dutytaxview.IGSTITCvalue)+sum(  dutytaxview.CESSGSTITCvalue)<>0
";
                    }

                    // Type 2 rows are ordered by tariff code only, so rows sharing a code but
                    // differing in class, module or UOM have no set order among themselves.
                    StrReportHQL += @" order by 
";
                    StrReportHQL += @"   gsttariff .DUTYTARIFFCODE 
";
                }
                // Names and values are paired by position: "type" goes with Type, "ougroupid" with
                // StrOuId and "valuetype" with valueType. Both arrays must keep the same length
                // and order. In the query text written in this method, only the Type 0 and 1
                // select contains :type.
                string[] NamedParam = {
                "type",
              "ougroupid",
              "valuetype",
                 };
                object[] NamedParamObject = { Type, StrOuId,valueType };


                // Both texts go through the same call with the same name and value arrays, and the
                // strings it returns are the ones executed below.
                StrReportHQL = CommonFunctionFrameDAL.ChangedByNamedParam(StrReportHQL, NamedParam, NamedParamObject);
                StrReportHQLTotal = CommonFunctionFrameDAL.ChangedByNamedParam(StrReportHQLTotal, NamedParam, NamedParamObject);


                List<DutyItemLevelReportDTO> DutyItemLevelReportDTOList, DutyItemLevelReportTotalDTOList;
                if (Count == false)
                {
                    // FirstNumber and MaxResult page the grouped rows, and the ORDER BY appended
                    // above keeps those pages consistent. The totals query gets -1 for both paging
                    // values instead.
                    DutyItemLevelReportDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DutyItemLevelReportDTO>(StrReportHQL, LoginDTO, FirstNumber, MaxResult, null);
                    DutyItemLevelReportTotalDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DutyItemLevelReportDTO>(StrReportHQLTotal, LoginDTO, -1, -1, null);

                    // Row 0 of the totals result is copied onto every row of the page, so a caller
                    // can read grand totals from any row. If the totals query returns nothing, for
                    // example when the HAVING filter removes its only row, the Total properties
                    // are not set here.
                    for (int j = 0; j < DutyItemLevelReportDTOList.Count; j++)
                    {
                        if (DutyItemLevelReportTotalDTOList.Count > 0)
                        {
                            DutyItemLevelReportDTOList[j].TotalPreDutyAmount = DutyItemLevelReportTotalDTOList[0].PreDutyAmount;
                            DutyItemLevelReportDTOList[j].TotalDutyBEDAmount = DutyItemLevelReportTotalDTOList[0].DutyBEDAmount;
                            DutyItemLevelReportDTOList[j].TotalDutyAEDAmount = DutyItemLevelReportTotalDTOList[0].DutyAEDAmount;
                            DutyItemLevelReportDTOList[j].TotalDutySEDAmount = DutyItemLevelReportTotalDTOList[0].DutySEDAmount;
                            DutyItemLevelReportDTOList[j].TotalDutyCESSAmount = DutyItemLevelReportTotalDTOList[0].DutyCESSAmount;
                            DutyItemLevelReportDTOList[j].TotalDutyHEDAmount = DutyItemLevelReportTotalDTOList[0].DutyHEDAmount;
                            DutyItemLevelReportDTOList[j].TotalDutySERTaxAmount = DutyItemLevelReportTotalDTOList[0].DutySERTaxAmount;
                            DutyItemLevelReportDTOList[j].TotalPreTaxAmount = DutyItemLevelReportTotalDTOList[0].PreTaxAmount;
                            DutyItemLevelReportDTOList[j].TotalTaxSTAmount = DutyItemLevelReportTotalDTOList[0].TaxSTAmount;
                            DutyItemLevelReportDTOList[j].TotalTaxSCAmount = DutyItemLevelReportTotalDTOList[0].TaxSCAmount;
                            DutyItemLevelReportDTOList[j].TotalTaxASCAmount = DutyItemLevelReportTotalDTOList[0].TaxASCAmount;
                            DutyItemLevelReportDTOList[j].TotalOthersAmount = DutyItemLevelReportTotalDTOList[0].OthersAmount;
                            DutyItemLevelReportDTOList[j].TotalDutyCalculatedOn = DutyItemLevelReportTotalDTOList[0].DutyCalculatedOn;
                            DutyItemLevelReportDTOList[j].TotalTaxCalculatedOn = DutyItemLevelReportTotalDTOList[0].TaxCalculatedOn;
                            // TotalItemValue, TotalItemBasicValue and TotalItemRealisationValue
                            // come from the totals query's sums of BillValueDetail, ItemBasicValue
                            // and ItemRealisationValue.
                            DutyItemLevelReportDTOList[j].TotalItemValue = DutyItemLevelReportTotalDTOList[0].ItemValue;
                            DutyItemLevelReportDTOList[j].TotalItemBasicValue = DutyItemLevelReportTotalDTOList[0].ItemBasicValue;
                            DutyItemLevelReportDTOList[j].TotalItemRealisationValue = DutyItemLevelReportTotalDTOList[0].ItemRealisationValue;

                            // The GST totals map one to one onto the SUM aliases in the totals
                            // select; for example, TotalCGSTAmount comes from
                            // SUM(dutytaxview.CGSTvalue).
                            DutyItemLevelReportDTOList[j].TotalCGSTAmount = DutyItemLevelReportTotalDTOList[0].CGSTAmount;
                            DutyItemLevelReportDTOList[j].TotalSGSTAmount = DutyItemLevelReportTotalDTOList[0].SGSTAmount;
                            DutyItemLevelReportDTOList[j].TotalIGSTAmount = DutyItemLevelReportTotalDTOList[0].IGSTAmount;
                            DutyItemLevelReportDTOList[j].TotalCESSGSTAmount = DutyItemLevelReportTotalDTOList[0].CESSGSTAmount;

                            DutyItemLevelReportDTOList[j].TotalCGSTINAmount = DutyItemLevelReportTotalDTOList[0].CGSTINAmount;
                            DutyItemLevelReportDTOList[j].TotalSGSTINAmount = DutyItemLevelReportTotalDTOList[0].SGSTINAmount;
                            DutyItemLevelReportDTOList[j].TotalIGSTINAmount = DutyItemLevelReportTotalDTOList[0].IGSTINAmount;
                            DutyItemLevelReportDTOList[j].TotalCESSGSTINAmount = DutyItemLevelReportTotalDTOList[0].CESSGSTINAmount;
                            // The ITC totals come from the sums of the CGST, SGST, IGST and cess
                            // ITC value columns, the same four that take part in the HAVING test.
                            DutyItemLevelReportDTOList[j].TotalCGSTITCAMOUNT = DutyItemLevelReportTotalDTOList[0].CGSTITCAMOUNT;
                            DutyItemLevelReportDTOList[j].TotalSGSTITCAMOUNT = DutyItemLevelReportTotalDTOList[0].SGSTITCAMOUNT;
                            DutyItemLevelReportDTOList[j].TotalIGSTITCAMOUNT = DutyItemLevelReportTotalDTOList[0].IGSTITCAMOUNT;
                            DutyItemLevelReportDTOList[j].TotalCESSGSTITCAMOUNT = DutyItemLevelReportTotalDTOList[0].CESSGSTITCAMOUNT;


                            // TotalTaxableValue takes the totals query's SUM(dutytaxview.aval).
                            DutyItemLevelReportDTOList[j].TotalTaxableValue = DutyItemLevelReportTotalDTOList[0].TaxableValue;
                        }
                    }
                    // The returned list is the page from the first query, with the grand totals
                    // now set on each row.
                    return DutyItemLevelReportDTOList;
                }
                else
                {
                    List<DutyItemLevelReportDTO> DutyItemLevelReportDTOsList = new List<DutyItemLevelReportDTO>();
                    DutyItemLevelReportDTO DutyItemLevelReportDTO = new DutyItemLevelReportDTO();
                    int iNoOfRecs = 0;
                    DutyItemLevelReportDTO.NumberOfRecords = iNoOfRecs;
                    DutyItemLevelReportDTOsList.Add(DutyItemLevelReportDTO);
                    return DutyItemLevelReportDTOsList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
