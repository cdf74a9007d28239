/*
 * Updates rows of TMMDETAIL and their parent TMMHEAD for one document detail, and lists document
 * details for a picklist. Both methods create a GenericNhibernateLazyLoadingFrameDAL per call and
 * commit or roll it back before returning. UpdateDocumentStatusMMhead chooses one of three update
 * paths from the RecoveryUpdate and ServiceRuleUpdate flags. On the status path, for one
 * configured client, it reads the updated row back through Z_GETMAP lookups and POSTs it to the
 * deployer API before committing. It opens a new text file per call under the configured log path
 * for its input, any API traffic and any error. MMHeadDocumentDetailPicklist builds a joined
 * SELECT, narrows it by criteria and an optional text search, and returns one page of rows.
 */
namespace TalraVia.CustomCode.MMHead
{
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO;

using TalraVia.DTO.MMHead;

using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;


using Evrenia.AdminDAL.DTO.GetGlobalApiDTO;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;


public partial class MMHeadDAL : IMMHeadDAL
{
    /// <summary>
    /// Applies one update to the detail row identified by DocumentDetailId and returns true once
    /// committed; every failure is logged, rolled back and rethrown, so no call returns false. The
    /// flags are checked in order: RecoveryUpdate == 0 wins over ServiceRuleUpdate == 0, and only
    /// when neither is 0 does the status path run. For example, RecoveryUpdate = 1 and
    /// ServiceRuleUpdate = 0 update SERVICERULEID and the head's modified stamp, and
    /// DocumentStatus, Remarks and ReasonId are ignored.
    /// </summary>
    public bool UpdateDocumentStatusMMhead(StatusUpdateMMHeadDTO StatusUpdateMMHeadDTO,LoginDTO LoginDTO)
    {
        IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
        // Two helper instances are used: the second reads the log path and serializes the logged
        // input, and this one reads the deployer URL and serializes the POST bodies.
        ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
        ICommonFunctionFrameDAL _commonMethodsFrameDAL2 = new CommonFunctionFrameDAL();

        string sqlQuery = "";
        string baseUrl = "";
        // Sends the deployer POST requests; it is used only on the status path for the client
        // checked below.
        IServiceHandler serviceHandler = new ServiceHandler();
        string strRes = "";

        // Declared outside the try so the catch can append the error and the finally can close the
        // file.
        System.IO.TextWriter tw = null;
        try
        {
            #region SO  Log
            // The log folder is the configured LogPath plus SoStatusToDeployer, and it is created
            // on first use when it is missing.
            string strdir = _commonMethodsFrameDAL2.ReadValueFromCommonConfig("LogPath") + @"/SoStatusToDeployer/";

            // The timestamp plus a GUID in N form (32 hex digits, no hyphens) gives each call its
            // own file, so calls made within the same second don't overwrite each other.
            string filepath = strdir + DateTime.Now.ToString("dd-MMM-yyyyHHmmssss") + "_" + Guid.NewGuid().ToString("N") + ".txt";

            if (!System.IO.Directory.Exists(strdir))
            {
                System.IO.Directory.CreateDirectory(strdir);
            }


            tw = new System.IO.StreamWriter(filepath);
            // The request and login are written first, so the file keeps the input even when a
            // later step throws.
            tw.WriteLine("StatusUpdateMMHeadDTO:" + _commonMethodsFrameDAL2.SerializeJosn(StatusUpdateMMHeadDTO) + "    Login: " + _commonMethodsFrameDAL2.SerializeJosn(LoginDTO));
            #endregion SO  Log

            // All queries below run on this one instance, so the detail and head updates and the
            // read-back share its unit of work and are committed or rolled back together.
            GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

            string sqlQuerydoc;
            // Recovery path: only the five recovery and reference columns of the detail row change
            // and the head is not touched. The method then commits and returns without reaching
            // the status or API steps.
            if(StatusUpdateMMHeadDTO.RecoveryUpdate ==0)
            {
                sqlQuerydoc = "UPDATE TMMDETAIL SET RECOVERYTYPE="+StatusUpdateMMHeadDTO.RecoveryType+ ",RECOVERYPERCENTAGE=" + StatusUpdateMMHeadDTO.RecoveryPercentage + ",RECOVERYVALUE=" + StatusUpdateMMHeadDTO.RecoveryValue + ",REFERENCEEMPLOYEEID=" + StatusUpdateMMHeadDTO.ReferenceEmployeeId + ",REFERENCEDOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.ReferenceDocumentDetailId + " WHERE DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuerydoc, LoginDTO, null);
                GenericLazyLoadingFrameDAL.Commit();
                return true;

            }

            // Service-rule path: sets the detail's SERVICERULEID, then stamps the parent head with
            // the server time and the caller's UserId. The head is found through a subquery on
            // TMMDETAIL by DocumentDetailId, so an unknown detail id matches no head row.
            if (StatusUpdateMMHeadDTO.ServiceRuleUpdate == 0)
            {
                string sqlQueryhdr = "UPDATE TMMDETAIL SET SERVICERULEID=" + StatusUpdateMMHeadDTO.ServiceRuleId + " WHERE DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQueryhdr, LoginDTO, null);

                string sqlQueryDetail = "UPDATE TMMHEAD SET MODIFIEDON=GETDATE(),MODIFIEDBYID=" + LoginDTO.UserId+ " WHERE DOCUMENTID in (SELECT TOP(1) DOCUMENTID FROM TMMDETAIL WHERE DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId+")";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQueryDetail, LoginDTO, null);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }

            // Status path: the named placeholders in this SQL text are filled by string
            // replacement below, not by bound parameters. Because :remarks sits inside quotes, the
            // remarks become a string literal.
            sqlQuerydoc = @"UPDATE TMMDETAIL 
SET          
             DOCUMENTSTATUS =:documentstatus,
             REMARKS        =':remarks',
             REASONID           =:reasonid
where DOCUMENTDETAILID=:documentdetailid";


            sqlQuerydoc = sqlQuerydoc.Replace(":documentstatus", Convert.ToString(StatusUpdateMMHeadDTO.DocumentStatus));
            // Single quotes are doubled to stay valid inside the quoted literal, so it's becomes
            // it''s. A null Remarks becomes an empty string and stores ''.
            sqlQuerydoc = sqlQuerydoc.Replace(":remarks", (Convert.ToString(StatusUpdateMMHeadDTO.Remarks) ?? "").Replace("'", "''"));
            sqlQuerydoc = sqlQuerydoc.Replace(":documentdetailid", Convert.ToString(StatusUpdateMMHeadDTO.DocumentDetailId));
            sqlQuerydoc = sqlQuerydoc.Replace(":reasonid", Convert.ToString(StatusUpdateMMHeadDTO.ReasonId));

            GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuerydoc, LoginDTO, null);

