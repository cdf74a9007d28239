/*
 * Builds and runs read queries for item screens: contract lines due for invoicing in a date
 * window, an item picklist limited to the user's working OU, a per-OU item settings report or its
 * row count, and distinct category, sub-category and group picklists from DIMITEMCLASS. Each
 * loader writes a query ending in "where 1=1" and passes it twice through a matching Apply helper.
 * The first pass uses the screen's CriteriaDTO and the second uses LoginDTO.UserCriteriaDTO, so
 * CommonFunctionFrameDAL.ApplyCriteria appends both sets of filters through a table that maps
 * filter field names to query columns. Loaders that open a lazy-loading frame commit or close it
 * on success and roll it back on failure before rethrowing.
 */
using System;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using System.Collections.Generic;
using TalraVia.DTO.ItemCategory;
using TalraVia.DTO.ItemSubCategory;
using TalraVia.DTO.ItemGroup;
using System.Collections;

namespace TalraVia.CustomCode.Item
{
public partial class ItemDAL : IItemDAL
{
	/// <summary>
	/// Returns one row per contract detail line that is due for billing between the periodfromdate
	/// and periodtodate criteria. The SQL derives TransactionQuantity by billing type: 0 or 1 uses
	/// the detail quantity, 2 uses summed usage, and any other type uses 1.0. Rows whose quantity
	/// is not above zero are dropped. Rate is the fixed RATEFC when PriceFixType is 0. Otherwise it
	/// is the highest rate from rate tables overlapping the window, multiplied by the exchange
	/// rate, or by the line's own conversion when no exchange row exists.
	/// </summary>
	public IList<ContractTempDTO> LoadMMHeadForInvoice(CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
	{
	    // Declared outside the try block so the catch block can test it before calling Rollback.
	    IGenericLazyLoadingFrameDAL FrameDAL=null;
	    try
	    {
			// These stay empty when CriteriaDTO is null, and the placeholders are then replaced
			// with empty text.
			string DocumentDateFrom="";
			string DocumentDateTo="";
			if(CriteriaDTO !=null)
			{
				// Scans every section. Because of the == "" guards, only the first periodfromdate
				// and the first periodtodate found are kept, taken as raw strings without
				// conversion.
				for(int SectionIndex=0; SectionIndex < CriteriaDTO.SectionCriteriaList.Count; SectionIndex++)
				{
					for( int IntIndex=0; IntIndex < CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList.Count; IntIndex++ )
					{
						// The ToLower comparison makes the field-name match case-insensitive, so
						// "PeriodFromDate" also matches.
						if(CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldName.ToLower()=="periodfromdate"){
							if(DocumentDateFrom ==""){
								DocumentDateFrom =Convert.ToString( CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue);
							}
						}
						if(CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldName.ToLower()=="periodtodate"){
							if(DocumentDateTo ==""){
								DocumentDateTo =Convert.ToString( CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue);
							}
						}
					}
				}
			}
			
			 
			 // The frame is created inside the try block, so a constructor failure reaches the
			 // catch block with FrameDAL still null and no rollback is attempted.
			 FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
			string sql ="";
			
			sql ="";
			
			// Subquery d holds, for each contract line, the latest processedtill among detail rows
			// that point back to it through alloteddocumentdetailid, limited to one business
			// transaction class. FromDate is the later of that date (or the line's own
			// processedtill) and the window start. ToDate is the earlier of applicableto and the
			// window end. NoOfDays is measured from the previous processed date to ToDate when
			// PartialPeriod is 0, and across the whole window when it is 1.
			sql =@"select 
   a.documentdate as DocumentDate,a.documentnumber as DocumentNumber,a.DOCUMENTID as DocumentId,a.BIZTRANSACTIONTYPEID as BizTypeId,a.referencenumber as ReferenceNumber,a.referencedate as ReferenceDate,
   a.partyid as PartyId,a.partybranchid as PartyBranchId,a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,  a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate, a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
  a.isseparatebill as IsSeparateBill,a.contracttypeid as ContractTypeId,a.BILLTOADDRESSID as BillToAddressId,a.SHIPTOADDRESSID as ShipToAddressId,
  b.documentdetailid as DocumentDetailId, a.INCHARGEID as InChargeId,  
  b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,b.processedtill as ProcessedTill,
  b.billingtype as BillingType,b.frequency as Frequency,b.pricetype as PriceType,b.preposttype as PrePostType,b.partialperiod as PartialPeriod,b.priceplanid as PricePlanId, 
  b.slno as SlNo,b.itemid as ItemId,itt.ITEMCODE as ItemCode,itt.ITEMNAME as ItemName,b.skuid as SkuId,b.productdescription as ProductDescription,a.taxtransactiontypeid as TaxTransactionTypeId,a.DutyTransactionTypeId as DutyTransactionTypeId,a.PaymentTermsId as PaymentTermId,a.TermSetId as TermsSetId,
  case b.Billingtype when 0  then 
                   b.transactionquantity
                when 1  then 
           b.transactionquantity
                when 2  then    
            isnull(u.usage,0) 
        else
                  1.0  
                end  as TransactionQuantity,
  b.transactionuomid as TransactionUOMId,
  case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0) end as FCRate,
  b.rateconversiontype as RateConversionType,
  b.rateconversion as RateConversion,
  b.transactioncurrencyid as TransactionCurrencyId,
  isnull(c.conversionrate,b.transactioncurrencyconversion) *1.0 as CurrencyConversion,
  case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0)* isnull(c.conversionrate,b.transactioncurrencyconversion) end as Rate,
  b.remarks as Remarks,b.accountid as AccountId,b.detailchargesid as DetailChargesId,
  case when isnull(d.processedtill,b.processedtill) > ':fromdate'    
        then isnull(d.processedtill,b.processedtill) else ':fromdate' end as FromDate,
  case when b.applicableto < ':todate'                           
        then b.applicableto else ':todate' end as ToDate, 
  isnull(d.processedtill,b.processedtill) as PrevProcessedTill, 
  case b.PartialPeriod when 0 then   
       datediff(d,isnull(d.processedtill,b.processedtill),  case when b.applicableto < ':todate' then b.applicableto else ':todate' end)
       when 1 then 
       datediff(d,':fromdate',':todate') 
          end  as NoOfDays
from
   mitem itt,TMMHEAD a
  left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid)
  left outer join tmmdetail b  on  (a.documentid=b.documentid)
  left outer join vexchange c  on  (b.transactioncurrencyid=c.currencyid and c.basecurrencyid= -18000000000 )  
  left outer join
     (select
            ib.alloteddocumentdetailid,max(ib.processedtill) processedtill
      from
            TMMDETAIL ib, TMMHEAD ia, MBIZTRANSACTIONTYPE ic
      where
            ib.documentid=ia.documentid
            and ia.biztransactiontypeid=ic.biztransactiontypeid
            and ic.biztransactionclassid in (-1799999904)   
     group by
            alloteddocumentdetailid) d on (b.documentdetailid=d.alloteddocumentdetailid)
  left outer join (Select
            ia.documentdetailid,sum(ia.quantity) usage,startdate
            from
            TUSAGEDETAIL ia
            ,TMMDETAIL b
            where 1=1 
            and ia.DOCUMENTDETAILID=b.DOCUMENTDETAILID              
             and ia.STARTDATE>=   case when b.APPLICABLEFROM > ' :fromdate'    
          then b.APPLICABLEFROM else ' :fromdate'  end  
            and ia.enddate<=   case when b.applicableto < ':todate'   
                       then b.applicableto else ':todate' end   
            group by
            ia.documentdetailid,startdate
                     ) u
      on (b.documentdetailid=u.documentdetailid and u.startdate >=  isnull(d.processedtill,b.processedtill)) 
   left outer join (
        select
            ib.itemid,ib.skuid,max(ib.fcrate) rate
          from
            trate a, tratedetail ib
        where
            a.rateid=ib.rateid
            and a.Fromdate<=':todate'     
            and a.Todate>=':fromdate'       
        group by
            ib.itemid,ib.skuid
        ) r on (b.itemid=r.itemid and b.skuid=r.skuid)

where
  1=1
  and a.effectivefrom <=  ':todate'   
  and a.effectiveto  >=' :fromdate'      
  and (a.documentstatus in (1)  )
  and b.applicablefrom <=':todate'   
  and b.applicableto  >=' :fromdate'     
  and itt.ITEMID=b.ITEMID and 
    case b.Billingtype when 0  then 
                    b.transactionquantity
                when 1  then 
          b.transactionquantity
              when 2  then    
    isnull(u.usage,0)
    else
    1.0  
    end >0
  and t.biztransactionclassid in (-1799999905)   
  and (
    (b.frequency=0 and d.processedtill is null)  or                             
        (b.frequency=1 and (dateadd(yy,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=2 and (dateadd(q,2,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=3 and (dateadd(q,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=4 and (dateadd(m,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or   
        (b.frequency=5 and (dateadd(ww,1,isnull(d.processedtill,b.processedtill)) <= ':todate')  )      
      ) 
";
			// This is plain text replacement, so every occurrence is filled, including those
			// inside quoted literals. Single quotes in the value are doubled so that it stays
			// inside its literal.
			sql = sql.Replace(":fromdate",(DocumentDateFrom ?? "").Replace("'", "''"));
			sql = sql.Replace(":todate",(DocumentDateTo ?? "").Replace("'", "''"));
			
			// Screen filters are appended first, then the user's own criteria. Only OUId, PartyId
			// and PartyBranchId are mapped, all onto header alias a.
			sql = CriteriaForInvoice(sql,CriteriaDTO,LoginDTO);
			sql=CriteriaForInvoice(sql,LoginDTO.UserCriteriaDTO,LoginDTO);
			// Passes -1 in both paging arguments, where the paged loaders pass FirstNumber and
			// MaxResult.
			IList<ContractTempDTO> LoadMMHeadForInvoiceList = FrameDAL.ExceuteSelectQuery<ContractTempDTO>(sql,LoginDTO,-1,-1);
	        FrameDAL.Commit(); 
			return LoadMMHeadForInvoiceList;
         }
		 catch(Exception ex)
		 {
	        // Rolls back only when the frame was created. The original exception is then rethrown
	        // to the caller.
	        if( FrameDAL != null ) FrameDAL.Rollback();
	        	throw ex;		
		        }
        finally
        {
			// Clears only the local reference. Commit or Rollback has already ended the frame's
			// work on every path that created it.
			FrameDAL = null;
		}
	}

	 /// <summary>
     /// This function provides the best data to populate the filter based on the criteria entered in the filter.
     /// </summary>
     /// <param name="Hql">Hql that needs to be modified with criteria.</param>
     /// <param name="CriteriaDTO">UI Filter criteria provided by the user.</param>
     /// <param name="LoginDTO">Contains User related data such as organisationid, user id, etc</param>
     /// <returns>HQL string that is modified & adjusted according to the criteria entered by the user</returns>

    public string CriteriaForInvoice(string Hql,CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
     {
        // A fresh CommonFunctionFrameDAL is created per call, and nothing is shared between calls.
        ICommonFunctionFrameDAL FrameDAL = new CommonFunctionFrameDAL();
         // Each row pairs a filter field name with the SQL column that ApplyCriteria writes into
         // the query for that field.
         string[,] FilterColumnName = { { "OUId", "a.ouid" },
{ "PartyId", "a.partyid" },{ "PartyBranchId", "a.partybranchid" }};
        try
        {
            //  Apply the CriteriaDTO if its not null
            if (CriteriaDTO != null)
            Hql = FrameDAL.ApplyCriteria(Hql, FilterColumnName, CriteriaDTO, LoginDTO);
            // A null CriteriaDTO returns the query unchanged, which is why callers can pass
            // LoginDTO.UserCriteriaDTO without checking it first.
            return Hql;

        }
        catch (Exception Ex)
        {
            throw Ex;
        }
        finally
        {
            FrameDAL = null;
        }
    }//End of CriteriaForInvoice
	
	
	/// <summary>
	/// Returns a paged, distinct list of item id, code and name for items attached to the user's
	/// working OU. Before the query is built, single quotes in any "code" or "name" criterion are
	/// doubled. These escaped values are written back into the caller's CriteriaDTO, so the
	/// caller's object holds them after the call.
	/// </summary>
	public List<ItemPicklistDTO> GetItemSelectlistFromItemOU(int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // This loader uses the non-lazy frame and has no commit, rollback or close of its own.
            IGenericFrameDAL FrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                if (CriteriaDTO != null)
                {
                for (int SectionIndex = 0; SectionIndex < CriteriaDTO.SectionCriteriaList.Count; SectionIndex++)
                {
                    for (int IntIndex = 0; IntIndex < CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList.Count; IntIndex++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldName.ToLower() == "code")
                        {
                            CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue).Replace("'", "''");
                        }
                        if (CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldName.ToLower() == "name")
                        {
                            CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[SectionIndex].AttributesCriteriaList[IntIndex].FieldValue).Replace("'", "''");
                        }
                    }
                }
                }


                // HQL over the mapped ItemOU entity, reaching item fields through the itemou.Item
                // navigation. The 1=1 gives appended criteria a clause to join with AND.
                Hql = @"Select  
                itemou.Item.Id as ItemPicklistId,  
                itemou.Item.Code as ItemPicklistCode,  
                itemou.Item.Name as ItemPicklistName  
            from  
                ItemOU itemou  
            where  
                1=1 
";
                Hql = ApplyItemSelectlistFromOU(Hql, CriteriaDTO,LoginDTO);
                Hql = ApplyItemSelectlistFromOU(Hql, LoginDTO.UserCriteriaDTO,LoginDTO);

            // The working-OU restriction is appended after both criteria passes and is always
            // applied, so criteria cannot widen the list beyond LoginDTO.WorkOUId.
            Hql = Hql + " AND itemou.OU.Id=" + LoginDTO.WorkOUId.ToString();

                // FirstNumber and MaxResult page the distinct result.
                return FrameDAL.GetDistinctFieldsFromEachTableQuery<ItemPicklistDTO>(Hql,LoginDTO, FirstNumber, MaxResult);

            }
            catch (Exception Ex)
            {
                
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }

          /// <summary>
          /// Maps picklist filter names to HQL paths for the ItemOU query. Most paths go through
          /// itemou.Item, but IsMakeOrBuy is read from ItemOU itself and ItemType maps to
          /// Item.Type.
          /// </summary>
          public string ApplyItemSelectlistFromOU(string Hql, CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
             ICommonFunctionFrameDAL FrameDAL = new CommonFunctionFrameDAL();
            string[,] FilterColumnName = { 
                { "Id", "itemou.Item.Id" },
                { "Code", "itemou.Item.Code" },
                { "Name", "itemou.Item.Name" },
                { "Status", "itemou.Item.Status" },
                { "ItemType", "itemou.Item.Type" },
                { "BOMType", "itemou.Item.BOMType" },
                { "IsStockPosting", "itemou.Item.IsStockPosting" },
                { "IsMakeOrBuy", "itemou.IsMakeOrBuy" }
            };

            try
            {
                
                if (CriteriaDTO != null)
                    Hql = FrameDAL.ApplyCriteria(Hql, FilterColumnName, CriteriaDTO,LoginDTO);
                return Hql;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }


        /// <summary>
        /// Returns item-per-OU planning and purchasing settings. When Count is false it returns a
        /// page of rows. When Count is true it returns a single DTO whose only set field is
        /// NumberOfRecords, the total count of the same query. Dates and the OU value are gathered
        /// from the criteria and handed to ChangedByNamedParam after both criteria passes.
        /// </summary>
        public List<ItemOuListDTO> ItemOuListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
     {
        IGenericLazyLoadingFrameDAL FrameDAL = null;
        // Used both to convert epoch dates and to substitute the named parameters.
        ICommonFunctionFrameDAL CommonFunctionFrame = new CommonFunctionFrameDAL();
        try
        {

            string sql = "";
            FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

            string DocumentDateFrom = string.Empty;
            string DocumentDateTo = string.Empty;
            string OUId = string.Empty;
            string ReplaceField = string.Empty;

            // Only SectionCriteriaList[0] is read, so a non-null CriteriaDTO with no sections
            // fails on the index. There is no first-match guard, so a later duplicate field
            // overwrites an earlier one.
            if (CriteriaDTO != null)
            {
                for (int IntIndex = 0; IntIndex < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; IntIndex++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldName.ToLower() == "periodfromdate")
                    {
                        // The criterion value is read as epoch seconds or milliseconds according
                        // to FromEpoch, then formatted as yyyy/MM/dd text.
                        DocumentDateFrom = CommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldName.ToLower() == "periodtodate")
                    {
                        DocumentDateTo = CommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // The OU value is kept as raw text.
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IntIndex].FieldValue);
                    }


                }
            }

           


            // The tables are joined with comma syntax and plain equality. A MITEMOU row appears
            // only when every listed reference column matches a row in its table. For example, a
            // null NESTINGPLANID or PLANNERID removes the row, even though tables H through L add
            // no selected columns.
            sql = @"Select  
        A.ItemOuId as ItemOuId, 
        A.ItemId as ItemId,
        B.ItemCode as ItemCode,
        B.ItemName as ItemName,
        A.OUID as OUId,
        C.ORGANIZATIONUNITCODE as OUCode, 
        C.ORGANIZATIONUNITNAME as OUName, 
        A.ISSALEABLEITEM as IsSaleableItem, 
        A.ISPURCHASABLE as IsPurchaseable, 
        A.BOMTYPE as BomType, 
        A.TOLLERANCETYPE as TolleranceType, 
        A.TOLLERANCEVALUE as TolleranceValue, 
        A.MASTERPLANMETHOD as MasterPlanMethod, 
        A.MRPPLANMETHOD as MRPPlanMethod, 
        A.LEADTIME as LeadTime, 
        A.REVIEWPERIOD as ReviewPeriod, 
        A.MINIMUMORDERQUANTITY as MinimumOrderQuantity, 
        A.MINLEVEL as MinLevel,  
        A.MAXLEVEL as MaxLevel,  
        A.LOTSIZE as LotSize,  
        A.ROUTINGID as RoutingId,  
        D.EMPLOYEECODE as PlannerCode, 
        D.EMPLOYEENAME as PlannerName, 
        A.PROCUREMENTINCHARGEID as ProcurementInchargeId, 
        E.EMPLOYEECODE as ProcurementInchargeCode, 
        E.EMPLOYEECODE as ProcurementInchargeCode, 
        A.ISMAKEORBUY as IsMakeOrBuy, 
        A.PREPROCESSINGLEADTIME as PreprocessInGleadTime, 
        A.PROCESSINGLEADTIME as ProcessingLeadTime, 
        A.POSTPROCESSINGLEADTIME as PostProcessingLeadTime, 
        A.LEADTIMELOTSIZE as LeadTimeLostSize, 
        A.FIXEDLEADTIME as FixedLeadTime, 
        A.VARIABLELEADTIME as VariableLeadTime, 
        A.VARIABLEQUANTITY as VariableQuantity,  
        A.MANUFACTURINGLEADTIME as ManufactureingLeadTime, 
        A.LEADTIMEOFFSET as LeadTimeOffSet,   
        A.SAFETYSTOCKMETHOD as SafetyStockMethod, 
        A.SAFETYDAYS as SaftyDays, 
        A.LOTMETHOD as LotMethod, 
        A.INVENTORYMETHOD as InventoryMethod,  
        A.RAWMATERIALITEMID as RawMaterialItemId,
        F.ItemCode as RawMaterialItemCode, 
        F.ItemName as RawMaterialItemName, 
        A.RAWMATERIALSKUID as RawMaterialSKUId, 
        G.SKUCODE as RawMaterialSKUCode, 
        G.SKUNAME as RawMaterialSKUName, 
        A.RAWMATERIALQUANTITY as RawMaterialQuantity, 
        A.NESTINGPLANID as NestingPlanId, 
        T.NESTINGPLANCODE as NestingPlanCode, 
        B.IsStockPosting as IsStockPosting, 
        A.ITEMORTEMPLATE as ItemOrTemplate 
      FROM 
        MITEMOU A,MITEM B,MORGANIZATIONUNIT C,MEMPLOYEE D,MEMPLOYEE E, MITEM F,MSKU G,MCURRENCY H,MCURRENCY I,MGCM J,MGCM K,MGCM L,TNESTINGPLAN T 
      WHERE
        A.ITEMID = B.ITEMID 
        and A.OUID = C.OUID 
        and A.PLANNERID = D.EMPLOYEEID 
        and A.PROCUREMENTINCHARGEID =E.EMPLOYEEID 
        and A.RAWMATERIALITEMID = F.ItemId 
        and A.RAWMATERIALSKUID = G.SKUID 
        and A.PURCHASECURRENCYID = H.CURRENCYID 
        and A.LASTPURCHASECURRENCYID = I.CURRENCYID 
        and A.ITEMTYPEID = J.GCMID 
        and A.DUTYFORMTYPEID = K.GCMID 
        and A.PLANNINGGROUPID = L.GCMID  
        and A.NESTINGPLANID = T.NESTINGPLANID 
";


             // Both criteria passes run before parameter substitution, so filters appended here
             // are also subject to it.
             sql = ApplyItemOuListReport(sql, CriteriaDTO,LoginDTO);
             sql = ApplyItemOuListReport(sql, LoginDTO.UserCriteriaDTO,LoginDTO);
     
            // Names and values are paired by index, so the two arrays must stay in the same order.
            // ReplaceField is always passed as an empty string.
            string[] ParamName = { "periodfromdate", "periodtodate", "ouid", "replacefield" };
            object[] ParamType = { DocumentDateFrom, DocumentDateTo, OUId, ReplaceField };

            sql = CommonFunctionFrame.ChangedByNamedParam(sql, ParamName, ParamType);
            // Both branches commit after reading, so the frame is ended whether rows or a count is
            // returned.
            if (Count == false)
            {
                List<ItemOuListDTO> ItemOuListDTOList = FrameDAL.ExceuteSelectQuery<ItemOuListDTO>(sql,LoginDTO, FirstNumber, MaxResult);

                FrameDAL.Commit();
                return ItemOuListDTOList;
            }

            else
            {
                List<ItemOuListDTO> ItemOuListDTOList = new List<ItemOuListDTO>();
				ItemOuListDTO ItemOuListObj=new ItemOuListDTO();
                // Counts over the full filtered query with no paging, so the total does not depend
                // on FirstNumber or MaxResult.
                int TotalRow = FrameDAL.TotalCountSql(sql,LoginDTO, false);
                ItemOuListObj.NumberOfRecords = TotalRow;
                ItemOuListDTOList.Add(ItemOuListObj);
                FrameDAL.Commit();
                return ItemOuListDTOList;
            }

        }
        catch (Exception Ex)
        {
            if (FrameDAL != null)
                FrameDAL.Rollback();
            throw Ex;
        }
        finally
        {

            FrameDAL = null;
            CommonFunctionFrame = null;
        }
    }
	
	/// <summary>
	/// Maps report filter names to the column aliases of the ItemOuListReport query. A or B must
	/// stay as the aliases of MITEMOU and MITEM there for these columns to resolve.
	/// </summary>
	public string ApplyItemOuListReport(string sql, CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
     {
        ICommonFunctionFrameDAL FrameDAL = new CommonFunctionFrameDAL();
        string[,] FilterColumnName = { { "ItemId", "A.ItemId" },
                                { "OUId", "A.OUID" },
                                { "IsStockPosting", "B.IsStockPosting" },  
                                { "IsMakeOrBuy", "A.ISMAKEORBUY" },  
                                { "IsPurchaseable", "A.ISPURCHASABLE" },  
                                { "MASTERPLANMETHOD", "A.MASTERPLANMETHOD" }};
        try
        {
            //  Apply the CriteriaDTO if its not null
            if (CriteriaDTO != null)
                sql = FrameDAL.ApplyCriteria(sql, FilterColumnName, CriteriaDTO,LoginDTO);
            return sql;

        }
        catch (Exception Ex)
        {
            throw Ex;
        }
        finally
        {
            FrameDAL = null;
        }
    }//End of Item OU List Report Critieria


/// <summary>
/// Returns distinct category id, code and name from DIMITEMCLASS. DISTINCT collapses categories
/// that repeat across rows of the table. The result is not paged.
/// </summary>
public List<ItemCategoryPicklistDTO> DIMItemCategorySelectList(CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            try
            {
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string Hql = "";

                // This empty list is replaced by the query result, so it is never returned itself.
                List<ItemCategoryPicklistDTO> ItemCategoryPicklistDTOList = new List<ItemCategoryPicklistDTO>();

                Hql = @"Select distinct ITEMCATEGORYID as Id ,ITEMCATEGORYCODE as Code,ITEMCATEGORYNAME as Name 

            from  
            DIMITEMCLASS  dimitemclass 
            where  
                1=1 
";
                Hql = ApplyCategoryCriteria(Hql, CriteriaDTO,LoginDTO);
                Hql = ApplyCategoryCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                ItemCategoryPicklistDTOList = FrameDAL.ExceuteSelectQuery<ItemCategoryPicklistDTO>(Hql,LoginDTO,-1,-1);
                // Closes the connection instead of committing, because this loader only reads.
                FrameDAL.CloseConnection();
                return ItemCategoryPicklistDTOList;

            }
            catch (Exception Ex)
            {
                // Rollback runs only if the frame was constructed before the failure.
                if (FrameDAL != null) FrameDAL.Rollback();
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }

          /// <summary>
          /// Maps Id, Code and Name onto the category columns of alias dimitemclass, which the
          /// category query must keep as its alias.
          /// </summary>
          public string ApplyCategoryCriteria(string Hql, CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL FrameDAL = new CommonFunctionFrameDAL();
        string[,] FilterColumnName = { { "Id", "dimitemclass.ItemCategoryId" },
                                { "Code", "dimitemclass.ItemCategoryCode" },
                                { "Name", "dimitemclass.ItemCategoryName" }
                                };
            try
            {
               
                if (CriteriaDTO != null){
                    Hql = FrameDAL.ApplyCriteria(Hql, FilterColumnName, CriteriaDTO,LoginDTO);
                }

                return Hql;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }//End of ItemCategory critereia

		
		
/// <summary>
/// Works like the category list but selects the sub-category columns of DIMITEMCLASS, de-duplicated
/// with DISTINCT.
/// </summary>
public List<ItemSubCategoryPicklistDTO> DIMItemSubCategorySelectList(CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL =null;
            try
            {
                 FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string Hql = "";

                List<ItemSubCategoryPicklistDTO> ItemSubCategoryPicklistDTOList = new List<ItemSubCategoryPicklistDTO>();

                Hql = @"Select distinct ITEMSUBCATEGORYID as Id ,ITEMSUBCATEGORYCODE as Code,ITEMSUBCATEGORYNAME as Name 

           from  
           DIMITEMCLASS  dimitemclass 
           where  
               1=1 
";
                Hql = ApplySubCategoryCriteria(Hql, CriteriaDTO,LoginDTO);
                Hql = ApplySubCategoryCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                ItemSubCategoryPicklistDTOList = FrameDAL.ExceuteSelectQuery<ItemSubCategoryPicklistDTO>(Hql,LoginDTO, -1, -1);
                // Closes the connection rather than committing, matching the other dimension
                // picklists.
                FrameDAL.CloseConnection();
				return ItemSubCategoryPicklistDTOList;

            }
            catch (Exception Ex)
            {
                if (FrameDAL != null) FrameDAL.Rollback();
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }

          /// <summary>
          /// Maps Id, Code and Name onto the sub-category columns, so the same filter names mean
          /// sub-category fields in this list.
          /// </summary>
          public string ApplySubCategoryCriteria(string Hql, CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL FrameDAL = new CommonFunctionFrameDAL();
        string[,] FilterColumnName = { { "Id", "dimitemclass.ItemSubCategoryId" },
                                { "Code", "dimitemclass.ItemSubCategoryCode" },
                                { "Name", "dimitemclass.ItemSubCategoryName" }
                                };
            try
            {
               
                if (CriteriaDTO != null){
                    Hql = FrameDAL.ApplyCriteria(Hql, FilterColumnName, CriteriaDTO,LoginDTO);
                }

                return Hql;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }//End of ItemSubCategory critereia
		
/// <summary>
/// Selects distinct item group id, code and name from DIMITEMCLASS. Screen and user criteria are
/// applied through ApplyGroupCriteria, as in the category and sub-category lists.
/// </summary>
public List<ItemGroupPicklistDTO> DIMItemGroupSelectList(CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            try
            {
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string Hql = "";

                List<ItemGroupPicklistDTO> ItemGroupPicklistDTOList = new List<ItemGroupPicklistDTO>();

                Hql = @"Select distinct ITEMGROUPID as Id ,ITEMGROUPCODE as Code,ITEMGROUPNAME as Name 

           from  
           DIMITEMCLASS  dimitemclass 
           where  
               1=1 
";
                Hql = ApplyGroupCriteria(Hql, CriteriaDTO,LoginDTO);
                Hql = ApplyGroupCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                ItemGroupPicklistDTOList = FrameDAL.ExceuteSelectQuery<ItemGroupPicklistDTO>(Hql,LoginDTO, -1, -1);
                // Closes the connection after reading. On failure the catch block rolls back
                // instead.
                FrameDAL.CloseConnection();
				return ItemGroupPicklistDTOList;

            }
            catch (Exception Ex)
            {
                if (FrameDAL != null) FrameDAL.Rollback();
                throw Ex;
            }
            finally
            {

                FrameDAL = null;
            }
        }		
		
}		
}
