/*
 * Builds duty and tax report data for the DutyTaxDAL partial class. GetAsSuchAvailedDocumentWise
 * builds a query string that joins each sales detail line to the detail line it was allotted from.
 * It turns charge rows into columns, narrows the query with caller and user criteria through
 * ApplyAsSuchAvailedDocumentWise, then groups and orders it. It then returns either one page of
 * rows or a single row that carries only the record count. GetTaxInvoice reads copy settings from
 * the criteria and loads bookings, MM documents and annexure lines. It attaches bookings and
 * annexure lines to their document headers, keeps only the headers that have bookings, and
 * serializes the result to JSON with copy details.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Linq;
using TalraVia;
using TalraVia.CustomCode.DutyTax;
using TalraVia.DTO.DutyTariff;
using TalraVia.CustomCode.MMReports;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using TalraVia.Poco.Reporting;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL: IDutyTaxDAL
    {
        #region GETData
        /// <summary>
        /// As such availed details, document wise
        /// </summary>
        public List<AsSuchAvailedDocumentDTO> GetAsSuchAvailedDocumentWise(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            // Declared outside the try block so the finally block can clear it whatever path the
            // method takes.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL DAO = null;

            try
            {
                string Hql = " ";
                DAO = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The query joins two sets of document tables. mmhead and mmdetail are the sales
                // side, whose columns are aliased Sales*, and mmhead1 and mmdetail1 are reached
                // through mmdetail.ALLOTEDDOCUMENTDETAILID. Every charge row of both lines becomes
                // its own join row, and each Max(CASE ...) folds them back into one column per
                // charge nature. For example, rows (AVAL 1000) and (DUTYBED rate 12, amount 120)
                // give SalesAssesableValue max(1000,0)=1000, SalesDutyPercentage max(0,12)=12 and
                // SalesDutyAmount max(0,120)=120. The WHERE clause is left open so criteria can be
                // appended before GROUP BY.
                Hql = @"Select 
                   mmhead.DOCUMENTID                        AS SalesDocumentId,
                  mmhead.DOCUMENTDATE                      AS SalesDocumentDate,
                  mmhead.DOCUMENTNUMBER                    AS SalesDocumentNumber,
                  account.ACCOUNTID                        AS SalesAccountId,
                  account.ACCOUNTCODE                      AS SalesAccountCode,
                  account.ACCOUNTNAME                      AS SalesAccountName,
                  mmdetail.SLNO                            AS SalesSlNo,
                  mmdetail.ITEMID                          AS SalesItemId,
                  item.ITEMCODE                            AS SalesItemCode,
                  item.ITEMNAME                            AS SalesItemName,
                  item.DUTYTARIFFID                        AS SalesDutyTariffId,
                  dutytariff.DUTYTARIFFCODE                AS SalesDutyTariffCode,
                  Max(mmdetail.TRANSACTIONACTUALQUANTITY)  AS SalesQuantity,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'AVAL' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesAssesableValue,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYBED', 'CAD' ) THEN charges.INPUTVALUE
                        ELSE 0
                      END)                                 AS SalesDutyPercentage,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYBED', 'CAD' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesDutyAmount,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYAED', 'ADDDuty' ) THEN charges.INPUTVALUE
                        ELSE 0
                      END)                                 AS SalesAddlDutyPercentage,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYAED', 'ADDDuty' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesAddlDutyAmount,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'SERTAX' ) THEN charges.INPUTVALUE
                        ELSE 0
                      END)                                 AS SalesServiceTaxPercentage,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'SERTAX' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesServiceTaxAmount,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYCESS' ) THEN charges.INPUTVALUE
                        ELSE 0
                      END)                                 AS SalesCESSPercentage,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'DUTYCESS' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesCESSAmount,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'HECESS' ) THEN charges.INPUTVALUE
                        ELSE 0
                      END)                                 AS SalesHECESSPercentage,
                  Max(CASE
                        WHEN chargedetail.CHARGENATURE IN ( 'HECESS' ) THEN charges.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS SalesHECESSDutyAmount,
                  mmhead1.DOCUMENTID                       AS DocumentId,
                  mmhead1.DOCUMENTDATE                     AS DocumentDate,
                  mmhead1.DOCUMENTNUMBER                   AS DocumentNumber,
                  account1.ACCOUNTID                       AS AccountId,
                  account1.ACCOUNTCODE                     AS AccountCode,
                  account1.ACCOUNTNAME                     AS AccountName,
                  mmdetail1.SLNO                           AS SlNo,
                  mmhead1.REFERENCENUMBER                  AS ReferenceNumber,
                  mmhead1.REFERENCEDATE                    AS ReferenceDate,
                  mmhead1.PARTYBRANCHID                    AS PartyBranchId,
                  partybranch.PARTYBRANCHCODE              AS PartyBranchCode,
                  partybranch.PARTYBRANCHNAME              AS PartyBranchName,
                  mmhead1.DUTYPAIDBILLNUMBER               AS DutyPaidBillNumber,
                  mmhead1.DUTYPAIDBILLDATE                 AS DutyPaidBillDate,
                  Max(mmdetail1.TRANSACTIONACTUALQUANTITY) AS Quantity,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'AVAL' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS AssesableValue,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYBED', 'CAD' ) THEN charges1.INPUTVALUE
                        ELSE 0
                      END)                                 AS DutyPercentage,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYBED', 'CAD' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS DutyAmount,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYAED', 'ADDDuty' ) THEN charges1.INPUTVALUE
                        ELSE 0
                      END)                                 AS AddlDutyPercentage,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYAED', 'ADDDuty' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS AddlDutyAmount,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'SERTAX' ) THEN charges1.INPUTVALUE
                        ELSE 0
                      END)                                 AS ServiceTaxPercentage,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'SERTAX' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS ServiceTaxAmount,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYCESS' ) THEN charges1.INPUTVALUE
                        ELSE 0
                      END)                                 AS CESSPercentage,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'DUTYCESS' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS CESSAmount,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'HECESS' ) THEN charges1.INPUTVALUE
                        ELSE 0
                      END)                                 AS HECESSPercentage,
                  Max(CASE
                        WHEN chargedetail1.CHARGENATURE IN ( 'HECESS' ) THEN charges1.CALCULATEDVALUE
                        ELSE 0
                      END)                                 AS HECESSDutyamount
            from   
                 TMMHEAD mmhead,
                  MACCOUNT account,
                  MBIZTRANSACTIONTYPE biztype,
                  TMMDETAIL mmdetail,
                  MITEM item,
                  MDUTYTARIFF dutytariff,
                  VSPARSETMMCHARGES charges,
                  MCHARGEDETAIL chargedetail,
                  TMMDETAIL mmdetail1,
                  TMMHEAD mmhead1,
                  MACCOUNT account1,
                  VSPARSETMMCHARGES charges1,
                  MCHARGEDETAIL chargedetail1,
                  MPARTYBRANCH partybranch,
                  MBIZTRANSACTIONTYPE biztype1
            where  1=1
                  and mmhead.BIZTRANSACTIONTYPEID = biztype1.BIZTRANSACTIONTYPEID
                  AND mmhead.PARTYID = account.ACCOUNTID
                  AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                  AND mmhead.DOCUMENTID = mmdetail.DOCUMENTID
                  AND mmdetail.ITEMID = item.ITEMID
                  AND item.DUTYTARIFFID = dutytariff.DUTYTARIFFID
                  AND charges.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID
                  AND charges.DOCUMENTID = mmdetail.DOCUMENTID
                  AND charges.CHARGEDETAILID = chargedetail.CHARGEDETAILID
                  AND mmdetail.ALLOTEDDOCUMENTDETAILID = mmdetail1.DOCUMENTDETAILID
                  AND mmdetail1.DOCUMENTID = mmhead1.DOCUMENTID
                  AND mmhead1.PARTYID = account1.ACCOUNTID
                  AND charges1.DOCUMENTDETAILID = mmdetail1.DOCUMENTDETAILID
                  AND charges1.DOCUMENTID = mmdetail1.DOCUMENTID
                  AND charges1.CHARGEDETAILID = chargedetail1.CHARGEDETAILID
                  AND mmhead1.DUTYPAIDPARTYBRANCHID = partybranch.PARTYBRANCHID
";
                // Applies the caller's criteria first. Every column it names must use an alias
                // declared in the FROM list above, such as mmhead, mmdetail or biztype1.
                Hql = ApplyAsSuchAvailedDocumentWise(Hql, CriteriaDTO, LoginDTO);

                // A second pass adds the logged-in user's own criteria to the same query, so both
                // sets of conditions narrow the result. Both passes must run before the GROUP BY
                // text is appended.
                Hql = ApplyAsSuchAvailedDocumentWise(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // GROUP BY must list every selected column that is not wrapped in Max. A column
                // added to the SELECT list has to be added here too, or the database rejects the
                // query.
                Hql = Hql + " GROUP BY \r\n";
                Hql = Hql + "mmhead.DOCUMENTID,mmhead.DOCUMENTDATE,mmhead.DOCUMENTNUMBER,account.ACCOUNTID,account.ACCOUNTCODE,account.ACCOUNTNAME,\r\n";
                Hql = Hql + "mmdetail.SLNO,mmdetail.ITEMID,item.ITEMCODE,item.ITEMNAME,item.DUTYTARIFFID,dutytariff.DUTYTARIFFCODE,mmhead1.DOCUMENTID,\r\n";
                Hql = Hql + "mmhead1.DOCUMENTNUMBER,mmhead1.DOCUMENTDATE,account1.ACCOUNTID,account1.ACCOUNTCODE,account1.ACCOUNTNAME,mmdetail1.SLNO,\r\n";
                Hql = Hql + "mmhead1.REFERENCENUMBER,mmhead1.REFERENCEDATE,mmhead1.PARTYBRANCHID,partybranch.PARTYBRANCHCODE,partybranch.PARTYBRANCHNAME,\r\n";
                Hql = Hql + "mmhead1.DUTYPAIDBILLNUMBER,mmhead1.DUTYPAIDBILLDATE\r\n";
                // Sorting by date, then by the document and line keys of both sides, gives a fixed
                // row order so that FirstNumber and MaxResult page through the same sequence on
                // every call.
                Hql = Hql + " ORDER BY \r\n";
                Hql = Hql + " mmhead.DOCUMENTDATE, mmhead.DOCUMENTID, mmdetail.SLNO, mmdetail.ITEMID, mmhead1.DOCUMENTID, mmdetail1.SLNO \r\n";

                // With Count false, the query runs with paging: FirstNumber and MaxResult are
                // passed straight to the DAO, and the page of mapped DTOs is returned after the
                // commit.
                if (Count == false)
                {
                    var objAsSuchCollection = DAO.ExceuteSelectQuery<AsSuchAvailedDocumentDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    DAO.Commit();
                    return objAsSuchCollection;
                }
                else
                {
                    // Count mode does not return data rows. It returns a list of exactly one DTO
                    // whose NumberOfRecords holds the total, and all other fields keep their
                    // defaults.
                    List<AsSuchAvailedDocumentDTO> COLLECTION = new List<AsSuchAvailedDocumentDTO>();
                    AsSuchAvailedDocumentDTO NoRecords = new AsSuchAvailedDocumentDTO();

                    // Counts over the same grouped query, so the total is the number of grouped
                    // rows and not the number of raw join rows.
                    int iTotalSize = DAO.TotalCountSql(Hql, LoginDTO, true);
                    NoRecords.NumberOfRecords = iTotalSize;
                    COLLECTION.Add(NoRecords);
                    DAO.Commit();
                    return COLLECTION;
                }
            }
            catch (Exception ex)
            {

                // Rethrows the caught exception to the caller. Commit is skipped on failure
                // because it sits inside the try block.
                throw ex;
            }
            finally
            {
                // Drops the DAO reference whether the method returned normally or threw.
                DAO = null;
            }
        }

        #region ApplyCriteria
        /// <summary>
        /// Applies the criteria of the as such availed document wise query
        /// </summary>
        public string ApplyAsSuchAvailedDocumentWise(string Hql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {


            // Created for each call and released in the finally block. Its ApplyCriteria does the
            // actual text change to the query.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                // A null criteria object leaves the query unchanged. This is what lets
                // GetAsSuchAvailedDocumentWise pass LoginDTO.UserCriteriaDTO without checking it
                // first.
                if (CriteriaDTO != null)
                {
                    string[,] ColumnName = {
                                               { "BizTransactionId", "biztype1.BIZTRANSACTIONTYPEID" },
                                               { "BIZTransactionTypeId", "mmhead.BIZTRANSACTIONTYPEID" },
                                               { "BIZTransactionClassId", "biztype1.BIZTransactionClassId" },
                                               { "BIZTransactionSubClassId", "biztype1.BIZTransactionSubClassId" },
                                               { "OUId", "mmhead.OUId" },
                                               { "PartyId", "mmhead.PartyId" },
                                               { "PartyBranchId", "mmhead.PartyBranchId" },
                                               { "FromDocumentId", "mmhead.DocumentId" },
                                               { "ToDocumentId", "mmhead.DocumentId" },
                                               { "PeriodId", "mmhead.PeriodId" },
                                               { "PeriodFromDate", "mmhead.DocumentDate" },
                                               { "PeriodToDate", "mmhead.DocumentDate" },
                                               { "ItemId", "mmdetail.ItemId" }
                                           };

                    // Returns the query with clauses added for the criteria fields that match this
                    // map.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, ColumnName, CriteriaDTO, LoginDTO);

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
        #endregion
        /// <summary>
        /// Produces the tax invoice JSON. Copy settings are read from the criteria, and the method
        /// throws NotFoundException when no booking rows match. Headers are deserialized from the
        /// MM document JSON and then enriched with annexure and booking lists. Only headers that
        /// have bookings are serialized, with copy details added.
        /// </summary>
        public string GetTaxInvoice(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            // Uses the plain generic DAO; the paged lazy-loading DAO is not needed because the
            // copy-name query here returns all its rows.
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL DAO = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                string TaxInvoice = "";
                string Document = "";
                string TaxInvoiceJson = "";
                // Defaults: CopyNameTypeId -1 and NumberOfCopyRecords 0 both mean copy settings
                // are absent, so the default copy path is taken. IsOriginalCopy starts at 1 unless
                // the criteria set it.
                int CopyNameTypeId = -1;
                int NumberOfCopyRecords = 0;
                int IsOriginalCopy = 1;
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section and compares field names
                    // case-insensitively. If a name appears more than once, the last match wins.
                    // Convert.ToInt32 throws on a non-numeric value and yields 0 for null, and a 0
                    // copy count also sends the method down the default path.
                    for (int iCriteriaSection = 0; iCriteriaSection < CriteriaDTO.SectionCriteriaList.Count; iCriteriaSection++)
                    {
                        for (int iCriteriaProperty = 0; iCriteriaProperty < CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList.Count; iCriteriaProperty++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldName.ToLower() == "NumberOfCopy".ToLower())
                            {
                                NumberOfCopyRecords = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldName.ToLower() == "CopyNameTypeId".ToLower())
                            {
                                CopyNameTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldName.ToLower() == "isoriginalcopy".ToLower())
                            {
                                IsOriginalCopy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iCriteriaSection].AttributesCriteriaList[iCriteriaProperty].FieldValue);

                            }

                        }
                    }
                }
                TalraVia.CustomCode.MMReports.IMMReportsDAL MMReportsDAL = new TalraVia.CustomCode.MMReports.MMReportsDAL();

                // Bookings are loaded first, so an empty result stops the method with
                // NotFoundException before any document or annexure is fetched.
                List<TalraVia.DTO.MMHead.BookingReportDTO> BookingReportDTO = GetBooking(CriteriaDTO, LoginDTO);
                if (BookingReportDTO.Count == 0)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0068);
                }
                // The MM document report comes back as a JSON string and is deserialized into
                // MMHeadReport objects. These objects are enriched in place by the two loops
                // below.
                Document = MMReportsDAL.GetMMDocument(-1, -1, CriteriaDTO, LoginDTO, false, true);
                List<MMHeadReport> MMHeadReports = new List<MMHeadReport>();
                MMHeadReports = CommonFunctionFrameDAL.JsonDeserializerString<List<MMHeadReport>>(Document);

                List<TalraVia.DTO.DutyTariff.AsSuchDocumentAnnexureDTO> AsSuchDocumentAnnexureDTOs = GetAsSuchDocumentAnnexure(CriteriaDTO, LoginDTO);

                // Annexure lines are matched to headers through SalesDocumentId == Id. A header
                // with no match keeps its existing AsSuchDocumentAnnexureDTO value.
                if (AsSuchDocumentAnnexureDTOs.Count != 0)
                {
                    for (int j = 0; j < MMHeadReports.Count; j++)
                    {
                        List<TalraVia.DTO.DutyTariff.AsSuchDocumentAnnexureDTO> DTOList = AsSuchDocumentAnnexureDTOs.FindAll(DTO => DTO.SalesDocumentId == MMHeadReports[j].Id);
                        if (DTOList.Count > 0)
                        {
                            MMHeadReports[j].AsSuchDocumentAnnexureDTO = DTOList;

                        }

                    }



                }


                // Only headers that have at least one booking row (DocumentId == Id) are copied
                // into this collection, so headers without bookings are dropped from the invoice.
                // For example, bookings for ids 5 and 7 against headers 5, 6 and 7 leave headers 5
                // and 7.
                List<MMHeadReport> MMHeaderReportDTOCollection = new List<MMHeadReport>();
                // Always true at this point, because an empty booking list has already thrown
                // above.
                if (BookingReportDTO.Count != 0)
                {
                    for (int jj = 0; jj < MMHeadReports.Count; jj++)
                    {
                        List<TalraVia.DTO.MMHead.BookingReportDTO> DTOList = BookingReportDTO.FindAll(DTOs => DTOs.DocumentId == MMHeadReports[jj].Id);
                        if (DTOList.Count > 0)
                        {
                            MMHeadReports[jj].BookingReportDTO = DTOList;
                            MMHeaderReportDTOCollection.Add(MMHeadReports[jj]);
                        }
                    }
                }
                List<object> AddCopyMMHeaderReportDTOCollection = new List<object>();
                // The copy-name lookup runs only when both a copy count and a copy name type were
                // supplied in the criteria.
                if (NumberOfCopyRecords != 0 && CopyNameTypeId != -1)
                {
                    string hql = "";
                    // Selects the copy names of the requested type whose copy number is at most
                    // the requested count. For example, NumberOfCopy 3 returns the rows numbered
                    // 1, 2 and 3 of that type, if they exist.
                    hql = @"Select 
           B.COPYNUMBER as CopyNumber,
           B.COPYNAME as CopyName ,
           A.COPYNAMETYPE as CopyType
         from MCOPYNAMETYPE A,MCOPYNAMETYPEDETAIL B
         where 1=1
           and A.COPYNAMETYPEID = B.COPYNAMETYPEID
           and B.COPYNUMBER <=:copynumber
           and B.COPYNAMETYPEID =:copynametype 
";

                    // Parameter names and values are paired by position: copynumber takes
                    // NumberOfCopyRecords and copynametype takes CopyNameTypeId.
                    string[] VariableCollection = { "copynumber", "copynametype" };
                    object[] TypeCollection = { NumberOfCopyRecords, CopyNameTypeId };

                    hql = CommonFunctionFrameDAL.ChangedByNamedParam(hql, VariableCollection, TypeCollection);
                    
                    List<TalraVia.DTO.MMHead.DocCopyNameTypeDTO> DocCopyNameTypeDTOCollection = null;
                    DocCopyNameTypeDTOCollection = DAO.ExceuteSelectQuery<TalraVia.DTO.MMHead.DocCopyNameTypeDTO>(hql, LoginDTO);

                    
                    // If the type has no detail rows, the default copy details are used even
                    // though copy settings were given.
                    if (DocCopyNameTypeDTOCollection.Count != 0)
                    {
                        // AddCopyDetails receives the filtered headers, the copy rows and the
                        // IsOriginalCopy flag, and returns the list of objects that is serialized.
                        AddCopyMMHeaderReportDTOCollection = MMReportsDAL.AddCopyDetails(MMHeaderReportDTOCollection, DocCopyNameTypeDTOCollection, IsOriginalCopy, LoginDTO);

                        TaxInvoice = CommonFunctionFrameDAL.SerializeJosn(AddCopyMMHeaderReportDTOCollection);
                    }
                    else
                    {
                        List<object> ListOfAddCopyMMHeaderDTOCollection = MMReportsDAL.DefaultAddCopyDetails(MMHeaderReportDTOCollection, LoginDTO);

                        TaxInvoice = CommonFunctionFrameDAL.SerializeJosn(ListOfAddCopyMMHeaderDTOCollection);
                    }
                }
                // Repeats the earlier condition so that either the copy-path JSON is returned, or
                // the default copy details are serialized when copy settings are absent.
                if (NumberOfCopyRecords != 0 && CopyNameTypeId != -1)
                {
                    TaxInvoiceJson = TaxInvoice;
                }
                else
                {
                    List<object> ListOfAddCopyMMHeaderDTOCollection = MMReportsDAL.DefaultAddCopyDetails(MMHeaderReportDTOCollection, LoginDTO);
                    TaxInvoiceJson = CommonFunctionFrameDAL.SerializeJson(ListOfAddCopyMMHeaderDTOCollection);
                }
                return TaxInvoiceJson;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Releases both helpers in every case, including when NotFoundException is thrown.
                DAO = null;
                CommonFunctionFrameDAL = null;

            }
        }
    }
}
