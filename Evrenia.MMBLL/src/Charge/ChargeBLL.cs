/*
 * Reads, saves and deletes charges with their ordered detail rows, and reads charge elements,
 * returning picklists and single records as JSON strings built by CommonFunctionFrameDAL. Each
 * method creates its own data-access objects, so no state is shared between calls. Write methods
 * commit on success and call Rollback before rethrowing, while single-record reads close the
 * connection on both paths. Save does most of the work: it reserves ids from the CHARGE
 * auto-number counter and inserts a new charge with its details in one save. On update it saves
 * the header and each detail separately, then rewrites detail serial numbers through a temporary
 * table and a ROW_NUMBER pass. Several steps branch on LoginDTO.DatabaseType to emit MSSQL,
 * PostgreSQL or Oracle SQL.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Charge;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Formula;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.Poco.Formula;
using Evrenia.FrameworkDAL.Poco.AddOnField;
namespace Evrenia.MMBLL.Charge
{
    public class ChargeBLL : IChargeBLL
    {
        #region Methods
        /// <summary>
        /// Builds the charge picklist by loading only Id, Code and Name for rows matching
        /// CriteriaDTO, converting them to ChargePicklistDTO and serializing the result. No
        /// transaction is opened, so nothing here is committed or rolled back.
        /// </summary>
        public string GetSelectListCharge(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IEnumerable<ChargePicklistDTO> Charge = null;

            try
            {
                #region Section for Retriving Charge as ChargePicklistDTO
                List<TalraVia.Poco.Charge> Chargelist = new List<TalraVia.Poco.Charge>();
                Chargelist = GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Charge>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

                Charge = CommonFunction.GenericConversionPocoListToPicklist<ChargePicklistDTO>(Chargelist);//Converting charges list into ChargePicklistDTO list    


                var json_serializer = CommonFunction.SerializeJson<IEnumerable<ChargePicklistDTO>>(Charge);//Serealizing Charges and assign PrimaryKeyIds

                return json_serializer;
                #endregion
            }
            catch (Exception f)
            {
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunction = null;
                Charge = null;
            }
        }

        /// <summary>
        /// Inserts a charge when its Id is 0 and otherwise updates it. All database work, including
        /// the raw temporary-table SQL, goes through GenericNhibernateFrameDAL, so any exception
        /// calls Rollback on the current data-access object and is then rethrown.
        /// </summary>
        public int Save(TalraVia.DTO.Charge.ChargeDTO ChargeDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;

            IFillFrameDLLEventLogDTO Audit = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL cf = new CommonFunctionFrameDAL();
            ApplicationConnection con = new ApplicationConnection();
            string sqlExec = "";
            try
            {
                // Number of ids to reserve: one for the charge header, plus one per detail when
                // the charge is new.
                int noofallothernumbers = 1;

                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                int nInitial_CHARGE_Id = 0;

                var ChargePoco = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.Charge>(ChargeDTO);
                // The incoming Id is kept because ChargePoco.Id is overwritten below for a new
                // charge; later branches test nInitial_CHARGE_Id to tell an insert from an update.
                nInitial_CHARGE_Id = ChargePoco.Id;
                if (ChargePoco.Id == 0)
                {

                    //for transactions with detail table add otherids number for pk of detail table
                    for (int index = 0; index < ChargeDTO.ChargeDetailArray.Count; index++)
                    {
                        noofallothernumbers = noofallothernumbers + 1;
                    }
                }

                // Example: a new charge with three details reserves four numbers. With StartNumber
                // 500, the charge gets 500 and the new details get 501 to 503. On update the call
                // still reserves one number, and the charge keeps its Id.
                AutoNumberDTO autoNumberPocoCharge = GenericNhibernateFrameDAL.GetNumber(noofallothernumbers, "CHARGE", LoginDTO);

                if (ChargePoco.Id == 0)
                {
                    ChargePoco.Id = autoNumberPocoCharge.StartNumber;
                }

                // Runs after the Id is set, so the standard fields are filled on the poco that is
                // about to be saved.
                ChargePoco = GenericNhibernateFrameDAL.StandardFieldAssiging("CHARGE", ChargePoco, LoginDTO, true);

                if (nInitial_CHARGE_Id == 0)
                {

                    // For an insert, the detail list converted from the DTO is replaced. It is
                    // rebuilt from ChargeDTO only after ids and serial numbers are written onto
                    // the DTO items, so the saved pocos carry those values.
                    ChargePoco.ChargeDetailArray = new List<TalraVia.Poco.ChargeDetail>();
                    int aaa = 1;
                    for (int ii = 0; ii < ChargeDTO.ChargeDetailArray.Count; ii++)
                    {
                        // Serial numbers are renumbered 1..n in array order, replacing whatever
                        // the caller sent.
                        ChargeDTO.ChargeDetailArray[ii].ChargeDetailSlNo = ii + 1;

                        // Only details without an id consume the reserved block. The counter aaa
                        // advances just for those details, so new ids stay consecutive after
                        // StartNumber even when some details already carry one.
                        if (ChargeDTO.ChargeDetailArray[ii].ChargeDetailId == 0)
                        {
                            ChargeDTO.ChargeDetailArray[ii].ChargeId = ChargePoco.Id;
                            ChargeDTO.ChargeDetailArray[ii].ChargeDetailId = autoNumberPocoCharge.StartNumber + aaa;
                            aaa++;
                        }

                        TalraVia.Poco.ChargeDetail ChargeDetailPoco = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ChargeDetail>(ChargeDTO.ChargeDetailArray[ii]);
                        ChargePoco.ChargeDetailArray.Add(ChargeDetailPoco);
                    }
                }




                // Serialized after the numbering above, so the audit JSON for a new charge holds
                // the assigned detail ids and serial numbers.
                string serialized_ChargeDTO_json = cf.SerializeJson<TalraVia.DTO.Charge.ChargeDTO>(ChargeDTO);

                if (nInitial_CHARGE_Id == 0)
                {
                    // The same numeric constant is passed to PostEventTrigger at the end of this
                    // method; Delete passes a different one.
                    var settingAudit = Audit.FillEventLog("Charge Saved With" + ChargePoco.Name, "", -1, LoginDTO.UserId, "", "", serialized_ChargeDTO_json, LoginDTO.MachineIP, -1399999899, -1, -1, ChargePoco.Id, -1, -1, LoginDTO);

                    // A new charge is saved together with its rebuilt ChargeDetailArray in a
                    // single call.
                    GenericNhibernateFrameDAL.Save<TalraVia.Poco.Charge>(ChargePoco, LoginDTO, settingAudit);
                }
                else
                {
                    // For an update, the details are detached from the header before
                    // SaveOrUpdateGeneric, so the header is saved alone and each detail is saved
                    // in the loop below.
                    IList<TalraVia.Poco.ChargeDetail> ChargeDetailOldArray = ChargePoco.ChargeDetailArray;
                    ChargePoco.ChargeDetailArray = new List<TalraVia.Poco.ChargeDetail>();
                    var settingAudit = Audit.FillEventLog("Charge Updated With" + ChargePoco.Name, "", -1, LoginDTO.UserId, "", "", serialized_ChargeDTO_json, LoginDTO.MachineIP, -1399999899, -1, -1, ChargePoco.Id, -1, -1, LoginDTO);

                    GenericNhibernateFrameDAL.SaveOrUpdateGeneric(ChargePoco, LoginDTO, settingAudit);
                    // Flushing sends the header changes to the database before the raw SQL
                    // statements issued through the same object run.
                    GenericNhibernateFrameDAL.SessionFlush();
                    sqlExec = "";

                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // The always-false WHERE 1<>1 copies the column layout of MCHARGEDETAIL
                        // into #temp (type 2: the temporary table temp) without copying any rows.
                        // Type 1 instead writes to TEMP_CHARGEDETAIL, which this method never creates.
                        sqlExec = "select \r\n" +
                                  "            CHARGEDETAILID,slno\r\n" +
                                  "            into #temp\r\n" +
                                  "            from \r\n" +
                                  "            MCHARGEDETAIL\r\n" +
                                  "            where 1<>1\r\n";
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                        {
                            // PostgreSQL does not accept a #temp table name, so the clause becomes
                            // INTO TEMP TABLE temp, matching the name used by the later inserts
                            // and update.
                            sqlExec = sqlExec.Replace("into #temp", "into temp table temp");
                        }

                        //Execute the Query
                        GenericNhibernateFrameDAL.ExceuteQuery(sqlExec, LoginDTO);
                    }

                    // When IsSwap is 0, every detail poco is given SlNo 1000, 1001 and so on. The
                    // rows saved below hold those values until the update join overwrites them
                    // with the serial numbers queued in the temporary table.
                    if (ChargeDTO.IsSwap == 0)
                    {
                        for (int ii = 0; ii < ChargeDetailOldArray.Count; ii++)
                        {
                            ChargeDetailOldArray[ii].SlNo = 1000 + ii;
                        }
                    }

                    // Each detail is saved and its id and serial number are queued in the
                    // temporary table. The serial number is read from ChargeDTO.ChargeDetailArray
                    // at the same index, so both arrays are expected in the same order. In update
                    // mode these numbers are whatever the caller sent, because the 1..n
                    // renumbering above ran only for inserts.
                    for (int iDetail = 0; iDetail < ChargeDetailOldArray.Count; iDetail++)
                    {
                        // Points each detail at the charge being updated.
                        ChargeDetailOldArray[iDetail].Charge.Id = nInitial_CHARGE_Id;
                        if (ChargeDetailOldArray[iDetail].Id == 0)
                        {
                            // A detail added during an update draws a single id from the same
                            // CHARGE counter that supplies charge ids.
                            AutoNumberDTO autoNumberPoco = GenericNhibernateFrameDAL.GetNumber(1, "CHARGE", LoginDTO);
                            ChargeDetailOldArray[iDetail].Id = autoNumberPoco.StartNumber;
                            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                            {
                                sqlExec = "insert into #temp values (:chargedetailid,:slno)";
                            }
                            else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                            {
                                sqlExec = "insert into TEMP_CHARGEDETAIL values (:chargedetailid,:slno)";
                            }
                            else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                            {
                                sqlExec = "insert into temp values (:chargedetailid,:slno)";
                            }
                            else
                            {
                                // A database type other than the three handled here throws
                                // MethodNotAllowedException on the first detail, and the catch
                                // turns that into a Rollback.
                                throw new MethodNotAllowedException("Database Type not supported..");
                            }


                            // Placeholders are replaced as text rather than bound as parameters.
                            sqlExec = sqlExec.Replace(":chargedetailid", autoNumberPoco.StartNumber.ToString());
                            sqlExec = sqlExec.Replace(":slno", ChargeDTO.ChargeDetailArray[iDetail].ChargeDetailSlNo.ToString());
                            // The detail row is saved before its pair goes into the temporary
                            // table; the later join matches on CHARGEDETAILID only.
                            GenericNhibernateFrameDAL.Save<TalraVia.Poco.ChargeDetail>(ChargeDetailOldArray[iDetail], LoginDTO);

                            //Execute the Query for temporary table to store the slno for update join
                            GenericNhibernateFrameDAL.ExceuteQuery(sqlExec, LoginDTO);
                        }
                        else
                        {
                            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                            {
                                sqlExec = "insert into #temp values (:chargedetailid,:slno)";
                            }
                            else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                            {
                                sqlExec = "insert into TEMP_CHARGEDETAIL values (:chargedetailid,:slno)";
                            }
                            else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                            {
                                sqlExec = "insert into temp values (:chargedetailid,:slno)";
                            }
                            else
                            {
                                throw new MethodNotAllowedException("Database Type not supported..");
                            }

                            // Existing details keep their current id, and SaveOrUpdateGeneric
                            // writes their other fields.
                            sqlExec = sqlExec.Replace(":chargedetailid", ChargeDetailOldArray[iDetail].Id.ToString());
                            sqlExec = sqlExec.Replace(":slno", ChargeDTO.ChargeDetailArray[iDetail].ChargeDetailSlNo.ToString());
                            GenericNhibernateFrameDAL.SaveOrUpdateGeneric(ChargeDetailOldArray[iDetail], LoginDTO);

                            //Execute the Query for temporary table to store the slno for update join
                            GenericNhibernateFrameDAL.ExceuteQuery(sqlExec, LoginDTO);
                        }
                    }

                    //Query for Update join the slno
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        // Copies each queued serial number onto the MCHARGEDETAIL row with the
                        // same CHARGEDETAILID, while rows absent from the temporary table keep
                        // their SLNO. Example: a temporary row holding id 712 and slno 2 sets SLNO
                        // to 2 on detail 712.
                        sqlExec = "update \r\n" +
                                  "            MCHARGEDETAIL\r\n" +
                                  "            set\r\n" +
                                  "            SLNO=#temp.slno\r\n" +
                                  "            from\r\n" +
                                  "            #temp\r\n" +
                                  "            where  \r\n" +
                                  "            MCHARGEDETAIL.CHARGEDETAILID=#temp.CHARGEDETAILID\r\n";
                    }
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // Oracle has no UPDATE ... FROM, so a correlated subquery supplies the
                        // value. EXISTS limits the update to ids present in TEMP_CHARGEDETAIL;
                        // without it, every other row would receive NULL from the subquery.
                        sqlExec = "update MCHARGEDETAIL a\r\n" +
                                  "            set a.SLNO= (select b.SLNO from TEMP_CHARGEDETAIL b where b.CHARGEDETAILID = a.CHARGEDETAILID)\r\n" +
                                   "            where exists\r\n" +
                                  "            (\r\n" +
                                  "            select* from TEMP_CHARGEDETAIL b\r\n" +
                                  "            where b.CHARGEDETAILID = a.CHARGEDETAILID\r\n" +
                                  "            )\r\n";
                    }
                    else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                    {
                        sqlExec = "update \r\n" +
                                  "            MCHARGEDETAIL\r\n" +
                                  "            set\r\n" +
                                  "            SLNO=temp.slno\r\n" +
                                  "            from\r\n" +
                                  "            temp\r\n" +
                                  "            where  \r\n" +
                                  "            MCHARGEDETAIL.CHARGEDETAILID=temp.CHARGEDETAILID\r\n";

                    }
                    //Execute the Query
                    GenericNhibernateFrameDAL.ExceuteQuery(sqlExec, LoginDTO);
                }

                // Commits the header, the detail saves and the serial-number SQL together; for an
                // insert this is the only commit.
                GenericNhibernateFrameDAL.Commit();

                //Editing the slno in  table after removing it in database on update mode

                if (nInitial_CHARGE_Id != 0)
                {

                    // Renumbering runs only in update mode, after the commit above, on a newly
                    // constructed data-access object.
                    GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                    {
                        // Compacts this charge's serial numbers to 1..n in their current order.
                        // ROW_NUMBER is computed over SLNO for rows with this CHARGEID and joined
                        // back on CHARGEDETAILID. Example: stored values 2, 1000 and 5 become 1, 3
                        // and 2. Equal SLNO values receive distinct numbers in an order the query
                        // does not fix.
                        sqlExec = " update\r\n" +
                                   "            MCHARGEDETAIL\r\n" +
                                   "            set\r\n" +
                                   "            SLNO = b.SLNO\r\n" +
                                   "\r\n" +
                                   "            from\r\n" +
                                   "            (select CHARGEDETAILID, ROW_NUMBER() over(order by slno asc) SLNO from MCHARGEDETAIL where CHARGEID=:chargeid) b\r\n" +
                                   "            where 1=1\r\n" +
                                   "            and\r\n" +
                                   "             MCHARGEDETAIL.CHARGEDETAILID=b.CHARGEDETAILID\r\n";
                    }
                    else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // Oracle form of the same renumbering, using MERGE because Oracle has no
                        // UPDATE ... FROM.
                        sqlExec = " merge into \r\n" +
                                   "            MCHARGEDETAIL a\r\n" +
                                   "             using            \r\n" +
                                   "           \r\n" +
                                   "            (select CHARGEDETAILID, ROW_NUMBER() over(order by slno asc) SLNO from MCHARGEDETAIL where CHARGEID=:chargeid) b on (a.CHARGEDETAILID=b.CHARGEDETAILID)\r\n" +
                                   "            when matched then\r\n" +
                                   "            update   set a.SLNO = b.SLNO\r\n";


                    }
                    else
                    {
                        // Any other database type stops here, after the first Commit has already
                        // run.
                        throw new MethodNotAllowedException("Type not supported..");
                    }

                    //replace the chargeid in the above query
                    sqlExec = sqlExec.Replace(":chargeid", nInitial_CHARGE_Id.ToString());

                    //Execute the Query
                    GenericNhibernateFrameDAL.ExceuteQuery(sqlExec, LoginDTO);

                    GenericNhibernateFrameDAL.Commit();
                    GenericNhibernateFrameDAL.Commit();
                }

                #region postbasic trigger
                // Runs only after every commit has succeeded; an exception raised here still
                // reaches the catch and its Rollback.
                CommonFunction.PostEventTrigger(ChargeDTO, -1399999899, LoginDTO, -1, -1, -1);
                #endregion
                // Returns the reserved start number for an insert or the unchanged incoming Id for
                // an update.
                return ChargePoco.Id;
            }
            catch (Exception f)
            {
                // The object is null only when the exception came before it was constructed.
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                CommonFunction = null;
                GenericNhibernateFrameDAL = null;
                Audit = null;
                cf = null;
                con = null;
            }
        }
        /// <summary>
        /// Deletes one charge by id inside its own transaction and records an audit entry. Returns
        /// true on commit; on failure it rolls back and rethrows, so false is never returned.
        /// </summary>
        public bool Delete(int ChargeId, LoginDTO LoginDTO)

        {
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            IFillFrameDLLEventLogDTO Audit = new FillFrameDLLEventLogDTO();
            try
            {
                //Start the transaction
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var settingAudit = Audit.FillEventLog("Delete Charge With Id" + ChargeId, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999898, -1, -1, ChargeId, -1, -1, LoginDTO);

                GenericNhibernateFrameDAL.Delete<TalraVia.Poco.Charge>(ChargeId, LoginDTO, settingAudit);

                GenericNhibernateFrameDAL.Commit();

                return true;
            }
            catch (Exception f)
            {
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                Audit = null;
            }
        }
        /// <summary>
        /// Follows the same picklist flow as GetSelectListCharge for charge elements, but converts
        /// them to a List of ChargeElementPicklistDTO through GenericConversionPocoListToDToList.
        /// </summary>
        public string GetSelectListChargeElement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL GenericlazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                #region Section for Retriving ChargeElement as ChargeElementPicklistDTO
                List<ChargeElementPicklistDTO> LstChargeElement = new List<ChargeElementPicklistDTO>();
                List<TalraVia.Poco.ChargeElement> Lstpoco = new List<TalraVia.Poco.ChargeElement>();
                Lstpoco = GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ChargeElement>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

                LstChargeElement = CommonFunction.GenericConversionPocoListToDToList<ChargeElementPicklistDTO>(Lstpoco);//Converting ChargeElement list into ChargeElementPicklistDTO list    

                var json_serializer = CommonFunction.SerializeJson<List<ChargeElementPicklistDTO>>(LstChargeElement);//Serealizing ChargeElements and assign PrimaryKeyIds

                return json_serializer;
                #endregion
            }
            catch (Exception f)
            {
                throw f;
            }
            finally
            {
                GenericlazyLoadingFrameDAL = null;
                CommonFunction = null;
                GenericNhibernateFrameDAL = null;
            }
        }
        /// <summary>
        /// Deletes a single detail row in its own transaction. Unlike Delete, it writes no audit
        /// entry, and it either returns true or rolls back and throws.
        /// </summary>
        public bool DeleteChargeDetail(int ChargeDetailId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            try
            {
                //Start Transaction
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericNhibernateFrameDAL.Delete<TalraVia.Poco.ChargeDetail>(ChargeDetailId, LoginDTO);
                //Commit the transaction

                GenericNhibernateFrameDAL.Commit();
                return true;
            }
            catch (Exception f)
            {
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
            }
        }
        /// <summary>
        /// Loads one charge as JSON, with details sorted by ChargeDetailSlNo and each detail's
        /// input field resolved to a display name. The name is either a formula name and expression
        /// from MFORMULA or an add-on field name from MADDONFIELDS. One lookup query runs per
        /// detail.
        /// </summary>
        public string GetCharges(int ChargeId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                //Session Start
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);


                var Poco = GenericNhibernateFrameDAL.Get<TalraVia.Poco.Charge>(ChargeId, LoginDTO);
                ChargeDTO ChargeDTO = CommonFunction.GenericConversionPocoToDTo<ChargeDTO>(Poco);
                // Sorting is done on the DTO, so the JSON order follows the serial numbers
                // whatever order the rows were loaded in.
                ChargeDTO.ChargeDetailArray = ChargeDTO.ChargeDetailArray.OrderBy(o => o.ChargeDetailSlNo).ToList();
                for (int i = 0; i < ChargeDTO.ChargeDetailArray.Count; i++)
                {
                    // Only the exact value "Formula" selects the formula lookup; every other value
                    // is treated as an add-on field id.
                    if (ChargeDTO.ChargeDetailArray[i].ChargeDetailInputDataFieldType == "Formula")
                    {
                        string s = "SELECT FORMULANAME as FormulaName,EXPRESSION as FormulaExpression  FROM MFORMULA WHERE FORMULAID=" + ChargeDTO.ChargeDetailArray[i].InputDataFieldId.ToString();
                        var formulaQueryResult = GenericNhibernateFrameDAL.ExceuteSelectQuery<FormulaDTO>(s, LoginDTO, -1, -1);

                        // When no row matches, the detail keeps the values produced by the
                        // conversion.
                        if (formulaQueryResult.Count > 0)
                        {

                            ChargeDTO.ChargeDetailArray[i].AddonFormulaExpression = formulaQueryResult[0].FormulaExpression;
                            ChargeDTO.ChargeDetailArray[i].InputDataFieldFieldName = formulaQueryResult[0].FormulaName;
                        }
                    } else
                    {
                        string s1 = "SELECT FIELDNAME AS AddOnFieldFieldName  FROM MADDONFIELDS WHERE ADDONFIELDID=" + ChargeDTO.ChargeDetailArray[i].InputDataFieldId.ToString();
                        var AddonQueryResult = GenericNhibernateFrameDAL.ExceuteSelectQuery<AddOnFieldDTO>(s1, LoginDTO, -1, -1);

                        if (AddonQueryResult.Count > 0)
                        {

                            ChargeDTO.ChargeDetailArray[i].InputDataFieldFieldName = AddonQueryResult[0].AddOnFieldFieldName;
                        }
                    }

                }
                // The connection is closed before serializing, once every lookup has filled the
                // DTO; the catch also closes it on failure.
                GenericNhibernateFrameDAL.CloseConnection();
                return CommonFunction.SerializeJson<ChargeDTO>(ChargeDTO);

            }
            catch (Exception f)
            {
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.CloseConnection();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Loads one charge element and sets InputDataFieldFieldName from the AddOnField whose id
        /// is the element's InputDataFieldId, then returns the element as JSON.
        /// </summary>
        public string Get(int ChargeElementId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                //Session Start
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                var Poco = GenericNhibernateFrameDAL.Get<TalraVia.Poco.ChargeElement>(ChargeElementId, LoginDTO);
                var ChargeElementDTO = CommonFunction.GenericConversionPocoToDTo<ChargeElementDTO>(Poco);
                var FieldId = ChargeElementDTO.InputDataFieldId;
                // A second entity load through the same data-access object, keyed by the element's
                // InputDataFieldId.
                var pocoAddon = GenericNhibernateFrameDAL.Get<Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField>(FieldId, LoginDTO);
                var DTOAddon = CommonFunction.GenericConversionPocoToDTo<Evrenia.FrameworkDAL.DTO.AddOnField.AddOnFieldDTO>(pocoAddon);
                ChargeElementDTO.InputDataFieldFieldName = DTOAddon.AddOnFieldFieldName;
                GenericNhibernateFrameDAL.CloseConnection();
                return CommonFunction.SerializeJosn(ChargeElementDTO);
            }
            catch (Exception f)
            {
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.CloseConnection();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunction = null;
            }
        }
        #endregion
    }
}
