/*
 * Rebuilds the stock ledger for the login's working OU, optionally narrowed to one item and to a
 * date window given as epoch values, where zero leaves that bound open. With the ledger's delete
 * trigger switched off, it deletes the matching TSTOCKLEDGER rows through HQL. It then re-inserts
 * rows with raw SQL from inventory documents (input, output, BOM, WIP, movement-type and store
 * transfers) and from production outputs and consumed items, and commits that set with one call.
 * After switching the trigger back on, it replays batch saving for packings and processing
 * productions, then runs four UPDATEs that normalise quantity-adjustment and value-adjustment
 * rows. On any failure it rolls back the current unit, tries to re-enable the trigger and
 * rethrows.
 */
#region Using
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
#endregion

namespace Evrenia.MMBLL.Stock
{
    using Packing = TalraVia.Poco.Packing;
    using ProcessingProduction = TalraVia.Poco.ProcessingProduction;
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
        /// <summary>
        /// ItemId 0 means every item, and FromDate or ToDate 0 leaves that side of the window open.
        /// Each step below adds its item and date clauses only for nonzero values, so the three
        /// arguments shape the delete and every insert in the same way. LoginDTO supplies WorkOUId,
        /// which confines the delete, the inserts and the batch phase to one OU, and it is passed
        /// on to every data call. The catch always rethrows, so a caller sees either true or an
        /// exception, never false.
        /// </summary>
        public Boolean StockLedegrFreshPosting(int ItemId,long FromDate, long ToDate, LoginDTO LoginDTO)
        {
            // Provides the two helpers used throughout: FromEpoch for the date bounds, and
            // ChangedByNamedParam, which returns each query text with its :name placeholders
            // filled from a pair of parallel key and value arrays.
            var CommonFunDAL = new CommonFunctionFrameDAL();
            // Declared null outside the try so the catch can tell whether any unit was opened. It
            // is replaced by a fresh instance many times below, and the catch rolls back only the
            // instance it holds when the failure happens, not the ones already committed.
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            // A separate connection object used only for the trigger statements, so switching the
            // trigger off and on never goes through the GenericDAL units that carry the ledger
            // writes.
            var con = new ApplicationConnection();
            IStockLib StockLib;
            AutoNumberDTO AutoNumberDTO;
            // Becomes true only after the last adjustment update has committed; every earlier exit
            // goes through the rethrowing catch.
            bool Status = false;
            try
            {
                // Used only in the batch phase after the ledger rows are rebuilt, where
                // StockBatchSave is called once per packing and once per processing production.
                StockLib = new StockLib();
                AutoNumberDTO = new AutoNumberDTO();

                // The trigger on TSTOCKLEDGER is disabled before the bulk delete so that it does
                // not fire for the removed rows. Any error from this statement is swallowed, so
                // the rebuild still goes ahead when the trigger could not be disabled, for example
                // when it does not exist.
                try
                {
                    //Trigger Disable
                    con.Executequery("DISABLE TRIGGER TRGDELTSTOCKLEDGER ON TSTOCKLEDGER", LoginDTO);
                }
                catch (Exception)
                {

                }

                // This one unit carries the HQL delete and every raw SQL insert up to the first
                // Commit. If any of them throws, control goes to the catch, which calls Rollback
                // on this same instance because it is still the one held in GenericDAL.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                var FromDateConverted = "";
                var ToDateConverted = "";
                FromDateConverted = "";
                ToDateConverted = "";

                // FromEpoch turns the epoch value into a date, written as yyyy/MM/dd text because
                // it is later placed inside quoted placeholders in the query text. A zero bound
                // becomes "0", but every date clause is added only for a nonzero bound, so that
                // "0" never ends up in a condition.
                if (FromDate != 0) { FromDateConverted = CommonFunDAL.FromEpoch(FromDate).ToString("yyyy/MM/dd"); } else { FromDateConverted = "0"; }
                if (ToDate != 0) { ToDateConverted = CommonFunDAL.FromEpoch(ToDate).ToString("yyyy/MM/dd"); } else { ToDateConverted = "0"; }


                var executeeqlquery = "";
                // Keys and values pair by position: ouid takes WorkOUId, itemid takes ItemId, and
                // fromdate and todate take the converted date text. Which of these placeholders
                // actually appear in the delete is decided by the three ifs below.
                var ExecuteeqlqueryKey = new string[] { "ouid", "itemid", "fromdate", "todate" };
                var ExecuteeqlqueryValues = new object[] { LoginDTO.WorkOUId,ItemId,FromDateConverted, ToDateConverted };
                // The delete always limits itself to the working OU and never removes the ledger
                // row whose Id is -1. It names the mapped StockLedger entity and its properties,
                // so it is HQL, unlike the table-level SQL inserts that follow.
                executeeqlquery = "Delete from StockLedger stockledger where " +
                 " stockledger.Id<>-1 and stockledger.OU.Id=:ouid  ";
               
                // Each optional filter is appended only for a nonzero argument. With ItemId 12,
                // FromDate 0 and a nonzero ToDate, the query gains the item clause and only the
                // upper date clause, so every ledger row of item 12 in the OU dated up to ToDate
                // is removed. The date placeholders sit inside quotes, so the filled value is
                // compared as date text.
                if (ItemId != 0) { executeeqlquery = executeeqlquery + " and stockledger.Item.Id=:itemid "; }
                if (FromDate != 0) { executeeqlquery = executeeqlquery + " and stockledger.StockLedgerDate>=':fromdate'  "; }
                if (ToDate != 0) { executeeqlquery = executeeqlquery + " and stockledger.StockLedgerDate<=':todate'  "; }

                // ExceuteHqlQuery receives only this returned string, so the values reach the
                // database as part of the query text itself and are not bound as separate
                // parameters.
                executeeqlquery = CommonFunDAL.ChangedByNamedParam(executeeqlquery, ExecuteeqlqueryKey, ExecuteeqlqueryValues);

                // Rows outside the OU, item or date window stay untouched. Each insert below
                // filters on the same OU and item and on the source date it writes into
                // STOCKLEDGERDATE, so the re-inserted rows fall into the window that was just
                // cleared.
                GenericDAL.ExceuteHqlQuery(executeeqlquery, LoginDTO);

                var replacecondition = "";
                #region Purchase/Sales/Return/Adj. Document

                // Shared condition text for the six document inserts, placed where each query
                // holds :replacecondition. It always restricts head.ouid to the working OU. Each
                // piece ends in a line break, keeping the added clauses apart from the query text
                // that follows the placeholder.
                replacecondition = replacecondition + " and head.ouid=" + LoginDTO.WorkOUId.ToString() + "\r\n";

                //item  
                if (ItemId == 0) { replacecondition = replacecondition; } else { replacecondition = replacecondition + "and dtl.itemid=" + ItemId.ToString() + "\r\n"; }

                // Worked example with WorkOUId 5, ItemId 12, a nonzero FromDate and ToDate 0: the
                // condition becomes "and head.ouid=5", then "and dtl.itemid=12", then "and
                // Head.DocumentDate>=':fromdate'", each on its own line. The lower bound uses
                // head.DocumentDate, the same column each document insert copies into
                // STOCKLEDGERDATE.
                if (FromDate == 0) { } else { replacecondition = replacecondition + "and Head.DocumentDate>=':fromdate'   \r\n"; }
                if (ToDate == 0) { } else { replacecondition = replacecondition + "and Head.DocumentDate<=':todate'   \r\n"; }

                // --Input
                var Query = " INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                           "Select\r\n " +
                           "  isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                           "  head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                           "  head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                           "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                           "head.OUID as  OUID, \r\n" +
                           "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                            //Inventory Document Type
                           "-1899997952 as OBJECTTYPEID, \r\n" +
                           "head.Documentid as  OBJECTID , \r\n" +
                           "0  as LOCATIONTYPE , \r\n" +
                           "head.AllocationId as ALLOCATIONID , \r\n" +
                           "dtl.storeid as  STOREID , \r\n" +
                           "-1 as WORKCENTERID, \r\n" +
                           "-1  as PARTYBRANCHID, \r\n" +
                           "dtl.ItemId as  ITEMID , \r\n" +
                           "dtl.SKUID  as SKUId , \r\n" +
                           "0    as STOCKPOSTTYPE, \r\n" +
                           "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                           "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                           "1 as CONVERSIONFACTOR, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                           "0  as PACKQUANTITY, \r\n" +
                           "-1  as PACKID , \r\n" +
                           "0  as WEIGHT, \r\n" +
                           "head.CURRENCYID as CURRENCYID, \r\n" +
                           "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                           "Dtl.RATE as RATE, \r\n" +
                           "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                           "dtl.ITEMNETCOST as COST,\r\n" +
                           "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                           "(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE,\r\n" +
                           "dtl.GOODQUANTITY as GOODQUANTITY,\r\n" +
                           "dtl.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                           "dtl.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                           "dtl.OTHERQUANTITY as OTHERQUANTITY, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                           "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                           "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n "+
                           ",-1899997854  as OBJECTDETAILTYPEID\r\n"+
                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n"+
                            ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n"+
                           ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                            "dtl.REVENUE as REVENUE\r\n" +
                           "from \r\n" +
                           "TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                           "where 1=1\r\n" +
                           "and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                           "and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                           "and "+ 
                           " biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID    " +
                           "and "+
                           "("+
                           "((class.INPUTPOSTTYPE=0)   and   dtl.STOCKPOSTTYPE  in (1))--iNPUT\r\n" +
                           "or ((class.OUTPUTPOSTTYPE=0)        and   dtl.STOCKPOSTTYPE  in (2) )--OUTPUT \r\n" +
                           "or ((class.WASTEPOSTTYPE=0)        and   dtl.STOCKPOSTTYPE  in (3) )--wASTE \r\n" +
                           "or ((class.stockposttype = 3)      and   biztype.TRANSFERSTOCKPOSTTYPE in (0, 2)) )"+
                           " AND CLASS.stockposttype NOT IN (2)  \r\n "+
                           ":replacecondition \r\n" +
                          "and   head.STOCKPOSTING =0 \r\n" +
                           "and biztype.ISMOVEMENTTYPE=0  " +
                           "and dtl.STOCKPOSTTYPE  in (1,2,3)--input,output,waste \r\n";

                // One key array and one value array serve all six document inserts below, so the
                // condition built above is applied to each of them in exactly the same way.
                var replacekeyvalues = new[] { "replacecondition"
                                              ,"autoid","fromdate", "todate" };
                // The values line up with the keys by position. The condition text carries its own
                // :fromdate and :todate placeholders, which is why the converted dates are passed
                // along with it rather than only the condition.
                var replacevalues = new object[] { replacecondition
                                           ,AutoNumberDTO.StartNumber-1, FromDateConverted, ToDateConverted };
                // INSERT ... SELECT fills columns by position, not by alias, so the select list
                // must stay in the same order as the 45-name column list. For example, the second
                // expression aliased TRANSACTIONQUANTITY is the one stored in QUANTITY.
                // POSTEDVALUE is posted cost times good quantity, so 2.5 × 40 gives 100.
                Query = CommonFunDAL.ChangedByNamedParam(Query, replacekeyvalues, replacevalues);

                // Inserts one ledger row with STOCKPOSTTYPE 0 per TMMDETAIL line whose document
                // has STOCKPOSTING 0 and whose transaction type has ISMOVEMENTTYPE 0. A line
                // qualifies when its post type 1, 2 or 3 meets a class INPUTPOSTTYPE,
                // OUTPUTPOSTTYPE or WASTEPOSTTYPE equal to 0, or when the class stockposttype is 3
                // and the type's TRANSFERSTOCKPOSTTYPE is 0 or 2. Classes with stockposttype 2 are
                // excluded. An input line under INPUTPOSTTYPE 0 lands here, while the same line
                // under INPUTPOSTTYPE 1 is taken by the next insert.
                GenericDAL.ExceuteQuery(Query, LoginDTO);
                // --Output
                var InsertQuery = "INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                           "Select\r\n " +
                           " isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER,\r\n" +
                           " head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                           " head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                           "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                           "head.OUID as  OUID, \r\n" +
                           "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                            //Inventory Document Type
                           "-1899997952 as OBJECTTYPEID, \r\n" +
                           "head.Documentid as  OBJECTID , \r\n" +
                           "0  as LOCATIONTYPE , \r\n" +
                           "head.AllocationId as ALLOCATIONID , \r\n" +
                           "dtl.storeid as  STOREID , \r\n" +
                           "-1 as WORKCENTERID, \r\n" +
                           "-1  as PARTYBRANCHID, \r\n" +
                           "dtl.ItemId as  ITEMID , \r\n" +
                           "dtl.SKUID  as SKUId , \r\n" +
                           "1    as STOCKPOSTTYPE, \r\n" +
                           "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                           "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                           "1 as CONVERSIONFACTOR, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                           "0  as PACKQUANTITY, \r\n" +
                           "-1  as PACKID , \r\n" +
                           "0  as WEIGHT, \r\n" +
                           "head.CURRENCYID as CURRENCYID, \r\n" +
                           "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                           "Dtl.RATE as RATE, \r\n" +
                           "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                           "dtl.ITEMNETCOST as COST,\r\n" +
                           "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                           "(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE,\r\n" +
                           "dtl.GOODQUANTITY as GOODQUANTITY,\r\n" +
                           "dtl.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                           "dtl.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                           "dtl.OTHERQUANTITY as OTHERQUANTITY, \r\n" +
                           "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                           "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                           "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n " +
                           ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                            ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                           ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                            "dtl.REVENUE as REVENUE\r\n" +
                           "      from \r\n" +
                           "   TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                           "   where 1=1\r\n" +
                           "   and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                           "   and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                           "   and " +
                           "  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID    " +
                           "   and  "+ 
                           "(" +
                           "  ((class.INPUTPOSTTYPE=1)   and   dtl.STOCKPOSTTYPE  in (1))--iNPUT\r\n" +
                           "   or ((class.OUTPUTPOSTTYPE=1)       and   dtl.STOCKPOSTTYPE  in (2)) --OUTPUT \r\n" +
                           "   or ((class.WASTEPOSTTYPE=1)        and   dtl.STOCKPOSTTYPE  in (3)) --wASTE \r\n" +
                           "   or ((class.stockposttype = 3)      and   biztype.TRANSFERSTOCKPOSTTYPE in (1, 2)) )" +
                           "  "+
                           "   AND CLASS.stockposttype NOT IN (2)  " +
                           "   "+"" +
                           "   :replacecondition \r\n" +
                           "   and   head.STOCKPOSTING =0 \r\n" +
                           "   and biztype.ISMOVEMENTTYPE=0  " +
                           "   and dtl.STOCKPOSTTYPE  in (1,2,3) --input,output,waste \r\n";

                // Reuses the key and value arrays from the input insert, so this query sees
                // exactly the same OU, item and date condition.
                InsertQuery = CommonFunDAL.ChangedByNamedParam(InsertQuery, replacekeyvalues, replacevalues);

                // Mirrors the previous insert but matches class flags equal to 1 and writes
                // STOCKPOSTTYPE 1. The transfer branch takes TRANSFERSTOCKPOSTTYPE 1 or 2, so a
                // line under a transfer-class type with value 2 gets a type 0 row from the
                // previous insert and a type 1 row here. Value 0 gives only the first row and
                // value 1 only this one, which together yield both sides of such a movement.
                GenericDAL.ExceuteQuery(InsertQuery, LoginDTO);
                // --BOM
                var NewReplacedValues = "INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                              "Select\r\n " +
                              "isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                              "head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                              "head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                              "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                              "head.OUID as  OUID, \r\n" +
                              "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                               //Inventory Document Type
                              "-1899997952 as OBJECTTYPEID, \r\n" +
                              "head.Documentid as  OBJECTID , \r\n" +
                              "0  as LOCATIONTYPE , \r\n" +
                              "head.AllocationId as ALLOCATIONID , \r\n" +
                              "dtl.storeid as  STOREID , \r\n" +
                              "-1 as WORKCENTERID, \r\n" +
                              "-1  as PARTYBRANCHID, \r\n" +
                              "dtl.ItemId as  ITEMID , \r\n" +
                              "dtl.SKUID  as SKUId , \r\n" +
                              "2    as STOCKPOSTTYPE, \r\n" +
                              "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                              "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                              "1 as CONVERSIONFACTOR, \r\n" +
                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                              "0  as PACKQUANTITY, \r\n" +
                              "-1  as PACKID , \r\n" +
                              "0  as WEIGHT, \r\n" +
                              "head.CURRENCYID as CURRENCYID, \r\n" +
                              "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                              "Dtl.RATE as RATE, \r\n" +
                              "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                              "dtl.ITEMNETCOST as COST,\r\n" +
                              "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                              "sum(dtlinput.itempostedcost * dtlinput.goodquantity)as POSTEDVALUE,\r\n" +
                              "dtl.GOODQUANTITY as GOODQUANTITY,\r\n" +
                              "dtl.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                              "dtl.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                              "dtl.OTHERQUANTITY as OTHERQUANTITY, \r\n" +
                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                              "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                              "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n " +
                              ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                             ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                               ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                            "dtl.REVENUE as REVENUE\r\n\r\n" +
                              "from\r\n" +
                              "   TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class,\r\n" +
                              "   TMMDETAIL dtlinput\r\n" +
                              "   where 1=1\r\n" +
                              "   and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                              "   and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                              "   and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  \r\n" +
                              "   and ( class.wipposttype    = 0  and class.ISWIPPOSTING     = 0            \r\n" +
                              "   and biztype.ISSUETYPE in (0,1)) --PRODUCTION, CAPITAL\r\n" +
                              "   and dtl.STOCKPOSTTYPE in (2)   --output item\r\n" +
                              "   and head.documentid=dtlinput.documentid\r\n" +
                              "   and dtlinput.STOCKPOSTTYPE in (1)  --input item\r\n" +
                               "   :replacecondition \r\n" +
                              "   and   head.STOCKPOSTING =0 \r\n" +
                              "   and    dtl.STOCKPOSTTYPE  in (1,2,3)\r\n " +
                              "   group by\r\n " +
                              "   head.documentid, head.DocumentNumber ,   head.DocumentDate  ,   head.REFERENCENUMBER, head.REFERENCEDATE , head.OUID,\r\n " +
                              "  head.BIZTRANSACTIONTYPEID,head.Documentid,head.AllocationId ,dtl.storeid , dtl.ItemId  ,dtl.SKUID  ,     \r\n" +
                              "  dtl.TRANSACTIONACTUALQUANTITY ,   dtl.TRANSACTIONRATEUOMID,   dtl.TRANSACTIONACTUALQUANTITY ,  \r\n" +
                              "  head.CURRENCYID , Dtl.RATECONVERSION, Dtl.RATE ,dtl.TRANSACTIONRATEUOMID, dtl.ITEMNETCOST, dtl.ITEMPOSTEDCOST ,\r\n" +
                              "  dtl.GOODQUANTITY,   dtl.REJECTEDQUANTITY ,   dtl.REWORKQUANTITY,   dtl.OTHERQUANTITY ,   dtl.TRANSACTIONACTUALQUANTITY ,\r\n " +
                              "  dtl.ACTUALQUANTITY ,   dtl.TRANSACTIONUOMID,dtl.DOCUMENTDETAILID,dtl.DELIVERYTYPE,dtl.MATERIALCOST,dtl.PROCESSCOST,dtl.CHARGESCOST,dtl.REVENUE\r\n";


                // Same substitution as before. In this query the condition's dtl alias is the
                // output line, not dtlinput, so an item filter selects documents by their output
                // item, and the input lines that are summed may be any item.
                NewReplacedValues = CommonFunDAL.ChangedByNamedParam(NewReplacedValues, replacekeyvalues, replacevalues);

                // For production or capital issue types (ISSUETYPE 0 or 1) whose class has
                // wipposttype 0 and ISWIPPOSTING 0, each output line (post type 2) is joined to
                // every input line (post type 1) of the same document and written with
                // STOCKPOSTTYPE 2. POSTEDVALUE is the sum of the inputs' posted cost times good
                // quantity: inputs of 10 × 3 and 4 × 5 give 50. A document without any input line
                // produces no row here.
                GenericDAL.ExceuteQuery(NewReplacedValues, LoginDTO);
                // --WIP
                var WIPQuery = "INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                          "Select\r\n " +
                          "isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                          "head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                          "head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                          "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                          "head.OUID as  OUID, \r\n" +
                          "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                           //Inventory Document Type
                          "-1899997952 as OBJECTTYPEID, \r\n" +
                          "head.Documentid as  OBJECTID , \r\n" +
                          "0  as LOCATIONTYPE , \r\n" +
                          "head.AllocationId as ALLOCATIONID , \r\n" +
                          "dtl.storeid as  STOREID , \r\n" +
                          "-1 as WORKCENTERID, \r\n" +
                          "-1  as PARTYBRANCHID, \r\n" +
                          "dtl.ItemId as  ITEMID , \r\n" +
                          "dtl.SKUID  as SKUId , \r\n" +
                          "3    as STOCKPOSTTYPE, \r\n" +
                          "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                          "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                          "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                          "1 as CONVERSIONFACTOR, \r\n" +
                          "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                          "0  as PACKQUANTITY, \r\n" +
                          "-1  as PACKID , \r\n" +
                          "0  as WEIGHT, \r\n" +
                          "head.CURRENCYID as CURRENCYID, \r\n" +
                          "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                          "Dtl.RATE as RATE, \r\n" +
                          "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                          "dtl.ITEMNETCOST as COST,\r\n" +
                          "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                          "sum(dtlinput.itempostedcost * dtlinput.goodquantity)as POSTEDVALUE,\r\n" +
                          "dtl.GOODQUANTITY as GOODQUANTITY,\r\n" +
                          "dtl.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                          "dtl.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                          "dtl.OTHERQUANTITY as OTHERQUANTITY, \r\n" +
                          "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                          "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                          "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n " +
                           ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                             ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                            ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                            "dtl.REVENUE as REVENUE\r\n" +
                          "from\r\n" +
                          "   TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class,\r\n" +
                          "   TMMDETAIL dtlinput\r\n" +
                          "   where 1=1\r\n" +
                          "   and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                          "   and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                          "   and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  \r\n" +
                          "   and ( class.wipposttype    = 1  and class.ISWIPPOSTING = 0          \r\n" +
                          "   and biztype.ISSUETYPE in (0,1)) --PRODUCTION, CAPITAL\r\n" +
                          "   and dtl.STOCKPOSTTYPE in (2)   --output item\r\n" +
                          "   and head.documentid=dtlinput.documentid\r\n" +
                          "   and dtlinput.STOCKPOSTTYPE in (1)  --input item\r\n" +
                          "   :replacecondition \r\n" +
                          "   and head.STOCKPOSTING =0\r\n" +
                          "   and dtl.STOCKPOSTTYPE  in (1,2,3)\r\n" +
                          "group by\r\n " +
                          "head.documentid, head.DocumentNumber ,   head.DocumentDate  ,   head.REFERENCENUMBER, head.REFERENCEDATE , head.OUID,\r\n" +
                          "head.BIZTRANSACTIONTYPEID,head.Documentid,head.AllocationId ,dtl.storeid , dtl.ItemId  ,dtl.SKUID  , \r\n" +
                          "dtl.TRANSACTIONACTUALQUANTITY ,   dtl.TRANSACTIONRATEUOMID,   dtl.TRANSACTIONACTUALQUANTITY ,  \r\n" +
                          "head.CURRENCYID , Dtl.RATECONVERSION, Dtl.RATE ,dtl.TRANSACTIONRATEUOMID, dtl.ITEMNETCOST, dtl.ITEMPOSTEDCOST ,\r\n" +
                          "dtl.GOODQUANTITY,   dtl.REJECTEDQUANTITY ,   dtl.REWORKQUANTITY,   dtl.OTHERQUANTITY ,   dtl.TRANSACTIONACTUALQUANTITY ,\r\n " +
                          "dtl.ACTUALQUANTITY ,   dtl.TRANSACTIONUOMID,dtl.DOCUMENTDETAILID,dtl.DELIVERYTYPE,dtl.MATERIALCOST,dtl.PROCESSCOST,dtl.CHARGESCOST,dtl.REVENUE\r\n";

                // Fills the WIP query with the same condition text; as in the previous insert,
                // dtl.itemid in that text filters on the output item and not on the input lines
                // being summed.
                WIPQuery = CommonFunDAL.ChangedByNamedParam(WIPQuery, replacekeyvalues, replacevalues);

                // Mirrors the previous insert for classes with wipposttype 1, still with
                // ISWIPPOSTING 0 and ISSUETYPE 0 or 1, writing STOCKPOSTTYPE 3 instead of 2. The
                // grouping includes DOCUMENTDETAILID, so each output line yields one row. Every
                // output line of a document carries the full input total: two output lines against
                // inputs worth 50 give two rows of POSTEDVALUE 50.
                GenericDAL.ExceuteQuery(WIPQuery, LoginDTO);
                // --Movement Type
                var EmpMgtQuery = "INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                               "Select\r\n " +
                               "isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                               "head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                               "head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                               "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                               "head.OUID as  OUID, \r\n" +
                               "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                                //Inventory Document Type
                               "-1899997952 as OBJECTTYPEID, \r\n" +
                               "head.Documentid as  OBJECTID , \r\n" +
                               "0  as LOCATIONTYPE , \r\n" +
                               "head.AllocationId as ALLOCATIONID , \r\n" +
                               "dtl.storeid as  STOREID , \r\n" +
                               "-1 as WORKCENTERID, \r\n" +
                               "-1  as PARTYBRANCHID, \r\n" +
                               "dtl.ItemId as  ITEMID , \r\n" +
                               "dtl.SKUID  as SKUId , \r\n" +
                               "class.stockposttype    as STOCKPOSTTYPE, \r\n" +
                               "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                               "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                               "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                               "1 as CONVERSIONFACTOR, \r\n" +
                               "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                               "0  as PACKQUANTITY, \r\n" +
                               "-1  as PACKID , \r\n" +
                               "0  as WEIGHT, \r\n" +
                               "head.CURRENCYID as CURRENCYID, \r\n" +
                               "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                               "Dtl.RATE as RATE, \r\n" +
                               "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                               "dtl.ITEMNETCOST as COST,\r\n" +
                               "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                               "(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE,\r\n" +
                               "dtl.GOODQUANTITY as GOODQUANTITY,\r\n" +
                               "dtl.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                               "dtl.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                               "dtl.OTHERQUANTITY as OTHERQUANTITY, \r\n" +
                               "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                               "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                               "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n" +
                               ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                                ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                                 ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                               ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                                "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                                "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                                "dtl.REVENUE as REVENUE\r\n" +
                               "  from \r\n" +
                               "     TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                               "     where 1=1\r\n" +
                               "     and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                               "     and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                               "     and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID        \r\n" +
                               "     :replacecondition \r\n" +
                                "    and   head.STOCKPOSTING =0 \r\n" +
                                "    and biztype.ISMOVEMENTTYPE=1  \r\n" +
                               "   AND CLASS.stockposttype NOT IN (2)  \r\n" +
                               "    and dtl.STOCKPOSTTYPE  in (1,2,3) \r\n";

                // The movement-type insert takes the same condition, so its rows fall inside the
                // OU, item and date window cleared by the delete.
                EmpMgtQuery = CommonFunDAL.ChangedByNamedParam(EmpMgtQuery, replacekeyvalues, replacevalues);

                // Covers the transaction types that the first two inserts skip, those with
                // ISMOVEMENTTYPE 1. Instead of choosing 0 or 1 per line from class flags, it
                // copies class.stockposttype straight into the ledger's STOCKPOSTTYPE, so every
                // line of such a document is posted in the same direction. Classes with
                // stockposttype 2 are still left out, and the value is posted cost times good
                // quantity as in the first two inserts.
                GenericDAL.ExceuteQuery(EmpMgtQuery, LoginDTO);
                //Material Movement And Stock Transfer Issue Stock 
                var IssueStock = "" +
                                "INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,\r\n                        ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,\r\n                        CONVERSIONFACTOR,QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,\r\n                        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,\r\n                        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE)\r\n\r\n" +
                                "select *\r\n " +
                                " from\r\n " +
                                " (Select\r\n " +
                                              "isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                                              "head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                                              "head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                                              "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                                              "head.OUID as  OUID, \r\n" +
                                              "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                                               //Inventory Document Type
                                              "-1899997952 as OBJECTTYPEID, \r\n" +
                                              "head.Documentid as  OBJECTID , \r\n" +
                                              "0  as LOCATIONTYPE , \r\n" +
                                              "head.AllocationId as ALLOCATIONID , \r\n" +
                                              "head.TOSTOREID as  STOREID , \r\n" +
                                              "-1 as WORKCENTERID, \r\n" +
                                              "-1  as PARTYBRANCHID, \r\n" +
                                              "dtl.ItemId as  ITEMID , \r\n" +
                                              "dtl.SKUID  as SKUId , \r\n" +
                                              "0    as STOCKPOSTTYPE,--To Store will be added \r\n" +
                                              "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                                              "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                                              "1 as CONVERSIONFACTOR, \r\n" +
                                              "dtl.TRANSACTIONACTUALQUANTITY as QUANTITY, \r\n" +
                                              "0  as PACKQUANTITY, \r\n" +
                                              "-1  as PACKID , \r\n" +
                                              "0  as WEIGHT, \r\n" +
                                              "head.CURRENCYID as CURRENCYID, \r\n" +
                                              "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                                              "Dtl.RATE as RATE, \r\n" +
                                              "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                                              "dtl.ITEMNETCOST as COST,\r\n" +
                                              "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                                              "(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE, \r\n" +
                            "                   isnull(case when head.TOQUALITYTYPE=0 then  dtl.GOODQUANTITY else 0 end,0)   as GOODQUANTITY,\r\n" +
                            "                   isnull(case when head.TOQUALITYTYPE=1 then  dtl.GOODQUANTITY else 0 end,0)   as REJECTEDQUANTITY,\r\n" +
                            "                   isnull(case when head.TOQUALITYTYPE=2 then  dtl.GOODQUANTITY else 0 end,0)   as REWORKQUANTITY,\r\n" +
                            "                   isnull(case when head.TOQUALITYTYPE=3 then  dtl.GOODQUANTITY else 0 end,0)   as OTHERQUANTITY,\r\n" +
                                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                                              "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                                              "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n" +
                                              ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                                            ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                                              ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                                            "dtl.REVENUE as REVENUE\r\n " +
                                                  "    from\r\n " +
                                                "TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                                                "where 1=1\r\n" +
                                                "and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                                                "and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                                                "and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID   \r\n" +
                                                ":replacecondition\r\n" +
                                                "and   head.STOCKPOSTING =0\r\n" +
                                                "AND CLASS.stockposttype  IN (3,4) and CLASS.biztransactionclassid in(-1399999870,-1799999913)--Material Movement,Stock Transfer\r\n " +
                                                "and head.TOSTOREID<>-1\r\n" +
                                                "" +
                                " UNION ALL " +
                                "Select\r\n " +
                                              "isnull(head.DocumentNumber,'') as   STOCKLEDGERNUMBER, \r\n" +
                                              "head.DocumentDate  as     STOCKLEDGERDATE ,\r\n" +
                                              "head.REFERENCENUMBER  as REFERENCENUMBER, \r\n" +
                                              "head.REFERENCEDATE  as REFERENCEDATE , \r\n" +
                                              "head.OUID as  OUID, \r\n" +
                                              "head.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID, \r\n" +
                                               //Inventory Document Type
                                              "-1899997952 as OBJECTTYPEID, \r\n" +
                                              "head.Documentid as  OBJECTID , \r\n" +
                                              "0  as LOCATIONTYPE , \r\n" +
                                              "head.AllocationId as ALLOCATIONID , \r\n" +
                                              "head.FROMSTOREID as  STOREID , \r\n" +
                                              "-1 as WORKCENTERID, \r\n" +
                                              "-1  as PARTYBRANCHID, \r\n" +
                                              "dtl.ItemId as  ITEMID , \r\n" +
                                              "dtl.SKUID  as SKUId , \r\n" +
                                              "1    as STOCKPOSTTYPE,--From Store will be reduces \r\n" +
                                              "0  as MATERIALOWNERSHIPTYPE, \r\n" +
                                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONQUANTITY, \r\n" +
                                              "dtl.TRANSACTIONUOMID as UOMId , \r\n" +
                                              "1 as CONVERSIONFACTOR, \r\n" +
                                              "dtl.TRANSACTIONACTUALQUANTITY as QUANTITY, \r\n" +
                                              "0  as PACKQUANTITY, \r\n" +
                                              "-1  as PACKID , \r\n" +
                                              "0  as WEIGHT, \r\n" +
                                              "head.CURRENCYID as CURRENCYID, \r\n" +
                                              "Dtl.RATECONVERSION as  RATECONVERSIONFACTOR, \r\n" +
                                              "Dtl.RATE as RATE, \r\n" +
                                              "dtl.TRANSACTIONRATEUOMID as RATEPERUOMID,\r\n" +
                                              "dtl.ITEMNETCOST as COST,\r\n" +
                                              "dtl.ITEMPOSTEDCOST as POSTEDCOST, \r\n" +
                                              "(dtl.ITEMPOSTEDCOST*dtl.GOODQUANTITY)as POSTEDVALUE, \r\n" +

                            "                   isnull(case when head.FROMQUALITYTYPE=0 then  dtl.GOODQUANTITY else 0 end,0)   as GOODQUANTITY,\r\n" +
                            "                   isnull(case when head.FROMQUALITYTYPE=1 then  dtl.GOODQUANTITY else 0 end,0)  as REJECTEDQUANTITY,\r\n" +
                            "                   isnull(case when head.FROMQUALITYTYPE=2 then  dtl.GOODQUANTITY else 0 end,0) as REWORKQUANTITY,\r\n" +
                            "                   isnull(case when head.FROMQUALITYTYPE=3 then  dtl.GOODQUANTITY else 0 end,0)  as OTHERQUANTITY,"+
                            "                  " +
                                              "dtl.TRANSACTIONACTUALQUANTITY as TRANSACTIONACTUALQUANTITY, \r\n" +
                                              "dtl.ACTUALQUANTITY as ACTUALQUANTITY, \r\n" +
                                              "dtl.TRANSACTIONUOMID as TRANSACTIONUOMID \r\n" +
                                              ",-1899997854  as OBJECTDETAILTYPEID\r\n" +
                                            ",dtl.DOCUMENTDETAILID as OBJECTDETAILID \r\n" +
                                            ",dtl.DELIVERYTYPE as DELIVERYTYPE \r\n" +
                                              ",dtl.MATERIALCOST as MATERIALCOST,\r\n" +
                                            "dtl.PROCESSCOST as PROCESSCOST,\r\n" +
                                            "dtl.CHARGESCOST as CHARGESCOST,\r\n" +
                                            "dtl.REVENUE as REVENUE\r\n " +
                                                  "    from\r\n " +
                                                "TMMDETAIL dtl,TMMHEAD head,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                                                "where 1=1\r\n" +
                                                "and dtl.DOCUMENTID=head.DOCUMENTID\r\n" +
                                                "and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                                                "and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID       \r\n" +
                                                ":replacecondition\r\n" +
                                                "and   head.STOCKPOSTING =0\r\n" +
                                                "AND CLASS.stockposttype  IN (3,4) and CLASS.biztransactionclassid in(-1399999870,-1799999913)--Material Movement,Stock Transfer\r\n " +
                                                "and head.TOSTOREID<>-1\r\n" +
                                                " )zz ";


                // The same condition text is substituted into both halves of the UNION ALL, so the
                // to-store and from-store rows of a document are always selected together or not
                // at all.
                IssueStock = CommonFunDAL.ChangedByNamedParam(IssueStock, replacekeyvalues, replacevalues);

                // Each line of a document in one of the two listed classes (stockposttype 3 or 4)
                // with a real TOSTOREID yields two rows: STOCKPOSTTYPE 0 at TOSTOREID and
                // STOCKPOSTTYPE 1 at FROMSTOREID. The line's good quantity moves into the Good,
                // Rejected, Rework or Other column chosen by TOQUALITYTYPE or FROMQUALITYTYPE 0 to
                // 3. With good quantity 25, TOQUALITYTYPE 1 and FROMQUALITYTYPE 0, the to-store
                // row shows rejected 25 and the from-store row good 25. Any other quality type
                // leaves all four columns 0.
                GenericDAL.ExceuteQuery(IssueStock, LoginDTO);
                #endregion
                #region Output item 
                // The production inserts read other tables, so the condition is rebuilt from empty
                // against the production alias, keeping the same OU and date-window rules as the
                // document inserts.
                replacecondition = "";
                replacecondition = replacecondition + "and production.ouid=" + LoginDTO.WorkOUId.ToString() + "\r\n";
                // For the output insert the item filter is on ProdDetail.ItemId, the produced
                // item, so a single-item rebuild picks up productions that made that item.
                if (ItemId == 0) { replacecondition = replacecondition; } else { replacecondition = replacecondition + "and ProdDetail.ItemId=" + ItemId.ToString() + "\r\n"; }
                // PRODUCTIONDATE is the column the insert copies into STOCKLEDGERDATE, which keeps
                // the inserted rows inside the window that the delete cleared.
                if (FromDate == 0) { } else { replacecondition = replacecondition + "and production.PRODUCTIONDATE>=':fromdate'   \r\n"; }
                if (ToDate == 0) { } else { replacecondition = replacecondition + "and production.PRODUCTIONDATE<=':todate'   \r\n"; }

                // A separate key and value pair carries the production condition; the dates travel
                // with it because the condition text holds its own :fromdate and :todate
                // placeholders.
                var replacekeyvaluesproduction = new[] { "replacecondition", "autoid", "fromdate", "todate" };
                var replacevaluesproduction = new object[] { replacecondition, AutoNumberDTO.StartNumber - 1, FromDateConverted, ToDateConverted };

                // Adds one STOCKPOSTTYPE 0 row per production detail line with quantity above 0
                // and its own StockPosttype 0, from productions with ISSTOCKPOST 0 or 2, at the
                // production's TOSTOREID and WORKCENTERID. Rate, cost and all value columns are
                // written as 0. Its column list has INDENTDETAILID after REVENUE, so the trailing
                // zeros fill MATERIALCOST, PROCESSCOST, CHARGESCOST and REVENUE by position before
                // INDENTDETAILID. It uses production OBJECTTYPEID and OBJECTDETAILTYPEID constants
                // instead of the document ones.
                var Producrion = "INSERT INTO TSTOCKLEDGER(\r\n" +
                " STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,\r\n" +
                " OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,\r\n" +
                " SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,\r\n" +
                " QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,\r\n" +
                " RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,\r\n" +
                 "OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,\r\n" +
                " OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)\r\n" +
                " Select\r\n " +
                                   "    isnull(production.PRODUCTIONNUMBER,'') as   STOCKLEDGERNUMBER,\r\n" +
                                   "    production.PRODUCTIONDATE  as     STOCKLEDGERDATE ,\r\n" +
                                   "    production.REFERENCENUMBER  as REFERENCENUMBER,\r\n" +
                                   "    production.REFERENCEDATE  as REFERENCEDATE ,\r\n" +
                                   "    production.OUID as  OUID,\r\n" +
                                   "    production.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID,--Mgt Production--\r\n" +
                                    //Mgt Document Type
                                   "    -1399999705 as OBJECTTYPEID,\r\n" +
                                   "    production.PRODUCTIONID as  OBJECTID ,\r\n" +
                                   "    0  as LOCATIONTYPE ,\r\n" +
                                   "    ProdDetail.ALLOCATIONID as ALLOCATIONID ,\r\n" +
                                   "    production.TOSTOREID  as  STOREID ,\r\n" +
                                   "    production.WORKCENTERID  as WORKCENTERID,\r\n" +
                                   "    -1  as PARTYBRANCHID,\r\n" +
                                   "    ProdDetail.ItemId as  ITEMID ,\r\n" +
                                   "    ProdDetail.SKUID  as SKUId ,\r\n" +
                                   "    0    as STOCKPOSTTYPE, --Stock Should Be Added\r\n" +
                                   "    0  as MATERIALOWNERSHIPTYPE,\r\n" +
                                   "    ProdDetail.PRODUCTIONQUANTITY as TRANSACTIONQUANTITY,\r\n" +
                                   "    ProdDetail.UOMID as UOMId ,\r\n" +
                                   "    1 as CONVERSIONFACTOR,\r\n" +
                                   "    ProdDetail.PRODUCTIONQUANTITY as Quantity,\r\n" +
                                   "     0  as PACKQUANTITY,\r\n" +
                                   "    -1  as PACKID ,\r\n" +
                                   "     0  as WEIGHT,\r\n" +
                                   "    -1 as CURRENCYID,\r\n" +
                                   "     0  as  RATECONVERSIONFACTOR,\r\n" +
                                   "     0  as RATE,\r\n" +
                                   "    -1 as RATEPERUOMID,\r\n" +
                                   "     0 as COST,\r\n" +
                                   "     0  as POSTEDCOST,\r\n" +
                                   "     0  as POSTEDVALUE,\r\n" +
                                   "     ProdDetail.GOODQUANTITY as GOODQUANTITY,\r\n" +
                                   "     ProdDetail.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                                   "     ProdDetail.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                                   "     ProdDetail.OTHERQUANTITY as OTHERQUANTITY,\r\n" +
                                   "     ProdDetail.PRODUCTIONQUANTITY as TRANSACTIONACTUALQUANTITY,\r\n" +
                                   "     ProdDetail.PRODUCTIONQUANTITY as ACTUALQUANTITY,\r\n" +
                                   "     ProdDetail.UOMID as TRANSACTIONUOMID\r\n" +
                                   "     ,-1399999703  as OBJECTDETAILTYPEID\r\n" +
                                   "     ,ProdDetail.PRODUCTIONDETAILID as OBJECTDETAILID\r\n" +
                                   "     ,0 as Deliverytype,0,0,0,0 ,ProdDetail.INDENTDETAILID  \r\n" +
                                   "         from\r\n" +
                                   "      TPRODUCTIONDETAIL ProdDetail,TPRODUCTION production,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                                   "      where 1=1\r\n" +
                                   "      and ProdDetail.PRODUCTIONID=production.PRODUCTIONID\r\n" +
                                   "      and production.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                                   "      and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  \r\n" +
                                   "      and    production.ISSTOCKPOST  in (0,2) \r\n" +
                                   "and   ProdDetail.StockPosttype=0  \r\n" +
                                   "     :replacecondition \r\n" +
                                   "      and  ProdDetail.PRODUCTIONQUANTITY>0   \r\n" +
                                   "  AND CLASS.stockposttype NOT IN (2) \r\n";

                // Fills the production output query with the production condition and dates.
                Producrion = CommonFunDAL.ChangedByNamedParam(Producrion, replacekeyvaluesproduction, replacevaluesproduction);

                // Neither production insert reads rows written by another step, so their order
                // relative to each other and to the document inserts does not change the result;
                // what matters is that all of them follow the delete and precede the Commit.
                GenericDAL.ExceuteQuery(Producrion, LoginDTO);
                #endregion
                #region Input item
                // Rebuilt again because the consumed-item insert filters items through the
                // proditems alias, not ProdDetail.
                replacecondition = "";

                replacecondition = replacecondition + "and production.ouid=" + LoginDTO.WorkOUId.ToString() + "\r\n";

                //item
                if (ItemId == 0) { replacecondition = replacecondition; } else { replacecondition = replacecondition + "and proditems.ItemId=" + ItemId.ToString() + "\r\n"; }

                // As for the output rows, the window is checked against PRODUCTIONDATE, which
                // becomes the ledger date of every consumed-item row.
                if (FromDate == 0) { } else { replacecondition = replacecondition + "and production.PRODUCTIONDATE>=':fromdate'   \r\n"; }
                if (ToDate == 0) { } else { replacecondition = replacecondition + "and production.PRODUCTIONDATE<=':todate'   \r\n"; }

                // The arrays are rebuilt so the substitution uses the condition with the proditems
                // item filter; reusing the earlier values would leave the ProdDetail filter in
                // place.
                replacekeyvaluesproduction = new[] { "replacecondition", "autoid", "fromdate", "todate" };
                replacevaluesproduction = new object[] { replacecondition, AutoNumberDTO.StartNumber - 1, FromDateConverted, ToDateConverted };

                // Adds one STOCKPOSTTYPE 1 row per consumed production item with good quantity
                // above 0, taken from the production's FROMSTOREID. Every quantity column except
                // rejected, rework and other is the item's good quantity. The item must have
                // StockPosttype 4 when the production has ISSTOCKPOST 0, and StockPosttype 1 or 4
                // when ISSTOCKPOST is 1 or 2. An item of type 1 under ISSTOCKPOST 0 therefore gets
                // no row. INDENTDETAILID comes from the parent detail line, not from the item.
                var NewProduction = "INSERT INTO TSTOCKLEDGER(\r\n" +
                                    " STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,\r\n" +
                                    " OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,\r\n" +
                                    " SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,\r\n" +
                                    " QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,\r\n" +
                                    " RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,\r\n" +
                                     "OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,\r\n" +
                                    " OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)\r\n" +
                                    "Select\r\n" +
                                     "         isnull(production.PRODUCTIONNUMBER,'') as   STOCKLEDGERNUMBER,\r\n" +
                                     "        production.PRODUCTIONDATE  as     STOCKLEDGERDATE ,\r\n" +
                                     "        production.REFERENCENUMBER  as REFERENCENUMBER,\r\n" +
                                     "        production.REFERENCEDATE  as REFERENCEDATE ,\r\n" +
                                     "        production.OUID as  OUID,\r\n" +
                                     "        production.BIZTRANSACTIONTYPEID as BIZTRANSACTIONTYPEID,--Mgt Production--\r\n" +
                                      //Mgt Document Type
                                     "        -1399999705 as OBJECTTYPEID,\r\n" +
                                     "        production.PRODUCTIONID as  OBJECTID ,\r\n" +
                                     "        0  as LOCATIONTYPE ,\r\n" +
                                     "        ProdDetail.ALLOCATIONID as ALLOCATIONID ,\r\n" +
                                     "        production.FROMSTOREID  as  STOREID ,\r\n" +
                                     "        production.WORKCENTERID  as WORKCENTERID,\r\n" +
                                     "        -1  as PARTYBRANCHID,\r\n" +
                                     "        proditems.ItemId as  ITEMID ,\r\n" +
                                     "        proditems.SKUID  as SKUId ,\r\n" +
                                     "        1    as STOCKPOSTTYPE, --Stock Should Be Reduced\r\n" +
                                     "        0  as MATERIALOWNERSHIPTYPE,\r\n" +
                                     "        proditems.GOODQUANTITY as TRANSACTIONQUANTITY,\r\n" +
                                     "        proditems.UOMID as UOMId ,\r\n" +
                                     "        1 as CONVERSIONFACTOR,\r\n" +
                                     "        proditems.GOODQUANTITY as Quantity,\r\n" +
                                     "        0  as PACKQUANTITY,\r\n" +
                                     "        -1  as PACKID ,\r\n" +
                                     "        0  as WEIGHT,\r\n" +
                                     "        -1 as CURRENCYID,\r\n" +
                                     "        0  as  RATECONVERSIONFACTOR,\r\n" +
                                     "        0  as RATE,\r\n" +
                                     "        -1 as RATEPERUOMID,\r\n" +
                                     "         0 as COST,\r\n" +
                                     "         0  as POSTEDCOST,\r\n" +
                                     "         0  as POSTEDVALUE,\r\n" +
                                     "        proditems.GOODQUANTITY as GOODQUANTITY,\r\n" +
                                     "        proditems.REJECTEDQUANTITY as REJECTEDQUANTITY,\r\n" +
                                     "        proditems.REWORKQUANTITY as REWORKQUANTITY,\r\n" +
                                     "        proditems.OTHERQUANTITY OTHERQUANTITY,\r\n" +
                                     "        proditems.GOODQUANTITY as TRANSACTIONACTUALQUANTITY,\r\n" +
                                     "        proditems.GOODQUANTITY as ACTUALQUANTITY,\r\n" +
                                     "        proditems.UOMID as TRANSACTIONUOMID\r\n" +
                                     "        ,-1399999648  as OBJECTDETAILTYPEID\r\n" +
                                     "        ,proditems.PRODUCTIONITEMID as OBJECTDETAILID\r\n" +
                                     "        ,0 as DeliveryType,0,0,0,0,\r\n" +
                                     "        ProdDetail.INDENTDETAILID\r\n" +
                                     "      from\r\n" +
                                     "          TPRODUCTIONITEMS proditems, TPRODUCTIONDETAIL ProdDetail,TPRODUCTION production,MBIZTRANSACTIONTYPE biztype, MBIZTRANSACTIONCLASS class\r\n" +
                                     "          where 1=1\r\n" +
                                     "          and ProdDetail.PRODUCTIONID=production.PRODUCTIONID\r\n" +
                                     "          and proditems.PRODUCTIONDETAILID=ProdDetail.PRODUCTIONDETAILID\r\n" +
                                     "          and production.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                                     "          and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  \r\n" +
                                     "          and ((  production.ISSTOCKPOST  in (0) and   proditems.StockPosttype in( 4) ) \r\n" +
                                     "               or (  production.ISSTOCKPOST  in (1,2) and   proditems.StockPosttype in( 1,4)  )  \r\n" +
                                     "              ) \r\n" +
                                     "          :replacecondition \r\n" +
                                     "           and  proditems.GOODQUANTITY>0  \r\n" +
                                     "           AND CLASS.stockposttype NOT IN (2) \r\n";

                // Fills the consumed-item query with the proditems-based condition and the
                // converted dates.
                NewProduction = CommonFunDAL.ChangedByNamedParam(NewProduction, replacekeyvaluesproduction, replacevaluesproduction);

                // Runs on the same unit as the delete and every earlier insert, so nothing written
                // here is committed until the Commit that follows.
                GenericDAL.ExceuteQuery(NewProduction, LoginDTO);

                // Commits the delete and all eight inserts together; this is the only point where
                // the rebuilt rows become permanent. A failure after this point cannot undo them,
                // because the catch only rolls back whichever later unit GenericDAL holds by then.
                GenericDAL.Commit();
                #endregion

                // The trigger is switched back on after the rebuild commits and before the batch
                // phase, whose own writes run with the trigger active. An error here is swallowed,
                // and the catch makes one more attempt if a later step fails.
                try
                {

                    //Trigger Enable
                    con.Executequery("ENABLE TRIGGER TRGDELTSTOCKLEDGER ON TSTOCKLEDGER", LoginDTO);
                }
                catch (Exception)
                {

                }
                #region Packing
                //Packing Start
                //Batch Value Rearrange
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                // With no item filter every packing is loaded; otherwise only packings whose
                // Item.Id matches are read, and the cast requires GetCondition to return a
                // List<Packing>. The OU is not filtered in the query, so that happens in memory
                // below.
                List<Packing> PackingList = new List<Packing>(); 
                if (ItemId == 0)
                { PackingList = GenericDAL.LoadAllRecordsFromTable<Packing>(LoginDTO); }
                else { PackingList = (List<Packing>)GenericDAL.GetCondition<Packing>("Item.Id", ItemId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO); }
                // Only ids are kept so that each packing can be re-read through the new unit that
                // will save and commit it, rather than reusing the objects loaded by the listing
                // unit.
                ArrayList PackingIdList = new ArrayList();



                // Keeps packings of the working OU only, matching the OU limit of the delete and
                // inserts, and then drops the row with Id -1, the same row the delete leaves in
                // place.
                PackingList = PackingList.FindAll(delegate (Packing Poco) { return Poco.OU.Id == LoginDTO.WorkOUId; });//OU Filter
                PackingList = PackingList.FindAll(delegate (Packing Poco) { return Poco.Id != -1; });
                                                                                                      //Id List
                for (var j = 0; j < PackingList.Count; j++)
                {
                    PackingIdList.Add(PackingList[j].Id);
                }

                // Each packing gets its own fresh unit, its own read and its own commit. If the
                // fifth of ten fails, the first four stay committed and the catch rolls back only
                // the fifth's unit.
                for (var j = 0; j < PackingIdList.Count; j++)
                {
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);
                    // The packing is read and saved through the same GenericDAL, so StockBatchSave
                    // writes on the unit that is committed right after. The literal arguments are
                    // passed unchanged for every packing.
                    var Pack = GenericDAL.Get<Packing>(Convert.ToInt32(PackingIdList[j]), LoginDTO);
                    StockLib.StockBatchSave(Pack, 0, EntityConstant.ObjectPacking
                            , LoginDTO, GenericDAL, 0,true);
                    // The commit per packing keeps each unit small and makes a partly finished
                    // batch phase keep the packings already done.
                    GenericDAL.Commit();


                };




                //Processing Start
                //Batch Value Rearrange
                List<ProcessingProduction> ProcessingProductionList = new List<ProcessingProduction>();
                // Ids are collected in the all-items branch only; the single-item branch works on
                // the loaded objects directly.
                ArrayList ProcessingProductioIdList = new ArrayList();

                // With no item filter, every processing production of the OU is re-saved in full,
                // one unit and commit each, as with packings. With an item filter, productions are
                // loaded through one unit and only those using the item are saved, each narrowed
                // to its matching items, under one commit.
                if (ItemId == 0)
                {
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);
                    // Loads every processing production and narrows to the working OU in memory,
                    // then drops the Id -1 row, the same two rules applied to packings.
                    ProcessingProductionList = GenericDAL.LoadAllRecordsFromTable<ProcessingProduction>(LoginDTO);
                    ProcessingProductionList = ProcessingProductionList.FindAll(delegate (ProcessingProduction Poco) { return Poco.OU.Id == LoginDTO.WorkOUId; });//OU Filter
                    ProcessingProductionList = ProcessingProductionList.FindAll(delegate (ProcessingProduction Poco) { return Poco.Id != -1; });
                                                                                                                                              //Id List
                    for (var j = 0; j < ProcessingProductionList.Count; j++)
                    {
                        ProcessingProductioIdList.Add(ProcessingProductionList[j].Id);
                    }

                    // Each production is re-read and saved through its own fresh unit and
                    // committed on its own, so a failure keeps the earlier productions committed.
                    for (var j = 0; j < ProcessingProductioIdList.Count; j++)
                    {
                        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);
                        ProcessingProduction Pro = GenericDAL.Get<ProcessingProduction>(Convert.ToInt32(ProcessingProductioIdList[j]), LoginDTO);
                        StockLib.StockBatchSave(Pro, 0, EntityConstant.ObjectProcessingProduction
                                , LoginDTO, GenericDAL, 0,true);
                        GenericDAL.Commit();


                    }
                }
                else
                {
                    // One unit serves the loading, every save and the final commit in this branch,
                    // so a failure in any save rolls back all of its saves together through the
                    // catch.
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);
                    ProcessingProductionList = GenericDAL.LoadAllRecordsFromTable<ProcessingProduction>(LoginDTO);
                    ProcessingProductionList = ProcessingProductionList.FindAll(delegate (ProcessingProduction Poco) { return Poco.OU.Id == LoginDTO.WorkOUId; });//OU Filter
                    ProcessingProductionList = ProcessingProductionList.FindAll(delegate (ProcessingProduction Poco) { return Poco.Id != -1; });
                    List<ProcessingProduction> NewProductionList = new List<ProcessingProduction>();
                    for (var j = 0; j < ProcessingProductionList.Count; j++)
                    {
                        // Picks the production's items whose Item.Id equals ItemId; the copy into
                        // QueryLinq gives a concrete list that can be assigned back to
                        // ProductionItemArray.
                        var ProcessingProductionItemList = ProcessingProductionList[j].ProductionItemArray.Where(ProductionItem => ProductionItem.Item.Id == ItemId);
                        List<ProductionItem> QueryLinq = new List<ProductionItem>();
                        foreach (var Item in ProcessingProductionItemList)
                        {
                            QueryLinq.Add(Item);
                        }

                        // Productions with no item of ItemId are skipped entirely. Prod is then
                        // made to refer to the loaded production itself, not a copy, so assigning
                        // QueryLinq replaces that object's item list and StockBatchSave sees only
                        // the matching items.
                        if (QueryLinq.Count > 0)
                        {
                            ProcessingProduction Prod = new ProcessingProduction();
                            Prod = ProcessingProductionList[j];
                            Prod.ProductionItemArray = QueryLinq;
                            NewProductionList.Add(Prod);
                        }

                    }


                    // Every narrowed production is saved through the same GenericDAL that loaded
                    // it, so all these batch writes share that unit's single commit.
                    for (var j = 0; j < NewProductionList.Count; j++)
                    {
                        StockLib.StockBatchSave(NewProductionList[j], 0, EntityConstant.ObjectProcessingProduction
                              , LoginDTO, GenericDAL, 0,true);

                    }

                    // One commit for all productions saved in the single-item branch.
                    GenericDAL.Commit();

                }
                #endregion
                //Stock Qty Adjustment
                string MaterialReceiveUpdate = "";
                // Each adjustment update gets its own fresh unit and commit, so an earlier update
                // stays committed if a later one fails.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                // Normalises quantity-adjustment rows: posted cost and value become 0, and good
                // and actual quantity become absolute values. SET expressions read the values from
                // before the update, so the CASE still sees the original sign: a row with
                // GoodQuantity -8 ends with 8 and STOCKPOSTTYPE 1, while positive rows keep their
                // type. The update is limited only by class, not by OU, item or date, and rows
                // already normalised come out unchanged.
                MaterialReceiveUpdate = "update   \r\n" +
                           "             TSTOCKLEDGER  \r\n" +
                           "             SET  \r\n" +
                           "                POSTEDCOST=0,POSTEDVALUE=0,    \r\n" +
                           "                GoodQuantity=abs(GoodQuantity),ACTUALQUANTITY=abs(ACTUALQUANTITY),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   \r\n" +
                           "             From  \r\n" +
                           "             MBIZTRANSACTIONTYPE a         \r\n" +
                           "                where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID \r\n" +
                           "                and  a.BIZTRANSACTIONCLASSID=-1799999914 --STOCK QTY ADJUSTMENT\r\n";


                // Runs the quantity-adjustment normalisation and commits it on its own unit.
                GenericDAL.ExceuteQuery(MaterialReceiveUpdate, LoginDTO);
                GenericDAL.Commit();

                //Update Value
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                // For value-adjustment rows, good and actual quantity become 0, POSTEDVALUE takes
                // the absolute rate and POSTEDCOST its own absolute value. A negative rate sets
                // STOCKPOSTTYPE 1, judged on the rate before any change: RATE -150 with POSTEDCOST
                // -3 ends as POSTEDVALUE 150, POSTEDCOST 3, STOCKPOSTTYPE 1. RATE itself is left
                // as it is, so running this again gives the same result.
                var ValueUpdate = "update   \r\n" +
                           "            TSTOCKLEDGER  \r\n" +
                           "            SET  \r\n" +
                           "            GOODQUANTITY=0,ACTUALQUANTITY=0,    \r\n" +
                           "             POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   \r\n" +
                           "            From  \r\n" +
                           "             MBIZTRANSACTIONTYPE a         \r\n" +
                           "             where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID \r\n" +
                           "            and  a.BIZTRANSACTIONCLASSID=-1799999909 --VALUE ADJUSTMENT \r\n";



                // Runs the value-adjustment update and commits it before the next fresh unit is
                // created.
                GenericDAL.ExceuteQuery(ValueUpdate, LoginDTO);
                GenericDAL.Commit();

                //stockqty update
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                // Completes the quantity-adjustment normalisation for the quantity columns the
                // first update left alone, turning each into its absolute value. Any direction
                // change was already decided from GoodQuantity by the first update, so running
                // this one after it alters no STOCKPOSTTYPE.
                var StockqtyUpdate = "update \r\n" +
                           "            TSTOCKLEDGER\r\n" +
                           "             SET       \r\n" +
                           "            QUANTITY=abs(QUANTITY),\r\n" +
                           "            TRANSACTIONQUANTITY=abs(TRANSACTIONQUANTITY),\r\n" +
                           "            REJECTEDQUANTITY=abs(REJECTEDQUANTITY),\r\n" +
                           "            ReworkQuantity=abs(ReworkQuantity),\r\n" +
                           "            OTHERQUANTITY=abs(OTHERQUANTITY),\r\n" +
                           "            ACTUALQUANTITY=abs(ACTUALQUANTITY)\r\n" +
                           "            From\r\n" +
                           "            MBIZTRANSACTIONTYPE a       \r\n" +
                           "            where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID\r\n" +
                           "            and  a.BIZTRANSACTIONCLASSID=-1799999914 --Quantity Adj \r\n";


                // Commits the absolute-value pass for the quantity-adjustment class.
                GenericDAL.ExceuteQuery(StockqtyUpdate, LoginDTO);
                GenericDAL.Commit();

                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true);

                // Completes the value-adjustment pass by zeroing the remaining quantity columns,
                // so such rows carry only value: after both updates all seven quantity columns are
                // 0 and POSTEDVALUE holds the absolute rate.
                var NewStockqtyUpdate = "update \r\n" +
                                    "                    TSTOCKLEDGER\r\n" +
                                    "                    SET\r\n" +
                                    "                     QUANTITY=0,\r\n" +
                                    "                     TRANSACTIONQUANTITY=0,\r\n" +
                                    "                     REJECTEDQUANTITY=0,\r\n" +
                                    "                     ReworkQuantity=0,\r\n" +
                                    "                     OTHERQUANTITY=0,\r\n" +
                                    "                     ACTUALQUANTITY=0\r\n" +
                                    "                     From\r\n" +
                                    "                     MBIZTRANSACTIONTYPE a       \r\n" +
                                    "                     where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID\r\n" +
                                    "                     and  a.BIZTRANSACTIONCLASSID=-1799999909 --Value Adjjustment \r\n";


                // Last write of the method; once this commits, nothing remains that can roll back.
                GenericDAL.ExceuteQuery(NewStockqtyUpdate, LoginDTO);
                GenericDAL.Commit();

                // Reached only when every step above has finished without an exception.
                Status = true;
            }
            catch (Exception Ex)
            {
                // Rolls back whichever unit GenericDAL held at the failure; units committed
                // earlier, including the full rebuild once its Commit has run, stay in place.
                if (GenericDAL != null) GenericDAL.Rollback();

                // Tries to turn the trigger back on whatever step failed, since a failure before
                // the normal re-enable would otherwise leave it disabled; if the trigger was
                // already enabled, the attempt does nothing lasting, and any error is swallowed.
                try
                {

                    //Trigger Enable
                    con.Executequery("ENABLE TRIGGER TRGDELTSTOCKLEDGER ON TSTOCKLEDGER", LoginDTO);
                }
                catch (Exception)
                {

                }

                // Rethrows after the rollback and trigger attempt, so the caller always sees the
                // failure and never gets a false result.
                throw Ex;
            }
            finally
            {
                // Drops the helper and unit references on both the success and the failure path.
                CommonFunDAL = null;
                GenericDAL = null;

            }
            // Reached only on success, so the value returned here is always true.
            return Status;
        }

    }
}
