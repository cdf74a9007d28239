/*
 * Copies comments and stored files from a costing, or from an earlier MM document, onto one MM
 * document found by lookup. Both methods follow the same order: find exactly one target row in
 * Tmmhead with status 0 or 1, reserve a block of COMMENT numbers sized by a count query, and run
 * an insert-select that clones the source comments under the target document. They then commit,
 * open a fresh DAL session, copy files through the Alfresco upload class, and commit again. SQL
 * text is built by Replace on colon placeholders, and string values have their single quotes
 * doubled first. Any exception rolls back whichever session the local variable holds at that
 * moment and is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;



namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {

        /// <summary>
        /// Transfer Attachment/Comments from Costing to MM document
        /// </summary>
        /// <param name="Type">0 == Material, 1 == Costing detail</param>
        /// <param name="CostingId"></param>
        /// <param name="LoginDTO"></param>
        public void AttachmentAndCommentTransferFromCosting(int Type, int CostingId, int ObjectTypeId, LoginDTO LoginDTO, string CostingMaterialIds = "-1")
        {

            IGenericLazyLoadingFrameDAL GenericDAL = null;
            string Query = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
            IAlfrescoFileUpload AlfrescoFileUpload = new AlfrescoFileUpload();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // This session carries the lookup and the comment insert, and is committed before
                // the file copies start.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                Query = "select documentId from Tmmhead where OBJECTTYPEID = :objecttypeid and Objectid = :objectid and status in(0, 1)";
                // The placeholders are replaced as plain text, so the integer values are spliced
                // in unquoted.
                Query = Query.Replace(":objectid", CostingId.ToString());
                Query = Query.Replace(":objecttypeid", ObjectTypeId.ToString());
                IList ActualDocList = GenericDAL.ExceuteSelectQuery(Query, LoginDTO);
                // Exactly one open MM document (status 0 or 1) must match the object type and
                // costing; zero or several matches stop the transfer before anything is written.
                if (ActualDocList.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no record found for given costing in MM..");
                }
                if (ActualDocList.Count > 1)
                {
                    throw new MethodNotAllowedException("There is more than one record found for given costing in MM..");
                }
                int ActualDocID = Convert.ToInt32(ActualDocList[0]);
                int CommentCount = GenericDAL.TotalCountSqlNew("select count(costingdetailid) from tcostingdetail where  CostingId=" + CostingId.ToString(), LoginDTO, LogMode: false);
                int CommentCount2 = GenericDAL.TotalCountSqlNew("select count(b.COSTINGMATERIALID) from tcostingdetail a,Tcostingmaterial b where 1=1 and a.costingdetailid=b.costingdetailid and a.CostingId=" + CostingId.ToString(), LoginDTO, LogMode: false);

                // Type picks which level of the costing supplies the comments (materials or
                // details). The file copies further down run the same way for either value.
                if (Type == 0)
                {
                    // Clones each matching material comment as a new comment on the MM document,
                    // with object type -1899997952. New ids are the reserved start number plus
                    // row_number in commentid order. Status and version become 1, and the creator
                    // and modifier become the current user. USERID, TIMESTAMP and PARENTCOMMENTID
                    // are copied unchanged, so a reply keeps pointing at the original parent id.
                    Query = @"insert into Tcomment(COMMENTID, USERID, TIMESTAMP, COMMENTSTATUS, ACCESSTYPE, PRIVATEUSERGROUPID,
                        OBJECTTYPEID, OBJECTID, COMMENTTEXT, SECURITYLEVEL, PARENTCOMMENTID, STATUS, VERSION, CREATEDBYID,
                        CREATEDON, MODIFIEDBYID, MODIFIEDON, BIZTRANSACTIONID, OUID)
                select
               :autoid+ row_number() Over(order by commentid)   COMMENTID,
                USERID,TIMESTAMP,COMMENTSTATUS,ACCESSTYPE,PRIVATEUSERGROUPID,
               -1899997952 OBJECTTYPEID,
               :documentid OBJECTID,
               COMMENTTEXT,SECURITYLEVEL,PARENTCOMMENTID,1 STATUS,1 VERSION,
               :userid CREATEDBYID,
               getdate() CREATEDON,
              :userid MODIFIEDBYID, getdate() MODIFIEDON,
               BIZTRANSACTIONID,OUID
                from
                Tcomment a, Tcostingmaterial B ,TCOSTINGDETAIL C
                where 1=1
                 and a.Objecttypeid =:objecttypeid
                and a.Objectid=b.COSTINGMATERIALID
                and  b.costingdetailid=c.costingdetailid
                  AND    (
                                    ':costingmaterialids' ='-1'
                             OR B.COSTINGMATERIALID IN(select * from dbo.COMMA2ROWID( ':costingmaterialids'))
                             )
                and c.CostingId=:costingid";
                    // The block is sized from the number of comments on the costing materials of
                    // the costing, which covers every row the insert will copy.
                    AutoNumberDTO = GenericDAL.GetNumber(GenericDAL.TotalCountSqlNew("select count(a.commentid) from Tcomment a, Tcostingmaterial B, TCOSTINGDETAIL C where a.Objecttypeid=" + ObjectTypeId.ToString() + " and a.Objectid=b.COSTINGMATERIALID and b.costingdetailid=c.costingdetailid and c.CostingId=" + CostingId.ToString(), LoginDTO, LogMode: false), "COMMENT", LoginDTO);
                    // Worked example: if GetNumber returns StartNumber 5000 and three comments
                    // qualify, they are inserted as ids 5001, 5002 and 5003, because row_number
                    // starts at 1.
                    Query = Query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                    // The value lands inside a quoted SQL literal, so quotes are doubled. The
                    // default "-1" makes the first OR branch true and copies comments for every
                    // material. Otherwise the comma list is split by dbo.COMMA2ROWID and only
                    // those material ids are copied.
                    Query = Query.Replace(":costingmaterialids", CostingMaterialIds.ToString().Replace("'", "''"));
                }
                else if (Type == 1)
                {
                    // Comments attached directly to the costing's detail rows are copied onto the
                    // MM document with the same id numbering and field rules as the material case.
                    Query = @"insert into Tcomment(COMMENTID, USERID, TIMESTAMP, COMMENTSTATUS, ACCESSTYPE, PRIVATEUSERGROUPID,
                        OBJECTTYPEID, OBJECTID, COMMENTTEXT, SECURITYLEVEL, PARENTCOMMENTID, STATUS, VERSION, CREATEDBYID,
                        CREATEDON, MODIFIEDBYID, MODIFIEDON, BIZTRANSACTIONID, OUID)
                select
                  :autoid+ row_number() Over(order by commentid)   COMMENTID,
                USERID,TIMESTAMP,COMMENTSTATUS,ACCESSTYPE,PRIVATEUSERGROUPID,
               -1899997952 OBJECTTYPEID,
               :documentid OBJECTID,
               COMMENTTEXT,SECURITYLEVEL,PARENTCOMMENTID,1 STATUS,1 VERSION,
               :userid CREATEDBYID,
               getdate() CREATEDON,
              :userid MODIFIEDBYID, getdate() MODIFIEDON,
               BIZTRANSACTIONID,OUID
                from
                Tcomment a, TCOSTINGDETAIL B 
                where 1=1
                 and a.Objecttypeid =:objecttypeid
                and a.Objectid=b.COSTINGDETAILID
                and b.CostingId=:costingid";
                    // The count uses the same join and filters as the insert, so the reserved
                    // block matches the number of rows inserted.
                    AutoNumberDTO = GenericDAL.GetNumber(GenericDAL.TotalCountSqlNew("select count(a.commentid) from Tcomment a, TCOSTINGDETAIL B where a.Objecttypeid=" + ObjectTypeId.ToString() + " and a.Objectid=b.COSTINGDETAILID and b.CostingId=" + CostingId.ToString(), LoginDTO, LogMode: false), "COMMENT", LoginDTO);
                    Query = Query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());

                }

                // These placeholders are common to both insert texts and are filled after the
                // branch-specific ones.
                Query = Query.Replace(":objecttypeid", ObjectTypeId.ToString());
                Query = Query.Replace(":documentid", ActualDocID.ToString());
                Query = Query.Replace(":userid", LoginDTO.UserId.ToString());
                Query = Query.Replace(":costingid", CostingId.ToString());
                GenericDAL.ExceuteQuery(Query, LoginDTO);



                // Committing here makes the comment inserts permanent. From this point a later
                // failure rolls back only the new session created on the next line.
                GenericDAL.Commit();
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                // Files are copied for every detail and every material of the costing, whatever
                // Type or CostingMaterialIds were passed.
                Query = "select costingdetailid from tcostingdetail where  CostingId=:costingid";
                Query = Query.Replace(":costingid", CostingId.ToString());
                IList InsList = GenericDAL.ExceuteSelectQuery(Query, LoginDTO);
                for (int i = 0; i < InsList.Count; i++)
                {
                    // Each costing detail id is the source object under type -1390135001. Its
                    // files are copied onto the MM document under type -1899997952, the same type
                    // the copied comments receive.
                    AlfrescoFileUpload.AlfrescoFileCopyFromOneObjectTypeToAnotherType(Convert.ToInt32(InsList[i]), -1390135001,
                            ActualDocID, -1899997952, LoginDTO);
                }
                // Material ids are collected through their detail rows, so only materials
                // belonging to this costing are included.
                Query = "select b.COSTINGMATERIALID from tcostingdetail a,Tcostingmaterial b where 1=1 and a.costingdetailid=b.costingdetailid and a.CostingId=:costingid";
                Query = Query.Replace(":costingid", CostingId.ToString());
                InsList = GenericDAL.ExceuteSelectQuery(Query, LoginDTO);
                for (int i = 0; i < InsList.Count; i++)
                {
                    // Material files are copied from type -1390124936 onto the same MM document
                    // and type as the detail files.
                    AlfrescoFileUpload.AlfrescoFileCopyFromOneObjectTypeToAnotherType(Convert.ToInt32(InsList[i]), -1390124936,
                            ActualDocID, -1899997952, LoginDTO);
                }
                // Commits the second session once all file copies have returned.
                GenericDAL.Commit();
            }
            catch (System.Exception ex)
            {
                // The variable is null only if constructing the first session failed; otherwise it
                // holds whichever session was current when the exception occurred.
                if(GenericDAL != null)
                {
                    GenericDAL.Rollback();
                    
                }
                throw ex;

            }
            finally
            {
                // Clearing the locals ends this call's references to the session and the reserved
                // number.
                GenericDAL = null; Query = ""; AutoNumberDTO = null;
            }
        }

        /// <summary>
        /// Transfer Attachment/Comments from an old MM Document to the MM document with the given number
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="OldDocumentId"></param>
        /// <param name="BizTypeId"></param>
        /// <param name="DocumetNumber"></param>
        /// <param name="LoginDTO"></param>
        public void AttachmentAndCommentTransferFromMM(int Type, int OldDocumentId, int BizTypeId, string DocumetNumber, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            string Query = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
            IAlfrescoFileUpload AlfrescoFileUpload = new AlfrescoFileUpload();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // This session holds both comment inserts and is committed before any file is
                // copied.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The document number is placed between quotes in the SQL, so its apostrophes are
                // doubled before substitution. The business transaction type id is spliced in as a
                // bare integer.
                Query = "select documentId from Tmmhead where BIZTRANSACTIONTYPEID = :biztypeid and DOCUMENTNUMBER = ':documetnumber' and status in(0, 1)";
                Query = Query.Replace(":biztypeid", BizTypeId.ToString());
                Query = Query.Replace(":documetnumber", DocumetNumber.ToString().Replace("'", "''"));
                IList ActualDocList = GenericDAL.ExceuteSelectQuery(Query, LoginDTO);
                // As with the costing transfer, exactly one open document must match; zero or
                // several matches abort before any insert.
                if (ActualDocList.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no record found for " + DocumetNumber);
                }
                if (ActualDocList.Count > 1)
                {
                    throw new MethodNotAllowedException("There is more than one record found for given costing in MM..");
                }
                int ActualDocID = Convert.ToInt32(ActualDocList[0]);
                // This count of the old document's detail rows does not size the comment blocks;
                // each insert below reserves the number of comments it copies.
                int CommentCount = GenericDAL.TotalCountSqlNew("select count(DOCUMENTDETAILID) from TMMDETAIL where  DOCUMENTID=" + OldDocumentId.ToString(), LoginDTO, LogMode: false);
                // First pass: comments stored on the old document's head row (type -1899997952,
                // object id = old document id) are cloned onto the new document under the same
                // type.
                Query = @"insert into Tcomment(COMMENTID, USERID, TIMESTAMP, COMMENTSTATUS, ACCESSTYPE, PRIVATEUSERGROUPID,
                        OBJECTTYPEID, OBJECTID, COMMENTTEXT, SECURITYLEVEL, PARENTCOMMENTID, STATUS, VERSION, CREATEDBYID,
                        CREATEDON, MODIFIEDBYID, MODIFIEDON, BIZTRANSACTIONID, OUID)
                select
                  :autoid+ row_number() Over(order by commentid)   COMMENTID,
                USERID,TIMESTAMP,COMMENTSTATUS,ACCESSTYPE,PRIVATEUSERGROUPID,
               -1899997952 OBJECTTYPEID,
               :documentid OBJECTID,
               COMMENTTEXT,SECURITYLEVEL,PARENTCOMMENTID,1 STATUS,1 VERSION,
               :userid CREATEDBYID,
               getdate() CREATEDON,
              :userid MODIFIEDBYID, getdate() MODIFIEDON,
               a.BIZTRANSACTIONID, a.OUID
                from
                Tcomment a, TMMHEAD B 
                where 1=1
                 and a.Objecttypeid =:objecttypeid
                and a.Objectid=b.DOCUMENtID
                and b.DOCUMENtID=:olddocumentid";
                // The count reads Tcomment alone with the same type and object id as the insert.
                // This gives the same number as the insert's join, provided the old document
                // exists in TMMHEAD.
                AutoNumberDTO = GenericDAL.GetNumber(GenericDAL.TotalCountSqlNew("select count(a.commentid) from Tcomment a where a.Objecttypeid=-1899997952 and a.Objectid=" + OldDocumentId.ToString(), LoginDTO, LogMode: false), "COMMENT", LoginDTO);
                Query = Query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                // The head-comment type is written as a literal here, not taken from a parameter.
                Query = Query.Replace(":objecttypeid", "-1899997952");
                Query = Query.Replace(":documentid", ActualDocID.ToString());
                Query = Query.Replace(":userid", LoginDTO.UserId.ToString());
                Query = Query.Replace(":olddocumentid", OldDocumentId.ToString());
                GenericDAL.ExceuteQuery(Query, LoginDTO);

                // Second pass: comments on the old document's detail rows are cloned onto the new
                // document's head. Detail comments therefore become head-level comments, with type
                // -1899997952 and object id = new document id.
                Query = @"insert into Tcomment(COMMENTID, USERID, TIMESTAMP, COMMENTSTATUS, ACCESSTYPE, PRIVATEUSERGROUPID,
                        OBJECTTYPEID, OBJECTID, COMMENTTEXT, SECURITYLEVEL, PARENTCOMMENTID, STATUS, VERSION, CREATEDBYID,
                        CREATEDON, MODIFIEDBYID, MODIFIEDON, BIZTRANSACTIONID, OUID)
                select
                  :autoid+ row_number() Over(order by commentid)   COMMENTID,
                USERID,TIMESTAMP,COMMENTSTATUS,ACCESSTYPE,PRIVATEUSERGROUPID,
               -1899997952 OBJECTTYPEID,
               :documentid OBJECTID,
               COMMENTTEXT,SECURITYLEVEL,PARENTCOMMENTID,1 STATUS,1 VERSION,
               :userid CREATEDBYID,
               getdate() CREATEDON,
              :userid MODIFIEDBYID, getdate() MODIFIEDON,
               a.BIZTRANSACTIONID, a.OUID
                from
                Tcomment a, TMMDETAIL B ,TMMHEAD C
                where 1=1
                 and a.Objecttypeid =:objecttypeid
                and a.Objectid=b.DOCUMENTDETAILID
                and b.DOCUMENTID=C.DOCUMENTID
                and c.DOCUMENtID=:olddocumentid";
                // This reserves a second, separate block of COMMENT numbers sized to the detail
                // comments. The ids from the two inserts are numbered from two distinct start
                // values.
                AutoNumberDTO = GenericDAL.GetNumber(GenericDAL.TotalCountSqlNew("select count(a.commentid) from Tcomment a, TMMDETAIL B where a.Objecttypeid=-1899997854 and a.Objectid=b.DOCUMENTDETAILID and b.DOCUMENTID=" + OldDocumentId.ToString(), LoginDTO, LogMode: false), "COMMENT", LoginDTO);
                Query = Query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                // The detail-comment type -1899997854 is used in both the count and the insert
                // filter, so the reserved block and the inserted rows cover the same comments.
                Query = Query.Replace(":objecttypeid", "-1899997854");
                Query = Query.Replace(":documentid", ActualDocID.ToString());
                Query = Query.Replace(":userid", LoginDTO.UserId.ToString());
                Query = Query.Replace(":olddocumentid", OldDocumentId.ToString());
                GenericDAL.ExceuteQuery(Query, LoginDTO);

                // Both comment inserts become permanent together. A failure in any later step
                // leaves them committed.
                GenericDAL.Commit();
     
                // Files stored on the old document head are copied to the new head under the same
                // object type. This call runs while the variable still references the session
                // committed above.
                AlfrescoFileUpload.AlfrescoFileCopyFromOneObjectTypeToAnotherType(OldDocumentId, -1899997952,
                               ActualDocID, -1899997952, LoginDTO);

                // A fresh session is opened for the detail-id lookup and the final commit. From
                // here a rollback in the catch block applies only to this session.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                

                Query = "select DOCUMENTDETAILID from TMMDETAIL where  documentid=:olddocumentid";
                Query = Query.Replace(":olddocumentid", OldDocumentId.ToString());
                // An old document with no detail rows yields an empty list, so the loop does
                // nothing and the method still commits.
                IList InsList = GenericDAL.ExceuteSelectQuery(Query, LoginDTO);
                for (int i = 0; i < InsList.Count; i++)
                {
                    // Detail files move from type -1899997854 on each old detail id onto the new
                    // document's head type, mirroring how detail comments were copied.
                    AlfrescoFileUpload.AlfrescoFileCopyFromOneObjectTypeToAnotherType(Convert.ToInt32(InsList[i]), -1899997854,
                            ActualDocID, -1899997952, LoginDTO);
                }
                GenericDAL.Commit();
            }
            catch (System.Exception ex)
            {
                // Rollback reaches only the session currently referenced. Comment inserts already
                // committed and files already copied stay in place.
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw ex;

            }
            finally
            {
                // The locals are cleared whether the method returns normally or rethrows.
                GenericDAL = null; Query = ""; AutoNumberDTO = null;
            }
        }

    }
}
