/*
 * Builds, filters and runs the SQL for a register report of TMMHEAD documents joined to their
 * party, contact, advance document, allocation and creator, and returns the result as a string.
 * GetRegisterWithContactReport reads period and OU group values from the first criteria section
 * and builds either a row query or a count query. It narrows that query through
 * ApplyRegisterWithContact twice, first with the request criteria and then with the login's user
 * criteria, and then fills named placeholders. For rows it runs one paged query, and
 * GetAddonforRegisterWithContact runs an unpaged query over the same joins and filters to fetch
 * contact addon columns, which it merges into each row's JSON. The data access object created for
 * each call is committed on success and rolled back on failure, while the two GST apply methods
 * map criteria the same way for other table aliases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using System.Net.Mail;
using Evrenia.FrameworkDAL.DTO.DBObject;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMReports;
using System.Collections;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Pairs criteria property names with the columns they filter in a GST query that aliases
        /// its header as mmhead and names the transaction type table in full, then lets
        /// ApplyCriteria append the conditions. A null CriteriaDTO returns sql unchanged. Both
        /// period bounds map to the same DOCUMENTDATE column, and all three document id keys map to
        /// DOCUMENTID, so only the property name tells those pairs apart.
        /// </summary>
        public string ApplyOUWiseGSTPreReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //PlaceHolder+sqlprop+char   
                    string[,] PropColumnName = { { "OUId", "mmhead.ouid" } 
                                                , { "PeriodFromDate", "mmhead.DOCUMENTDATE" } 
                                                , { "PeriodToDate", "mmhead.DOCUMENTDATE" }     
                                                , { "DocumentId", "mmhead.DOCUMENTID" }     
                                                , { "FromDocumentId", "mmhead.DOCUMENTID" }     
                                                , { "ToDocumentId", "mmhead.DOCUMENTID" }     
                                                , { "BIZTransactionTypeId", "biztransactiontype.BIZTRANSACTIONTYPEID" }     
                                                , { "BIZTransactionClassId", "biztransactiontype.BIZTransactionClassId" }     
                                                , { "BIZTransactionSubClassId", "biztransactiontype.BIZTransactionSubClassId" }     
                                                , { "BIZTransactionId", "biztransactiontype.BIZTransactionId" }     
                                               };
                    sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, PropColumnName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same pattern as ApplyOUWiseGSTPreReport, but for a query that aliases header columns as
        /// a and transaction type columns as d. The caller's SQL must define those aliases for the
        /// appended conditions to refer to real tables.
        /// </summary>
        public string ApplyOUWiseGSTReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //PlaceHolder+sqlprop+char   
                    string[,] PropColumnName = { { "OUId", "a.ouid" } 
                                                , { "PeriodFromDate", "a.DOCUMENTDATE" } 
                                                , { "PeriodToDate", "a.DOCUMENTDATE" }     
                                                , { "DocumentId", "a.DOCUMENTID" }     
                                                , { "FromDocumentId", "a.DOCUMENTID" }     
                                                , { "ToDocumentId", "a.DOCUMENTID" }    
                                                , { "BIZTransactionTypeId", "a.BIZTRANSACTIONTYPEID" }     
                                                , { "BIZTransactionClassId", "d.BIZTransactionClassId" }     
                                                , { "BIZTransactionSubClassId", "d.BIZTransactionSubClassId" }     
                                                , { "BIZTransactionId", "d.BIZTransactionId" }     
                                               };
                    sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, PropColumnName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns a JSON string of report rows when Count is false, or the total row count as text
        /// when Count is true. FirstNumber and MaxResult affect only the row query. CriteriaDTO
        /// must not be null, or NotFoundException is thrown, and it must have at least one section,
        /// because only SectionCriteriaList[0] is read for the period and OU group values.
        /// </summary>
        public string GetRegisterWithContactReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string sql = "";
                string strPeriodFromDate = "";
                string strPeriodToDate = "";
                string strOUId = "";
                string strOUGroupId = "";

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Field names are compared after lowering, so matching ignores case. If a name
                // occurs more than once, the last value wins, because each match overwrites the
                // string.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue holds an epoch number. FromEpoch turns it into a date, which
                        // is formatted as a two-digit day, three-letter month and four-digit year
                        // for the periodfromdate placeholder.
                        strPeriodFromDate = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        strPeriodToDate = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        strOUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ougroupid".ToLower())
                    {
                        strOUGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Created only after the criteria loop, so a failure in that loop leaves it null
                // and the catch block skips Rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (!Count)
                {



                    // The comma joins put an inner condition on every table, so a document appears
                    // only if it has a matching party, contact, advance document, transaction
                    // type, allocation, creator and OU; address and city are the only optional
                    // joins. PartyCode and PartyName come from the party or the open name when
                    // CONTACTID is -1, and from the contact otherwise. The clause where 1=1 lets
                    // every later filter start with and.
                    sql = @"select
        mmhead.documentid as DocumentId,
            mmhead.DOCUMENTNUMBER as DocumentNumber,
            mmhead.DOCUMENTDATE as DocumentDate,
            mmhead.TOTALNETVALUE as TotalNetValue,
            mmhead.BILLVALUE as BillValue,
            mmhead.TOTALITEMBASICVALUEFC as BasicValue,
            mmhead.TOTALQUANTITY as TotalQuantity,
            mmhead.ADVANCEAMOUNT as AdvanceAmount,
            mmhead.TOTALNETVALUE-mmhead.ADVANCEAMOUNT as BalanceAmountReceive,
            advhead.ADVANCEDOCUMENTID as AdvanceDocumentId,
            advhead.DOCUMENTNUMBER as AdvanceDocumentNumber,
            advhead.DOCUMENTDATE as AdvanceDocumentDate,
            case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.partycode else '' end else headcontact.name end   PartyCode,
            case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.partyname else mmhead.OPENNAME end else headcontact.salutation +' ' + headcontact.firstname end   PartyName,
        mmhead.partyid as PartyId,
        mmhead.CONTACTID as ContactId,
            headcontact.FIRSTNAME as ContactFirstName,
           headcontact .NAME as ContactName,
            headcontact .LASTNAME as ContactLastName,
            headcontact.MIDDLENAME as ContactMiddleName,
            headcontact.SALUTATION as Salutation,
            headcontact.DOB as ContactDOB,
            headcontact .DESIGNATION as ContactDesignation,
            alloc.ALLOCATIONNAME as AllocationName,
            mmhead.OPENGSTNO as OPENGSTNO,
            mmhead.OPENMAIL as OpenMail,
            mmhead.OPENNAME as OpenName,
            mmhead.OPENPHONE as OpenPhone ,
            conadd.ADDRESSLINE1 +' '+isnull(conadd .ADDRESSLINE2,'') +' '+isnull(conadd .ADDRESSLINE3,'') as ContactAddress,
            city.CITYNAME as CityName,
            cby.USERNAME as CreatedByName,
            mmhead.CREATEDON as CreatedOn,
            '' as BillStatus
        ,ou.ORGANIZATIONUNITNAME as OUName
         from

            TMMHEAD mmhead,
            MPARTY party,
            MCONTACT headcontact
            left outer join MADDRESS conadd on (conadd.OBJECTID =headcontact.CONTACTID and conadd.OBJECTTYPEID =-2147481759)
            left outer join MCITY city on (conadd .CITYID =city.CITYID ),
            tmmhead advhead,
            mbiztransactiontype biztype,
            MALLOCATION alloc,
            MUSER cby,morganizationunit ou
         where 1=1
            and mmhead.contactid=headcontact.contactid
            and mmhead.partyid=party.partyid
            and advhead.documentid=mmhead.ADVANCEDOCUMENTID
            and mmhead.biztransactiontypeid=biztype.biztransactiontypeid
            and mmhead.ALLOCATIONID =alloc.ALLOCATIONID 
            and mmhead.CREATEDBYID =cby.USERID 
        and mmhead.ouid=ou.ouid 
";
                }
                else
                {

                    // Keeps the same aliases and where prefix as the row query, so the conditions
                    // added by ApplyRegisterWithContact, which refer to mmhead and biztype, fit
                    // both query shapes.
                    sql = @"select
        count(mmhead.documentid) as DocumentId
                from
            TMMHEAD mmhead,
            MPARTY party,
            MCONTACT headcontact
            left outer join MADDRESS conadd on (conadd.OBJECTID =headcontact.CONTACTID and conadd.OBJECTTYPEID =-2147481759)
            left outer join MCITY city on (conadd .CITYID =city.CITYID ),
            tmmhead advhead,
            mbiztransactiontype biztype,
            MALLOCATION alloc,
            MUSER cby
         where 1=1
            and mmhead.contactid=headcontact.contactid
            and mmhead.partyid=party.partyid
            and advhead.documentid=mmhead.ADVANCEDOCUMENTID
            and mmhead.biztransactiontypeid=biztype.biztransactiontypeid
            and mmhead.ALLOCATIONID =alloc.ALLOCATIONID 
            and mmhead.CREATEDBYID =cby.USERID 
";
                }


                // Request criteria are applied first and the user's stored criteria second. When
                // UserCriteriaDTO is null, the second call returns sql unchanged.
                sql = ApplyRegisterWithContact(sql, CriteriaDTO, LoginDTO);
                sql = ApplyRegisterWithContact(sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                if (strOUGroupId != "")
                {
                    long parsedGroupId;
                    // Only comma-separated entries that parse as long are kept, so "12, x,7"
                    // becomes "12,7" before it is placed into the IN list.
                    string strSafeOUGroupId = string.Join(",", strOUGroupId.Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out parsedGroupId)));
                    if (strSafeOUGroupId == "")
                    {
                        // When no numeric entry is left, IN (NULL) matches no row, so a non-empty
                        // but unusable group value returns nothing rather than dropping the
                        // filter.
                        strSafeOUGroupId = "NULL";
                    }
                    // Keeps only documents whose OU is in one of the chosen groups and for which
                    // the logged-in user has an access-rights row of type 0.
                    sql = sql + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + strSafeOUGroupId + @")
and a.ouid = b.ouid
and b.userid in (" + LoginDTO.UserId.ToString() + @")    
and b.type=0
)
";
                }

                #region Place Holder

                // Names and values are matched by position, so both arrays must keep the same
                // length and order.
                string[] sTempPHolder = { "periodfromdate", "periodtodate", "ougroupid" };
                Object[] sTemPValue = { strPeriodFromDate, strPeriodToDate, strOUGroupId };
                sql = objCommonFunctionFrameDAL.ChangedByNamedParam(sql, sTempPHolder, sTemPValue);
                #endregion


                if (!Count)
                {
                    // FirstNumber and MaxResult are passed straight through, so this is the paged
                    // query. The addon query passes -1 for both.
                    IList<RegisterWithContactReportDTO> registerReportDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<RegisterWithContactReportDTO>(sql,
        LoginDTO, FirstNumber, MaxResult, null);


                    // Runs on the same data access object, so the addon query runs before the
                    // single Commit below and is undone by the same Rollback on failure.
                    string strFinal = GetAddonforRegisterWithContact(registerReportDTO, FirstNumber, MaxResult, CriteriaDTO, GenericLazyLoadingFrameDAL, LoginDTO);

                    GenericLazyLoadingFrameDAL.Commit();
                    return strFinal;

                }
                else
                {
                    IList<RegisterWithContactReportDTO> registerReportDTO = new List<RegisterWithContactReportDTO>();
                    RegisterWithContactReportDTO RegisterReportDTO = new RegisterWithContactReportDTO();
                    // TotalCountSql runs on the count query after placeholder substitution, and
                    // its result is returned as text, for example 42 becomes "42".
                    int Count1 = GenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    RegisterReportDTO.NumberOfRecords = Count1;
                    registerReportDTO.Add(RegisterReportDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return Count1.ToString();
                }
            }
            catch (Exception ex)
            {
                // Null when the exception came from the criteria checks, before the data access
                // object was created.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Shared by the report, count and addon queries, which all alias the header as mmhead and
        /// the transaction type as biztype. Compared with the GST mappings, it adds ContactId and
        /// PartyId. A null CriteriaDTO leaves sql unchanged.
        /// </summary>
        public string ApplyRegisterWithContact(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //PlaceHolder+sqlprop+char   
                    string[,] PropColumnName = { { "OUId", "mmhead.ouid" } 
                                                , { "PeriodFromDate", "mmhead.DOCUMENTDATE" } 
                                                , { "PeriodToDate", "mmhead.DOCUMENTDATE" }     
                                                , { "DocumentId", "mmhead.DOCUMENTID" }     
                                                , { "FromDocumentId", "mmhead.DOCUMENTID" }     
                                                , { "ToDocumentId", "mmhead.DOCUMENTID" }    
                                                , { "BIZTransactionTypeId", "mmhead.BIZTRANSACTIONTYPEID" }     
                                                , { "BIZTransactionClassId", "biztype.BIZTransactionClassId" }     
                                                , { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId" }     
                                                , { "BIZTransactionId", "biztype.BIZTransactionId" }     
                                                , { "ContactId", "mmhead.ContactId" }     
                                                , { "PartyId", "mmhead.PartyId" }     
                                               };
                    sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, PropColumnName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Turns one page of report rows into a JSON array in which each row also carries the
        /// contact's addon fields listed in MADDONFIELDS for a fixed entity id. When no addon
        /// fields are defined, the rows are serialized as they are.
        /// </summary>
        private string GetAddonforRegisterWithContact(IList<RegisterWithContactReportDTO> RegisterWithContactReportDTOs,
            int FirstNumber,
            int MaxResult,
            CriteriaDTO CriteriaDTO,
            IGenericLazyLoadingFrameDAL Generic,
            LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string sql = "";
            ArrayList alFields = new ArrayList();


            try
            {
                // The field names read here become both the SQL column expressions and the JSON
                // keys below.
                sql = " SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1397986674";

                IList<DBObjectFieldsDTO> Fields = Generic.ExceuteSelectQuery<DBObjectFieldsDTO>(sql,
                                    LoginDTO, -1, -1, null);

                string strcommaAdd = "";
                string strCommaAddFields = "";
                // Every field except the last gets a trailing comma, so fields A and B yield
                // Replace(mca.A,',','#@') as A,Replace(mca.B,',','#@') as B. alFields records the
                // names in the same order.
                for (int i = 0; i < Fields.Count; i++)
                {
                    if (i == Fields.Count - 1)
                    {
                        // Commas inside each addon value are swapped for '#@' in SQL. The merge
                        // below turns '#@' back into a comma.
                        strcommaAdd = strcommaAdd + "Replace(mca." + Fields[i].DBObjectFieldsName + ",',','#@') as " + Fields[i].DBObjectFieldsName;
                        alFields.Add(Fields[i].DBObjectFieldsName);
                    }
                    else
                    {
                        strcommaAdd = strcommaAdd + "Replace(mca." + Fields[i].DBObjectFieldsName + ",',','#@') as " + Fields[i].DBObjectFieldsName + ",";
                        alFields.Add(Fields[i].DBObjectFieldsName);
                    }

                }
                if (alFields.Count == 0)
                {
                    return objCommonFunctionFrameDAL.SerializeJosn(RegisterWithContactReportDTOs);
                }
                if (strcommaAdd != "")
                {
                    // The leading comma separates the list from ContactId in the SELECT that
                    // receives it.
                    strCommaAddFields = "," + strcommaAdd;
                }

                // Repeats the report's joins and where prefix and adds a left join to
                // mcontactaddon, so the same criteria select the same contacts. A contact without
                // an addon row still returns one row, with null addon values.
                sql = @"select
mmhead.CONTACTID as ContactId
    :addonfields
              from
            TMMHEAD mmhead,
            MPARTY party,
            MCONTACT headcontact
            left outer join mcontactaddon mca on (mca.contactid=headcontact.contactid)
            left outer join MADDRESS conadd on (conadd.OBJECTID =headcontact.CONTACTID and conadd.OBJECTTYPEID =-2147481759)
            left outer join MCITY city on (conadd .CITYID =city.CITYID ),
            tmmhead advhead,
            mbiztransactiontype biztype,
            MALLOCATION alloc,
            MUSER cby
         where 1=1
            and mmhead.contactid=headcontact.contactid
            and mmhead.partyid=party.partyid
            and advhead.documentid=mmhead.ADVANCEDOCUMENTID
            and mmhead.biztransactiontypeid=biztype.biztransactiontypeid
            and mmhead.ALLOCATIONID =alloc.ALLOCATIONID 
            and mmhead.CREATEDBYID =cby.USERID 
";

                sql = ApplyRegisterWithContact(sql, CriteriaDTO, LoginDTO);
                sql = ApplyRegisterWithContact(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                string[] strPlaceHolders = { "addonfields" };
                Object[] ObjectValue = { strCommaAddFields };
                // Replaces the addonfields placeholder with the comma-prefixed list, or with an
                // empty string, which cannot happen here because an empty field list returned
                // earlier.
                sql = objCommonFunctionFrameDAL.ChangedByNamedParam(sql, strPlaceHolders, ObjectValue);

                // The addon query is not paged, so every contact on the report page can be found.
                // Matching relies on ContactId, not on row position.
                var MRSAdditionalInfoList = Generic.ExceuteSelectQuery(sql, LoginDTO, -1, -1, null);
                List<object> Data = new List<object>();
                // For each report row, the first addon row with an equal ContactId is merged and
                // the inner loop stops. A report row with no matching addon row is not added to
                // Data, and the output keeps the order of the report page.
                for (int i = 0; i < RegisterWithContactReportDTOs.Count; i++)
                {
                    for (int k = 0; k < MRSAdditionalInfoList.Count; k++)
                    {

                        object single = MRSAdditionalInfoList[k];
                        // The row is an array of column values. d[0] is ContactId and d[j + 1] is
                        // addon field j, in the same order the fields were added to alFields. That
                        // order comes from the SELECT built above.
                        object[] d = (object[])single;


                        string docId = d[0].ToString();
                        // Convert.ToInt32 is applied to the ContactId column, so the value must be
                        // non-null and within int range.
                        if (Convert.ToInt32(docId) == RegisterWithContactReportDTOs[i].ContactId)
                        {
                            Dictionary<string, object> am = new Dictionary<string, object>();
                            for (int j = 0; j < alFields.Count; j++)
                            {
                                object f = d[j + 1];
                                if (f != null)
                                {
                                    // Non-null values become strings here whatever their column
                                    // type, while null stays null in the JSON.
                                    f = f.ToString().Replace("#@", ",");
                                }
                                am.Add(alFields[j].ToString(), f);
                            }
                            string objTest = objCommonFunctionFrameDAL.SerializeJosn(RegisterWithContactReportDTOs[i]);
                            // Splices two JSON objects as text. The row's JSON loses its closing
                            // brace, the dictionary's JSON loses its braces, and the two are
                            // joined with a comma, so {"ContactId":7} and {"A":"x"} give
                            // {"ContactId":7,"A":"x"}.
                            objTest = objTest.Remove(objTest.Length - 1, 1);

                            string amt = objCommonFunctionFrameDAL.SerializeJosn(am);
                            amt = amt.Replace("{", "");
                            amt = amt.Replace("}", "");
                            string jsontest = objTest + "," + amt + "}";
                            // Deserializing back to an object lets the final SerializeJosn emit
                            // one array of merged objects instead of an array of JSON strings.
                            Object z = objCommonFunctionFrameDAL.JsonDeserializerString(jsontest, typeof(object));
                            Data.Add(z);
                            break;
                        }

                    }

                }
                return objCommonFunctionFrameDAL.SerializeJosn(Data);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
                sql = null;
                alFields = null;

            }
        }

    }
}
