/*
 * Builds and runs a sales commission report over sales documents. GetSalesCommissionReport reads
 * the period dates, commission type and report type from the first criteria section and picks one
 * of two SQL texts. It then appends a commission filter and passes the text twice through
 * ApplySalesCommissionReport, first with the request criteria and then with the login's user
 * criteria. Finally it substitutes named parameters and runs the query with paging. When Count is
 * true, the query is not executed; a single row with NumberOfRecords set to zero is returned.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {

        /// <summary>
        /// FirstNumber and MaxResult are handed unchanged to the paged query execution; they are
        /// ignored when Count is true.
        /// </summary>
        public List<SalesCommissionReportDTO> GetSalesCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            // Stays null until the criteria have been read, so a missing criteria object fails
            // before any session object is created.
            IGenericLazyLoadingFrameDAL NLazyLoadingFrameDAL = null;
            try
            {
                string mintBizTransactionId = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // The default "0" matches neither filter branch below, so no commission filter is
                // added unless the criteria say otherwise.
                string CommissionType = "0";
                string ReportType = "";
                // The NotFoundException is caught by the catch block below and rethrown to the
                // caller.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }


                // Only the first section is scanned, and field names are compared in lower case.
                // If a field name appears twice, the later value overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue must be numeric epoch time: FromEpoch converts it and the
                        // result becomes a dd/MMM/yyyy string used later as a named parameter
                        // value. A non-numeric value makes Convert.ToInt64 throw.
                        PeriodFromDate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    // The literal is already lower case, so ToLower on it changes nothing.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "commissiontype".ToLower())
                    {
                        CommissionType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype".ToLower())
                    {
                        ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                NLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Default query, one row per document of the fixed transaction class. The item
                // apply joins the item names with commas through FOR XML PATH, and STUFF removes
                // the leading comma. The alloc apply takes allocation type 0 lines on the
                // document's voucher. The vdetail apply finds receipts linked by allocation type 1
                // on the same allocation line. The commission apply sums charges of nature
                // COMMISSION. Because these are outer applies, documents without receipts keep
                // null receipt columns. The text ends inside WHERE, so later filters must start
                // with "and".
                mintBizTransactionId = @" Select  
                a.DOCUMENTNUMBER as InvoiceNumber,
                a.DOCUMENTDATE as InvoiceDate,
                A.TOTALNETVALUE as InvoiceValue,
                a.TOTALITEMBASICVALUE as BasicValue,
                a.TOTALITEMAMOUNTMINUS as TotalItemAmountMinus,
                (a.TOTALITEMBASICVALUE-a.TOTALITEMAMOUNTMINUS) as BasicValueWODisc,
                p.partycode as PartyCode,
                p.PARTYNAME as PartyName,
                vdetail.VOUCHERNUMBER as ReceiptNumber,
                vdetail.VOUCHERDATE as ReceiptDate,
                vdetail.VOUCHERAMOUNT as ReceiptValue,
                comission.INPUTVALUE as ComissionInputValue,
                comission.CALCULATEDVALUE as ComissionCalculatedValue,
                item.ItemName as ItemName
            



                from

                TMMHEAD	a
                OUTER APPLY 
                  (select stuff((select ',' + uu.ITEMNAME
                        from TMMDETAIL aa, MITEM  uu
                        where aa.ITEMID = uu.itemid
                       and aa.DOCUMENTID=a.documentid
                        for xml path('')
                     ),1,1,'') as ItemName) item
                outer apply(select cc.* from TVOUCHER	aa, TVOUCHERDETAIL bb,TBILLALLOCATION cc where aa.VOUCHERID=bb.VOUCHERID and bb.VOUCHERDETAILID=cc.VOUCHERDETAILID and cc.ALLOCATIONTYPE=0 and aa.VOUCHERID=a.VOUCHERID)alloc
                outer apply(Select cc.VOUCHERNUMBER,bb.VOUCHERAMOUNT,cc.VOUCHERDATE from TBILLALLOCATION ags ,TVOUCHERDETAIL bb, TVOUCHER cc where ags.ALLOCATIONTYPE=1 
                and ags.ALLOCATIONLINEID=alloc.ALLOCATIONLINEID and ags.VOUCHERDETAILID=bb.VOUCHERDETAILID and bb.VOUCHERID=cc.VOUCHERID) vdetail
                outer apply (select SUM(INPUTVALUE) INPUTVALUE,SUM(b.CALCULATEDVALUE) CALCULATEDVALUE from TMMHEAD hh,TMMCHARGES b, MCHARGEDETAIL c

                where 
                hh.DOCUMENTID=b.DOCUMENTID
                and b.CHARGEDETAILID=c.CHARGEDETAILID
                and c.CHARGENATURE='COMMISSION' 
                and hh.DOCUMENTID=a.DOCUMENTID) comission,
                 MBIZTRANSACTIONTYPE c,
                 Mparty p
                where 1=1
                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                and a.PARTYID=p.PARTYID
                and c.BIZTRANSACTIONCLASSID=-1799999904  
";

                // Report type "1" replaces the whole query. It adds agent code and name through an
                // inner join on PARTYAGENTID, so documents without a matching agent drop out. It
                // also drops documents with STATUS 2. Receipt columns fall back to allocation type
                // 2 vouchers (vdetail1) when no type 1 receipt exists. This variant has no
                // TotalItemAmountMinus or ComissionCalculatedValue columns.
                if (ReportType == "1")
                {
                    mintBizTransactionId = @"Select 
                a.DOCUMENTNUMBER as InvoiceNumber,
                a.DOCUMENTDATE as InvoiceDate,
                A.TOTALNETVALUE as InvoiceValue,
                a.TOTALITEMBASICVALUE as BasicValue,
                (a.TOTALITEMBASICVALUE - a.TOTALITEMAMOUNTMINUS) as BasicValueWODisc,
                p.partycode as PartyCode,
                p.PARTYNAME as PartyName,
                agent.PARTYCODE as AgentCode,
                agent.PARTYNAME as AgentName,
                
                case when vdetail.VOUCHERNUMBER IS null then vdetail1.VOUCHERNUMBER else vdetail.VOUCHERNUMBER end  as ReceiptNumber,
                case when vdetail.VOUCHERDATE IS null then vdetail1.VOUCHERDATE else vdetail.VOUCHERDATE end as ReceiptDate,
                case when vdetail.VOUCHERAMOUNT IS null then vdetail1.VOUCHERAMOUNT else vdetail.VOUCHERAMOUNT end as ReceiptValue,
              
                item.ItemName as ItemName
                from
                TMMHEAD	a
                    OUTER APPLY 
                         (select stuff((select ',' + uu.ITEMNAME
                    from TMMDETAIL aa, MITEM  uu
                    where aa.ITEMID = uu.itemid
                    and aa.DOCUMENTID=a.documentid
                    for xml path('')
                    ),1,1,'') as ItemName) item
                outer apply(select cc.* from TVOUCHER	aa, TVOUCHERDETAIL bb,TBILLALLOCATION cc where aa.VOUCHERID=bb.VOUCHERID and bb.VOUCHERDETAILID=cc.VOUCHERDETAILID and cc.ALLOCATIONTYPE=0 and aa.VOUCHERID=a.VOUCHERID)alloc
                outer apply(Select cc.VOUCHERNUMBER,bb.VOUCHERAMOUNT,cc.VOUCHERDATE from TBILLALLOCATION ags ,TVOUCHERDETAIL bb, TVOUCHER cc where ags.ALLOCATIONTYPE=1 
                and ags.ALLOCATIONLINEID=alloc.ALLOCATIONLINEID and ags.VOUCHERDETAILID=bb.VOUCHERDETAILID and bb.VOUCHERID=cc.VOUCHERID) vdetail
                outer apply(select cc.* from TVOUCHER    aa, TVOUCHERDETAIL bb, TBILLALLOCATION cc where aa.VOUCHERID= bb.VOUCHERID and bb.VOUCHERDETAILID= cc.VOUCHERDETAILID and cc.ALLOCATIONTYPE=0 and aa.VOUCHERID= a.VOUCHERID)alloc1
                outer apply(Select cc.VOUCHERNUMBER, bb.VOUCHERAMOUNT, cc.VOUCHERDATE from TBILLALLOCATION ags, TVOUCHERDETAIL bb, TVOUCHER cc where ags.ALLOCATIONTYPE= 2
                and ags.ALLOCATIONLINEID= alloc.ALLOCATIONLINEID and ags.VOUCHERDETAILID= bb.VOUCHERDETAILID and bb.VOUCHERID= cc.VOUCHERID) vdetail1
                outer apply (select SUM(INPUTVALUE) INPUTVALUE from TMMCHARGES b, MCHARGEDETAIL c
                where b.CHARGEDETAILID=c.CHARGEDETAILID and c.CHARGENATURE='COMMISSION' and b.DOCUMENTID=a.DOCUMENTID) comission,
             
                 MBIZTRANSACTIONTYPE c,
                 Mparty p
                 ,MPARTY agent
                 where 1=1
                and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                and a.PARTYID=p.PARTYID
                and a.PARTYAGENTID=agent.PARTYID
                and c.BIZTRANSACTIONCLASSID=-1799999904
                and a.STATUS<>2 
";
                }

                // "1" keeps documents whose summed commission input is zero, and "2" keeps the
                // non-zero ones. SUM over no charge rows yields NULL, and in SQL neither NULL = 0
                // nor NULL <> 0 is true. As a result, documents with no commission charges are
                // excluded by both filters and appear only when no filter is set.
                if (CommissionType == "1")
                {

                    // The leading space and trailing newline keep the appended condition from
                    // running into the previous or next token.
                    mintBizTransactionId += "  and comission.INPUTVALUE = 0  \r\n";
                }
                else if (CommissionType == "2")
                {
                    mintBizTransactionId += " and comission.INPUTVALUE <> 0  \r\n";
                }


                // Both passes use the same field-to-column map, so a field present in both the
                // request and the user's own criteria is applied twice.
                mintBizTransactionId = ApplySalesCommissionReport(mintBizTransactionId, CriteriaDTO, LoginDTO);

                mintBizTransactionId = ApplySalesCommissionReport(mintBizTransactionId, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Only these three names are substituted. The dates go in as their formatted
                // strings and the commission type as the raw string read above; ReportType is used
                // only to choose the query text.
                string[] paraNames = { "periodfromdate", "periodtodate", "commissiontype" };
                object[] paraValues = { PeriodFromDate, PeriodToDate, CommissionType };
                mintBizTransactionId = CommonDAL.ChangedByNamedParam(mintBizTransactionId, paraNames, paraValues);

                if (!Count)
                {
                    // The finished SQL text is run with the caller's paging and mapped onto
                    // SalesCommissionReportDTO.
                    return NLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<SalesCommissionReportDTO>(mintBizTransactionId, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // Count mode does not query the database and always reports zero records in a
                    // single placeholder row.
                    List<SalesCommissionReportDTO> objOUDTOList1 = new List<SalesCommissionReportDTO>();
                    SalesCommissionReportDTO objOUDTO = new SalesCommissionReportDTO();
                    int maxrecordCount = 0;
                    objOUDTO.NumberOfRecords = maxrecordCount;
                    objOUDTOList1.Add(objOUDTO);
                    return objOUDTOList1;
                }
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                NLazyLoadingFrameDAL = null;
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Returns sql unchanged when CriteriaDTO is null; otherwise the criteria are applied to
        /// sql through ApplyCriteria with a fixed field-to-column map. GetSalesCommissionReport
        /// calls it once for the request criteria and once for the user criteria.
        /// </summary>
        public string ApplySalesCommissionReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {
                    // Left entries are criteria field names and right entries are SQL columns.
                    // Prefix a is TMMHEAD and prefix c is MBIZTRANSACTIONTYPE, and both query
                    // texts use these aliases. Both period bounds map to DOCUMENTDATE, and the
                    // three document id names all map to DOCUMENTID.
                    string[,] ParameterArray = new string[,]
                    {{"OUId", "a.ouid"},
                    {"PeriodFromDate", "a.DOCUMENTDATE"}, 
                    {"PeriodToDate", "a.DOCUMENTDATE"}, 
                    {"DocumentId", "a.DOCUMENTID"},
                    {"FromDocumentId", "a.DOCUMENTID"}, 
                    {"ToDocumentId", "a.DOCUMENTID"}, 
                    {"BIZTransactionTypeId", "a.BIZTRANSACTIONTYPEID"}, 
                     {"BIZTransactionClassId", "c.BIZTransactionClassId"}, 
                     {"BIZTransactionSubClassId", "c.BIZTransactionSubClassId"}, 
                      {"BIZTransactionId", "c.BIZTransactionId"}, 
                      {"PartyId", "a.PartyId"}
                    };
                    // The text returned by ApplyCriteria replaces sql and is what the caller
                    // receives.
                    sql = CommonDAL.ApplyCriteria(sql, ParameterArray, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {

                CommonDAL = null;
            }
        }

    }
}
