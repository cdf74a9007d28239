/*
 * Reads GST registrations for selection lists and builds a balance report over three GST ledgers
 * for one registration. GSTSelectList runs a fixed MGST query after filtering it twice through
 * ApplyGSTSelectList: first with the caller's criteria, then with the criteria attached to the
 * login. GetGSTLedgerReport takes the registration id from the criteria and sends a T-SQL batch
 * that nets each ledger into one row. It returns those rows as a JSON string rather than as
 * objects.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;

using TalraVia.DTO.DutyTable;
using TalraVia.DTO.GST;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        #region Define

        #endregion

        #region Method


        /// <summary>
        /// Both criteria passes share one column map, and the second pass works on the text the
        /// first one returned. A null CriteriaDTO in either pass leaves the text as it was.
        /// </summary>
        public List<GSTDTONew> GSTSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL obj = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL objIGenericDAL = null;

            try
            {


                objIGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                String Hql = "";


                // The trailing where 1=1 lets each criteria pass add conditions without knowing
                // whether any came before.
                Hql = @"select
                      gst.GSTID as Id,
                      gst.LEGALNAME as LegalName,
                      gst.GSTIN as GSTIn
                   from MGST gst
                   where 1=1
";
                Hql = ApplyGSTSelectList(Hql, CriteriaDTO, LoginDTO);


                // UserCriteriaDTO is read straight from LoginDTO, so LoginDTO must not be null
                // here. A null UserCriteriaDTO just keeps the text from the first pass.
                Hql = ApplyGSTSelectList(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                return objIGenericDAL.ExceuteSelectQuery<GSTDTONew>(Hql, LoginDTO);

            }
            catch (Exception ex)
            {

                // The session is null if its constructor threw, hence the check before rollback.
                if (objIGenericDAL != null)
                {

                    objIGenericDAL.Rollback();
                }

                throw ex;


            }
            finally
            {
                objIGenericDAL = null;
            }
        }

        /// <summary>
        /// Maps ClientId to gst.CLIENTID and LegalName to gst.LEGALNAME; any other criterion field
        /// has no entry in the table given to ApplyCriteria. A null CriteriaDTO returns Sql as
        /// given.
        /// </summary>
        public string ApplyGSTSelectList(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL objCommonDAL = new CommonFunctionFrameDAL();

            try
            {

                if (CriteriaDTO != null)
                {

                    string[,] CriteriaArray = new string[,] {  


                   {"ClientId","gst.CLIENTID" },                                          
                   {"LegalName","gst.LEGALNAME" },
                   
                    };

                    Sql = objCommonDAL.ApplyCriteria(Sql, CriteriaArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;


            }
            finally
            {
                objCommonDAL = null;
            }
        }

        #endregion Method


        #region GSTLedgerReport

        /// <summary>
        /// FirstNumber and MaxResult are handed to ExceuteSelectQuery along with the batch and
        /// serve no other purpose here. Each result row is tagged Type 0 for the liability ledger,
        /// 1 for the ITC ledger and 2 for the cash ledger.
        /// </summary>
        public string GetGSTLedgerReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL obj = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL objIGenericDAL = null;

            try
            {
                string Hql = " ";

                string strLiabilityQuery = "";
                string strITCQuery = "";
                string strCashQuery = "";
                string strFinalQuery = "";
                string strDynamicCriteria = "";
                string strFinalQuery2 = "";
                string strQueryLedgerId = "";
                string strQueryLedgerId2 = "";
                // -1 is the value sent as @GSTID when no criterion supplies one.
                int GSTId = -1;

                // The registration is the one the "gstid" criterion names (first section only,
                // as the GSTR reports read it); with none named no ledger row matches.
                if (CriteriaDTO != null)
                {
                    // A non-null CriteriaDTO must have at least one section. Field names compare
                    // case-insensitively, and if several fields are named gstid the last one wins.
                    // A null FieldValue gives 0, while a non-numeric string makes Convert.ToInt32
                    // throw.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "gstid".ToLower())
                            GSTId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // The session is opened only after the id has been read, so a bad criterion throws
                // before any session exists.
                objIGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                // The batch sets GSTID to the registration the criteria name and CLIENTID to the
                // login's client, and fixes its as-on date in DECLARE/SET. @GSTPERIOD is declared
                // and set but never read.
                Hql = @"DECLARE @GSTID INT
             DECLARE @CLIENTID INT
             DECLARE @GSTPERIOD VARCHAR(6)
             DECLARE @ASONDATE    DATETIME

             SET @GSTID=:gstid
             SET @CLIENTID=:clientid
             SET @GSTPERIOD='072017'
             SET @ASONDATE  =getdate()
             SELECT 
                0  Type,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGST ELSE L.IGST*-1 END) IGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTTAX ELSE L.IGSTTAX*-1 END) IGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTINTEREST ELSE L.IGSTINTEREST*-1 END) IGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTPENALTY ELSE L.IGSTPENALTY*-1 END) IGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTFEE ELSE L.IGSTFEE*-1 END) IGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTOTHER ELSE L.IGSTOTHER*-1 END) IGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGST ELSE L.CGST*-1 END) CGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTTAX ELSE L.CGSTTAX*-1 END) CGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTINTEREST ELSE L.CGSTINTEREST*-1 END) CGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTPENALTY ELSE L.CGSTPENALTY*-1 END) CGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTFEE ELSE L.CGSTFEE*-1 END) CGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTOTHER ELSE L.CGSTOTHER*-1 END) CGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGST ELSE L.SGST*-1 END) SGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTTAX ELSE L.SGSTTAX*-1 END) SGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTINTEREST ELSE L.SGSTINTEREST*-1 END) SGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTPENALTY ELSE L.SGSTPENALTY*-1 END) SGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTFEE ELSE L.SGSTFEE*-1 END) SGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTOTHER ELSE L.SGSTOTHER*-1 END) SGSTOther,

               SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESS ELSE L.CESS*-1 END) CESS,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSTAX ELSE L.CESSTAX*-1 END) CESSTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSINTEREST ELSE L.CESSINTEREST*-1 END) CESSInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSPENALTY ELSE L.CESSPENALTY*-1 END) CESSPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSFEE ELSE L.CESSFEE*-1 END) CESSFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSOTHER ELSE L.CESSOTHER*-1 END) CESSOther
             FROM
                TGSTLIABILITYLEDGER   L
             WHERE    
                 L.GSTID= @GSTID
             AND L.CLIENTID= @CLIENTID
             AND L.LEDGERDATE<=@ASONDATE
             UNION ALL

             SELECT 
                1  Type,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGST ELSE L.IGST*-1 END)*-1 IGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGST ELSE L.IGST*-1 END)*-1 IGSTTax,
                0 IGSTInterest,
                0 IGSTPenalty,
                0 IGSTFee,
                0 IGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGST ELSE L.CGST*-1 END)*-1 CGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGST ELSE L.CGST*-1 END)*-1 CGSTTax,
                0 CGSTInterest,
                0 CGSTPenalty,
                0 CGSTFee,
                0 CGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGST ELSE L.SGST*-1 END)*-1 SGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGST ELSE L.SGST*-1 END)*-1 SGSTTax,
                0 SGSTInterest,
                0 SGSTPenalty,
                0 SGSTFee,
                0 SGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESS ELSE L.CESS*-1 END)*-1 CESS,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESS ELSE L.CESS*-1 END)*-1 CESSTax,
                0 CESSInterest,
                0 CESSPenalty,
                0 CESSFee,
                0 CESSOther


             FROM
                TGSTITCLEDGER   L
             WHERE    
                 L.GSTID= @GSTID
             AND L.CLIENTID= @CLIENTID
             AND L.LEDGERDATE<=@ASONDATE

             UNION ALL
             SELECT 
                2  TYPE,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGST ELSE L.IGST*-1 END) IGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTTAX ELSE L.IGSTTAX*-1 END) IGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTINTEREST ELSE L.IGSTINTEREST*-1 END) IGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTPENALTY ELSE L.IGSTPENALTY*-1 END) IGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTFEE ELSE L.IGSTFEE*-1 END) IGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.IGSTOTHER ELSE L.IGSTOTHER*-1 END) IGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGST ELSE L.CGST*-1 END) CGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTTAX ELSE L.CGSTTAX*-1 END) CGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTINTEREST ELSE L.CGSTINTEREST*-1 END) CGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTPENALTY ELSE L.CGSTPENALTY*-1 END) CGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTFEE ELSE L.CGSTFEE*-1 END) CGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CGSTOTHER ELSE L.CGSTOTHER*-1 END) CGSTOther,

                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGST ELSE L.SGST*-1 END) SGST,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTTAX ELSE L.SGSTTAX*-1 END) SGSTTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTINTEREST ELSE L.SGSTINTEREST*-1 END) SGSTInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTPENALTY ELSE L.SGSTPENALTY*-1 END) SGSTPenalty,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTFEE ELSE L.SGSTFEE*-1 END) SGSTFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.SGSTOTHER ELSE L.SGSTOTHER*-1 END) SGSTOther,

               SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESS ELSE L.CESS*-1 END) CESS,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSTAX ELSE L.CESSTAX*-1 END) CESSTax,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSINTEREST ELSE L.CESSINTEREST*-1 END) CESSInterest,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSPENALTY ELSE L.CESSPENALTY*-1 END) CESSPen,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSFEE ELSE L.CESSFEE*-1 END) CESSFee,
                SUM(CASE WHEN L.DETAILTYPE = 0 THEN L.CESSOTHER ELSE L.CESSOTHER*-1 END) CESSOther



             FROM
                TGSTCASHLEDGER   L
             WHERE    
                 L.GSTID= @GSTID
             AND L.CLIENTID= @CLIENTID
             AND L.LEDGERDATE<=@ASONDATE
";
                // Each value in the object array pairs with the name at the same position, so
                // :gstid takes GSTId and :clientid the login's ClientId. In every ledger a row
                // with DETAILTYPE 0 adds and any other DETAILTYPE subtracts; liability rows of
                // IGST 100 (type 0) and 30 (type 1) give IGST 70. The ITC row is negated as a
                // whole, so an ITC of 50 reports -50. Its tax columns repeat the head totals, and
                // interest, penalty, fee and other are fixed at 0.
                Hql = obj.ChangedByNamedParam(Hql, new string[] { "gstid", "clientid" }, new object[] { GSTId, LoginDTO.ClientId });


                // SUM without GROUP BY returns one row per SELECT even when that ledger has no
                // matching rows, with NULL sums in that case, so the batch yields three rows. A
                // UNION ALL takes its column names from its first SELECT, so the cash branch's
                // TYPE and CESSPen aliases still arrive as Type and CESSPenalty.
                IList<GSTLedgerReportDTO> list = objIGenericDAL.ExceuteSelectQuery<GSTLedgerReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);

                // The list becomes JSON through the common function object, and that text is the
                // method's only output. No commit follows, since the batch only declares variables
                // and selects.
                strFinalQuery = obj.SerializeJson<IList<GSTLedgerReportDTO>>(list);
                return strFinalQuery;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                obj = null;
                objIGenericDAL = null;
            }
        }

        #endregion

    }
}
