/*
 * Holds one SQL Server query for the gate entry register report as a constant string that callers
 * fill in before running. The query starts from gate entry rows and left-joins party, vehicle,
 * material document, transporter, driver, vehicle type, location, item and calendar tables. A gate
 * entry with no match in any of those still appears, with nulls in the joined columns. CASE
 * expressions turn numeric status, nature and material-type codes into labels. An unknown status
 * or material type gives an empty string, and an unknown nature gives 'OTHERS'. The tokens :ouid
 * and :replacefields must be replaced with text before execution.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Has no members but the constant. C# copies const values into the code that reads them, so
    /// callers must be rebuilt to see a changed query.
    /// </summary>
    public class GateEntryRegisterReportQueryBuilder
    {
        /// <summary>
        /// TIMEIN and TIMEOUT are divided by 60 and also split into hours and minutes. A value of
        /// 545 gives TimeIn 9.08 and TimeIn24Format '09:05'. Through CAST AS TIME and CONVERT style
        /// 100 it gives TimeIn12Format '9:05AM'. A null time yields null decimals but '00:00' text,
        /// because of COALESCE. Days counts rows of the :ouid unit's calendar from entry date to
        /// document date, or to today when no document exists, skipping detail types 0 and 3. It
        /// subtracts one and clamps at zero, so three rows give 2. Text in :replacefields must
        /// continue the fixed WHERE test.
        /// </summary>
        public const string GET_GATE_ENTRY_REGISTER_REPORT = @"select 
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
    }
}
