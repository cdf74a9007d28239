/*
 * Builds and runs read queries over pack numbers, their lots and pack detail postings, and over
 * document or inspection lines waiting for put-away into bins, plus one update that sets a pack's
 * status to a fixed value. Each query method reads named fields out of the CriteriaDTO sections
 * into locals, starts from a fixed query text, appends an AND condition for each value that was
 * supplied, and passes the finished string to a framework DAL object for execution.
 * GetPackNumberSelectList and GetPacnumberAndLot each call a helper twice, once with the caller's
 * criteria and once with the login user's criteria, and the helper passes its field-to-column map
 * to CmnF.ApplyCriteria. The class has no fields, so every call creates its own DAL objects and
 * nothing is shared between calls. GetPacnumberAndLot is the only method that opens a lazy-loading
 * session, and it commits or rolls back that session itself.
 */
using System;
using System.Collections.Generic;


using TalraVia.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.PackNumber
{
    /// <summary>
    /// Holds no instance state, so one instance can serve any number of calls in any order. Each
    /// method keeps its DAL objects in locals and sets those locals to null in its finally block,
    /// whether it returns or throws.
    /// </summary>
    public class PackNumberDAL : IPackNumberDAL
    {
        #region PackNumber

        /// <summary>
        /// Returns pick-list rows of pack id, number, lot number, good quantity and status, built
        /// from an HQL query over the PackNumber entity. A search text, the caller's criteria and
        /// the user's criteria all narrow the same query. LoginDTO must not be null, because its
        /// UserCriteriaDTO is read whether or not any criteria were passed.
        /// </summary>
        public List<PackNumberPicklistDTO> GetPackNumberSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //Global Declarations
            IGenericFrameDAL ObjGenericQryFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {

                //Changes start for Search
                string strSearch = "";
                // A null CriteriaDTO skips the scan and leaves strSearch empty, so no search
                // condition is added. The same null is passed on to ApplySelectListForPackNumber,
                // which then returns the query unchanged.
                if (CriteriaDTO != null)
                {
                    // Only the first section is read, so CriteriaDTO must contain at least one
                    // section. The last "packnumber" field found is the one used.
                    for (int p = 0; p < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; p++)
                    {
                        // FieldName is lowered before the comparison, so "PackNumber",
                        // "PACKNUMBER" and "packnumber" all match. A null FieldName throws at the
                        // ToLower call.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[p].FieldName.ToLower() == "packnumber")
                        {
                            // Convert.ToString turns a null FieldValue into an empty string, which
                            // the later check treats as no search.
                            strSearch = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[p].FieldValue);
                        }
                    }
                }
                //Changes end for Search


                string strQry = "";
                // The text ends in "where 1=1" so each later filter can be appended as " and ..."
                // without checking whether it is the first condition. packnumber.Lot.LotNumber
                // follows the Lot association of the entity, not a column of a joined table.
                strQry = @"Select   
            packnumber.Id as PackNumberPicklistId,packnumber.Number as PackNumberPicklistNumber,packnumber.Lot.LotNumber as LotNumber,packnumber.GoodQuantity as Quantity,packnumber.Status as PackNumberStatus 
         from 
            PackNumber packnumber
         where 1=1  
";
                // The caller's criteria are applied first and then the user's own criteria, so
                // both narrow the result.
                strQry = ApplySelectListForPackNumber(strQry, CriteriaDTO, LoginDTO);
                // When LoginDTO.UserCriteriaDTO is null the helper returns the text unchanged, so
                // a user with no criteria sees the rows allowed by the caller's criteria alone.
                strQry = ApplySelectListForPackNumber(strQry, LoginDTO.UserCriteriaDTO, LoginDTO);
                //Changes start for Search

                if (strSearch != "")
                {
                    // One search text is matched against both the pack number and the lot number.
                    // Single quotes are doubled so the text stays inside the literal.
                    strQry = strQry + " and (packnumber.Number like '%" + strSearch.Replace("'", "''") + "%' or packnumber.Lot.LotNumber like '%" + strSearch.Replace("'", "''") + "%')";
                }

                //Changes end for Search
                return ObjGenericQryFrameDAL.GetDistinctFieldsFromEachTableQuery<PackNumberPicklistDTO>(strQry, LoginDTO, -1, -1, null);
            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Clearing the local reference only drops this method's handle on the DAL object.
                // It runs on both the return path and the rethrow path.
                ObjGenericQryFrameDAL = null;
            }
        }

        /// <summary>
        /// Appends conditions for the HQL pick-list query and returns the longer text. When
        /// CriteriaDTO is null the input comes back unchanged. GetPackNumberSelectList calls it for
        /// the caller's criteria and for the user's criteria, so a pair added to the map below
        /// takes effect for both sources.
        /// </summary>
        public string ApplySelectListForPackNumber(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //Global Declarations
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                //Criteria Section
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to the HQL path that ApplyCriteria
                    // filters on, using the "packnumber" alias from the query.
                    string[,] Criteria = new string[,]
                {
                   {"PackType","packnumber.PackType"},
                    {"Status","packnumber.Status"},
                    {"PackStatus","packnumber.PackStatus"},
                {"LotId","packnumber.Lot.Id"},
                    {"ItemId","packnumber.Item.Id"},
                    {"SKUId","packnumber.SKU.Id"},
                    {"StoreId","packnumber.Store.Id"},
                    {"OUId","packnumber.OU.Id"}

                };
                    // Only the string returned by ApplyCriteria is kept, so the caller receives
                    // whatever conditions that call appended to the incoming Hql.
                    Hql = CmnF.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;

            }
            finally
            {
                // Set to null in finally so the reference is released whether ApplyCriteria
                // returned or threw.
                CmnF = null;
            }
        }

        /// <summary>
        /// Sets the status of the one pack with the given id to a fixed value through an HQL
        /// update, then returns the statement text that was run. Nothing here checks that the id
        /// exists before the update is sent.
        /// </summary>
        public string UpdatePackNumber(int PackNumberId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL ObjGenericQryFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                // The placeholder is inside quotes, so ChangedByNamedParam has to put in the bare
                // text of the status. The fixed value "SPLITED" marks the pack as split.
                string strQry = @"UPDATE PackNumber packnumber SET packnumber.Status=':status'
            where packnumber.Id=:packnumberid
";

                // Names and values are matched by position, so "packnumberid" takes PackNumberId
                // and "status" takes the fixed text. Reordering one array without the other would
                // swap the values in the statement.
                String[] ParametersArray = { "packnumberid", "status" };
                object[] ValueArray = { PackNumberId, "SPLITED" };


                // The result is assigned back to strQry, so from here on the statement carries the
                // values written into its text rather than named placeholders.
                strQry = CmnF.ChangedByNamedParam(strQry, ParametersArray, ValueArray);
                // The string executed here is the same string the method returns, so a caller can
                // log exactly what ran.
                ObjGenericQryFrameDAL.ExceuteUpdateHqlQuery(strQry, LoginDTO, null);
                // The HQL text after substitution is returned to the caller; the update itself
                // returns nothing else.
                return strQry;


            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ObjGenericQryFrameDAL = null;
                CmnF = null;
            }
        }

        /// <summary>
        /// Lists packs with their lot, SKU and net quantity and weight balances taken from pack
        /// detail postings. It includes only packs that are not inspected and that have a positive
        /// good quantity. The status filter comes from the "packnumberstatus" criterion, or from
        /// the transaction type record when "formbiztransactiontypeid" is given, and an optional
        /// "packnumber" text is matched with LIKE. The SQL runs on a lazy-loading session that this
        /// method opens, commits and, on failure, rolls back.
        /// </summary>
        public List<PackNumberLotPicklistDTO> GetPacnumberAndLot(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // Starts as null so the catch block can tell whether the session was ever opened.
            IGenericLazyLoadingFrameDAL ObjGenericLazyLoadingFrameDAL = null;

            // -1 means no transaction type was given. Any value read from the criteria replaces
            // it.
            int FormBizTransactionTypeId = -1;
            // Starts empty so that, with no criterion and no transaction type, the status checks
            // below add no filter.
            string PackNumberStatus = "";
            string PackNumber = "";
            try
            {
                //Critaias
                if (CriteriaDTO != null)
                {
                    // Only the first section is read, so at least one section must exist whenever
                    // CriteriaDTO is not null. A field that appears twice takes the value of its
                    // later entry.
                    for (int cnt = 0; cnt < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; cnt++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "formbiztransactiontypeid".ToLower())
                        {
                            // Convert.ToInt32 turns a null value into 0, which is not -1, so the
                            // transaction type lookup below then runs with id 0. Text that is not
                            // a whole number throws before the session is opened.
                            FormBizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        }
                       

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "packnumber".ToLower())
                        {
                            PackNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "packnumberstatus".ToLower())
                        {
                            PackNumberStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        }
                    }
                }



                // The session is opened only after the criteria have been parsed. A conversion
                // error above therefore leaves ObjGenericLazyLoadingFrameDAL null, and the catch
                // block skips Rollback.
                ObjGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

               

                string strQry = @" ";

                // When a transaction type is given, its FromPackStatus replaces any
                // "packnumberstatus" from the criteria. A null value there means no status filter
                // is applied.
                if (FormBizTransactionTypeId != -1)
                {
                    // Loads the transaction type by id inside the session opened above. Only its
                    // FromPackStatus is used, and that value overwrites whatever status the
                    // criteria supplied.
                    BIZTransactionType ObjBIZTransactionType = ObjGenericLazyLoadingFrameDAL.Get<BIZTransactionType>(FormBizTransactionTypeId, LoginDTO, null);

                    PackNumberStatus = ObjBIZTransactionType.FromPackStatus;
                }
               
                // The quantity and weight balances are signed. Stock post type 0 adds and type 1
                // subtracts, so receipts of 10 and issues of 4 give 6. Only packs that have not
                // been inspected are included.
                strQry = @"Select 
         pckn.PACKNUMBERID as PackNumberId,
         pckn.PACKNUMBER as PackNumber,
         pckn.LOTID as LotId,
         lot.LOTNUMBER as LotNumber,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.goodquantity ELSE tpkd.goodquantity * -1 END) as Quantity,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.NetWeight ELSE tpkd.NetWeight * -1 END) as NetWeight,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.GrossWeight ELSE tpkd.GrossWeight * -1 END) as GrossWeight,
         Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.TareWeight ELSE tpkd.TareWeight * -1 END) as TareWeight,
         tpkd.REMARKS as Remarks,
         tpkd.SKUID as SKUId,
         sku.SKUNAME as SKUName
         from 
         TPACKNUMBER pckn,TLOT lot,TPACKDETAIL tpkd,MSKU sku
         where 
         pckn.LOTID=lot.LOTID
         and tpkd.PACKNUMBERID=pckn.PACKNUMBERID
         and tpkd.SKUID=sku.SKUID
       
         and tpkd.OUID=pckn.OUID
         and pckn.INSPECTEDSTATUS=0 and tpkd.STOCKPOSTTYPE in (0,1)  
