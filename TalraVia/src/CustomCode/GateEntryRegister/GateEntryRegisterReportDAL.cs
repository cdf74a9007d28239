/*
 * Builds and runs a paged SQL report of gate entries, with their party, vehicle, transporter,
 * driver, location and item details and a working-day count for each. GetGateEntryRegister picks
 * an organization unit id from the criteria or the login, fills the query's :ouid and
 * :replacefields placeholders, and applies ApplyGetGateEntryRegister twice: first with the request
 * criteria, then with the user's own criteria. It then appends a GROUP BY clause and runs the
 * query through a lazy-loading DAL, committing on success and rolling back on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.GateEntry;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.GateEntryRegister
{
    public class GateEntryRegisterReportDAL : IGateEntryRegisterReportDAL
    {
        /// <summary>
        /// Type chooses the status filter: 1 excludes STATUS 4 and entry status 5 (Closed), 2
        /// excludes only STATUS 4, and any other value adds no filter. FirstNumber and MaxResult go
        /// unchanged to the paged select. When Count is true, the result is one DTO whose
        /// NumberOfRecords is 0.
        /// </summary>
        public List<GateEntryRegisterDTO> GetGateEntryRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunc = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            try
            {
                string SQLQuery = "";
                int OUId = -1;
                // A null criteria object throws before any query work is done. LoginDTO is not
                // checked here, and it is dereferenced later for WorkOUId and UserCriteriaDTO.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("");
                }
                // Every section and attribute is scanned, and the field name is matched
                // case-insensitively through ToLower. If several "ouid" attributes exist, the last
                // one wins. A null FieldValue converts to 0, and a non-numeric string throws a
                // FormatException.
                for (int Section = 0; Section < CriteriaDTO.SectionCriteriaList.Count; Section++)
                {
                    for (int AttributeItr = 0; AttributeItr < CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList.Count; AttributeItr++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[AttributeItr].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[AttributeItr].FieldValue);
                        }
                    }
                }
                // -1 is the "no ouid criterion" sentinel, so the login's work unit is used. An
                // explicit criterion of -1 also falls back to it.
                if (OUId == -1)
                {
                    OUId = LoginDTO.WorkOUId;
                }
                // Times are stored in minutes. For example, TIMEIN 545 gives TimeIn 9.08,
                // TimeIn24Format "09:05", and TimeIn12Format "9:05AM" through CONVERT style 100. A
                // null time shows as 00:00 in the text formats but stays null in the numeric
                // column. Days counts the organization calendar rows from the gate entry date to
                // the document date, or to now when no document exists, skipping detail types 0
                // and 3. It then subtracts one and floors the result at zero, so 3 matching days
                // give 2. Because COUNT is an aggregate, every other selected column must appear
                // in GROUP BY.
                SQLQuery = @"select 
               TGE.GATEENTRYID as GateEntryId,TGE.GATEENTRYNUMBER as GateEntryNumber,TGE.GATEENTRYDATE as GateEntryDate
              ,TGE.REFERENCEDATE as ReferenceDate,TGE.REFERENCENUMBER as ReferenceNumber,TGE.DESCRIPTION as Description
              ,Round(TGE.TIMEIN /60.0,2) as TimeIn,Round(TGE.TIMEOUT /60.0,2) as TimeOut,round(TGE.DURATION /60.0,2) as Duration
              ,RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEIN, 0) / 60) AS VARCHAR (8)), 2) + ':' + RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEIN, 0) % 60) AS VARCHAR (2)), 2) as TimeIn24Format
              ,RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEOUT, 0) / 60) AS VARCHAR (8)), 2) + ':' + RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEOUT, 0) % 60) AS VARCHAR (2)), 2) as TimeOut24Format
              ,CONVERT(VARCHAR(15),CAST(RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEIN, 0) / 60) AS VARCHAR (8)), 2) + ':' + RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEIN, 0) % 60) AS VARCHAR (2)), 2) AS TIME),100) as TimeIn12Format
              ,CONVERT(VARCHAR(15),CAST(RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEOUT, 0) / 60) AS VARCHAR (8)), 2) + ':' + RIGHT('0' + CAST (FLOOR(COALESCE (TGE.TIMEOUT, 0) % 60) AS VARCHAR (2)), 2) AS TIME),100) as TimeOut12Format
              ,TGE.ENTRYSTATUS as EntryStatus,
              CASE WHEN TGE.ENTRYSTATUS=0 THEN 'Received'
              WHEN TGE.ENTRYSTATUS= 1 THEN 'Alloted'
              WHEN TGE.ENTRYSTATUS= 2 THEN 'Weighment-In'
              WHEN TGE.ENTRYSTATUS= 3 THEN 'Testing'
              WHEN TGE.ENTRYSTATUS= 4 THEN 'Unloading'
              WHEN TGE.ENTRYSTATUS= 5 THEN 'Closed'
              ELSE '' END AS EntryStatusName,
              TGE.PARTYID as PartyId,MPT.PARTYCODE as PartyCode,MPT.PARTYNAME as PartyName 
              ,TGE.VEHICLEID as VehicleId,MVL.VEHICLENUMBER as VehicleNumber
              ,TMH.DOCUMENTID as DocumentId,TMH.DOCUMENTNUMBER as DocumentNumber           
               ,case  when COUNT(caldtl.CALENDARDETAILID) -1<0 then 0 else COUNT(caldtl.CALENDARDETAILID) -1 end as Days
               ,CASE  WHEN TGE.NATURE=0 THEN 'OPEN'
	           WHEN TGE.NATURE=1 THEN 'PURCHASE'
	           WHEN TGE.NATURE=2 THEN 'SALES'
	           ELSE 'OTHERS' END AS NatureName
              ,TMH.DocumentDate as DocumentDate,
              TGE.DATEIN as DateIn,
              TGE.DATEOUT as DateOut,
              TGE.MATERIALTYPE as MaterialType,
              case when TGE.MATERIALTYPE=0 then 'Category'
              when TGE.MATERIALTYPE=1 then 'SubCategory'
              when TGE.MATERIALTYPE=2 then 'Item'
              when TGE.MATERIALTYPE=3 THEN 'NONE'
              else '' end as MaterialTypeName,
              TGE.TRANSPORTERID as TransporterId,
              P.PARTYCODE as TransporterCode,
              P.PARTYNAME AS TransporterName,
              TGE.DRIVERID as DriverId,
              D.DRIVERNAME as DriverName,
              TGE.VEHICLETYPEID as VehicleTypeId,
              V.GCMCODE as VehicleTypeCode,
              V.GCMNAME as VehicleTypeName,
              TGE.VILLAGEID as VillageId,
              MV.VILLAGECODE as VillageCode,
              MV.VILLAGENAME as VillageName,
              TGE.CITYID as CityId,
              C.CITYCODE as CityCode,
              C.CITYNAME as CityName,
              TGE.STATEID as StateId,
              st.REGIONCODE as StateCode,
              st.REGIONNAME as StateName,
              TGE.ITEMID as ItemId,
              MI.ITEMCODE as ItemCode,
              MI.ITEMNAME as ItemName,
              TGE.ITEMCATEGORYID as ItemCategoryId,
              MIC.ITEMCATEGORYCODE as ItemCategoryCode,
              MIC.ITEMCATEGORYNAME as ItemCategoryName,
              TGE.ITEMSUBCATEGORYID as ItemSubCategoryId,
              MISC.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,
              MISC.ITEMSUBCATEGORYNAME as ItemSubcategoryName,              
              TGE.FIRSTWEIGHTMENT as FirstWeightment,
              TGE.SECONDWEIGHTMENT as SecondWeightment
          from     
               TGATEENTRY  TGE 
               LEFT OUTER JOIN MPARTY MPT ON(TGE.PARTYID =MPT.PARTYID ) 
               LEFT OUTER JOIN MVEHICLE  MVL ON(MVL.VEHICLEID =TGE.VEHICLEID ) 
               LEFT OUTER JOIN TMMHEAD  TMH ON(TMH.GATEENTRYID =TGE.GATEENTRYID ) 
               LEFT OUTER JOIN MORGANIZATIONUNIT org on(org.OUID=:ouid)           
               LEFT OUTER JOIN MCALENDARDETAIL caldtl on( org.CALENDARID= caldtl.CALENDARID and  caldtl.DETAILDATE>=TGE.GATEENTRYDATE and caldtl.DETAILDATE<=CASE WHEN (TMH.DOCUMENTID IS NULL) THEN GETDATE() else  TMH.DOCUMENTDATE end and caldtl.DETAILTYPE not in(0,3))  
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE  MBIZTYP ON(MBIZTYP.BIZTRANSACTIONTYPEID  =TMH.BIZTRANSACTIONTYPEID ) 
               LEFT OUTER JOIN MPARTY P ON(TGE.TRANSPORTERID =P.PARTYID ) 
               LEFT OUTER JOIN MDRIVER D ON(TGE.DRIVERID =D.DRIVERID ) 
               LEFT OUTER JOIN MGCM V ON(TGE.VEHICLETYPEID =V.GCMID ) 
               LEFT OUTER JOIN MVILLAGE MV ON(TGE.VILLAGEID =MV.VILLAGEID )
               LEFT OUTER JOIN MCITY C ON(TGE.CITYID =C.CITYID )
               LEFT OUTER JOIN MREGION St ON(TGE.STATEID =St.REGIONID )
               LEFT OUTER JOIN MITEM MI ON(TGE.ITEMID =MI.ITEMID )
               LEFT OUTER JOIN MITEMCATEGORY MIC ON(TGE.ITEMCATEGORYID =MIC.ITEMCATEGORYID )
               LEFT OUTER JOIN MITEMSUBCATEGORY MISC ON(TGE.ITEMSUBCATEGORYID =MISC.ITEMSUBCATEGORYID )
        WHERE 
               TGE.GATEENTRYID<>-1  
               :replacefields 
";
                // If Type is neither 1 nor 2, the empty string simply removes the :replacefields
                // placeholder, leaving only the GATEENTRYID <> -1 condition.
                string strReplaceFields = "";
                if (Type == 1)
                {
                    strReplaceFields = "and (TGE.STATUS <> 4 and  TGE.entrystatus<>5)";
                }
                else if (Type == 2)
                {
                    strReplaceFields = "and TGE.STATUS <> 4 ";
                }
                // The placeholders are replaced by name with the resolved unit id and the status
                // filter. This runs before the criteria passes and the GROUP BY text, so anything
                // added there lands after the WHERE conditions.
                SQLQuery = CommonFunc.ChangedByNamedParam(SQLQuery, new string[] { "ouid", "replacefields" }, new object[] { OUId, strReplaceFields });
                SQLQuery = ApplyGetGateEntryRegister(SQLQuery, CriteriaDTO, LoginDTO);
                // The user's stored criteria are applied as a second, independent pass. When
                // UserCriteriaDTO is null, the SQL comes back unchanged.
                SQLQuery = ApplyGetGateEntryRegister(SQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // This list must match the non-aggregated select columns exactly. A column added
                // to the select list without being added here makes SQL Server reject the query.
                // The CASE columns need no entry because they are built only from grouped columns.
                SQLQuery += "  group by \r\n";
                SQLQuery += "   TGE.GATEENTRYID,TGE.GATEENTRYNUMBER,TGE.GATEENTRYDATE,TGE.REFERENCEDATE,TGE.REFERENCENUMBER,TGE.DESCRIPTION, \r\n";
                SQLQuery += "   TGE.TIMEIN,TGE.TIMEOUT,TGE.DURATION,TGE.ENTRYSTATUS  \r\n";
                SQLQuery += "   ,TGE.PARTYID,MPT.PARTYCODE,MPT.PARTYNAME\r\n";
                SQLQuery += "   ,TGE.VEHICLEID,MVL.VEHICLENUMBER\r\n";
                SQLQuery += "   ,TMH.DOCUMENTID,TMH.DOCUMENTNUMBER,TGE.NATURE,TMH.DocumentDate,TGE.DATEIN,TGE.DATEOUT,TGE.MATERIALTYPE,TGE.TRANSPORTERID,P.PARTYCODE,P.PARTYNAME ,\r\n";
                SQLQuery += "   TGE.DRIVERID,D.DRIVERNAME,TGE.VEHICLETYPEID,V.GCMCODE,V.GCMNAME,TGE.VILLAGEID,MV.VILLAGECODE,MV.VILLAGENAME,TGE.CITYID,C.CITYCODE,C.CITYNAME,TGE.STATEID,st.REGIONCODE,\r\n";
                SQLQuery += "   st.REGIONNAME,TGE.ITEMID,MI.ITEMCODE,MI.ITEMNAME,TGE.ITEMCATEGORYID,MIC.ITEMCATEGORYCODE,MIC.ITEMCATEGORYNAME,TGE.ITEMSUBCATEGORYID,MISC.ITEMSUBCATEGORYCODE,MISC.ITEMSUBCATEGORYNAME,TGE.FIRSTWEIGHTMENT,TGE.SECONDWEIGHTMENT \r\n";
                // A fresh lazy-loading DAL is created per call, after all string building.
                // Failures before this point therefore have nothing to roll back.
                LazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {
                    // The query runs with the caller's paging window, and the read is committed
                    // before the list is returned.
                    List<GateEntryRegisterDTO> lstRetVal = LazyLoadingDAL.ExceuteSelectQuery<GateEntryRegisterDTO>(SQLQuery, LoginDTO, FirstNumber, MaxResult);
                    LazyLoadingDAL.Commit();
                    return lstRetVal;
                }
                else
                {
                    // This branch does not execute the built query. It returns a single
                    // placeholder DTO carrying a record count of 0.
                    List<GateEntryRegisterDTO> lstRetVals = new List<GateEntryRegisterDTO>();
                    GateEntryRegisterDTO objDTO = new GateEntryRegisterDTO();
                    int intcnt = 0;
                    objDTO.NumberOfRecords = intcnt;
                    lstRetVals.Add(objDTO);
                    LazyLoadingDAL.Commit();
                    return lstRetVals;
                }
            }
            catch (Exception ex)
            {
                // The DAL is null when the failure happened before its creation, for example on
                // null criteria or a bad ouid value. Rollback is only attempted once it exists.
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // The references are cleared on every exit path, whether the method returns or
                // throws.
                LazyLoadingDAL = null;
                CommonFunc = null;
            }
        }
        /// <summary>
        /// Translates criteria field names into SQL columns through CommonFunc.ApplyCriteria and
        /// returns the resulting SQL. A null criteria object returns the input unchanged, so
        /// callers can pass optional criteria directly.
        /// </summary>
        public string ApplyGetGateEntryRegister(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunc = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters. PeriodFrom
                    // and PeriodTo both map to GATEENTRYDATE. The BIZTransaction rows other than
                    // BIZTransactionTypeId refer to MBIZTYP, which reaches the gate entry only
                    // through the TMH document join.
                    string[,] strCriteriaFieldNames = new string[,] {  {"Party","TGE.PartyId"}, {"BIZTransactionId", "MBIZTYP.BIZTRANSACTIONID"},
                        {"BIZTransactionTypeId", "TGE.BIZTRANSACTIONTYPEID"}, {"BIZTransactionClassId", "MBIZTYP.BIZTRANSACTIONCLASSID"},
                        {"BIZTransactionSubClassId", "MBIZTYP.BIZTransactionSubClassId"},
                        {"Nature","TGE.Nature" },
                        {"PeriodFrom","TGE.GATEENTRYDATE" },
                        {"PeriodTo","TGE.GATEENTRYDATE" }
                    };
                    Sql = CommonFunc.ApplyCriteria(Sql, strCriteriaFieldNames, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunc = null;
            }
        }
    }
}
