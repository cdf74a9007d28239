/*
 * Loads the child rows of an MM document for the partial MMHeadDAL class: process lines, schedule
 * lines and parameter readings, each joined to its master tables for codes and names. Every method
 * follows the same path. It builds a SELECT text with comma-style joins and appends any extra
 * filter and then the ORDER BY. It passes the text with parallel name and value arrays to
 * CommonFunctionFrameDAL.ChangedByNamedParam for the :named placeholders, then runs the result
 * through Generic.ExceuteSelectQuery typed to the DTO of that family. No state is kept between
 * calls; every dependency arrives as a parameter.
 */
using System;

namespace TalraVia.CustomCode.MMHead
{
	using System;
	using System.Collections.Generic;
	using Evrenia.FrameworkDAL.CustomCode;
	using Evrenia.FrameworkDAL.CustomCode.GenericClass;

	public partial class MMHeadDAL : IMMHeadDAL
	{
		/// <summary>
		/// Returns every process line of every detail row under one document. TMMDETAILPROCESS is
		/// filtered through a subquery on TMMDETAIL rather than through a document column of its
		/// own, so a process line is found only when its detail row exists in TMMDETAIL for that
		/// DocumentId.
		/// </summary>
		public List<TalraVia.DTO.MMHead.MMDetailProcessDTO> GetSelectedMMDetailProcess(int DocumentId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				// All six tables are inner-joined in the WHERE clause, so a process line is left
				// out when any link is missing: its process, that process's pay account or receive
				// account, its process type, or its sub-process. MPROCESS appears twice, as B for
				// the main process and D for the sub-process, and MACCOUNT twice, as PA and RA, so
				// one table supplies both sides of each pair.
				strSql = @"Select 
              A.DOCUMENTDETAILPROCESSID as MMDetailProcessId,
              a.DocumentDetailId as DocumentDetailId,
              a.SLNO AS MMDetailProcessSlNo,
              a.PROCESSID as ProcessId,
              b.PROCESSCODE AS ProcessCode,
              B.ProcessName as ProcessName,
              B.RATETYPE as ProcessRateType,
              PA.ACCOUNTID as PayAccountId,
              PA.ACCOUNTNAME as PayAccountName,
              RA.ACCOUNTID as ReceiveAccountId,
              RA.ACCOUNTNAME as ReceiveAccountName,
               cast (A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate,
              CAST(B.PROCESSCHARGES  AS  DOUBLE PRECISION) as ProcessCharges,
              A.PROCESSTYPEID as ProcessTypeId,
              C.PROCESSTYPECODE as ProcessTypeCode,
              C.ProcessTypeName as ProcessTypeName,
              A.SUBPROCESSID as SubProcessId,
              D.PROCESSCODE AS SubProcessCode,
              D.ProcessName as SubProcessName,
              A.PROCESSMODE as MMDetailProcessProcessMode,
              A.ISPROCESSTYPE as MMDetailProcessIsProcessType,
              CAST(A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate
            from 
              TMMDETAILPROCESS A,
              MPROCESS B,
              MACCOUNT PA,
              MACCOUNT RA,
              MPROCESSTYPE C,
              MPROCESS D
            where 1=1
              and A.PROCESSID = B.PROCESSID
              and PA.ACCOUNTID = B.PAYACCOUNTID
              and RA.ACCOUNTID = B.RECEIVEACCOUNTID
              and A.PROCESSTYPEID = C.PROCESSTYPEID
              and A.SUBPROCESSID = D.PROCESSID
              and A.DOCUMENTDETAILID in ( select DOCUMENTDETAILID from TMMDETAIL where DocumentId In(:documentid) ) 
";
// Rows come back grouped by detail row and, inside each group, in serial-number order.
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
// Names and values are paired by index, so the two arrays must stay the same length and in the
// same order; here the single name documentid takes DocumentId.
string[] paramname = { "documentid",};
object[] paramvalue = { DocumentId};
// The returned text replaces strSql; the :documentid placeholder sits inside In(...), and in this
// method it receives a single integer, so the IN list has one member.
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMDetailProcessDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				// Nothing is handled here; any failure from the substitution or the query goes
				// back to the caller.
				throw ex;
			}
		}

		/// <summary>
		/// Same query as GetSelectedMMDetailProcess narrowed to one detail row. Both ids apply: the
		/// detail row must belong to DocumentId through the TMMDETAIL subquery and also equal
		/// DocumentDetailId, so a detail id taken from another document yields no rows.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMDetailProcessDTO> GetSelectedMMDetailProcessWithItem(int DocumentId,int DocumentDetailId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				strSql = @"Select 
              A.DOCUMENTDETAILPROCESSID as MMDetailProcessId,
              a.DocumentDetailId as DocumentDetailId,
              a.SLNO AS MMDetailProcessSlNo,
              a.PROCESSID as ProcessId,
              b.PROCESSCODE AS ProcessCode,
              B.ProcessName as ProcessName,
              B.RATETYPE as ProcessRateType,
              PA.ACCOUNTID as PayAccountId,
              PA.ACCOUNTNAME as PayAccountName,
              RA.ACCOUNTID as ReceiveAccountId,
              RA.ACCOUNTNAME as ReceiveAccountName,
               cast (A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate,
              CAST(B.PROCESSCHARGES  AS  DOUBLE PRECISION) as ProcessCharges,
              A.PROCESSTYPEID as ProcessTypeId,
              C.PROCESSTYPECODE as ProcessTypeCode,
              C.ProcessTypeName as ProcessTypeName,
              A.SUBPROCESSID as SubProcessId,
              D.PROCESSCODE AS SubProcessCode,
              D.ProcessName as SubProcessName,
              A.PROCESSMODE as MMDetailProcessProcessMode,
              A.ISPROCESSTYPE as MMDetailProcessIsProcessType,
              CAST(A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate
            from 
              TMMDETAILPROCESS A,
              MPROCESS B,
              MACCOUNT PA,
              MACCOUNT RA,
              MPROCESSTYPE C,
              MPROCESS D
            where 1=1
              and A.PROCESSID = B.PROCESSID
              and PA.ACCOUNTID = B.PAYACCOUNTID
              and RA.ACCOUNTID = B.RECEIVEACCOUNTID
              and A.PROCESSTYPEID = C.PROCESSTYPEID
              and A.SUBPROCESSID = D.PROCESSID
              and A.DOCUMENTDETAILID in ( select DOCUMENTDETAILID from TMMDETAIL where DocumentId In(:documentid) ) 
";
// This condition has to be appended before the ORDER BY text added next; placed after it, an AND
// would follow ORDER BY and the statement would not parse.
strSql += @" and A.DOCUMENTDETAILID =:documentdetailid
"; 
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
// Two placeholders now, matched by position: documentid to DocumentId and documentdetailid to
// DocumentDetailId.
string[] paramname = { "documentid","documentdetailid",};
object[] paramvalue = { DocumentId,DocumentDetailId};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMDetailProcessDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Takes the documents as one comma-separated string instead of an int, so one call can
		/// return process lines for several documents at once. A null Document throws on Replace
		/// before any SQL is built, and that exception reaches the caller through the catch block.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMDetailProcessDTO> GetSelectedMMDetailProcessWithItemAndQty(string Document,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				strSql = @"Select 
              A.DOCUMENTDETAILPROCESSID as MMDetailProcessId,
              a.DocumentDetailId as DocumentDetailId,
              a.SLNO AS MMDetailProcessSlNo,
              a.PROCESSID as ProcessId,
              b.PROCESSCODE AS ProcessCode,
              B.ProcessName as ProcessName,
              B.RATETYPE as ProcessRateType,
              PA.ACCOUNTID as PayAccountId,
              PA.ACCOUNTNAME as PayAccountName,
              RA.ACCOUNTID as ReceiveAccountId,
              RA.ACCOUNTNAME as ReceiveAccountName,
               cast (A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate,
              CAST(B.PROCESSCHARGES  AS  DOUBLE PRECISION) as ProcessCharges,
              A.PROCESSTYPEID as ProcessTypeId,
              C.PROCESSTYPECODE as ProcessTypeCode,
              C.ProcessTypeName as ProcessTypeName,
              A.SUBPROCESSID as SubProcessId,
              D.PROCESSCODE AS SubProcessCode,
              D.ProcessName as SubProcessName,
              A.PROCESSMODE as MMDetailProcessProcessMode,
              A.ISPROCESSTYPE as MMDetailProcessIsProcessType,
              CAST(A.RATE  AS  DOUBLE PRECISION) as MMDetailProcessRate
            from 
              TMMDETAILPROCESS A,
              MPROCESS B,
              MACCOUNT PA,
              MACCOUNT RA,
              MPROCESSTYPE C,
              MPROCESS D
            where 1=1
              and A.PROCESSID = B.PROCESSID
              and PA.ACCOUNTID = B.PAYACCOUNTID
              and RA.ACCOUNTID = B.RECEIVEACCOUNTID
              and A.PROCESSTYPEID = C.PROCESSTYPEID
              and A.SUBPROCESSID = D.PROCESSID
              and A.DOCUMENTDETAILID in ( select DOCUMENTDETAILID from TMMDETAIL where DocumentId In(:documentid) ) 
";
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid",};
// Builds a quoted list from the string: single quotes are doubled first, then each comma becomes
// quote-comma-quote, and the whole is wrapped in quotes. Example: 7,9 becomes '7','9'; a'b becomes
// 'a''b'. Doubling must come before the comma step, or the quotes that step adds would be doubled
// too. An item cannot itself contain a comma, since every comma splits.
object[] paramvalue = { "'"+Document.Replace("'", "''").Replace(",", "','")+"'"};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMDetailProcessDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns every schedule line of one document, each with its party and party-branch codes
		/// and names. TMMSCHEDULE carries DOCUMENTID itself, so unlike the process query no
		/// subquery on TMMDETAIL is needed.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMScheduleDTO> GetSelectedMMDetailSchedule(int DocumentId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				// Inner joins: a schedule line whose party or party branch has no master row is
				// not returned. The five quantity columns are cast to DOUBLE PRECISION, so all of
				// them come back as floating-point values.
				strSql = @"Select 
              A.MMSCHEDULEID as MMScheduleId,
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTDETAILID as DocumentDetailId,
              A.SLNO as MMScheduleSlNo,
              A.PartyId as PartyId,
              B.PARTYCODE as PartyCode,
              B.PARTYNAME as PartyName,
              A.PARTYBRANCHID as PartyBranchId,
              C.PARTYBRANCHCODE as PartyBranchCode,
              C.PARTYBRANCHNAME as PartyBranchName,
              A.SCHEDULEDATE as MMScheduleScheduleDate,
              CAST(A.SCHEDULEQUANTITY AS  DOUBLE PRECISION) as MMScheduleScheduleQuantity,
              CAST(A.GOODQUANTITY as DOUBLE PRECISION) as MMScheduleGoodQuantity,
              CAST(A.REJECTEDQUANTITY as DOUBLE PRECISION) as MMScheduleRejectedQuantity,
              CAST(A.REWORKQUANTITY as DOUBLE PRECISION) as MMScheduleReworkQuantity,
              CAST(A.OTHERQUANTITY as DOUBLE PRECISION) as MMScheduleOtherQuantity,
              A.REMARKS as MMScheduleRemarks
            from 
              TMMSCHEDULE A,
              MPARTY B,
              MPARTYBRANCH C
            Where 1=1 
              and a.PartyID = B.PARTYID
              and A.PARTYBRANCHID = C.PARTYBRANCHID
              and A.DOCUMENTID In (:documentid)  
";
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid",};
object[] paramvalue = { DocumentId};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMScheduleDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Narrows the schedule query to one detail row; DocumentId and DocumentDetailId must both
		/// match columns on the schedule row itself.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMScheduleDTO> GetSelectedMMDetailScheduleWithItem(int DocumentId,int DocumentDetailId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				strSql = @"Select 
              A.MMSCHEDULEID as MMScheduleId,
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTDETAILID as DocumentDetailId,
              A.SLNO as MMScheduleSlNo,
              A.PartyId as PartyId,
              B.PARTYCODE as PartyCode,
              B.PARTYNAME as PartyName,
              A.PARTYBRANCHID as PartyBranchId,
              C.PARTYBRANCHCODE as PartyBranchCode,
              C.PARTYBRANCHNAME as PartyBranchName,
              A.SCHEDULEDATE as MMScheduleScheduleDate,
              CAST(A.SCHEDULEQUANTITY AS  DOUBLE PRECISION) as MMScheduleScheduleQuantity,
              CAST(A.GOODQUANTITY as DOUBLE PRECISION) as MMScheduleGoodQuantity,
              CAST(A.REJECTEDQUANTITY as DOUBLE PRECISION) as MMScheduleRejectedQuantity,
              CAST(A.REWORKQUANTITY as DOUBLE PRECISION) as MMScheduleReworkQuantity,
              CAST(A.OTHERQUANTITY as DOUBLE PRECISION) as MMScheduleOtherQuantity,
              A.REMARKS as MMScheduleRemarks
            from 
              TMMSCHEDULE A,
              MPARTY B,
              MPARTYBRANCH C
            Where 1=1 
              and a.PartyID = B.PARTYID
              and A.PARTYBRANCHID = C.PARTYBRANCHID
              and A.DOCUMENTID In (:documentid)  
";
// As in the process lookup, this filter sits between the base WHERE text and the ORDER BY appended
// next.
strSql += @" and A.DOCUMENTDETAILID =:documentdetailid
"; 
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid","documentdetailid",};
object[] paramvalue = { DocumentId,DocumentDetailId};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMScheduleDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// String form of the schedule lookup. Document is turned into a quoted list and placed in
		/// the IN list against TMMSCHEDULE.DOCUMENTID. Apart from that document list, no filter is
		/// applied.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMScheduleDTO> GetSelectedMMDetailScheduleWithItemAndQty(string Document,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				strSql = @"Select 
              A.MMSCHEDULEID as MMScheduleId,
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTDETAILID as DocumentDetailId,
              A.SLNO as MMScheduleSlNo,
              A.PartyId as PartyId,
              B.PARTYCODE as PartyCode,
              B.PARTYNAME as PartyName,
              A.PARTYBRANCHID as PartyBranchId,
              C.PARTYBRANCHCODE as PartyBranchCode,
              C.PARTYBRANCHNAME as PartyBranchName,
              A.SCHEDULEDATE as MMScheduleScheduleDate,
              CAST(A.SCHEDULEQUANTITY AS  DOUBLE PRECISION) as MMScheduleScheduleQuantity,
              CAST(A.GOODQUANTITY as DOUBLE PRECISION) as MMScheduleGoodQuantity,
              CAST(A.REJECTEDQUANTITY as DOUBLE PRECISION) as MMScheduleRejectedQuantity,
              CAST(A.REWORKQUANTITY as DOUBLE PRECISION) as MMScheduleReworkQuantity,
              CAST(A.OTHERQUANTITY as DOUBLE PRECISION) as MMScheduleOtherQuantity,
              A.REMARKS as MMScheduleRemarks
            from 
              TMMSCHEDULE A,
              MPARTY B,
              MPARTYBRANCH C
            Where 1=1 
              and a.PartyID = B.PARTYID
              and A.PARTYBRANCHID = C.PARTYBRANCHID
              and A.DOCUMENTID In (:documentid)  
";
strSql += @"   order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid",};
// Same quote doubling followed by comma splitting as in GetSelectedMMDetailProcessWithItemAndQty;
// for example 3,4 becomes '3','4'.
object[] paramvalue = { "'"+Document.Replace("'", "''").Replace(",", "','")+"'"};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMScheduleDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns every parameter reading of one document with its lot number, parameter code and
		/// name, the chosen list entry with its score, and the parameter's unit of measure.
		/// </summary>
		public List<TalraVia.DTO.MMHead.MMParameterDTO> GetSelectedMMDetailParameter(int DocumentId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				// Five tables are joined in the WHERE clause: the lot, the list entry through
				// INPUTID, the parameter, and the unit through the parameter's UOMID. A reading
				// with no lot, no MLOV row for its INPUTID, or a parameter without a unit is left
				// out. Numeric standard, actual, limits and tolerances are cast to DOUBLE
				// PRECISION, while the text standard and actual come back as stored.
				strSql = @"Select 
              A.DOCUMENTPARAMETERID as MMParameterId,
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTDETAILID AS DocumentDetailId,
              A.LOTID as LotId,
              B.LOTNUMBER as LotLotNumber,
              A.PACKNUMBERID as PackNumberId,
              A.SAMPLENUMBER as MMParameterSampleNumber,
              A.SLNO as MMParameterSlNo,
              A.SUPPLIERINSPECTIONREPORT as SupplierInspectionReport,
              A.SUPPLIERTESTCERTIFICATENO as SupplierTestCertificateNo,
              A.CHEMICALANALYSISREPORTNO as ChemicalAnalysisReportNo,
              A.PARAMETERID as ParameterId,
              C.PARAMETERCODE as ParameterCode,
              C.PARAMETERNAME as ParameterName,
              C.LOVTYPEID as ParameterLovTypeId,
              CAST(A.STANDARD AS  DOUBLE PRECISION) as MMParameterStandard,
              CAST(A.ACTUAL AS  DOUBLE PRECISION)AS MMParameterActual,
              CAST(A.MINIMUM AS  DOUBLE PRECISION)AS MMParameterMinimum,
              CAST(A.MAXIMUM AS  DOUBLE PRECISION)AS MMParameterMaximum,
              CAST(A.TOLLERANCEPLUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTollerancePlusPercent,
              CAST(A.TOLLERANCEMINUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTolleranceMinusPercent,
              A.STANDARDTEXT AS MMParameterStandardText,
              A.ACTUALTEXT AS MMParameterActualText,
              A.REMARKS as MMParameterRemarks,
              A.PARAMETERSTATUS as MMParameterParameterStatus,
              A.INPUTID as InputId,
              lov.LOVNAME as InputName,lov.SCORE as Score,
              c.UOMID as MMParameterParameterUOMId,
              D.UOMCODE as MMParameterParameterUOMCode,
              D.UOMNAME as MMParameterParameterUOMName
            from 
              TMMPARAMETER A,
              TLOT B,
              MPARAMETER C,
              MUOM D ,MLOV lov 
            WHERE 1=1
              and A.LOTID = B.LOTID
              and A.INPUTID = lov.LOVID
              and A.PARAMETERID = C.PARAMETERID
              and C.UOMID = D.UOMID
              and A.DOCUMENTID In(:documentid)  
";
// Ordered like the other lookups, so the readings of one detail row stay together in SlNo order.
strSql += @" order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid",};
object[] paramvalue = { DocumentId};
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMParameterDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Adds a detail-row filter to the query of GetSelectedMMDetailParameter; both ids must
		/// match columns on TMMPARAMETER itself, so a detail id from another document returns
		/// nothing.
		/// </summary>
		private List<TalraVia.DTO.MMHead.MMParameterDTO> GetSelectedMMDetailParameterWithItem(int DocumentId,int DocumentDetailId,IGenericLazyLoadingFrameDAL Generic ,Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			try
			{
				string strSql = "";
				
				strSql = @"Select 
              A.DOCUMENTPARAMETERID as MMParameterId,
              A.DOCUMENTID as DocumentId,
              A.DOCUMENTDETAILID AS DocumentDetailId,
              A.LOTID as LotId,
              B.LOTNUMBER as LotLotNumber,
              A.PACKNUMBERID as PackNumberId,
              A.SAMPLENUMBER as MMParameterSampleNumber,
              A.SLNO as MMParameterSlNo,
              A.SUPPLIERINSPECTIONREPORT as SupplierInspectionReport,
              A.SUPPLIERTESTCERTIFICATENO as SupplierTestCertificateNo,
              A.CHEMICALANALYSISREPORTNO as ChemicalAnalysisReportNo,
              A.PARAMETERID as ParameterId,
              C.PARAMETERCODE as ParameterCode,
              C.PARAMETERNAME as ParameterName,
              C.LOVTYPEID as ParameterLovTypeId,
              CAST(A.STANDARD AS  DOUBLE PRECISION) as MMParameterStandard,
              CAST(A.ACTUAL AS  DOUBLE PRECISION)AS MMParameterActual,
              CAST(A.MINIMUM AS  DOUBLE PRECISION)AS MMParameterMinimum,
              CAST(A.MAXIMUM AS  DOUBLE PRECISION)AS MMParameterMaximum,
              CAST(A.TOLLERANCEPLUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTollerancePlusPercent,
              CAST(A.TOLLERANCEMINUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTolleranceMinusPercent,
              A.STANDARDTEXT AS MMParameterStandardText,
              A.ACTUALTEXT AS MMParameterActualText,
              A.REMARKS as MMParameterRemarks,
              A.PARAMETERSTATUS as MMParameterParameterStatus,
              A.INPUTID as InputId,
              lov.LOVNAME as InputName,lov.SCORE as Score,
              c.UOMID as MMParameterParameterUOMId,
              D.UOMCODE as MMParameterParameterUOMCode,
              D.UOMNAME as MMParameterParameterUOMName
            from 
              TMMPARAMETER A,
              TLOT B,
              MPARAMETER C,
              MUOM D ,MLOV lov 
            WHERE 1=1
              and A.LOTID = B.LOTID
              and A.INPUTID = lov.LOVID
              and A.PARAMETERID = C.PARAMETERID
              and C.UOMID = D.UOMID
              and A.DOCUMENTID In(:documentid)  
";
// Appended ahead of the ORDER BY on the next statement, because the statement needs all its
// filters before the ordering.
strSql += @" and A.DOCUMENTDETAILID =:documentdetailid
"; 
strSql += @" order by A.DOCUMENTDETAILID,A.SLNO
";
string[] paramname = { "documentid","documentdetailid",};
object[] paramvalue = { DocumentId,DocumentDetailId};
// documentid and documentdetailid are matched to DocumentId and DocumentDetailId by their position
// in the two arrays.
strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);

				return Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMParameterDTO>(strSql,LoginDTO, -1, -1);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

	} //end of class MMHeadDAL
} //end of namespace TalraVia.CustomCode.MMHead
