/*
 * Builds and runs the item-level charges register, which joins document heads to their detail
 * lines, party account, control account, branch address and city, item, SKU, category and the
 * charge rows of VITEMWISECHARGES. GetItemLevelChargesRegister picks one of two SQL texts that
 * share the same FROM and WHERE: one returns columns and the other returns count(*). It then
 * passes the text through ApplyItemLevelChargesRegister twice, first with the caller's criteria
 * and then with the criteria held on the login. Row text is ordered and run for a page of results,
 * while count text yields a one-element list carrying only NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;



namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {

        /// <summary>
        /// With Count false this returns detail-and-charge rows. With Count true it returns a list
        /// holding one DTO whose NumberOfRecords is the total. Both modes apply the same criteria
        /// in the same order, so for identical inputs the total counts exactly the rows the row
        /// mode draws its pages from.
        /// </summary>
        public   List<TalraVia.DTO.MMHead.ItemLevelChargesReportDTO> GetItemLevelChargesRegister(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO,bool Count=false)

        {


            // A new data access object is created on every call, and the finally block clears the
            // reference.
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAO = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            try
            {

             
                string sql = "";

                if (Count == false)
                {

                    // A detail line matches charge rows either by its own DocumentDetailId or by
                    // rows of the same document whose DocumentDetailId is -1. A document-level
                    // charge row therefore repeats once per detail line: a document with three
                    // lines and one such row gives three result rows for that charge. In the ON
                    // clause AND binds tighter than OR, so the value and operation filters there
                    // attach only to the -1 branch. The WHERE repeats them, so they hold for both
                    // branches.
                    sql = @"select
                    mmhead.DOCUMENTID as DocumentId,
                    mmhead.DOCUMENTNUMBER as DocumentNumber,
                    mmhead.DOCUMENTDATE as DocumentDate,
                    mmhead.REFERENCENUMBER as  ReferenceNumber,
                    mmhead.REFERENCEDATE as ReferenceDate,
                    mmhead.PARTYREFERENCEDATE as PartyReferenceDate,
                    mmhead.PARTYREFERENCENUMBER AS PartyReferenceNumber,
                    mmhead.dutypaidbillnumber as DutyPaidBillNumber,
                    mmhead.dutypaidbilldate AS DutyPaidBillDate,
                    mmhead.PARTYID as PartyId,
                    mmhead.PARTYBRANCHID as PartyBranchId,
                    account.ACCOUNTCODE  as AccountCode,
                    account.ACCOUNTNAME as AccountName,
                    partybranch.PARTYBRANCHCODE as PartyBranchCode,
                    partybranch.PARTYBRANCHNAME as PartyBranchName,
                    vitemwisecharges.ChargeElementCode as ChargeElementCode,
                    vitemwisecharges.ChargeElementName as ChargeElementName,
                    vitemwisecharges.CalculatedValue as CalculatedValue,
                    vitemwisecharges.InputValue as InputValue,
                    vitemwisecharges.InputType as InputType,
                    address.VATTINNUMBER as TINNumber,
                    address.VATCSTNUMBER as CSTNumber,
                   address.EXCISECODENUMBER AS ExciseCodeNumber,
                    address.CITYID as CityId,
                    city.CITYCODE as CityCode,
                    city.CITYNAME as CityName,
                    mmdetail.ITEMID as ItemId,
                    mmdetail.SKUID as SKUId,
                    item.ITEMCODE as ItemCode,
                    item.ITEMNAME as ItemName,
                    sku.SKUCODE as SKUCode,
                    sku.SKUNAME as SKUName,
                    category.ITEMCATEGORYCODE AS ItemCategoryCode,
                    category.ITEMCATEGORYNAME  AS ItemCategoryName,
                    caccount.ACCOUNTCODE as ControlAccountCode,
                    caccount.ACCOUNTNAME as ControlAccountName,
                    mmhead.TOTALNETVALUE as TotalNetValue,
                    mmhead.TOTALNETVALUEFC as TotalNetValueFC,
                    mmhead.TOTALITEMBASICVALUE as TotalItemBasicValue,
                    mmhead.TOTALITEMBASICVALUEFC as TotalItemBasicValueFC,
                    mmhead.TOTALQUANTITY as TotalQuantity,
                    mmdetail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,
                    mmdetail.RATE as Rate,
                    mmdetail.RATEFC as RateFc,
                    mmdetail.ITEMBASICVALUE as ItemBasicValue,
                    mmdetail.ITEMBASICVALUEFC as ItemBasicValueFC,
                    mmdetail.ITEMNETVALUE as ItemNetValue,
                    mmdetail.ITEMNETVALUEFC as ItemNetValueFC
                from
                    TMMHEAD mmhead,MACCOUNT account,MBIZTRANSACTIONTYPE biztransactiontype,MITEM item,MSKU sku,MACCOUNT caccount,MITEMCATEGORY category,
                               TMMDETAIL mmdetail 
                                      LEFT OUTER JOIN VITEMWISECHARGES vitemwisecharges on ((vitemwisecharges.DocumentId = mmdetail.DOCUMENTID and vitemwisecharges.DocumentDetailId = mmdetail.DOCUMENTDETAILID) or (vitemwisecharges.DocumentId = mmdetail.DOCUMENTID and vitemwisecharges.DocumentDetailId =-1) and vitemwisecharges.CalculatedValue <> 0 and vitemwisecharges.OperationType <> 2),
                              MPARTYBRANCH partybranch   
                                      LEFT OUTER JOIN MADDRESS address on(address.OBJECTID =partybranch.partybranchid and OBJECTTYPEID =-1899999839)
                                      LEFT OUTER JOIN MCITY  city on(address.CITYID =city.CITYID )
                where
                                1=1
                                and mmhead.DOCUMENTID =mmdetail.DOCUMENTID 
                                and mmhead.PARtyid=account.ACCOUNTID 
                                and account.CONTROLACCOUNTID =caccount.ACCOUNTID 
                                and mmhead.PARTYBRANCHID =partybranch.PARTYBRANCHID 
                                and mmdetail.ITEMID =item.ITEMID
                                and mmdetail.SKUID =sku.SKUID 
                                and item.CATEGORYID =category.ITEMCATEGORYID 
                                and mmhead.BIZTRANSACTIONTYPEID =biztransactiontype.BIZTRANSACTIONTYPEID
                                 and mmhead.Status In (0,1)
                                 and vitemwisecharges.CalculatedValue <>0
                                 and vitemwisecharges.OperationType <>2
";


                }
                else
                {
                    // This FROM and WHERE must stay identical to the row query above, or the total
                    // will disagree with the rows returned.
                    sql = @"select
                count(*)
                from
                    TMMHEAD mmhead,MACCOUNT account,MBIZTRANSACTIONTYPE biztransactiontype,MITEM item,MSKU sku,MACCOUNT caccount,MITEMCATEGORY category,
                               TMMDETAIL mmdetail 
                                      LEFT OUTER JOIN VITEMWISECHARGES vitemwisecharges on ((vitemwisecharges.DocumentId = mmdetail.DOCUMENTID and vitemwisecharges.DocumentDetailId = mmdetail.DOCUMENTDETAILID) or (vitemwisecharges.DocumentId = mmdetail.DOCUMENTID and vitemwisecharges.DocumentDetailId =-1) and vitemwisecharges.CalculatedValue <> 0 and vitemwisecharges.OperationType <> 2),
                              MPARTYBRANCH partybranch   
                                      LEFT OUTER JOIN MADDRESS address on(address.OBJECTID =partybranch.partybranchid and OBJECTTYPEID =-1899999839)
                                      LEFT OUTER JOIN MCITY  city on(address.CITYID =city.CITYID )
                where
                                1=1
                                and mmhead.DOCUMENTID =mmdetail.DOCUMENTID 
                                and mmhead.PARtyid=account.ACCOUNTID 
                                and account.CONTROLACCOUNTID =caccount.ACCOUNTID 
                                and mmhead.PARTYBRANCHID =partybranch.PARTYBRANCHID 
                                and mmdetail.ITEMID =item.ITEMID
                                and mmdetail.SKUID =sku.SKUID 
                                and item.CATEGORYID =category.ITEMCATEGORYID 
                                and mmhead.BIZTRANSACTIONTYPEID =biztransactiontype.BIZTRANSACTIONTYPEID
                                 and mmhead.Status In (0,1)
                                 and vitemwisecharges.CalculatedValue <>0
                                 and vitemwisecharges.OperationType <>2
";


                }



                // The second pass works on the text returned by the first, so conditions from the
                // request criteria and from the user's own criteria apply together.
                sql = ApplyItemLevelChargesRegister(sql, CriteriaDTO, LoginDTO);


                // If LoginDTO.UserCriteriaDTO is null, ApplyItemLevelChargesRegister returns the
                // text unchanged, so this pass is then a no-op.
                sql = ApplyItemLevelChargesRegister(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    // Ordering is added only in row mode, because a count(*) result needs none. It
                    // is appended after both criteria passes have produced their text.
                    sql += " ORDER BY \r\n";
                    sql += " mmhead.documentdate,mmhead.documentnumber \r\n";
                }
                if (Count == false)
                {
                    // FirstNumber and MaxResult go straight to ExceuteSelectQuery together with
                    // the finished text, and the selected column aliases must match the DTO's
                    // property names.
                    return (GenericDAO.ExceuteSelectQuery<TalraVia.DTO.MMHead.ItemLevelChargesReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null));
                }
                else
                {
                    List<TalraVia.DTO.MMHead.ItemLevelChargesReportDTO> ItemWiseChargesRegisterDTOs = new List<TalraVia.DTO.MMHead.ItemLevelChargesReportDTO>();
                    // In count mode a single DTO carries the total in NumberOfRecords and its
                    // other fields keep their defaults.
                    TalraVia.DTO.MMHead.ItemLevelChargesReportDTO ItemWiseChargesRegisterDTO = new TalraVia.DTO.MMHead.ItemLevelChargesReportDTO();

                    int Count1 = GenericDAO.TotalCountSql(sql, LoginDTO, true);
                    ItemWiseChargesRegisterDTO.NumberOfRecords = Count1;
                    ItemWiseChargesRegisterDTOs.Add(ItemWiseChargesRegisterDTO);

                    return ItemWiseChargesRegisterDTOs;

                }




            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericDAO = null;
            }

        }


        /// <summary>
        /// This returns sql unchanged when CriteriaDTO is null. Otherwise it hands the text, a
        /// key-to-column map and the login to ApplyCriteria and returns what that gives back. The
        /// column expressions use the aliases mmhead, mmdetail and biztransactiontype from the
        /// query text, so renaming an alias there requires the same change here.
        /// </summary>
        public string ApplyItemLevelChargesRegister(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO) 
        {

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {




                if (CriteriaDTO != null)
                {

                    String[,] CustomWhereCondition = new String[21, 2]
                          {{"BizTransactionId","biztransactiontype.BIZTransactionId" },
                            {"BIZTransactionTypeId","mmhead.BIZTransactionTypeId" },
                          {"BIZTransactionClassId","biztransactiontype.BIZTransactionClassId"},
                          {"BIZTransactionSubClassId","biztransactiontype.BIZTransactionSubClassId"},
                          {"OUId","mmhead.OUId"},
                          {"PartyId","mmhead.PartyId"},
                          {"PartyBranchId","mmhead.PartyBranchId"},
                          {"PeriodId","mmhead.PeriodId"},
                          {"PeriodFromDate","mmhead.DocumentDate"},
                          {"PeriodToDate","mmhead.DocumentDate"},
                          {"StoreId","mmhead.StoreId"},
                          {"FromStoreId","mmhead.FromStoreId"},
                          {"ToStoreId","mmhead.ToStoreId"},
                          {"ItemId","mmdetail.ItemId"},
                          {"SKUId","mmdetail.SKUId"},
                          {"AllocationId","mmhead.AllocationId"},
                          {"InchargeId","mmhead.InchargeId"},
                          {"TaxTransactionTypeId","mmhead.TaxTransactiontypeid"},
                          {"DutyTransactionTypeId","mmhead.DUTYTRANSACTIONTYPEID"},
                          {"FromDocumentId","mmhead.DocumentId"},
                          {"ToDocumentId","mmhead.DocumentId"}

                          };

                    // ApplyCriteria receives the login as well, so whatever it produces may depend
                    // on the user as well as on the criteria values.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, CustomWhereCondition, CriteriaDTO, LoginDTO);

                }
 
                return sql;
 






            }
            catch(Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
    

        
    }
}
