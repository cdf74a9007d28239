/*
 * Recomputes stored realisation and cost figures on transaction detail rows, head totals and stock
 * ledger entries by running fixed UPDATE statements through a lazy-loading session.
 * UpdateRelisationValueAndCost reads optional organisation-unit and date-range filters from the
 * criteria and turns them into extra AND clauses. It substitutes those clauses for the
 * :replacecondition placeholder in each statement. Type 0 runs one realisation update; type 1 runs
 * a detail cost update, then a head gross-value update, then a stock ledger update, in that order.
 * The session is committed after the chosen statements run, or rolled back on any exception.
 * ToSafeIdList reparses the organisation-unit ids as integers before they are placed in the SQL.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.MMBLL.MMHead;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using GM = Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using TAA = Evrenia.FrameworkDAL.Poco;
using System.IO.Compression;
namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Returns "Posting Done" only after commit. An unsupported Type, a half-filled date range
        /// or an unparseable filter value ends in rollback and a rethrown exception.
        /// </summary>
        public string UpdateRelisationValueAndCost(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string postmsg="";
        
            GM.IGenericLazyLoadingFrameDAL Session = null;
            GM.CommonFunction.ICommonFunctionFrameDAL CommonFunction = new GM.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                Session = new GM.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
               
                string OUId = "";
                string Period_fromDate = "";
                string Period_ToDate = "";
                // With no criteria no filter clause is built, so the updates cover every document
                // of the listed transaction classes.
                if (CriteriaDTO == null)
                {

                }
                else
                {
                    // Every attribute in every section is checked, and when a field name repeats,
                    // the last value read wins. Names are compared after lower-casing, so "OUID"
                    // and "ouid" both match.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("ouid").ToLower())
                            {
                                OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("periodfromdate"))
                            {
                                // Date fields hold epoch numbers. FromEpoch converts each one to a
                                // DateTime, which is formatted dd-MMM-yyyy for use as a quoted SQL
                                // literal. A value that Convert.ToInt64 cannot parse throws, which
                                // leads to rollback.
                                Period_fromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("periodtodate"))
                            {
                                Period_ToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                        }
                    }
                }
                // A range needs both ends: a single date is rejected, while no dates at all means
                // no date filter.
                if (Period_fromDate=="" && Period_ToDate!="")
                {
                    throw new MethodNotAllowedException("FromDate also to be selected..");
                }
                if (Period_fromDate != "" && Period_ToDate == "")
                {
                    throw new MethodNotAllowedException("ToDate also to be selected..");
                }

                // Stays empty when no filter was given, which leaves the placeholder line blank in
                // the SQL.
                string replacecondition = "";
                // Both branches exclude documents whose TOTALITEMGROSSVALUE is 0, so the
                // head-share division never sees a zero divisor. Here HEADREALISATION is wrapped
                // in ISNULL, so a document without head charges gets a share of 0 instead of null.
                if (Type == 0)
                {
                    #region type=0
                    // Sets ITEMREALISATIONVALUE to ITEMBASIC + ITEMREALISATION +
                    // HEADSHAREREALISATION for detail rows in the one listed transaction class.
                    // ITEMBASIC is GOODQUANTITY * RATE, ITEMREALISATION sums the row's charges
                    // whose INCLUDEINREALISATION is 0, and HEADSHAREREALISATION spreads the
                    // document's charges with detail id -1 by gross value. Example: 10 at rate 5
                    // gives 50, row charges add 5, and head realisation 100 over total gross 400
                    // for item gross 100 gives 25, so the target is 80. A stored 79.5 is within 1
                    // and stays, while 78 is rewritten.
                    postmsg = "UPDATE TMMDETAIL\r\n            SET    ITEMREALISATIONVALUE =ITEMBASIC + ITEMREALISATION + HEADSHAREREALISATION \r\n        FROM   (\r\n               -- DETAIL\r\n               SELECT H.HEADCOST,\r\n                      TH.TOTALITEMGROSSVALUE,\r\n                      A.ITEMGROSSVALUE,\r\n                      MAX(A.ISFREE)                                                           ISFREE,\r\n                      A.DOCUMENTID,\r\n                      TH.DOCUMENTDATE,\r\n                      A.DOCUMENTDETAILID,\r\n                      A.ITEMREALISATIONVALUE,\r\n                      MAX(A.GOODQUANTITY)                                                     QTY,\r\n                      MAX(A.GOODQUANTITY * A.RATE)                                            ITEMBASIC,\r\n                      ITEMPOSTEDCOST,\r\n                      ITEMCOSTVALUE,\r\n                      ITEMNETCOST,\r\n                      SUM(CASE D.INCLUDEINCOST\r\n                            WHEN 0 THEN ISNULL(C.AMOUNTPLUS, 0) - ISNULL(C.AMOUNTMINUS, 0)\r\n                            ELSE 0\r\n                          END)                                                                ITEMCOST,\r\n                      SUM(CASE D.INCLUDEINREALISATION\r\n                            WHEN 0 THEN ISNULL(C.AMOUNTPLUS, 0) - ISNULL(C.AMOUNTMINUS, 0)\r\n                            ELSE 0\r\n                          END)                                                                ITEMREALISATION,\r\n                      ROUND(H.HEADCOST / TH.TOTALITEMGROSSVALUE * A.ITEMGROSSVALUE, 4)        HEADSHARECOST,\r\n                      ROUND(ISNULL(H.HEADREALISATION, 0) / TH.TOTALITEMGROSSVALUE * A.ITEMGROSSVALUE, 4) HEADSHAREREALISATION\r\n                FROM   TMMDETAIL A\r\n                       LEFT OUTER JOIN TMMCHARGES C\r\n                         ON ( A.DOCUMENTDETAILID = C.DOCUMENTDETAILID )\r\n                       LEFT OUTER JOIN MCHARGEDETAIL D\r\n                         ON( C.CHARGEDETAILID = D.CHARGEDETAILID )\r\n                       LEFT OUTER JOIN MCHARGEELEMENT E\r\n                         ON ( D.CHARGEELEMENTID = E.CHARGEELEMENTID )\r\n                       LEFT OUTER JOIN (SELECT A.DOCUMENTID                      DOCUMENTID,\r\n                                               SUM(C.AMOUNTPLUS - C.AMOUNTMINUS) CHARGE,\r\n                                               SUM(CASE D.INCLUDEINCOST\r\n                                                     WHEN 0 THEN C.AMOUNTPLUS - C.AMOUNTMINUS\r\n                                                     ELSE 0\r\n                                                   END)                          HEADCOST,\r\n                                               SUM(CASE D.INCLUDEINREALISATION\r\n                                                     WHEN 0 THEN C.AMOUNTPLUS - C.AMOUNTMINUS\r\n                                                     ELSE 0\r\n                                                   END)                          HEADREALISATION\r\n                                        FROM   TMMHEAD A,\r\n                                               TMMCHARGES C,\r\n                                               MCHARGEDETAIL D\r\n                                        WHERE  A.DOCUMENTID = C.DOCUMENTID\r\n                                               AND C.DOCUMENTDETAILID = -1\r\n                                               AND C.CHARGEDETAILID = D.CHARGEDETAILID\r\n                                               AND ( C.AMOUNTPLUS <> 0\r\n                                                      OR C.AMOUNTMINUS <> 0 )\r\n                                        --   AND A.DOCUMENTID=-1499333432\r\n                                        GROUP  BY A.DOCUMENTID) H\r\n                         ON ( A.DOCUMENTID = H.DOCUMENTID )\r\n                       LEFT OUTER JOIN TMMHEAD TH\r\n                         ON ( A.DOCUMENTID = TH.DOCUMENTID )\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONTYPE T\r\n                         ON ( TH.BIZTRANSACTIONTYPEID = T.BIZTRANSACTIONTYPEID )\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONCLASS CL\r\n                         ON ( T.BIZTRANSACTIONCLASSID = CL.BIZTRANSACTIONCLASSID )\r\n                WHERE  TH.TOTALITEMGROSSVALUE <> 0\r\n                       AND T.BIZTRANSACTIONCLASSID IN ( -1799999904 ) --SALESINV\r\n                       :replacecondition\r\n                GROUP  BY A.DOCUMENTID,\r\n                          A.DOCUMENTDETAILID,\r\n                          H.HEADCOST,\r\n                          H.HEADREALISATION,\r\n                          TH.TOTALITEMGROSSVALUE,\r\n                          A.ITEMGROSSVALUE,\r\n                          A.ITEMREALISATIONVALUE,\r\n                          A.ITEMPOSTEDCOST,\r\n                          ITEMCOSTVALUE,\r\n                          TH.DOCUMENTDATE,\r\n                          ITEMNETCOST,\r\n                          H.HEADCOST,\r\n                          TH.TOTALITEMGROSSVALUE,\r\n                          A.ITEMGROSSVALUE) A\r\n        WHERE  ABS(A.ITEMREALISATIONVALUE - ( ITEMBASIC + ITEMREALISATION + HEADSHAREREALISATION )) >= 1\r\n               AND A.DOCUMENTDETAILID = TMMDETAIL.DOCUMENTDETAILID \r\n";


                    if (OUId != "")
                    {
                        // ToSafeIdList turns "12, 15" into "12,15", which gives " and TH.OUID
                        // IN(12,15)". A non-numeric entry throws before any statement is executed.
                        replacecondition = " and TH.OUID IN(" + ToSafeIdList(OUId) + ")\r\n";
                    }
                    if (Period_fromDate != "" && Period_ToDate != "")
                    {
                        // Appended after the organisation-unit clause so that both filters apply
                        // together. The dates are compared against TH.DOCUMENTDATE and are
                        // inclusive at both ends.
                        replacecondition = replacecondition + " and TH.DOCUMENTDATE>='" + Period_fromDate + "' and TH.DOCUMENTDATE<='" + Period_ToDate + "'";
                    }
                    // Replaces the :replacecondition placeholder with the built clause. Every
                    // statement here aliases the head table as TH, which lets the same clause fit
                    // each of them.
                    postmsg = CommonFunction.ChangedByNamedParam(postmsg, new[] { "replacecondition" }, new[] { replacecondition });
                    // Nothing is committed yet; Session.Commit runs only after the branch finishes
                    // without an exception.
                    Session.ExceuteQuery(postmsg, LoginDTO, null);
                    #endregion
                }
                else if (Type == 1)
                {
                    #region Type=1
                    // The clause is built once and reused by all three statements, so each step
                    // filters on the same organisation units and dates.
                    if (OUId != "")
                    {
                        replacecondition = " and TH.OUID IN(" + ToSafeIdList(OUId) + ")\r\n";
                    }
                    if (Period_fromDate != "" && Period_ToDate != "")
                    {
                        replacecondition = replacecondition + " and TH.DOCUMENTDATE>='" + Period_fromDate + "' and TH.DOCUMENTDATE<='" + Period_ToDate + "'";
                    }

                    // Sets ITEMCOSTVALUE to ITEMBASIC + ITEMCOST + HEADSHARECOST, and sets
                    // ITEMPOSTEDCOST and ITEMNETCOST to that sum divided by QTY. This applies to
                    // documents of the three listed transaction classes. ITEMCOST sums the row's
                    // charges whose INCLUDEINCOST is 0, and HEADSHARECOST spreads HEADCOST by
                    // gross value, with ISNULL giving 0 when there are no head charges. Example:
                    // basic 50, row cost 10 and head share 20 give a cost value of 80, and a
                    // posted cost of 8 for quantity 10. Only rows whose stored cost value differs
                    // at all are updated.
                    postmsg = "UPDATE TMMDETAIL\r\n          SET    ITEMPOSTEDCOST =  ( ITEMBASIC + ITEMCOST + HEADSHARECOST ) / QTY,\r\n                 ITEMNETCOST = ( ITEMBASIC + ITEMCOST + HEADSHARECOST ) / QTY, \r\n                 ITEMCOSTVALUE = (ITEMBASIC + ITEMCOST + HEADSHARECOST)\r\n        FROM   (\r\n               -- DETAIL\r\n               SELECT H.HEADCOST,\r\n                      TH.TOTALITEMGROSSVALUE,\r\n                      A.ITEMGROSSVALUE,\r\n                      MAX(A.ISFREE)                                                           ISFREE,\r\n                      A.DOCUMENTID,\r\n                      TH.DOCUMENTDATE,\r\n                      A.DOCUMENTDETAILID,\r\n                      A.ITEMREALISATIONVALUE,\r\n                      MAX(A.GOODQUANTITY)                                                     QTY,\r\n                      MAX(A.GOODQUANTITY * A.RATE)                                            ITEMBASIC,\r\n                      ITEMPOSTEDCOST,\r\n                      ITEMCOSTVALUE,\r\n                      ITEMNETCOST,\r\n                      SUM(CASE D.INCLUDEINCOST\r\n                            WHEN 0 THEN ISNULL(C.AMOUNTPLUS, 0) - ISNULL(C.AMOUNTMINUS, 0)\r\n                            ELSE 0\r\n                          END)                                                                ITEMCOST,\r\n                      SUM(CASE D.INCLUDEINREALISATION\r\n                            WHEN 0 THEN ISNULL(C.AMOUNTPLUS, 0) - ISNULL(C.AMOUNTMINUS, 0)\r\n                            ELSE 0\r\n                          END)                                                                ITEMREALISATION,\r\n                      ROUND(ISNULL(H.HEADCOST, 0) / TH.TOTALITEMGROSSVALUE * A.ITEMGROSSVALUE, 4)        HEADSHARECOST,\r\n                      ROUND(H.HEADREALISATION / TH.TOTALITEMGROSSVALUE * A.ITEMGROSSVALUE, 4) HEADSHAREREALISATION\r\n                FROM   TMMDETAIL A\r\n                       LEFT OUTER JOIN TMMCHARGES C\r\n                         ON ( A.DOCUMENTDETAILID = C.DOCUMENTDETAILID )\r\n                       LEFT OUTER JOIN MCHARGEDETAIL D\r\n                         ON( C.CHARGEDETAILID = D.CHARGEDETAILID )\r\n                       LEFT OUTER JOIN MCHARGEELEMENT E\r\n                         ON ( D.CHARGEELEMENTID = E.CHARGEELEMENTID )\r\n                       LEFT OUTER JOIN (SELECT A.DOCUMENTID                      DOCUMENTID,\r\n                                               SUM(C.AMOUNTPLUS - C.AMOUNTMINUS) CHARGE,\r\n                                               SUM(CASE D.INCLUDEINCOST\r\n                                                     WHEN 0 THEN C.AMOUNTPLUS - C.AMOUNTMINUS\r\n                                                     ELSE 0\r\n                                                   END)                          HEADCOST,\r\n                                               SUM(CASE D.INCLUDEINREALISATION\r\n                                                     WHEN 0 THEN C.AMOUNTPLUS - C.AMOUNTMINUS\r\n                                                     ELSE 0\r\n                                                   END)                          HEADREALISATION\r\n                                        FROM   TMMHEAD A,\r\n                                               TMMCHARGES C,\r\n                                               MCHARGEDETAIL D\r\n                                        WHERE  A.DOCUMENTID = C.DOCUMENTID\r\n                                               AND C.DOCUMENTDETAILID = -1\r\n                                               AND C.CHARGEDETAILID = D.CHARGEDETAILID\r\n                                               AND ( C.AMOUNTPLUS <> 0\r\n                                                      OR C.AMOUNTMINUS <> 0 )\r\n                                        --   AND A.DOCUMENTID=-1499333432\r\n                                        GROUP  BY A.DOCUMENTID) H\r\n                         ON ( A.DOCUMENTID = H.DOCUMENTID )\r\n                       LEFT OUTER JOIN TMMHEAD TH\r\n                         ON ( A.DOCUMENTID = TH.DOCUMENTID )\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONTYPE T\r\n                         ON ( TH.BIZTRANSACTIONTYPEID = T.BIZTRANSACTIONTYPEID )\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONCLASS CL\r\n                         ON ( T.BIZTRANSACTIONCLASSID = CL.BIZTRANSACTIONCLASSID )\r\n                WHERE  TH.TOTALITEMGROSSVALUE <> 0\r\n                       AND T.BIZTRANSACTIONCLASSID IN ( -1799999918, -1799999912, -1499999974 )\r\n                       :replacecondition\r\n                GROUP  BY A.DOCUMENTID,\r\n                          A.DOCUMENTDETAILID,\r\n                          H.HEADCOST,\r\n                          H.HEADREALISATION,\r\n                          TH.TOTALITEMGROSSVALUE,\r\n                          A.ITEMGROSSVALUE,\r\n                          A.ITEMREALISATIONVALUE,\r\n                          A.ITEMPOSTEDCOST,\r\n                          ITEMCOSTVALUE,\r\n                          TH.DOCUMENTDATE,\r\n                          ITEMNETCOST,\r\n                          H.HEADCOST,\r\n                          TH.TOTALITEMGROSSVALUE,\r\n                          A.ITEMGROSSVALUE) A\r\n        WHERE  ABS(A.ITEMCOSTVALUE - ( A.ITEMBASIC + A.ITEMCOST + A.HEADSHARECOST )) <> 0\r\n               AND A.DOCUMENTDETAILID = TMMDETAIL.DOCUMENTDETAILID\r\n";
                    postmsg = CommonFunction.ChangedByNamedParam(postmsg, new[] { "replacecondition" }, new[] { replacecondition });
                    Session.ExceuteQuery(postmsg, LoginDTO, null);
                    // Resets each head's TOTALITEMGROSSVALUE to the sum of its detail
                    // ITEMGROSSVALUE wherever the two differ; with details of 100 and 300, a
                    // stored 350 becomes 400. This runs after the detail update, so that update
                    // used the total as it was stored before this correction.
                    postmsg = "UPDATE TMMHEAD\r\n        SET    TOTALITEMGROSSVALUE = ITEMGROSSVALUE\r\n        FROM   (SELECT TH.DOCUMENTID,\r\n                       SUM(B.ITEMGROSSVALUE)ITEMGROSSVALUE\r\n                FROM   TMMHEAD TH\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONTYPE T\r\n                         ON ( TH.BIZTRANSACTIONTYPEID = T.BIZTRANSACTIONTYPEID )\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONCLASS CL\r\n                         ON ( T.BIZTRANSACTIONCLASSID = CL.BIZTRANSACTIONCLASSID ),\r\n                       TMMDETAIL B\r\n                WHERE  TH.DOCUMENTID = B.DOCUMENTID\r\n                       AND T.BIZTRANSACTIONCLASSID IN ( -1799999918, -1799999912, -1499999974 )\r\n                -- AND TH.DOCUMENTID=-1499847157\r\n                       :replacecondition\r\n                GROUP  BY TH.DOCUMENTID,\r\n                          TH.TOTALITEMGROSSVALUE\r\n                HAVING TH.TOTALITEMGROSSVALUE <> SUM(B.ITEMGROSSVALUE)) SUB\r\n        WHERE  SUB.DOCUMENTID = TMMHEAD.DOCUMENTID\r\n";
                    postmsg = CommonFunction.ChangedByNamedParam(postmsg, new[] { "replacecondition" }, new[] { replacecondition });
                    Session.ExceuteQuery(postmsg, LoginDTO, null);
                    //note stockledger object id should be mmhead and object detailtypeid should be mmdetail
                    postmsg = "UPDATE TSTOCKLEDGER\r\n         SET    POSTEDCOST = SUB.ITEMPOSTEDCOST,\r\n                POSTEDVALUE = TRANSACTIONACTUALQUANTITY * SUB.ITEMPOSTEDCOST\r\n        FROM   (SELECT B.STOCKLEDGERID,\r\n                       A.ITEMPOSTEDCOST,\r\n                       A.RATE,\r\n                       B.POSTEDCOST\r\n                FROM   TMMDETAIL A,\r\n                       TSTOCKLEDGER B,\r\n                       TMMHEAD TH\r\n                WHERE  A.DOCUMENTDETAILID = B.OBJECTDETAILID\r\n                       AND B.OBJECTDETAILTYPEID=-1899997854--MMDETAIL\r\n                       AND A.DOCUMENTID = B.OBJECTID\r\n                       AND B.OBJECTTYPEID=-1899997952--MMHead    \r\n                       AND A.DOCUMENTID = TH.DOCUMENTID\r\n                       :replacecondition\r\n               --AND STOCKLEDGERNUMBER ='TI78-00055' AND OUID =-1500000000 AND B.ITEMID =-1899993650\r\n               ) SUB\r\n        WHERE  TSTOCKLEDGER.STOCKLEDGERID = SUB.STOCKLEDGERID\r\n";
                    // Copies each detail's ITEMPOSTEDCOST into the ledger rows linked to it by the
                    // object and object-detail id pairs with their fixed type ids. POSTEDVALUE is
                    // set to TRANSACTIONACTUALQUANTITY times that cost, so 10 at 8 gives 80. This
                    // step follows the first so that it reads the recomputed costs. It has no
                    // transaction-class condition, so the only filter is the clause on TH.
                    postmsg = CommonFunction.ChangedByNamedParam(postmsg, new[] { "replacecondition" }, new[] { replacecondition });
                    Session.ExceuteQuery(postmsg, LoginDTO, null);
                    #endregion
                }
                else
                {
                    // Only 0 and 1 are handled, and any other value throws before a statement
                    // runs.
                    throw new MethodNotAllowedException("Type not supported");
                }
                // Reached only when every statement of the chosen branch ran without an exception.
                Session.Commit();
                return "Posting Done";
            }
            catch (Exception ex)
            {
                // Session is still null only if its constructor threw, in which case there is
                // nothing to roll back.
                if (Session != null)
                {
                    Session.Rollback();
                }
                throw ex;
            }

            finally
            {
                postmsg = "";
                Session= null;
                CommonFunction = null;
            }

        }

        /// <summary>
        /// Splits on commas, trims each entry, parses it as Int64 and rejoins the results with
        /// commas, so only integer text reaches the IN list: " 7, 007" becomes "7,7". An empty
        /// entry, as in "12,,15", or any non-numeric text makes Convert.ToInt64 throw
        /// FormatException, and the whole update then rolls back.
        /// </summary>
        private static string ToSafeIdList(string IdList)
        {
            return string.Join(",", IdList.Split(',').Select(Id => Convert.ToInt64(Id.Trim()).ToString()));
        }


    }
}
