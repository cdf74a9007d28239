/*
 * Builds SQL text for four pick lists (item group criteria, brand, model and organisation unit)
 * and for an invoice-generation report, then runs it through a lazy-loading NHibernate session.
 * Each select-list method writes a base query ending in "where 1=1". It passes that text through
 * its matching Apply*Criteria method twice, first with the caller's criteria and then with the
 * user's standing criteria from LoginDTO, and then runs it. Each Apply*Criteria method holds an
 * alias table that maps criteria field names to column expressions and hands the work to
 * CommonFunctionFrameDAL.ApplyCriteria. A null criteria object leaves the text unchanged. The
 * invoice report also reads the period dates and unit id from the first criteria section and fills
 * its placeholders only after the criteria are applied. It then returns either a page of rows or
 * one row carrying the total count.
 */
using System.Collections.Generic;
using System;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.ItemGroup;
using TalraVia.DTO.ItemBrand;
using TalraVia.DTO.Model;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using TalraVia.DTO.MMHead;



namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        #region DAL Method : FilterItemGroup

        /// <summary>
        /// This function is used to apply Business criteria  
        /// </summary>
        /// <param name="Hql">
        /// <param name="CriteriaDTO"> Criteria to be fired</param>
        /// Involved Tables :
        /// <param name="Dimitemclass"></param>
        /// Involved Table Fields :
        /// <param name="Dimitemclass.ItemGroupId"></param>
        /// Operators : =
        public string ApplyGroupCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper is created on every call and released in finally, so no state is kept
            // between calls or shared across the Apply methods.
            var CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns Hql unchanged, which lets callers pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column expression it filters.
                    // The dimitemclass prefix must match the table alias in whatever query this
                    // text is applied to, or the added condition names an unknown alias.
                    string[,] AliasNameArray = {   
                       
                                       {"Id","dimitemclass.ItemGroupId"},
                                       {"Code","dimitemclass.ItemGroupCode"},
                                       {"Name","dimitemclass.ItemGroupName"}
                                   };

                    // ApplyCriteria returns new text rather than changing the input, so its result
                    // must be assigned back to Hql.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, AliasNameArray, CriteriaDTO, LoginDTO);
                }

                // The returned text is the input plus whatever conditions ApplyCriteria added, and
                // it is unchanged when no criteria were supplied.
                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion

        #region DAL Method : DIMItemBrandSelectList

        /// <summary>
        /// This function is used Select List for  the DIMItemBrand.
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Criteria">CriteriaDTO</param>
        /// <returns></returns>
        public List<ItemBrandPicklistDTO> DIMItemBrandSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            GenericNhibernateLazyLoadingFrameDAL GenericLazyLoadingFrameNhibDAL = null;
            try
            {
                // The session is opened inside try and after the null assignment above, so the
                // catch block can tell whether there is anything to roll back.
                GenericLazyLoadingFrameNhibDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                string Hql = "";

                List<ItemBrandPicklistDTO> ItemBrandPicklistDTOList = new List<ItemBrandPicklistDTO>();

                #region HQL Code

                // DISTINCT keeps one row for each Id, Code and Name combination. These aliases are
                // the same field names the brand alias table maps, and "where 1=1" gives the WHERE
                // clause a body, so criteria can be appended as further conditions.
                Hql = @"Select distinct  ITEMBRANDID as Id ,ITEMBRANDCODE as Code,ITEMBRANDNAME as Name 

          from  
          DIMITEMCLASS  dimitemclass 
          where  
              1=1 
";

                #endregion

                // The caller's criteria are applied first and the user's standing criteria second,
                // and both are added to the same WHERE clause. A null LoginDTO throws on the
                // second call.
                Hql = ApplyBrandCriteria(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyBrandCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The built text runs as a select on the session opened above, and each result row
                // is read into an ItemBrandPicklistDTO.
                ItemBrandPicklistDTOList = GenericLazyLoadingFrameNhibDAL.ExceuteSelectQuery<ItemBrandPicklistDTO>(Hql, LoginDTO);

                // On success the connection is closed rather than committed. On failure the catch
                // block rolls back instead.
                GenericLazyLoadingFrameNhibDAL.CloseConnection();

                return ItemBrandPicklistDTOList;
            }
            catch (Exception ex)
            {
                //RolledBack the transaction
                if (GenericLazyLoadingFrameNhibDAL != null)
                    GenericLazyLoadingFrameNhibDAL.Rollback();

                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameNhibDAL = null;
            }

        }
        #endregion

        #region DAL Method : ApplyBrandCriteria

        /// <summary>
        /// This function is used to apply Business criteria  
        /// </summary>
        /// <param name="Hql">
        /// <param name="CriteriaDTO"> Criteria to be fired</param>
        /// Involved Tables :
        /// <param name="Dimitemclass"></param>
        /// Involved Table Fields :
        /// <param name="Dimitemclass.ItemBrandId"></param>
        /// Operators : =
        public string ApplyBrandCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The same Id, Code and Name field names are used as in the group table, but
                    // here they point at the brand columns of the dimitemclass alias.
                    string[,] AliasNameArray = {   
                                       {"Id","dimitemclass.ItemBrandId"},
                                       {"Code","dimitemclass.ItemBrandCode"},
                                       {"Name","dimitemclass.ItemBrandName"}
                                     
                                   };

                    // The combined text is returned to DIMItemBrandSelectList, which calls this
                    // method once per criteria object.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, AliasNameArray, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion

        #region DAL Method : DIMItemModelSelectList

        /// <summary>
        /// This function is used Select List for  the DIMModel.
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Criteria">CriteriaDTO</param>
        /// <returns></returns>
        public List<ModelPicklistDTO> DIMItemModelSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            GenericNhibernateLazyLoadingFrameDAL GenericLazyLoadingFrameNhibDAL = null;
            try
            {
                // The session is opened with the same two false flags as the brand list, and the
                // method follows the same create, query, close or roll back order.
                GenericLazyLoadingFrameNhibDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                string Hql = "";

                List<ModelPicklistDTO> ModelPicklistDTOList = new List<ModelPicklistDTO>();

                #region HQL Code

                // The query has the same shape as the brand list but selects model columns. Its
                // Id, Code and Name aliases line up with the model alias table.
                Hql = @"Select distinct MODELID as Id ,MODELCODE as Code,MODELNAME as Name 

          from  
          DIMITEMCLASS  dimitemclass 
          where  
            1=1 
";

                #endregion

                // As with brands, the caller's criteria go in first and the user's standing
                // criteria second, both on the same WHERE clause.
                Hql = ApplyModelCriteria(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyModelCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                ModelPicklistDTOList = GenericLazyLoadingFrameNhibDAL.ExceuteSelectQuery<ModelPicklistDTO>(Hql, LoginDTO);

                GenericLazyLoadingFrameNhibDAL.CloseConnection();

                return ModelPicklistDTOList;
            }
            catch (Exception ex)
            {
                //RolledBack the transaction
                if (GenericLazyLoadingFrameNhibDAL != null)
                    GenericLazyLoadingFrameNhibDAL.Rollback();

                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameNhibDAL = null;
            }

        }
        #endregion

        #region DAL Method : ApplyModelCriteria

        /// <summary>
        /// This function is used to apply Business criteria  
        /// </summary>
        /// <param name="Hql">
        /// <param name="CriteriaDTO"> Criteria to be fired</param>
        /// Involved Tables :
        /// <param name="Dimitemclass"></param>
        /// Involved Table Fields :
        /// <param name="Dimitemclass.ModelId"></param>
        /// Operators : =
        public string ApplyModelCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The model columns are reached through the same dimitemclass alias as the
                    // brand and group tables.
                    string[,] AliasNameArray = {   
                                       {"Id","dimitemclass.ModelId"},
                                       {"Code","dimitemclass.ModelCode"},
                                       {"Name","dimitemclass.ModelName"}
                                   };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, AliasNameArray, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion

        #region DAL Method : DIMOuSelectList

        /// <summary>
        /// This function is used Select List for  the DIMOU.
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Criteria">CriteriaDTO</param>
        /// <returns></returns>
        public List<OrganizationUnitPicklistDTO> DIMOuSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            GenericNhibernateLazyLoadingFrameDAL GenericLazyLoadingFrameNhibDAL = null;
            try
            {
                // The session is created before the query text is built, so a failure while
                // building the text still leads to a rollback.
                GenericLazyLoadingFrameNhibDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                string Hql = "";

                List<OrganizationUnitPicklistDTO> OrganizationUnitPicklistDTOList = new List<OrganizationUnitPicklistDTO>();

                #region HQL Code

                // This is the only pick list built on DIMOU, whose alias is dimou, so only
                // ApplyOuCriteria's alias table fits this query.
                Hql = @"Select distinct  OUID as Id ,OUCODE as Code,OUNAME as Name 

             from  
             DIMOU  dimou 
             where  
                 1=1 
";

                #endregion

                // The order and the null handling are the same as in the other select lists.
                Hql = ApplyOuCriteria(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyOuCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Each result row is read into an OrganizationUnitPicklistDTO through the Id, Code
                // and Name aliases.
                OrganizationUnitPicklistDTOList = GenericLazyLoadingFrameNhibDAL.ExceuteSelectQuery<OrganizationUnitPicklistDTO>(Hql, LoginDTO);

                GenericLazyLoadingFrameNhibDAL.CloseConnection();

                return OrganizationUnitPicklistDTOList;
            }
            catch (Exception ex)
            {
                //RolledBack the transaction
                if (GenericLazyLoadingFrameNhibDAL != null)
                    GenericLazyLoadingFrameNhibDAL.Rollback();

                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameNhibDAL = null;
            }

        }
        #endregion

        #region DAL Method : ApplyOuCriteria

        /// <summary>
        /// This function is used to apply Business criteria  
        /// </summary>
        /// <param name="Hql">
        /// <param name="CriteriaDTO"> Criteria to be fired</param>
        /// Involved Tables :
        /// <param name="Dimou"></param>
        /// Involved Table Fields :
        /// <param name="Dimou.OrganizationUnitCode"></param>
        /// <param name="Dimou.OrganizationUnitName"></param>
        /// Operators : =
        public string ApplyOuCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Only Code and Name have a mapping. Unlike the other alias tables there is no
                    // Id entry.
                    string[,] AliasNameArray = {   
                                         {"Code","dimou.OrganizationUnitCode"},
                                       {"Name","dimou.OrganizationUnitName"}
                                   };

                    // The aliases refer to dimou, the alias declared in DIMOuSelectList.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, AliasNameArray, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion


        /// <summary> 
        ///  This function is used for getting the  InvoiceGeneratedReport based on various criteria 
        /// </summary>
        /// <param name="LoginDTO"></param>
        /// <param name="Criteria"></param>
        /// <returns>List<InvoiceGeneratedReportDTO></returns>
        public List<InvoiceGeneratedReportDTO> InvoiceGeneratedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            GenericNhibernateLazyLoadingFrameDAL GenericLazyLoadingFrameNhibDAL = null;
            // CommonDAL is used twice, once to turn the epoch criteria values into dates and once
            // to fill the named placeholders at the end.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {

              string Hql = "";

                // The session is opened before the criteria are read, so a bad date value that
                // throws during parsing still goes through the rollback in catch.
                GenericLazyLoadingFrameNhibDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // These values fill the :periodfromdate and :periodtodate placeholders, which sit
                // inside quotes in the query, so the dates are written in as text literals. Each
                // line's window starts at the later of its last processed date and the period
                // start, and ends at the earlier of its applicable-to date and the period end.
                string ar_periodfromdate = "";
                // For prorata lines (partial period 0), NoOfDays counts from the last processed
                // date to the clamped end. For full lines (1) it counts the whole requested
                // period, and any other code gives no value.
                string ar_periodtodate = "";
                string ar_ouid = "";
                string ar_replacestr = "";


                // When CriteriaDTO is null the loop is skipped, and all four values keep their
                // initial text.
                if (CriteriaDTO != null)
                {
                    // Only the first section is read, so a period date placed in any other section
                    // is not seen. A CriteriaDTO with no sections throws here.
                    for (int loopcnt = 0; loopcnt < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; loopcnt++)
                    {



                        // Both sides are lower-cased, so the comparison ignores case. If a field
                        // name appears more than once, the last occurrence wins. A null FieldName
                        // throws.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldName.ToLower() == "periodfromdate".ToLower())
                        {
                            // The field value must convert to Int64, and a non-numeric value
                            // throws before any query runs. FromEpoch turns it into a date that is
                            // then formatted year first, as "yyyy/MM/dd".
                            ar_periodfromdate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldValue)).ToString("yyyy/MM/dd");                            
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldName.ToLower() == "periodtodate".ToLower())
                        {
                            ar_periodtodate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldValue)).ToString("yyyy/MM/dd"); ;                             
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldName.ToLower() == "ouid".ToLower())
                        {
                            // The unit id is kept as text exactly as supplied. Convert.ToString
                            // returns an empty string for a null value.
                            ar_ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[loopcnt].FieldValue);
                         }
                    }
                }

                #region HQL Code

                // Subquery d gives each detail line's latest processed-till date from documents of
                // a fixed transaction class. Subquery u sums usage per line and start date within
                // the period, r takes the highest rate from rate lists that overlap the period,
                // and c supplies the currency conversion. TransactionQuantity is the line quantity
                // for billing types 0 and 1, the usage for type 2, and 1.0 otherwise, and rows
                // whose quantity is zero or less are dropped. Rate is the fixed rate for price-fix
                // type 0, and otherwise r's rate times the conversion, so a rate of 10 at a
                // conversion of 2 gives 20.
                Hql = @"select 
     a.documentdate as DocumentDate,a.documentnumber as DocumentNumber,a.DOCUMENTID as DocumentId,a.BIZTRANSACTIONTYPEID as BizTypeId,a.referencenumber as ReferenceNumber,a.referencedate as ReferenceDate,
     a.partyid as PartyId,a.partybranchid as PartyBranchId,a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,  a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate, a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
    a.isseparatebill as IsSeparateBill,a.contracttypeid as ContractTypeId,a.BILLTOADDRESSID as BillToAddressId,a.SHIPTOADDRESSID as ShipToAddressId,
    b.documentdetailid as DocumentDetailId,   
    b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,
       b.PROCESSEDTILL as ProcessedTill,
               case when  b.BILLINGTYPE=0 then 'ONE TIME' 
                    when  b.BILLINGTYPE=1 then 'RECURRING'
                    when  b.BILLINGTYPE=2 then 'USAGE BASED'
               else '' END as BillingType,
               case when  b.FREQUENCY=0 then 'ONETIME'  
                   when   b.FREQUENCY=1 then 'YEARLY' 
                   when   b.FREQUENCY=2 then 'HALF YEARLY' 
                   when   b.FREQUENCY=3 then 'QUARTERLY' 
                   when   b.FREQUENCY=4 then 'MONTHLY' 
                   when   b.FREQUENCY=5 then 'WEEKLY' 
                   when   b.FREQUENCY=6 then 'DAILY' 
               else '' END as Frequency,
               case when  b.PRICETYPE=0 then 'FLAT FEE' 
                   when  b.PRICETYPE=1 then 'PER UNIT'
                   when  b.PRICETYPE=2 then 'TIERED'
                   when  b.PRICETYPE=3 then 'SLAB BASED'
               else '' END as PriceType,
               case when  b.PREPOSTTYPE=0 then 'IN ADVANCE' 
                    when  b.PREPOSTTYPE=1 then 'IN ARREARS'
               else '' END as PrePostType,
               case when  b.PARTIALPERIOD=0 then 'PRORATA' 
                    when  b.PARTIALPERIOD=1 then 'FULL'
               else '' END as PartialPeriod,
               case when  b.PRICEFIXTYPE=0 then 'Contract Price'
                    when  b.PRICEFIXTYPE=1 then 'Varying Price'
               else '' END as PriceFixType, 
    b.priceplanid as PricePlanId, 
    b.slno as SlNo,b.itemid as ItemId,itt.ITEMCODE as ItemCode,itt.ITEMNAME as ItemName,b.skuid as SkuId,b.productdescription as ProductDescription,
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
               case when  b.rateconversiontype=0 then 'SameUOM'  
                   when   b.rateconversiontype=1 then 'Not Applicable' 
                   when   b.rateconversiontype=2 then 'Standard' 
                   when   b.rateconversiontype=3 then 'Varying' 
               else '' END as RateConversionType,
    b.rateconversion as RateConversion,
    b.transactioncurrencyid as TransactionCurrencyId,
    isnull(c.conversionrate,b.transactioncurrencyconversion) *1.0 as CurrencyConversion,
    case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0)* isnull(c.conversionrate,b.transactioncurrencyconversion) end as Rate,
    b.remarks as Remarks,b.accountid as AccountId,b.detailchargesid as DetailChargesId,
    case when isnull(d.processedtill,b.processedtill) > ':periodfromdate'    
          then isnull(d.processedtill,b.processedtill) else ':periodfromdate' end as PeriodFromDate,
    case when b.applicableto < ':periodtodate'                           
         then b.applicableto else ':periodtodate' end as PeriodToDate, 
    isnull(d.processedtill,b.processedtill) as PrevProcessedTill, 
    case b.PartialPeriod when 0 then   
        datediff(d,isnull(d.processedtill,b.processedtill),  case when b.applicableto < ':periodtodate' then b.applicableto else ':periodtodate' end)
       when 1 then 
          datediff(d,':periodfromdate',':periodtodate') 
            end  as NoOfDays,
        m.ACCOUNTCODE as PartyCode,
    m.ACCOUNTNAME as PartyName,
    mp.PARTYBRANCHCODE as PartyBranchCode,
    mp.PARTYBRANCHNAME as PartyBranchName,
    b.ItemBasicValue as ItemBasicValue,
    b.ItemMinus as ItemMinus,
    (b.ItemBasicValue - b.ItemMinus) as BasicAfterDisc
    from
     Maccount m,MPARTYBRANCH mp, mitem itt,TMMHEAD a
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
               and ia.STARTDATE>=   case when b.APPLICABLEFROM > ' :periodfromdate'    
            then b.APPLICABLEFROM else ' :periodfromdate'  end  
            and ia.enddate<=   case when b.applicableto < ':periodtodate'   
                          then b.applicableto else ':periodtodate' end   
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
              and a.Fromdate<=':periodtodate'     
             and a.Todate>=':periodfromdate'       
        group by
               ib.itemid,ib.skuid
        ) r on (b.itemid=r.itemid and b.skuid=r.skuid)

    where
     1=1
    and a.effectivefrom <=  ':periodtodate'   
    and a.effectiveto  >=' :periodfromdate'      
    and (a.documentstatus in (1)  )
    and b.applicablefrom <=':periodtodate'   
    and b.applicableto  >=' :periodfromdate'     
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
        (b.frequency=1 and (dateadd(yy,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=2 and (dateadd(q,2,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=3 and (dateadd(q,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=4 and (dateadd(m,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or   
        (b.frequency=5 and (dateadd(ww,1,isnull(d.processedtill,b.processedtill)) <= ':periodtodate')  )      
        )   
        and a.PARTYBRANCHID = mp.PARTYBRANCHID 
        and a.partyid=m.ACCOUNTID 
";

                #endregion


                // Criteria are applied before the placeholders are filled, so any placeholder the
                // criteria add is also replaced. The caller's criteria come first, then the user's
                // standing criteria.
                Hql = ApplyInvoiceGeneratedReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyInvoiceGeneratedReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Names and values are paired by position, so both arrays must keep the same
                // order. The base text has no :ouid or :replacefield placeholder.
                string[] Property = { "periodfromdate", "periodtodate", "ouid", "replacefield" };
                object[] Value = { ar_periodfromdate, ar_periodtodate, ar_ouid, ar_replacestr };
                // The substituted dates land inside the quoted literals. This includes the ones
                // written with a leading space inside the quotes, which keep that space.
                Hql = CommonDAL.ChangedByNamedParam(Hql, Property, Value);
      

                // When Count is false, one page of rows is returned, starting at FirstNumber with
                // at most MaxResult rows. Otherwise a single DTO carries only the total.
                if (Count == false)
                {

                    List<InvoiceGeneratedReportDTO> InvoiceGeneratedReportDTOList = GenericLazyLoadingFrameNhibDAL.ExceuteSelectQuery<InvoiceGeneratedReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                     // The query only reads, but the session is committed so that it ends before
                     // the list is returned.
                     GenericLazyLoadingFrameNhibDAL.Commit();
                    return InvoiceGeneratedReportDTOList;
                }
                else
                {
                    List<InvoiceGeneratedReportDTO> InvoiceGeneratedReportDTOList = new List<InvoiceGeneratedReportDTO>();
                    InvoiceGeneratedReportDTO InvoiceGeneratedReportDTOObj = new InvoiceGeneratedReportDTO();

                    // TotalCountSql counts the rows of the same finished query, and in this branch
                    // FirstNumber and MaxResult are ignored.
                    int TotalCnt = GenericLazyLoadingFrameNhibDAL.TotalCountSql(Hql, LoginDTO);
                    InvoiceGeneratedReportDTOObj.NumberOfRecords = TotalCnt;

                    InvoiceGeneratedReportDTOList.Add(InvoiceGeneratedReportDTOObj);

                     GenericLazyLoadingFrameNhibDAL.Commit();

                    return InvoiceGeneratedReportDTOList;
                }
            }
            catch (Exception ex)
            {
                  //RolledBack the transaction
                  if (GenericLazyLoadingFrameNhibDAL != null)
                      GenericLazyLoadingFrameNhibDAL.Rollback();

                  throw ex;
            }
        
            finally
            {
                GenericLazyLoadingFrameNhibDAL = null;
                CommonDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            }
        }

        /// <summary>
        /// This function is used to apply Criteria dynamically 
        /// </summary>
        /// <param name="Hql">SQL String</param>
        /// <param name="CriteriaDTO">CriteriaDTO </param>
        /// <param name="LoginDTO">LoginDTO </param>
        /// <returns></returns>
        public string ApplyInvoiceGeneratedReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] AliasNameArray = {                               
                                   {"OUId","a.ouid"},
                                   {"PartyId","a.partyid"},
                                   {"PartyBranchId","a.partybranchid"},
                                   {"BizTypeId","a.BIZTRANSACTIONTYPEID"},
                                   {"ItemId","b.itemid"},
                                   {"FromDocumentId","a.DOCUMENTID"},
                                   {"ToDocumentId","a.DOCUMENTID"},
                                   {"BizTransactionId","t.BIZTransactionId"},
                                   {"BIZTransactionTypeId","t.BIZTransactionTypeId"},
                                   {"BIZTransactionClassId","t.BIZTransactionClassId"},
                                   {"BIZTransactionSubClassId","t.BIZTransactionSubClassId"}
                                };

                    // The combined text goes back to InvoiceGeneratedReport, which calls this once
                    // for the caller's criteria and once for the user's.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, AliasNameArray, CriteriaDTO, LoginDTO);

                }

                return sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
    }

}