";
                // The criteria are applied twice, first the caller's and then the login user's, so
                // both sets of restrictions apply together.
                strQry = ApplyGetPacnumberAndLot(strQry, CriteriaDTO, LoginDTO);
                // The user criteria come from the login, so two calls with the same CriteriaDTO
                // can return different rows for different users.
                strQry = ApplyGetPacnumberAndLot(strQry, LoginDTO.UserCriteriaDTO, LoginDTO);
               
              
                if (FormBizTransactionTypeId != -1)
                {

                    // This case is checked first because the ToLower call in the else branch would
                    // throw on a null value.
                    if (PackNumberStatus == null)
                    {
                        
                    }
                    else
                    {
                        // An empty value or "none" (in any case) means no status filter.
                        if (PackNumberStatus != "" && PackNumberStatus.ToLower() != "none")
                        {
                            // Single quotes are doubled, so a status of O'K is written as 'O''K'
                            // and stays one literal. The trailing line break keeps the next
                            // appended clause on its own line.
                            strQry = strQry + " and pckn.Status='" + PackNumberStatus.Replace("'", "''") + "'\r\n";
                        }
                    }

                }
                else
                {
                    // Without a transaction type, PackNumberStatus comes only from
                    // Convert.ToString or the empty default and so is never null here, which is
                    // why this branch needs no null check.
                    if (PackNumberStatus != "" && PackNumberStatus.ToLower() != "none")
                    {
                        strQry = strQry + " and pckn.Status='" + PackNumberStatus.Replace("'", "''") + "'\r\n";
                    }
                }
                // A PackNumber of "A1" becomes LIKE '%A1%', so any pack whose number contains A1
                // anywhere matches.
                if (PackNumber != "")
                {

                    strQry = strQry + "\r\n and pckn.PACKNUMBER like '%" + PackNumber.Replace("'", "''") + "%'\r\n";
                }

                // The GROUP BY has to list every column that is not summed. Because remarks and
                // SKU are included, one pack can come back as more than one row.
                strQry += " group by pckn.PACKNUMBERID,pckn.PACKNUMBER,pckn.LOTID,lot.LOTNUMBER,tpkd.REMARKS,tpkd.SKUID,sku.SKUNAME ";

                // Packs whose good quantity balance is zero or below are left out, so packs that
                // have been fully issued do not appear.
                strQry += " having Sum(CASE WHEN tpkd.stockposttype = 0 THEN tpkd.goodquantity ELSE tpkd.goodquantity * -1 END)>0 ";

                // Rows are ordered by lot number only, so rows within one lot come back in no
                // fixed order.
                strQry += " ORDER BY lot.LOTNUMBER ";


                // The select runs on the lazy-loading session rather than on a new
                // GenericNhibernateFrameDAL, so it belongs to the transaction that Commit ends
                // below.
                List<PackNumberLotPicklistDTO> PackNumberLotPicklistDTOList = ObjGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PackNumberLotPicklistDTO>(strQry, LoginDTO, -1, -1, null);
                // The lazy session only reads here. Commit ends the transaction, and on failure
                // the catch block rolls it back.
                ObjGenericLazyLoadingFrameDAL.Commit();

                return PackNumberLotPicklistDTOList;
            }
            catch (Exception e)
            {
                // The null check covers failures that happen before the session exists, such as a
                // criterion value that cannot be converted.
                if (ObjGenericLazyLoadingFrameDAL != null)
                {
                    ObjGenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                CmnF = null;
                ObjGenericLazyLoadingFrameDAL = null;
            }

        }
        /// <summary>
        /// Follows the same pattern as ApplySelectListForPackNumber but with its own map, because
        /// the SQL in GetPacnumberAndLot filters on table aliases. A null CriteriaDTO returns the
        /// input text unchanged.
        /// </summary>
        public string ApplyGetPacnumberAndLot(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //Global Declarations
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                //Criteria Section
                if (CriteriaDTO != null)
                {
                    // These map criteria fields to columns of the TPACKDETAIL alias tpkd in the
                    // SQL query, not to HQL paths.
                    string[,] Criteria = new string[,]
                {
                   {"ItemId","tpkd.ITEMID"},
                    {"OUID","tpkd.OUID"},
                    {"SKUId","tpkd.SKUID"},
                    {"StoreId","tpkd.STOREID"}
                    

                };
                    // GetPacnumberAndLot sends both of its criteria passes through this call, so a
                    // pair added to the map applies to the caller's criteria and to the user's
                    // criteria alike.
                    Hql = CmnF.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;

            }
            finally
            {
                CmnF = null;
            }
        }


        /// <summary>
        /// Returns packs that lot details link to document header and detail rows (TMMHEAD,
        /// TMMDETAIL), together with bin, lot, item and SKU names, filtered by up to ten criteria
        /// fields. It does not call ApplyCriteria and does not read the user criteria. Each filter
        /// is written straight into the SQL, either from a parsed integer or as a quoted status,
        /// and the rows come back as PutAwayDTO objects.
        /// </summary>
        public List<PutAwayDTO> GetLoadPutAwayDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //Global Declarations
            IGenericFrameDAL ObjGenericQryFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();


            try
            {
                //Critaias
                int PartyBranchId = -1;
                // Each integer starts at -1, which the filter section reads as not given. A
                // criterion value of -1 therefore has the same effect as leaving the field out.
                int ItemId = -1;
                int SKUId = -1;
                int StoreId = -1;
                int BinId = -1;
                int OUId = -1;
                int DocumentId = -1;
                int ShowEmptiesBins = -1;
                int InspectedStatus = -1;
                // Filled from the "status" field and compared with pn.STATUS, not with the
                // pn.PACKSTATUS column that the query selects.
                string PackStatus = "";

                if (CriteriaDTO != null)
                {
                    // All sections are scanned, and a field that appears again later overrides the
                    // earlier value. Convert.ToInt32 throws when a value cannot be parsed.
                    for (int s = 0; s < CriteriaDTO.SectionCriteriaList.Count; s++)
                    {
                        for (int cnt = 0; cnt < CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList.Count; cnt++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "partybranchid".ToLower())
                            {
                                PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "itemid".ToLower())
                            {
                                ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "skuid".ToLower())
                            {
                                SKUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "storeid".ToLower())
                            {
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "binid".ToLower())
                            {
                                BinId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "ouid".ToLower())
                            {
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "documentid".ToLower())
                            {
                                DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "isshowempty".ToLower())
                            {
                                // Filled from the field named "isshowempty" and converted to an
                                // integer, so text that is not a whole number throws here.
                                ShowEmptiesBins = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "inspectedstatus".ToLower())
                            {
                                InspectedStatus = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "status".ToLower())
                            {
                                PackStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                        }
                    }
                }

                // When no OU is given in the criteria, the work OU from the login is used. This
                // means the OU filter below is always added.
                if (OUId == -1)
                {
                    // A criterion OU wins when one is given. Because -1 means not given, an
                    // explicit -1 also falls back to the work OU.
                    OUId = LoginDTO.WorkOUId;
                }



                // DISTINCT removes duplicates caused by the lot detail join, since one pack can be
                // reached through more than one document line. The negative type ids limit lot
                // details to one header and object type.
                string strQry = @"Select DISTINCT 
               pn.PACKNUMBERID as PackNumberId,
               pn.PACKNUMBER as PackNumber,
               pn.GOODQUANTITY as GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               pn.BINID as BinId,
               bin.BINNUMBER as BinNumber,
               pn.REMARKS as Remarks,
               pn.LOTID as LotId,
               lt.LOTNUMBER as LotNumber,
               pn.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               pn.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName 
             FROM 
               TPACKNUMBER pn,
               MBIN bin,
               TLOT lt,
               TLOTDETAIL ltd,
               TMMHEAD head,
               TMMDETAIL tail,
               MITEM it,
               MSKU sk
               
             WHERE 
               pn.BINID = bin.BINID 
               AND pn.LOTID = lt.LOTID 
               AND lt.LOTID = ltd.LOTID 
               AND lt.LOTID = ltd.LOTID 
               AND ltd.OBJECTHEADERTYPEID = -1899997952 
               AND ltd.OBJECTTYPEID = -1899997854 
               AND ltd.OBJECTHEADERID = head.DOCUMENTID 
               AND ltd.OBJECTID = tail.DOCUMENTDETAILID 
               AND head.DOCUMENTID = tail.DOCUMENTID 
               AND pn.ITEMID = it.ITEMID 
               AND pn.ITEMID = tail.ITEMID 
               AND pn.SKUID = sk.SKUID   
";
                
                // Integers are joined into the text as digits, so PartyBranchId 12 appends " AND
                // pn.PARTYBRANCHID = 12" and a line break that keeps the next filter separate.
                if (PartyBranchId != -1)
                {
                    strQry = strQry + " AND pn.PARTYBRANCHID = " + PartyBranchId + "\r\n";
                }

                if (ItemId != -1)
                {
                    strQry = strQry + " AND pn.ITEMID = " + ItemId + "\r\n";
                }

                if (SKUId != -1)
                {
                    strQry = strQry + " AND pn.SKUID = " + SKUId + "\r\n";
                }

                if (StoreId != -1)
                {
                    strQry = strQry + " AND pn.STOREID = " + StoreId + "\r\n";
                }

                if (BinId != -1)
                {
                    strQry = strQry + " AND pn.BINID = " + BinId + "\r\n";
                }

                // After the fallback above this check only fails when the login's WorkOUId is
                // itself -1.
                if (OUId != -1)
                {
                    strQry = strQry + " AND pn.OUID = " + OUId + "\r\n";
                }

                // This filter acts on the joined header rows, so only packs reached through lines
                // of that document remain.
                if (DocumentId != -1)
                {
                    strQry = strQry + " AND head.DOCUMENTID = " + DocumentId + "\r\n";
                }

                // Only the value 0 adds this filter. It keeps only packs that have no bin (BINID =
                // -1); any other value leaves all packs in.
                if (ShowEmptiesBins == 0)
                {
                    strQry = strQry + " AND pn.BINID = -1 " + "\r\n";
                }


                // The single value goes inside IN( ), so InspectedStatus 0 gives " AND
                // pn.InspectedStatus  in( 0)".
                if (InspectedStatus != -1)
                {
                    strQry = strQry + " AND pn.InspectedStatus  in( " + InspectedStatus + ")\r\n";
                }
                // An empty status adds no filter. A given status is quoted, with any single quotes
                // doubled.
                if (PackStatus != "")
                {
                    strQry = strQry + " AND pn.STATUS ='" + PackStatus.Replace("'", "''") + "'\r\n";
                }


                // The finished SQL names tables and columns directly and is run with
                // ExceuteSelectQuery, mapping each row onto PutAwayDTO.
                return ObjGenericQryFrameDAL.ExceuteSelectQuery<PutAwayDTO>(strQry, LoginDTO, -1, -1, null);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ObjGenericQryFrameDAL = null;
                CmnF = null;
            }
        }


        /// <summary>
        /// Returns document or inspection lines that need put-away into bins, one row per line.
        /// Each row carries the matching pack if there is one, the quantity already in bins, the
        /// pending quantity, a Pending or Completed status, and a QrCode text made of the document
        /// number, item code, SKU code, quantity and detail id joined by commas. The method chooses
        /// one of two fixed SQL texts by class id or "loadtype", appends filters, fills the
        /// :replaceouid, :ouid and :qtyloadtype tokens by text replacement, and runs the result.
        /// Unknown class ids, quantity load types or put-away statuses throw
        /// MethodNotAllowedException before any query runs.
        /// </summary>
        public List<PutAwayDTO> GetLoadPutAwayBasedMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //Global Declarations
            IGenericFrameDAL ObjGenericQryFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            // CmnF is needed here for FromEpoch when a "documentdate" criterion is sent.
            ICommonFunctionFrameDAL CmnF = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();


            try
            {
                //Critaias
                int PartyBranchId = -1;
                int ItemId = -1;
                string ItemCode = "";

                int SKUId = -1;
                string SKUCode = "";

                int StoreId = -1;
                int BinId = -1;
                int OUId = -1;
                int DocumentId = -1;

                string DocumentNumber = "";


                int ShowEmptiesBins = -1;
                int InspectedStatus = -1;
                string PackStatus = "";
                // Kept as text because it is compared with fixed values to choose a branch and is
                // also written into an IN list, which the check further down allows to hold
                // several ids separated by commas.
                string BizTransactionClassId = "";

                int DocumentDetailId = -1;

                string DocumentDate = "";

                // Starts at 0 rather than -1 like the other integers, because -1 would be rejected
                // by the put-away status check at the end.
                int PutAwayStatus = 0;
                // -1 means "loadtype" was not sent, which leaves the choice of branch to
                // BizTransactionClassId alone.
                int InspectionId = -1;

                int LoadType = -1;

                if (CriteriaDTO != null)
                {
                    for (int s = 0; s < CriteriaDTO.SectionCriteriaList.Count; s++)
                    {
                        for (int cnt = 0; cnt < CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList.Count; cnt++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "partybranchid".ToLower())
                            {
                                PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "itemid".ToLower())
                            {
                                ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "itemcode".ToLower())
                            {
                                ItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "skuid".ToLower())
                            {
                                SKUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "skucode".ToLower())
                            {
                                SKUCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "storeid".ToLower())
                            {
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "binid".ToLower())
                            {
                                BinId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "ouid".ToLower())
                            {
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "documentid".ToLower())
                            {
                                DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "documentnumber".ToLower())
                            {
                                DocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }


                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "isshowempty".ToLower ())
                            {
                                ShowEmptiesBins = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "inspectedstatus".ToLower())
                            {
                                InspectedStatus = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "status".ToLower())
                            {
                                PackStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "documentdetailid".ToLower())
                            {
                                DocumentDetailId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "putawaystatus".ToLower())
                            {
                                PutAwayStatus = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "biztransactionclassid".ToLower())
                            {
                                BizTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "documentdate".ToLower())
                            {
                                // The epoch value is turned into a dd-MMM-yyyy literal, which is
                                // later compared with >= to keep documents on or after that date.
                                DocumentDate = CmnF.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            // The "loadtype" field fills InspectionId, which decides between
                            // document and inspection. The "qtyloadtype" field fills LoadType,
                            // which decides which quantity column is compared.
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "loadtype".ToLower())
                            {
                                InspectionId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldName.ToLower() == "qtyloadtype".ToLower())
                            {
                                LoadType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[cnt].FieldValue);

                            }
                        }
                    }
                }
                // A request needs at least a document detail id or a class id. When the class id
                // is empty, the branch choice further down rests only on "loadtype", and any value
                // other than 0 or 1 is rejected.
                if (DocumentDetailId == -1)
                {
                    // The exception is thrown only when both values are missing. Either one alone
                    // lets the method continue.
                    if (BizTransactionClassId == "")
                    { throw new MethodNotAllowedException("Either Document Detail Id or Biz Transaction Class Id is required."); }
                }

                if (OUId == -1)
                {
                    // This is the same fallback as in GetLoadPutAwayDetails, but here the
                    // resulting OU ends up inside the pack join and not in the WHERE clause.
                    OUId = LoginDTO.WorkOUId;
                }

                string strQry = "";
                // Holds the pack OU condition until the token replacement step. It stays empty
                // when no OU applies.
                string sql_OUID = "";


                // The class ids picked out here must stay the same as the ids checked again
                // further down. If the two lists differ, the header filters would be written
                // against the wrong table aliases or left out.
                if (BizTransactionClassId== "-1799999918" || BizTransactionClassId == "-1799999910" || BizTransactionClassId == "-1399999942" || BizTransactionClassId == "-1399999941" || InspectionId == 0)
                {
                    // One row per document line. When no pack matches, CASE gives the sentinel
                    // values -1, 'NONE' and 0. PendingBinQty is the good quantity minus what has
                    // already been posted to bins, for example 100 - 40 = 60. PutAwayStatus is
                    // 'Completed' only when the outer apply finds a ledger total equal to the line
                    // quantity for the chosen load type.
                    strQry = @"Select 
               CASE WHEN  pn.PACKNUMBERID IS NULL THEN -1 ELSE  pn.PACKNUMBERID  END as PackNumberId,
               CASE WHEN  pn.PACKNUMBER IS NULL THEN 'NONE' ELSE pn.PACKNUMBER END  as PackNumber,
               CASE WHEN  pn.GOODQUANTITY IS NULL THEN 0 ELSE pn.GOODQUANTITY END as  GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               CASE WHEN  pn.BINID IS NULL THEN -1 ELSE pn.BINID END as BinId,
               CASE WHEN  bin.BINNUMBER IS NULL THEN 'NONE' ELSE bin.BINNUMBER END as BinNumber,
               pn.REMARKS as Remarks,
               CASE WHEN  pn.LOTID IS NULL THEN -1 ELSE pn.LOTID END as LotId,
               lt.LOTNUMBER as LotNumber,
               tail.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               tail.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName ,
               head.OUId as OUId,
               head.PeriodId as PeriodId,
               head.BizTransactionTypeId as BizTransactionTypeId,
               head.DocumentId as DocumentId,
               head.DocumentNumber as DocumentNumber,      
               head.DocumentDate as DocumentDate,
               head.REFERENCENUMBER AS ReferenceNumber,
               head.REFERENCEDATE as ReferenceDate,
               head.PARTYID as PartyId,
               party.PARTYCODE as PartyCode,
               party.PARTYNAME as PartyName,
               head.PARTYREFERENCENUMBER as PartyReferenceNumber,
               head.PARTYREFERENCEDATE as PartyReferenceDate,
               tail.TRANSACTIONUOMID as UOMId,
               uom.UOMCODE as UOMCode,
               uom.UOMNAME as UOMName,
               tail.DocumentDetailId as DocumentDetailId,
               tail.slno as SlNo,
               D.STOCKPOSTTYPE as StockPostType,

               tail.GOODQUANTITY as DocumentDetailItemQuantity,
               tail.REJECTEDQUANTITY AS DocumentDetailItemRejectedQuantity,
			   tail.REWORKQUANTITY as DocumentDetailItemReWorkQuantity,
			   tail.OTHERQUANTITY as DocumentDetailItemOtherQuantity,
               ISNULL(tbn.TotalBinQty,0) as ExistingTotalBinQty,
               case when ISNULL(tbn.TotalBinQty,0) = 0 then ISNULL(tail.GOODQUANTITY,0) else ISNULL(tail.GOODQUANTITY,0) - ISNULL(tbn.TotalBinQty,0) end as PendingBinQty,

               case when isnull(aaa.Objecttypeid,-1)=-1 then 'Pending' else 'Completed' end as   PutAwayStatus,
               store.storeId as StoreId,
               store.storecode as StoreCode,
               store.storename as StoreName,
               head.DocumentNumber+','+it.ItemCode+','+sk.SKUCODE+','+cast(tail.GOODQUANTITY  as varchar(20))+','+ cast(tail.DocumentDetailId  as varchar(20)) as QrCode,
              -1899997952   as ObjectHeaderTypeId,
              -1899997854   as  ObjectTypeId
 


             FROM 
               TMMHEAD head,
               TMMDETAIL tail

                outer apply (select binled.objecttypeid   ,sum(binled.GOODQUANTITY) HH
			          from tbinledger binled where tail.documentdetailid=binled.objectid and binled.ObjectTypeid=-1899997854 
			                   group by binled.objecttypeid
			                      having
			                        case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then sum(binled.GOODQUANTITY) when 1 then sum(binled.REJECTEDQUANTITY) when 2 then sum(binled.REWORKQUANTITY) else 1 end   )aaa


               left outer join Tbinledger binled on(tail.documentdetailid=binled.objectid and binled.ObjectTypeid=-1899997854 and case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then binled.GOODQUANTITY when 1 then binled.REJECTEDQUANTITY when 2 then binled.REWORKQUANTITY else 1 end)
			        left outer join TLOT lt on ( tail.LOTID = lt.LOTID )
			        left outer join TLOTDETAIL ltd on (tail.LOTID = ltd.LOTID and ltd.OBJECTHEADERTYPEID = -1899997952 
                                                     AND ltd.OBJECTTYPEID = -1899997854   AND ltd.OBJECTID = tail.DOCUMENTDETAILID)
			        left outer join MPACK pk on (tail.PACKID = pk.PACKID )
			        left outer join TPACKNUMBER  pn on (pk.PACKID = pn.PACKID and pn.lotid = lt.lotid and pn.itemid =  tail.itemid and pn.ouid=0  :replaceouid)
			        left outer join mbin bin on ( tail.binid  = bin.binid )
                    left outer join (select OBJECTHEADERID,OBJECTID,ITEMID,SKUID,sum(GOODQUANTITY) as TotalBinQty from TBINLEDGER a  where a.OBJECTHEADERTYPEID = -1899997952 and a.OBJECTTYPEID = -1899997854 group by OBJECTHEADERID,OBJECTID,ITEMID,SKUID having sum(GOODQUANTITY)>0 ) tbn on ( tbn.OBJECTHEADERID = tail.DOCUMENTID and tbn.OBJECTID = tail.DOCUMENTDETAILID and tbn.ITEMID = tail.ITEMID and tbn.SKUID = tail.SKUID)
               ,TSTOCKLEDGER D
               ,MITEM it,
               MSKU sk,
               MPARTY party,
               MUOM uom,
               MITEMOU ITEMOU,
               MBIZTRANSACTIONTYPE btt,MSTORE store
             WHERE  1=1
               AND head.DOCUMENTID = tail.DOCUMENTID 
               AND tail.ITEMID = it.ITEMID 
               AND tail.SKUID = sk.SKUID  
               AND head.PARTYID = party.PARTYID 
               AND tail.TRANSACTIONUOMID = uom.UOMID
               AND tail.DOCUMENTDETAILID=D.OBJECTDETAILID
			   AND D.OBJECTDETAILTYPEID=-1899997854
               
              AND head.OUID = ITEMOU.OUID 
              AND tail.ITEMID = ITEMOU.ITEMID 
              AND ITEMOU.ISBINTRACKINGREQUIRED = 0
              AND head.BIZTRANSACTIONTYPEID= btt.BIZTRANSACTIONTYPEID
              AND CASE WHEN TAIL.STOREID=-1 THEN HEAD.STOREID ELSE TAIL.STOREID END = store.STOREID
              AND D.STOCKPOSTTYPE IN ( 0, 1 )
";

                }
                else if(BizTransactionClassId== "-1499999976" || InspectionId == 1)
                {
                    // This is the inspection version of the query above. It selects the same
                    // column aliases so the rows map onto the same PutAwayDTO. Pack and bin are
                    // joined on -1, and the party is fixed to -1, so those columns come from the
                    // -1 rows or from the CASE defaults.
                    strQry = @"Select 
               CASE WHEN  pn.PACKNUMBERID IS NULL THEN -1 ELSE  pn.PACKNUMBERID  END as PackNumberId,
               CASE WHEN  pn.PACKNUMBER IS NULL THEN 'NONE' ELSE pn.PACKNUMBER END  as PackNumber,
               CASE WHEN  pn.GOODQUANTITY IS NULL THEN 0 ELSE pn.GOODQUANTITY END as  GoodQuantity,
               pn.PACKSTATUS as PackStatus,
               CASE WHEN  pn.BINID IS NULL THEN -1 ELSE pn.BINID END as BinId,
               CASE WHEN  bin.BINNUMBER IS NULL THEN 'NONE' ELSE bin.BINNUMBER END as BinNumber,
               pn.REMARKS as Remarks,
               CASE WHEN  pn.LOTID IS NULL THEN -1 ELSE pn.LOTID END as LotId,
               lt.LOTNUMBER as LotNumber,
               tail.ITEMID as ItemId,
               it.ITEMCODE as ItemCode,
               it.ITEMNAME as ItemName,
               tail.SKUID as SKUId,
               sk.SKUCODE as SKUCode,      
               sk.SKUNAME as SKUName ,
               head.OUId as OUId,
               head.PeriodId as PeriodId,
               head.BizTransactionTypeId as BizTransactionTypeId,
               head.INSPECTIONID as DocumentId,
               head.INSPECTIONNUMBER as DocumentNumber,      
               head.INSPECTIONDATE as DocumentDate,
               head.REFERENCENUMBER AS ReferenceNumber,
               head.REFERENCEDATE as ReferenceDate,
               party.PARTYID as PartyId,
               party.PARTYCODE as PartyCode,
               party.PARTYNAME as PartyName,
               '' as PartyReferenceNumber,
               head.INSPECTIONDATE as PartyReferenceDate,
               uom.UOMID as UOMId,
               uom.UOMCODE as UOMCode,
               uom.UOMNAME as UOMName,
               tail.INSPECTIONDETAILID as DocumentDetailId,
               tail.slno as SlNo,
               --0  as StockPostType,

               tail.GOODQUANTITY as DocumentDetailItemQuantity,
               tail.REJECTEDQUANTITY AS DocumentDetailItemRejectedQuantity,
			   tail.REWORKQUANTITY as DocumentDetailItemReWorkQuantity,
			   tail.OTHERQUANTITY as DocumentDetailItemOtherQuantity,
               ISNULL(tbn.TotalBinQty,0) as ExistingTotalBinQty,
               case when ISNULL(tbn.TotalBinQty,0) = 0 then ISNULL(tail.GOODQUANTITY,0) else ISNULL(tail.GOODQUANTITY,0) - ISNULL(tbn.TotalBinQty,0) end as PendingBinQty,

               case when isnull(aaa.Objecttypeid,-1)=-1 then 'Pending' else 'Completed' end as   PutAwayStatus,
               store.storeId as StoreId,
               store.storecode as StoreCode,
               store.storename as StoreName,
               head.INSPECTIONNUMBER+','+it.ItemCode+','+sk.SKUCODE+','+cast(tail.INSPECTEDQUANTITY  as varchar(20))+','+ cast(tail.INSPECTIONDETAILID  as varchar(20)) as QrCode,
               -1899996101   as ObjectHeaderTypeId,
               -1899996098   as  ObjectTypeId
 
 


             FROM 
               TINSPECtion head,
               TINSPECtionDetail tail

              outer apply (select binled.objecttypeid   ,sum(binled.GOODQUANTITY) HH
			          from tbinledger binled where tail.INSPECTIONDETAILID=binled.objectid and binled.ObjectTypeid=-1899996098 
			                   group by binled.objecttypeid
			                      having
			                        case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then sum(binled.GOODQUANTITY) when 1 then sum(binled.REJECTEDQUANTITY) when 2 then sum(binled.REWORKQUANTITY) else 1 end   )aaa


               left outer join Tbinledger binled on(tail.INSPECTIONDETAILID=binled.objectid and binled.ObjectTypeid=-1899996098 and case :qtyloadtype when 0 then tail.GOODQUANTITY when 1 then tail.REJECTEDQUANTITY when 2 then tail.REWORKQUANTITY else 1 end =  case :qtyloadtype when 0 then binled.GOODQUANTITY when 1 then binled.REJECTEDQUANTITY when 2 then binled.REWORKQUANTITY else 1 end)
			        left outer join TLOT lt on ( tail.LOTID = lt.LOTID )
			        left outer join TLOTDETAIL ltd on (tail.LOTID = ltd.LOTID and ltd.OBJECTHEADERTYPEID = -1899996101
                                                     AND ltd.OBJECTTYPEID = -1899996098   AND ltd.OBJECTID = tail.INSPECTIONDETAILID )
			        left outer join MPACK pk on (-1 = pk.PACKID )
			        left outer join TPACKNUMBER  pn on (pk.PACKID = pn.PACKID and pn.lotid = lt.lotid and pn.itemid =  tail.itemid and pn.ouid=0   )
			        left outer join mbin bin on ( -1  = bin.binid )
                    left outer join (select OBJECTHEADERID,OBJECTID,ITEMID,SKUID,sum(GOODQUANTITY) as TotalBinQty
                     from TBINLEDGER a  where 1=1
                     and a.OBJECTHEADERTYPEID = -1899996101
                     and a.OBJECTTYPEID = -1899996098 
                     group by OBJECTHEADERID,OBJECTID,ITEMID,SKUID 
                        having sum(GOODQUANTITY)>0 ) tbn on ( tbn.OBJECTHEADERID = tail.INSPECTIONID and tbn.OBJECTID = tail.INSPECTIONDETAILID and tbn.ITEMID = tail.ITEMID and tbn.SKUID = tail.SKUID)
              
               ,MITEM it,
               MSKU sk,
               MPARTY party,
               MUOM uom,
               MITEMOU ITEMOU,
               MBIZTRANSACTIONTYPE btt,MSTORE store
             WHERE  1=1
               AND head.INSPECTIONID = tail.INSPECTIONID 
               AND tail.ITEMID = it.ITEMID 
               AND tail.SKUID = sk.SKUID  
               AND -1= party.PARTYID 
               AND it.stockuomid = uom.UOMID
              AND head.OUID = ITEMOU.OUID 
              AND tail.ITEMID = ITEMOU.ITEMID 
              --AND ITEMOU.ISBINTRACKINGREQUIRED = 0
              AND head.BIZTRANSACTIONTYPEID= btt.BIZTRANSACTIONTYPEID
              AND HEAD.FROMSTOREID = store.STOREID  
";
                }
                else
                {
                    // Reached when the class id is none of the five values listed in the two
                    // branches and "loadtype" is neither 0 nor 1. That includes an empty class id
                    // with no loadtype, and a comma-separated list without a loadtype.
                    throw new MethodNotAllowedException("Invalid Biztransactionclass " + BizTransactionClassId);
                }
                // Filters that name pn refer to the outer-joined pack. Lines with no matching pack
                // have a NULL pn column, so these filters drop them.
                if (PartyBranchId != -1)
                {
                    // Party branch is matched on the pack, not on head.PARTYID, so lines with no
                    // pack cannot satisfy it.
                    strQry = strQry + " AND pn.PARTYBRANCHID = " + PartyBranchId + "\r\n";
                }

                if (ItemId != -1)
                {
                    strQry = strQry + " AND pn.ITEMID = " + ItemId + "\r\n";
                }
                // An exact match on the line's item code with quotes doubled. Unlike ItemId, which
                // tests pn, this filter keeps lines that have no matching pack.
                if (ItemCode != "")
                {
                    strQry = strQry + " AND it.ITEMCODE = '" + ItemCode.Replace("'", "''") + "'\r\n";
                }

                if (SKUId != -1)
                {
                    strQry = strQry + " AND pn.SKUID = " + SKUId + "\r\n";
                }

                // Like the item code filter, this is matched against the line's SKU rather than
                // the pack's, so lines without a pack stay in.
                if (SKUCode != "")
                {
                    strQry = strQry + " AND sk.SKUCODE = '" + SKUCode.Replace("'", "''") + "'\r\n";
                }

                if (StoreId != -1)
                {
                    strQry = strQry + " AND pn.STOREID = " + StoreId + "\r\n";
                }

                if (BinId != -1)
                {
                    strQry = strQry + " AND pn.BINID = " + BinId + "\r\n";
                }

                // The OU filter is not added here. It is held in sql_OUID and placed into the join
                // clause at ":replaceouid" further down.
                if (OUId != -1)
                {
                    // Only the :ouid placeholder is written now. The number is put in at the
                    // replacement step, after :replaceouid has brought this text into the join.
                    sql_OUID = " AND pn.OUID =:ouid\r\n";
                }

                // Here pn.BINID = -1 also removes lines that have no pack, because their pn.BINID
                // is NULL and NULL does not equal -1.
                if (ShowEmptiesBins == 0)
                {
                    strQry = strQry + " AND pn.BINID = -1 " + "\r\n";
                }


                // This condition tests pn too, so lines without a pack drop out whenever an
                // inspected status is given.
                if (InspectedStatus != -1)
                {
                    strQry = strQry + " AND pn.InspectedStatus  in( " + InspectedStatus + ")\r\n";
                }
                if (PackStatus != "")
                {
                    strQry = strQry + " AND pn.STATUS ='" + PackStatus.Replace("'", "''") + "'\r\n";
                }
                // This also applies when "loadtype" chose the branch. An empty class id adds no
                // class filter, while a given one must also match the transaction type joined
                // through btt.
                if(BizTransactionClassId != "")
                {
                    // Only digits, minus signs, commas and spaces are allowed here, because the
                    // value is placed straight into the IN list without quotes.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(BizTransactionClassId, @"^[-0-9, ]+$"))
                    {
                        throw new MethodNotAllowedException("Invalid Biztransactionclass " + BizTransactionClassId);
                    }
                    // A class id of -1799999918 gives " AND btt.BIZTRANSACTIONCLASSID
                    // IN(-1799999918)", and a list such as "-1, -2" gives IN(-1, -2).
                    strQry = strQry +" AND btt.BIZTRANSACTIONCLASSID IN("+ BizTransactionClassId +")\r\n";
                }

                // The document filters use the column names of the query chosen above. This branch
                // uses DOCUMENTID, DocumentNumber, DOCUMENTDETAILID and DocumentDate of the
                // document tables.
                if (BizTransactionClassId == "-1799999918" || BizTransactionClassId == "-1799999910" || BizTransactionClassId == "-1399999942" || BizTransactionClassId == "-1399999941" || InspectionId == 0)
                {

                    // DocumentId 250 appends " AND head.DOCUMENTID = 250".
                    if (DocumentId != -1)
                    {
                        strQry = strQry + " AND head.DOCUMENTID = " + DocumentId + "\r\n";
                    }


                    if (DocumentNumber != "")
                    {
                        strQry = strQry + " AND head.DocumentNumber ='" + DocumentNumber.Replace("'", "''") + "'\r\n";
                    }


                    if (DocumentDetailId != -1)
                    {
                        strQry = strQry + " AND tail.DOCUMENTDETAILID = " + DocumentDetailId + "\r\n";
                    }

                    if (DocumentDate != "")
                    {
                        // The formatted date sits inside single quotes and is compared with >=, so
                        // the comparison depends on the database reading the dd-MMM-yyyy text as a
                        // date.
                        strQry = strQry + " AND head.DocumentDate>='" + DocumentDate + "'\r\n";
                    }

                }
                else if(BizTransactionClassId == "-1499999976" || InspectionId == 1)
                {
                    // In the inspection query the "documentid" criterion is matched against the
                    // inspection id, which is the column this query selects as DocumentId.
                    if (DocumentId != -1)
                    {
                        strQry = strQry + " AND head.INSPECTIONID = " + DocumentId + "\r\n";
                    }


                    if (DocumentNumber != "")
                    {
                        strQry = strQry + " AND head.INSPECTIONNUMBER ='" + DocumentNumber.Replace("'", "''") + "'\r\n";
                    }


                    if (DocumentDetailId != -1)
                    {
                        strQry = strQry + " AND tail.INSPECTIONDETAILID = " + DocumentDetailId + "\r\n";
                    }

                    if (DocumentDate != "")
                    {
                        // Same date rule as for documents, but compared with the inspection date.
                        strQry = strQry + " AND head.INSPECTIONDATE>='" + DocumentDate + "'\r\n";
                    }

                }
                // -1 adds no quantity condition. 0, 1 and 2 select good, rejected and rework
                // quantity, which matches the CASE arms in the query.
                if (LoadType == -1)
                {

                }
                else if (LoadType == 0)
                {
                    // Keeps lines whose good quantity is not negative. A NULL quantity fails the
                    // test as well, so such lines drop out. The same LoadType later picks the good
                    // quantity arm of each CASE.
                    strQry = strQry + " AND tail.GOODQUANTITY>=0 " + "\r\n";
                }
                else if (LoadType == 1)
                {
                    strQry = strQry + " AND tail.REJECTEDQUANTITY>=0 " + "\r\n";
                }
                else if (LoadType == 2)
                {
                    strQry = strQry + " AND tail.REWORKQUANTITY>=0 " + "\r\n";
                }
                else
                {
                    // Thrown for any "qtyloadtype" value other than -1, 0, 1 or 2, before that
                    // value is written into the SQL.
                    throw new MethodNotAllowedException("Invalid Quantity Load Type");
                }

                if (OUId != -1)
                {
                    // The ":replaceouid" token sits inside the ON clause of the TPACKNUMBER outer
                    // join, so the OU filter narrows which pack rows join, not which document
                    // lines are returned. It has to be replaced before ":ouid" below, because the
                    // text it brings in itself contains ":ouid".
                    strQry = strQry.Replace(":replaceouid", sql_OUID);
                    // The number is written into the text as digits. For example, OUId 3 turns "
                    // AND pn.OUID =:ouid" into " AND pn.OUID =3".
                    strQry = strQry.Replace(":ouid", OUId.ToString());
                }
                else
                {
                    // Removing the token leaves the pack join condition ending at pn.ouid=0.
                    strQry = strQry.Replace(":replaceouid", "");
                }


                // 0 (the default) returns lines still pending put-away, 1 returns completed lines,
                // and 2 returns both. Any other value is rejected.
                if (PutAwayStatus == 0)
                {
                    // A line whose outer apply found no ledger total equal to the chosen quantity
                    // has a null AAA.OBJECTTYPEID, so this keeps only those lines.
                    strQry = strQry + "\r\n and AAA.OBJECTTYPEID is null";
                }
                else if (PutAwayStatus == 1)
                {
                    // The reverse case: only lines whose ledger total matched the chosen line
                    // quantity are kept.
                    strQry = strQry + "\r\n and AAA.OBJECTTYPEID is not null";
                }
                else if (PutAwayStatus == 2)
                {

                }
                else
                {
                    // Reached by any "putawaystatus" value other than 0, 1 or 2.
                    throw new MethodNotAllowedException("Invalid PutAway Status");

                }

                // ":qtyloadtype" is replaced last and everywhere, so the value -1 lands in the
                // CASE expressions as the literal -1. With -1 both sides of each CASE fall to the
                // ELSE branch and compare 1 = 1, so any bin ledger row for the line counts as a
                // match.
                strQry=strQry.Replace(":qtyloadtype", LoadType.ToString ());
                // Every named token has been replaced by text at this point, so the SQL reaches
                // ExceuteSelectQuery with its values already in place and is mapped onto
                // PutAwayDTO rows.
                return ObjGenericQryFrameDAL.ExceuteSelectQuery<PutAwayDTO>(strQry, LoginDTO, -1, -1, null);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ObjGenericQryFrameDAL = null;
                CmnF = null;
            }
        }
        #endregion
    }
}