            // The parent head gets the same remarks and a fresh modified stamp, and is found
            // through the same TMMDETAIL subquery as on the service-rule path.
            sqlQuerydoc = @" UPDATE TMMHEAD
SET          
             REMARKS        =':remarks',
             MODIFIEDON =GETDATE(),
             MODIFIEDBYID =:modifiedbyid
WHERE  DOCUMENTID in (SELECT TOP(1) DOCUMENTID FROM TMMDETAIL WHERE DOCUMENTDETAILID=:documentdetailid)";


            sqlQuerydoc = sqlQuerydoc.Replace(":remarks", (Convert.ToString(StatusUpdateMMHeadDTO.Remarks) ?? "").Replace("'", "''"));
            sqlQuerydoc = sqlQuerydoc.Replace(":documentdetailid", Convert.ToString(StatusUpdateMMHeadDTO.DocumentDetailId));
            sqlQuerydoc = sqlQuerydoc.Replace(":modifiedbyid", Convert.ToString(LoginDTO.UserId));

            GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuerydoc, LoginDTO, null);


            // The deployer calls happen only for this one ClientId. For any other client the
            // status path commits right after the two updates, whatever DocumentStatus holds.
            if (LoginDTO.ClientId == -1399999831)
            {
                baseUrl = CommonFunctionFrameDAL.ReadValueFromCommonConfig("GETDeployerApi");

                // The success markers are built with single quotes and then converted, giving the
                // JSON fragments "status":"success" and "code":200. Responses are checked by plain
                // substring search, so a fragment must appear exactly, with no spaces around the
                // colon.
                string strSuccess = "'status':'success'";
                strSuccess = strSuccess.Replace("'", @"""");


                string strSuccessCode = "'code':200";
                strSuccessCode = strSuccessCode.Replace("'", @"""");



                // Each DocumentStatus branch reads the detail back with a query that also requires
                // B.DOCUMENTSTATUS to equal the status just written. The row is found only when
                // that read, on the same instance before the commit, sees the update above.
                if (StatusUpdateMMHeadDTO.DocumentStatus == 0)
                {

                    // Aliases B and C are the same TMMDETAIL row, joined on DOCUMENTDETAILID.
                    // Z_GETMAP is joined four times by ERPID and TYPE to map the detail's LEADID
                    // (types 4 and 7), the head's MODIFIEDBYID (type 5) and the DOCUMENTDETAILID
                    // (type 8) to GETID values cast to INT. All joins are inner, so a missing
                    // reason or any missing mapping yields no row.
                    sqlQuery = @"SELECT A.DOCUMENTID AS DOCUMENTID,A.DOCUMENTNUMBER as DOCUMENTNUMBER,
B.LEADID     AS ERPLEADID,
CAST(E.GETID  AS INT)    AS LEADREQUESTID,
CAST(D.GETID  AS INT)     AS LEADID,
CAST(F.GETID  AS INT)     AS USERID,
A.MODIFIEDON  AS MODIFIEDON,
CAST(G.GETID  AS INT)     AS SOLREOLEID,
B.REMARKS      AS DETAILREMARKS,
CAST(RES.REASONCODE AS INT) AS REASONID
FROM   TMMHEAD A,
     TMMDETAIL B,
     TMMDETAIL C,
     MREASON RES,
     Z_GETMAP D,
     Z_GETMAP E,
     Z_GETMAP F,
     Z_GETMAP G
WHERE  1 = 1
       AND A.DOCUMENTID = B.DOCUMENTID
       AND A.DOCUMENTID = C.DOCUMENTID
       AND B.REASONID = RES.REASONID
       AND B.LEADID = D.ERPID
       AND D.TYPE = 4---LEAD 
       AND C.LEADID = E.ERPID
       AND E.TYPE = 7---LEAD REQUEST
       AND A.MODIFIEDBYID = F.ERPID
       AND F.TYPE = 5--USER
       AND B.DOCUMENTDETAILID = G.ERPID
       and b.DOCUMENTDETAILID=c.DOCUMENTDETAILID
       AND G.TYPE = 8 
       AND B.DOCUMENTSTATUS=0
";

                    // The leading line break keeps the added condition off any line that ends in a
                    // SQL -- comment, as several lines of the literal do.
                    sqlQuery = sqlQuery + "\r\n and B.DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                    var LeadFlat = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GetGloablLeadSOHoldFlatDTO>(sqlQuery, LoginDTO, -1, -1, null);

                    // No row means the update matched nothing or a lookup was missing; the
                    // exception rolls back both updates.
                    if (LeadFlat.Count == 0)
                    {
                         throw new MethodNotAllowedException("There is no data found for update..");
                    }

                    GetGloablLeadHoldDTO GetGloablLeadHoldDTO = new GetGloablLeadHoldDTO();

                    GetGloablLeadHoldDTO.leads = new List<GetGloablLeadSOHoldLead>();
                    GetGloablLeadSOHoldLead GetGloablLeadSOHoldLead = new GetGloablLeadSOHoldLead();

                    // Only the first row is used. The payload carries one lead built from the
                    // mapped lead id, the reason code and the detail remarks.
                    GetGloablLeadSOHoldLead.id = LeadFlat[0].LEADID;
                    GetGloablLeadSOHoldLead.reason_id = LeadFlat[0].REASONID;
                    GetGloablLeadSOHoldLead.remark = LeadFlat[0].DETAILREMARKS;
                    GetGloablLeadHoldDTO.leads.Add(GetGloablLeadSOHoldLead);

                    GetGloablLeadHoldDTO.modified_by = LeadFlat[0].USERID;
                    // MODIFIEDON comes from the head just stamped with GETDATE(), and is formatted
                    // as yyyy-MM-dd HH:mm:ss on a 24-hour clock.
                    GetGloablLeadHoldDTO.updated_at = LeadFlat[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");


                    int ReqiestId = LeadFlat[0].LEADREQUESTID;
                    // The mapped lead request id goes into the URL path; for example, a
                    // LEADREQUESTID of 15 gives baseUrl + /api/leadrequests/15/hold.
                    string URL = baseUrl + "/api/leadrequests/" + ReqiestId + "/hold";

                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type Lead Hold");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablLeadHoldDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    // This call is checked for the status marker. On failure the response text
                    // becomes the exception message, which the catch writes to the log as Res Err
                    // before the rollback.
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablLeadHoldDTO);

                    if (!strRes.Contains(strSuccess))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);

                    Evrenia.AdminDAL.DTO.GetGlobalApiDTO.GetGloablSOHoldDTO GetGloablSOHoldDTO = new Evrenia.AdminDAL.DTO.GetGlobalApiDTO.GetGloablSOHoldDTO();
                    GetGloablSOHoldDTO.reason_id = LeadFlat[0].REASONID;
                    GetGloablSOHoldDTO.modified_by = LeadFlat[0].USERID;
                    GetGloablSOHoldDTO.updated_at = LeadFlat[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");


                    // The second call uses the type-8 mapped detail id and is checked for the code
                    // marker instead. If it fails, the rollback undoes the database updates, but
                    // the lead request POST above has already been sent.
                    URL = baseUrl + "/api/serviceorderroles/" + LeadFlat[0].SOLREOLEID + "/hold";

                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type So Hold");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablSOHoldDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablSOHoldDTO);

                    if (!strRes.Contains(strSuccessCode))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);
                }



                else if (StatusUpdateMMHeadDTO.DocumentStatus == 1)
                {

                    // Status 1 makes a single call, to the service order role reopen endpoint,
                    // with reason, user, time and remarks and no lead list. The query matches the
                    // other branches apart from its status filter.
                    sqlQuery = @"SELECT A.DOCUMENTID AS DOCUMENTID, A.DOCUMENTNUMBER as DOCUMENTNUMBER,
B.LEADID     AS ERPLEADID,
CAST(E.GETID AS INT)     AS LEADREQUESTID,
CAST(D.GETID  AS INT)     AS LEADID,
CAST(F.GETID  AS INT)    AS USERID,
A.MODIFIEDON AS MODIFIEDON,
CAST(G.GETID  AS INT)    AS SOLREOLEID,
B.REMARKS      AS DETAILREMARKS,
CAST(RES.REASONCODE AS INT) AS REASONID
FROM   TMMHEAD A,
     TMMDETAIL B,
     TMMDETAIL C,
     MREASON RES,
     Z_GETMAP D,
     Z_GETMAP E,
     Z_GETMAP F,
     Z_GETMAP G
WHERE  1 = 1
       AND A.DOCUMENTID = B.DOCUMENTID
       AND A.DOCUMENTID = C.DOCUMENTID
       AND B.REASONID = RES.REASONID
       AND B.LEADID = D.ERPID
       AND D.TYPE = 4---LEAD 
       AND C.LEADID = E.ERPID
       AND E.TYPE = 7---LEAD REQUEST
       AND A.MODIFIEDBYID = F.ERPID
       AND F.TYPE = 5--USER
       AND B.DOCUMENTDETAILID = G.ERPID
       and b.DOCUMENTDETAILID=c.DOCUMENTDETAILID
       AND G.TYPE = 8 
       AND B.DOCUMENTSTATUS=1
";

                    sqlQuery = sqlQuery + "\r\n and B.DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                    var GetGloablLeadSOReopenFlatDTOF = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GetGloablLeadSOReopenFlatDTO>(sqlQuery, LoginDTO, -1, -1, null);

                    if (GetGloablLeadSOReopenFlatDTOF.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no data found for update..");
                    }

                    GetGloablSOReopenMMHeadDTO GetGloablLeadSOReopenMMHeadDTO = new GetGloablSOReopenMMHeadDTO();
                    GetGloablLeadSOReopenMMHeadDTO.reason_id    = GetGloablLeadSOReopenFlatDTOF[0].REASONID;
                    GetGloablLeadSOReopenMMHeadDTO.modified_by = GetGloablLeadSOReopenFlatDTOF[0].USERID;
                    GetGloablLeadSOReopenMMHeadDTO.updated_at = GetGloablLeadSOReopenFlatDTOF[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");
                    GetGloablLeadSOReopenMMHeadDTO.remarks = GetGloablLeadSOReopenFlatDTOF[0].DETAILREMARKS;

                    string URL = baseUrl + "/api/serviceorderroles/" + GetGloablLeadSOReopenFlatDTOF[0].SOLREOLEID + "/reopen";

                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type Lead So Reopen");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablLeadSOReopenMMHeadDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablLeadSOReopenMMHeadDTO);

                    if (!strRes.Contains(strSuccessCode))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);


                }
                else if (StatusUpdateMMHeadDTO.DocumentStatus == 3)
                {

                    // Status 3 follows the same two-call pattern as status 0, using the fulfilled
                    // endpoints of lead requests and service order roles and the same pair of
                    // success checks.
                    sqlQuery = @"SELECT A.DOCUMENTID AS DOCUMENTID, A.DOCUMENTNUMBER as DOCUMENTNUMBER,
B.LEADID     AS ERPLEADID,
CAST(E.GETID AS INT)      AS LEADREQUESTID,
CAST(D.GETID  AS INT)     AS LEADID,
CAST(F.GETID  AS INT)     AS USERID,
A.MODIFIEDON AS MODIFIEDON,
CAST(G.GETID  AS INT)      AS SOLREOLEID,
B.REMARKS      AS DETAILREMARKS,
CAST(RES.REASONCODE AS INT) AS REASONID
FROM   TMMHEAD A,
     TMMDETAIL B,
     TMMDETAIL C,
     MREASON RES,
     Z_GETMAP D,
     Z_GETMAP E,
     Z_GETMAP F,
     Z_GETMAP G
WHERE  1 = 1
       AND A.DOCUMENTID = B.DOCUMENTID
       AND A.DOCUMENTID = C.DOCUMENTID
       AND B.REASONID = RES.REASONID
       AND B.LEADID = D.ERPID
       AND D.TYPE = 4---LEAD 
       AND C.LEADID = E.ERPID
       AND E.TYPE = 7---LEAD REQUEST
       AND A.MODIFIEDBYID = F.ERPID
       AND F.TYPE = 5--USER
       AND B.DOCUMENTDETAILID = G.ERPID
       and b.DOCUMENTDETAILID=c.DOCUMENTDETAILID
       AND G.TYPE = 8 
       AND B.DOCUMENTSTATUS=3
";

                    sqlQuery = sqlQuery + "\r\n and B.DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                    var GetGloablLeadSOFullfilledFlatDTOF = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GetGloablLeadSOFullfilledFlatDTO>(sqlQuery, LoginDTO, -1, -1, null);

                    if (GetGloablLeadSOFullfilledFlatDTOF.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no data found for update..");
                    }


                    GetGloablLeadFullfilledDTO GetGloablLeadFullfilledDTO = new GetGloablLeadFullfilledDTO();

                    GetGloablLeadFullfilledDTO.leads = new List<GetGloablLeadSOFullfilledLead>();
                    GetGloablLeadSOFullfilledLead GetGloablLeadSOFullfilledLead = new GetGloablLeadSOFullfilledLead();

                    GetGloablLeadSOFullfilledLead.id = GetGloablLeadSOFullfilledFlatDTOF[0].LEADID;
                    GetGloablLeadSOFullfilledLead.reason_id = GetGloablLeadSOFullfilledFlatDTOF[0].REASONID;
                    GetGloablLeadSOFullfilledLead.remark = GetGloablLeadSOFullfilledFlatDTOF[0].DETAILREMARKS;
                    GetGloablLeadFullfilledDTO.leads.Add(GetGloablLeadSOFullfilledLead);

                    GetGloablLeadFullfilledDTO.modified_by = GetGloablLeadSOFullfilledFlatDTOF[0].USERID;
                    GetGloablLeadFullfilledDTO.updated_at = GetGloablLeadSOFullfilledFlatDTOF[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");


                    int ReqiestId = GetGloablLeadSOFullfilledFlatDTOF[0].LEADREQUESTID;
                    string URL = baseUrl + "/api/leadrequests/" + ReqiestId + "/fulfilled";

                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type Lead FullFilled");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablLeadFullfilledDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablLeadFullfilledDTO);

                    if (!strRes.Contains(strSuccess))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);

                    Evrenia.AdminDAL.DTO.GetGlobalApiDTO.GetGloablSOFullfilledDTO GetGloablSOFullfilledDTO = new Evrenia.AdminDAL.DTO.GetGlobalApiDTO.GetGloablSOFullfilledDTO();
                    GetGloablSOFullfilledDTO.reason_id = GetGloablLeadSOFullfilledFlatDTOF[0].REASONID;
                    GetGloablSOFullfilledDTO.modified_by = GetGloablLeadSOFullfilledFlatDTOF[0].USERID;
                    GetGloablSOFullfilledDTO.updated_at = GetGloablLeadSOFullfilledFlatDTOF[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");


                    URL = baseUrl + "/api/serviceorderroles/" + GetGloablLeadSOFullfilledFlatDTOF[0].SOLREOLEID + "/fulfilled";
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type So FullFilled");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablSOFullfilledDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablSOFullfilledDTO);

                    if (!strRes.Contains(strSuccessCode))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);
                }
                else if (StatusUpdateMMHeadDTO.DocumentStatus == 4)
                {

                    // Status 4 also selects the head remarks as HEADREAMRKS, but only the detail
                    // remarks are sent. Its one call goes to the service order role closed
                    // endpoint.
                    sqlQuery = @"SELECT A.DOCUMENTID AS DOCUMENTID,A.DOCUMENTNUMBER as DOCUMENTNUMBER,
B.LEADID     AS ERPLEADID,
CAST(E.GETID AS INT)      AS LEADREQUESTID,
CAST(D.GETID AS INT)     AS LEADID,
CAST(F.GETID AS INT)      AS USERID,
A.MODIFIEDON AS MODIFIEDON,
CAST(G.GETID AS INT)     AS SOLREOLEID,
A.REMARKS      AS HEADREAMRKS,
B.REMARKS      AS DETAILREMARKS,
CAST(RES.REASONCODE AS INT) AS REASONID
FROM   TMMHEAD A,
     TMMDETAIL B,
     TMMDETAIL C,
     MREASON RES,
     Z_GETMAP D,
     Z_GETMAP E,
     Z_GETMAP F,
     Z_GETMAP G
WHERE  1 = 1
       AND A.DOCUMENTID = B.DOCUMENTID
       AND A.DOCUMENTID = C.DOCUMENTID
       AND B.REASONID = RES.REASONID
       AND B.LEADID = D.ERPID
       AND D.TYPE = 4---LEAD 
       AND C.LEADID = E.ERPID
       AND E.TYPE = 7---LEAD REQUEST
       AND A.MODIFIEDBYID = F.ERPID
       AND F.TYPE = 5--USER
       AND B.DOCUMENTDETAILID = G.ERPID
       and b.DOCUMENTDETAILID=c.DOCUMENTDETAILID
       AND G.TYPE = 8 
       AND B.DOCUMENTSTATUS=4
";

                    sqlQuery = sqlQuery + "\r\n and B.DOCUMENTDETAILID=" + StatusUpdateMMHeadDTO.DocumentDetailId;

                    var GetGloablLeadSOClosedFlatDTOF = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GetGloablLeadSOClosedFlatDTO>(sqlQuery, LoginDTO, -1, -1, null);

                    if (GetGloablLeadSOClosedFlatDTOF.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no data found for update..");
                    }


                    GetGloablSOClosedDTO GetGloablSOClosedDTO = new GetGloablSOClosedDTO();
                    GetGloablSOClosedDTO.reason_id = GetGloablLeadSOClosedFlatDTOF[0].REASONID;
                    GetGloablSOClosedDTO.remarks = GetGloablLeadSOClosedFlatDTOF[0].DETAILREMARKS;
                    GetGloablSOClosedDTO.modified_by = GetGloablLeadSOClosedFlatDTOF[0].USERID;
                    GetGloablSOClosedDTO.updated_at = GetGloablLeadSOClosedFlatDTOF[0].MODIFIEDON.ToString("yyyy-MM-dd HH:mm:ss");


                    string URL = baseUrl + "/api/serviceorderroles/" + GetGloablLeadSOClosedFlatDTOF[0].SOLREOLEID + "/closed";
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Type So Closed");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Api " + URL); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("Mehod: POST"); tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    tw.WriteLine("PostData: " + CommonFunctionFrameDAL.SerializeJosn(GetGloablSOClosedDTO));
                    tw.WriteLine("\r\n");
                    tw.WriteLine("\r\n");
                    strRes = serviceHandler.GetGlobalServiceCall(URL, "POST", LoginDTO, GetGloablSOClosedDTO);

                    if (!strRes.Contains(strSuccessCode))
                    {
                        throw new MethodNotAllowedException(strRes);
                    }

                    tw.WriteLine("Res:" + strRes);
                }

