/*
 * Business layer for packing-slip reports. Each method fetches rows from PackingSlipDAL and
 * returns them as JSON text or, when Count is true, returns the record count read from the first
 * row. GetPackingSlipDetail has an extra output mode, chosen by a "docwithcharge" criterion. In
 * that mode it loads the MM document for the slip through MMReportsDAL and attaches the slip rows
 * to it. It then computes a net value with a percentage charge applied, plus that value in words.
 * Helpers are created per call, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.PackingSlip;
using TalraVia.DTO.PackingSlip;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.MMReports;
using TalraVia.Poco.Reporting;
namespace Evrenia.MMBLL.PackingSlip
{
    public class PackingSlipBLL : IPackingSlipBLL
    {
        /// <summary> 
        /// use to get list of PackingSlip present in Database depends on criteria.
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PackingSlipDTO)</returns>
        /// </summary>
        public string GetPackingSlip(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackingSlipDAL PackingSlipDAL = new PackingSlipDAL();
            try
            {
                // The DAL applies the criteria; this layer only serializes the returned list.
                List<PackingSlipDTO> PackingSlipDTOs = PackingSlipDAL.GetPackingSlip(CriteriaDTO, LoginDTO);
                return CommonFunctionsFrameDAL.SerializeJson(PackingSlipDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackingSlipDAL = null;
            }
        }

        public string GetPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackingSlipDAL PackingSlipDAL = new PackingSlipDAL();
            List<PackingSlipReportDTO> PackingSlipDTOs = new List<PackingSlipReportDTO>();

            List<PackingSlipReportWithDocumentAndChargesDTO> PackingSlipWithDocumentAndChargesDTOs = new List<PackingSlipReportWithDocumentAndChargesDTO>();
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            string JsonResult = "";
            // The default of 1 returns the plain slip rows; any other value taken from the
            // criteria switches to the document-with-charges output.
            int DocumentwithCharge = 1;
            try
            {
                if (CriteriaDTO != null)
                {

                    // Every section and attribute is scanned, and if the field appears more than
                    // once the last match wins. The name comparison ignores case, and FieldValue
                    // must convert to an integer.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "docwithcharge")
                                DocumentwithCharge = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                    }

                }
                if (!Count)
                {
                    // Paged slip rows are fetched in both output modes; the second mode only adds
                    // to them.
                    PackingSlipDTOs = PackingSlipDAL.GetPackingSlipDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    if (DocumentwithCharge == 1)
                    {

                        JsonResult = CommonFunctionsFrameDAL.SerializeJson(PackingSlipDTOs);
                    }
                    else
                    {
                        string json = "";
                        // The document lookup uses only the first row's DocumentId, so all rows
                        // are treated as belonging to one document. With no rows, json stays an
                        // empty string.
                        if (PackingSlipDTOs.Count > 0)
                        {
                            CriteriaDTO criteriadto = new CriteriaDTO();
                            SectionCriteriaDTO sectioncrit = new SectionCriteriaDTO();
                            List<SectionCriteriaDTO> secCriteriaDTOList = new List<SectionCriteriaDTO>();
                            List<AttributesCriteriaDTO> attribescriteriaList = new List<AttributesCriteriaDTO>();
                            AttributesCriteriaDTO attribCritDTO = new AttributesCriteriaDTO();
                            attribCritDTO.FieldName = "FromDocumentId";
                            // A From/To pair with both bounds set to the same DocumentId is sent
                            // to GetMMDocument with -1 for first number and max result, to fetch
                            // that one document.
                            attribCritDTO.OperationType = CriteriaDTO.OperationType.FromNumberLessThanEqualTo;
                            attribCritDTO.FieldValue = PackingSlipDTOs[0].DocumentId;

                            attribescriteriaList.Add(attribCritDTO);
                            attribCritDTO = new AttributesCriteriaDTO();
                            attribCritDTO.FieldName = "ToDocumentId";
                            attribCritDTO.OperationType = CriteriaDTO.OperationType.ToNumberGreaterThanEqualTo;
                            attribCritDTO.FieldValue = PackingSlipDTOs[0].DocumentId;

                            attribescriteriaList.Add(attribCritDTO);
                            sectioncrit.AttributesCriteriaList = attribescriteriaList;
                            secCriteriaDTOList.Add(sectioncrit);
                            criteriadto.SectionCriteriaList = secCriteriaDTOList;
                            json = MMReportsDAL.GetMMDocument(-1, -1, criteriadto, LoginDTO, false);
                        }
                        // The document comes back as JSON text and is deserialized into
                        // MMHeadReport objects; only the first one is enriched.
                        List<MMHeadReport> PackingSlipWithDocumentAndChargesDTOs1 = CommonFunctionsFrameDAL.JsonDeserializerString<List<MMHeadReport>>(json);
                        if (PackingSlipWithDocumentAndChargesDTOs1.Count > 0)
                        {
                            // The slip rows are attached to the document, so the output nests them
                            // under its header.
                            PackingSlipWithDocumentAndChargesDTOs1[0].PackingSlipReportDTOs = PackingSlipDTOs;
                            decimal TotalAmmount = 0;
                            // The gross amount is quantity times foreign-currency rate, summed
                            // over all slip rows: for example, 10 × 50 + 4 × 25 = 600.
                            for (int j = 0; j < PackingSlipDTOs.Count; j++)
                            {
                                TotalAmmount += (PackingSlipDTOs[j].PackNumberQuantity * PackingSlipDTOs[j].RateFC);
                            }

                            double TotalCharges = 0;
                            // Charges are grouped by document detail id and the first of each
                            // group is kept, giving one entry per distinct detail line to loop
                            // over.
                            List<MMChargesReport> UniqueDocumentDetail = PackingSlipWithDocumentAndChargesDTOs1[0].MMChargesHeaderArray.GroupBy(Current => Current.DocumentDetailId).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                            for (int i = 0; i < UniqueDocumentDetail.Count; i++)
                            {
                                if (UniqueDocumentDetail[i].DocumentDetailId != -1)
                                {
                                    // The cast requires MMChargesHeaderArray to hold a
                                    // List<MMChargesReport> instance at run time.
                                    List<MMChargesReport> ChargesDTOs = (List<MMChargesReport>)PackingSlipWithDocumentAndChargesDTOs1[0].MMChargesHeaderArray;
                                    List<MMChargesReport> ChargesList = ChargesDTOs.FindAll(DTO => { return DTO.DocumentDetailId == UniqueDocumentDetail[i].DocumentDetailId; });
                                    for (int j = 0; j < ChargesList.Count; j++)
                                    {
                                        // Only charges whose PrintRequired is 0 count toward the
                                        // total.
                                        if (ChargesList[j].ChargeDetail.PrintRequired == 0)
                                            TotalCharges += ChargesList[j].InputValue;
                                    }
                                }
                                // TotalCharges is not reset between detail lines, and the loop
                                // stops as soon as it is positive. It therefore holds the
                                // qualifying charges of the first detail line, other than id -1,
                                // that has any.
                                if (TotalCharges > 0)
                                    break;
                            }



                            decimal Tempamt = 0;
                            // TotalCharges is applied as a percentage of the gross amount: 600
                            // with charges of 18 gives 600 + 600 × 0.18 = 708.
                            Tempamt = TotalAmmount + TotalAmmount * ((Convert.ToDecimal(TotalCharges) / 100));
                            PackingSlipWithDocumentAndChargesDTOs1[0].TotalNetValue = Convert.ToDouble(Tempamt);
                            // The net value is also spelled out in words, using the organization
                            // unit's currency code, full name and decimal unit name.
                            PackingSlipWithDocumentAndChargesDTOs1[0].TotalNetValueInWords = CommonFunctionsFrameDAL.ChangeToWordsDynamicTuned(Convert.ToString(Tempamt), PackingSlipWithDocumentAndChargesDTOs1[0].OrganizationUnit.Currency.Code, PackingSlipWithDocumentAndChargesDTOs1[0].OrganizationUnit.Currency.Full, PackingSlipWithDocumentAndChargesDTOs1[0].OrganizationUnit.Currency.DecimalName, LoginDTO);

                        }


                        // The document list is serialized even when it is empty and was therefore
                        // not enriched.
                        JsonResult = CommonFunctionsFrameDAL.SerializeJson(PackingSlipWithDocumentAndChargesDTOs1);
                    }

                }
                else
                {
                    PackingSlipDTOs = new List<PackingSlipReportDTO>();
                    // In count mode the DAL's count query is used, and its first row supplies
                    // NumberOfRecords.
                    PackingSlipDTOs = PackingSlipDAL.GetPackingSlipDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // At least one row must come back for the count to be read.
                    JsonResult = PackingSlipDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackingSlipDAL = null;
            }
        }

        /// <summary>
        /// The interface declares the count flag without a default, so calls through
        /// IPackingSlipBLL must pass it; the default here applies only to direct calls on the
        /// class.
        /// </summary>
        public string GetMMWithPackingDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackingSlipDAL PackingSlipDAL = new PackingSlipDAL();
            try
            {
                string JsonResult = "";
                if (!Count)
                {
                    List<MMPackingSlipReportDTO> PackingSlipDTOs = PackingSlipDAL.GetMMWithPackingDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonResult = CommonFunctionsFrameDAL.SerializeJson(PackingSlipDTOs);
                }
                else
                {
                    List<MMPackingSlipReportDTO> PackingSlipDTOs = PackingSlipDAL.GetMMWithPackingDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count comes from the first row's NumberOfRecords.
                    JsonResult = PackingSlipDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackingSlipDAL = null;
            }
        }

        public string GetSaleOrderPackingSlipSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackingSlipDAL PackingSlipDAL = new PackingSlipDAL();
            try
            {
                string JsonResult = "";
                // Uses the same list-or-count pattern as the other report methods, applied to the
                // sale-order summary query.
                if (!Count)
                {
                    List<SaleOrderPackingSlipSummaryDTO> PackingSlipDTOs = PackingSlipDAL.GetSaleOrderPackingSlipSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonResult = CommonFunctionsFrameDAL.SerializeJson(PackingSlipDTOs);
                }
                else
                {
                    List<SaleOrderPackingSlipSummaryDTO> PackingSlipDTOs = PackingSlipDAL.GetSaleOrderPackingSlipSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode depends on at least one row coming back.
                    JsonResult = PackingSlipDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackingSlipDAL = null;
            }
        }

        public string GetSaleOrderPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackingSlipDAL PackingSlipDAL = new PackingSlipDAL();
            try
            {
                string JsonResult = "";
                if (!Count)
                {
                    // The list path passes false explicitly instead of relying on a default in the
                    // DAL.
                    List<SaleOrderPackingSlipDetailDTO> PackingSlipDTOs = PackingSlipDAL.GetSaleOrderPackingSlipDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO,false);
                    JsonResult = CommonFunctionsFrameDAL.SerializeJson(PackingSlipDTOs);
                }
                else
                {
                    List<SaleOrderPackingSlipDetailDTO> PackingSlipDTOs = PackingSlipDAL.GetSaleOrderPackingSlipDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As elsewhere, the total is read from NumberOfRecords on the first returned
                    // row.
                    JsonResult = PackingSlipDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackingSlipDAL = null;
            }
        }


    }
}