                else
                {
                    // Any other status for this client, 2 for example, throws here and rolls back
                    // the two status updates.
                    throw new MethodNotAllowedException("Type not supported..");
                }

            }

            // Reached on the status path for every client; for the checked client, only after all
            // its POSTs have passed their checks.
            GenericLazyLoadingFrameDAL.Commit();
            return true;



        }
        catch (Exception Ex)
        {
            // The DAL is still null only when the failure came before it was created, so then
            // there is nothing to roll back.
            if (GenericLazyLoadingFrameDAL != null)
            {
                GenericLazyLoadingFrameDAL.Rollback();
            }

            tw.WriteLine("\r\n");
            tw.WriteLine("\r\n");

            // The inner exception's message is logged in preference to the outer one whenever an
            // inner exception exists.
            if (Ex.InnerException != null)
            {
                tw.WriteLine("Res Err:" + Ex.InnerException.Message);
            }
            else
            {
                tw.WriteLine("Res Err:" + Ex.Message);
            }


            throw Ex;
        }
        finally
        {
            tw.Close();
            GenericLazyLoadingFrameDAL = null;
            CommonFunctionFrameDAL = null;
            _commonMethodsFrameDAL2 = null;
            sqlQuery = null;
            baseUrl = null;
            serviceHandler = null;
            strRes = null;
        }
    }


    /// <summary>
    /// Returns one page of document detail rows, each joined to its item, service rule, party and
    /// branch names, using the page bounds FirstNumber and MaxResult passed to ExceuteSelectQuery.
    /// A criterion named number, in any letter case, adds a free-text search over six columns. The
    /// whole criteria set, and then the login's UserCriteriaDTO, are passed to
    /// ApplyMMHeadDocumentDetail.
    /// </summary>
    public List<TalraVia.DTO.MMHead.MMHeadDetailPicklistDTO> MMHeadDocumentDetailPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
    {
        IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
        List<TalraVia.DTO.MMHead.MMHeadDetailPicklistDTO> MMHeadDocumentDetailPicklistDTO = null;
        string ItemId = "";
        try
        {
            string sqlQuery;
        if (CriteriaDTO != null)
        {
            // Only the first section's attributes are scanned. If several are named number, the
            // last one's value wins. FieldName is lowered first, so Number and NUMBER match too.
            for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
             {
                if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "number".ToLower())
                 {
            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                 }

         }
        }

        GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
        sqlQuery = "";
        // Inner joins drop any detail whose item, service rule, party, branch or transaction type
        // has no matching master row. MBIZTRANSACTIONTYPE supplies no column and serves only as
        // that join condition.
        sqlQuery=@"SELECT a.DOCUMENTID as DocumentId,
              a.DOCUMENTNUMBER as DocumentNumber,
              a.REFERENCENUMBER as ReferenceNumber,
              a.DOCUMENTDATE as DocumentDate,
              d.ITEMCODE as ItemCode,
              d.ITEMNAME as ItemName,
              e.SERVICERULECODE as ServiceRuleCode,
              e.SERVICERULENAME as ServiceRuleName,
              b.DOCUMENTDETAILID as DocumentDetailId,
              f.PartyName as PartyName,
              g.PartyBranchName as PartyBranchName

        FROM   TMMHEAD a,
               TMMDETAIL b,
               MBIZTRANSACTIONTYPE c,
               MITEM d,
               MSERVICERULE e,
               MPARTY f,
               MPARTYBRANCH g
        WHERE  a.DOCUMENTID = b.DOCUMENTID
               AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
               AND b.ITEMID = d.ITEMID
               AND b.SERVICERULEID = e.SERVICERULEID
               AND a.PartyId = f.PartyId
               AND a.PartyBranchId = g.PartyBranchId
";
        // Criteria are applied in two passes, first the request criteria and then the login's
        // UserCriteriaDTO. Each pass takes the query text built so far.
        sqlQuery = ApplyMMHeadDocumentDetail(sqlQuery, CriteriaDTO, LoginDTO);
        sqlQuery = ApplyMMHeadDocumentDetail(sqlQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

        if (ItemId != "")
        {
            // Every :var placeholder is replaced by the search text with its quotes doubled,
            // giving a contains match on each column; for ItemId ab, each test reads like '%ab%'.
            sqlQuery = sqlQuery + @"and (d.ITEMCODE like '%:var%' or d.ITEMNAME like '%:var%'  or e.SERVICERULECODE like '%:var%'  or e.SERVICERULENAME like '%:var%' or  a.DOCUMENTNUMBER like '%:var%' or  a.REFERENCENUMBER like '%:var%' )";
            sqlQuery = sqlQuery.Replace(":var", ItemId.Replace("'", "''"));
            
        }
            // Ordering by head id, then detail id, keeps paging stable, so the same FirstNumber
            // and MaxResult select the same rows on repeated calls over unchanged data.
            sqlQuery += @"ORDER  BY a.DOCUMENTID,
           b.DOCUMENTDETAILID 
";
        
            MMHeadDocumentDetailPicklistDTO =GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMHeadDetailPicklistDTO>(sqlQuery, LoginDTO, FirstNumber, MaxResult, null);
            // Commit follows a read-only query here and ends the DAL's unit of work before the
            // list is returned.
            GenericLazyLoadingFrameDAL.Commit();
            return MMHeadDocumentDetailPicklistDTO;

        }
        catch (Exception Ex)
        {
            // Rolls back only when the DAL was created; errors in the criteria loop happen before
            // that point.
            if (GenericLazyLoadingFrameDAL != null)
            {
                GenericLazyLoadingFrameDAL.Rollback();
            }
            throw Ex;
        }
        finally
        {
            GenericLazyLoadingFrameDAL = null;
            MMHeadDocumentDetailPicklistDTO = null;
            ItemId = null;

        }
    }



}

}
