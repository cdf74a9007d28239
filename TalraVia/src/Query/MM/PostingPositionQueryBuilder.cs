/*
 * Holds SQL text templates for posting positions, with colon-prefixed tokens that are replaced
 * before each statement runs. Some statements look up, list or stamp rows in TPOSTINGPOSITION. The
 * workflow group rewrites or clears the variables and tasks of process instances whose TYPE
 * variable is POSTINGPOSITION. The DUMP group works on a per-run copy of DUMPPOSTINGPOSITION named
 * by :tableid: CREATE_INSTANCE makes it, the *_UPDATE statements turn code columns into ids,
 * GET_DUMPPOSTINGPOSITION reads the result and DROP_TABLE_DUMP removes it. Several updates read
 * ids set by earlier ones, so their order matters.
 */
namespace TalraVia.Query.MM
{
    public class PostingPositionQueryBuilder
    {
        /// <summary>
        /// Tokens inside quotes, such as ':postingnumber', cannot be bound as parameters, so the
        /// value has to be put into the text with the quotes left in place. The result is the id of
        /// the posting with that number in the given business transaction type, OU and period.
        /// </summary>
        public const string GET_POSTINGPOSITIONID = @"SELECT POSTINGPOSITIONID as PostingPositionId FROM TPOSTINGPOSITION WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid and OUID=:ouid and PERIODID=:periodid and POSTINGNUMBER=':postingnumber'";
        /// <summary>
        /// Sets REFERENCEID to the row's own POSTINGPOSITIONID, so a posting with id 42 gets
        /// REFERENCEID 42; only the one row named by :postingpositionid changes.
        /// </summary>
        public const string UPDATE_REFERENCEID = @"UPDATE  TPOSTINGPOSITION SET REFERENCEID=POSTINGPOSITIONID where  POSTINGPOSITIONID=:postingpositionid";
        /// <summary>
        /// Joins with comma syntax, so a posting that lacks any of its employee, detail, head,
        /// party, branch or posting type rows is left out. WHERE 1=1 lets callers append filters
        /// that each start with AND, followed by GET_POSTINGPOSITION_SELECTLIST_ORDER_BY.
        /// </summary>
        public const string GET_POSTINGPOSITION_SELECTLIST = @"SELECT post.POSTINGPOSITIONID      AS PostingId,
          post.PostingNumber          AS PostingNumber,
          post.PostingDate            AS PostingDate,
          post.EMPLOYEEID             AS EmployeeId,
          emp.employeecode            AS EmployeeCode,
          emp.employeeName            AS EmployeeName,
          head.PARTYID                AS PartyId,
          Party.PARTYNAME             AS PartyName,
          head.PARTYBRANCHID          AS PartyBranchId,
          partybranch.PARTYBRANCHNAME AS PartyBranchName,
          head.REFERENCENUMBER        AS ReferenceNumber,
          post.FROMDATE               AS FromDate,
          post.TODATE                 AS ToDate,
          postingtype.GCMNAME         As PostingTypeName
    FROM   TPOSTINGPOSITION post,
           MEMPLOYEE emp,
           TMMDETAIL detail,
           TMMHEAD head,
           MPARTY Party,
           MPARTYBRANCH partybranch,
           MGCM postingtype

    WHERE 1=1
           AND post.EMPLOYEEID = emp.EMPLOYEEID
           AND post.MMDETAILID = detail.DOCUMENTDETAILID
           AND detail.DOCUMENTID = head.DOCUMENTID
           AND head.PARTYID = Party.PARTYID
           AND head.PARTYBRANCHID = partybranch.PARTYBRANCHID 
           AND post.POSTINGTYPEID = postingtype.GCMID 
";

        /// <summary>
        /// Goes last, after any appended filters, and puts the highest id first.
        /// </summary>
        public const string GET_POSTINGPOSITION_SELECTLIST_ORDER_BY = " order by  post.POSTINGPOSITIONID DESC";

        #region WORKFLOW

        /// <summary>
        /// Each MAX(CASE ...) turns one process instance's name/value rows into a single row with a
        /// column per name, because MAX ignores the NULLs produced for the other names. HAVING
        /// keeps instances whose document number, transaction type and database name match the
        /// tokens and whose OBJECTID is still 0. The outer UPDATE then writes :id into only the
        /// OBJECTID row of each such instance. Example: an instance holding DOCUMENTNUMBER PP1,
        /// BIZTRANSACTIONTYPEID 12, DATABASENAME D and OBJECTID 0 gets OBJECTID :id, and after that
        /// the same call no longer matches it.
        /// </summary>
        public const string UPDATE_POSTINGPOSITIONID_IN_ACT_HI_VARINST = @"UPDATE ACT_HI_VARINST
        SET    TEXT_ = ':id'
        FROM   (SELECT a.PROC_INST_ID_,
                       Max(CASE
                             WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                           END) AS DOCUMENTNUMBER,
                       Max(CASE
                             WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                           END) AS BIZTRANSACTIONTYPEID,
                       Max(CASE
                             WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                           END) AS OBJECTID,
                       Max(CASE
                             WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                           END) AS DATABASENAME
                FROM   ACT_HI_VARINST a
                WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                          FROM   ACT_HI_VARINST
                                          WHERE  NAME_ = 'TYPE'
                                                 AND TEXT_ = 'POSTINGPOSITION')
                       AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
                GROUP  BY a.PROC_INST_ID_
                HAVING Max(CASE
                             WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                           END) = ':postingpositionnumber'
                       AND Max(CASE
                                 WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                               END) =:biztypeid
                       AND Max(CASE
                                 WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                               END) =':databasename'
                       AND Max(CASE
                                 WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                               END) = 0)sub
        WHERE  1 = 1
               AND ACT_HI_VARINST.PROC_INST_ID_ = sub.PROC_INST_ID_
               AND ACT_HI_VARINST.NAME_ = 'OBJECTID' 
";
        /// <summary>
        /// Same statement as UPDATE_POSTINGPOSITIONID_IN_ACT_HI_VARINST, run against
        /// ACT_RU_VARIABLE, so running both with the same values gives the instance the same id in
        /// both tables.
        /// </summary>
        public const string UPDATE_POSTINGPOSITIONID_IN_ACT_RU_VARIABLE = @"UPDATE ACT_RU_VARIABLE
       SET    TEXT_ = ':id'
       FROM   (SELECT a.PROC_INST_ID_,
                      Max(CASE
                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                          END) AS DOCUMENTNUMBER,
                      Max(CASE
                            WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                          END) AS BIZTRANSACTIONTYPEID,
                      Max(CASE
                            WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                          END) AS OBJECTID,
                      Max(CASE
                            WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                          END) AS DATABASENAME
               FROM   ACT_RU_VARIABLE a
               WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                         FROM   ACT_RU_VARIABLE
                                         WHERE  NAME_ = 'TYPE'
                                                AND TEXT_ = 'POSTINGPOSITION')
                      AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
               GROUP  BY a.PROC_INST_ID_
               HAVING Max(CASE
                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                          END) = ':postingpositionnumber'
                      AND Max(CASE
                                WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                              END) =:biztypeid
                      AND Max(CASE
                                WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                              END) =':databasename'
                      AND Max(CASE
                                WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                              END) = 0)sub
       WHERE  1 = 1
              AND ACT_RU_VARIABLE.PROC_INST_ID_ = sub.PROC_INST_ID_
              AND ACT_RU_VARIABLE.NAME_ = 'OBJECTID' 
";
        /// <summary>
        /// Finds instances through ACT_HI_VARINST rather than ACT_RU_VARIABLE, and its HAVING has
        /// no OBJECTID test. Every ACT_RU_VARIABLE row of any instance with the given number,
        /// transaction type and database name is deleted, whatever its OBJECTID holds.
        /// </summary>
        public const string DELETE_OLD_WORKFLOW1 = @"Delete from  ACT_RU_VARIABLE where  PROC_INST_ID_ in (
              SELECT a.PROC_INST_ID_
               FROM   ACT_HI_VARINST a
               WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                         FROM   ACT_HI_VARINST
                                         WHERE  NAME_ = 'TYPE'
                                                AND TEXT_ = 'POSTINGPOSITION')
                      AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
               GROUP  BY a.PROC_INST_ID_
               HAVING Max(CASE
                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                          END) = ':postingpositionnumber'
                      AND Max(CASE
                                WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                              END) =:biztypeid
                      AND Max(CASE
                                WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                              END) =':databasename'       
                                                            ) 
";

        /// <summary>
        /// Uses the same instance set as DELETE_OLD_WORKFLOW1 to delete rows from ACT_HI_TASKINST.
        /// Neither statement deletes ACT_HI_VARINST rows, so the two can run in either order and
        /// still find the same instances.
        /// </summary>
        public const string DELETE_OLD_WORKFLOW2 = @"Delete from  ACT_HI_TASKINST where  PROC_INST_ID_ in (
               SELECT a.PROC_INST_ID_
               FROM   ACT_HI_VARINST a
               WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                         FROM   ACT_HI_VARINST
                                         WHERE  NAME_ = 'TYPE'
                                                AND TEXT_ = 'POSTINGPOSITION')
                      AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
               GROUP  BY a.PROC_INST_ID_
               HAVING Max(CASE
                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                          END) = ':postingpositionnumber'
                      AND Max(CASE
                                WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                              END) =:biztypeid
                      AND Max(CASE
                                WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                              END) =':databasename'       
                                                            ) 
";

        #endregion


        /// <summary>
        /// SELECT INTO with the always-false 1&lt;&gt;1 creates DUMPPOSTINGPOSITION plus the
        /// :tableid suffix, with the same columns and no rows. The suffix is pasted into the table
        /// name, so it must form a valid identifier, and each run needs its own value or SELECT
        /// INTO fails on an existing table.
        /// </summary>
        public const string CREATE_INSTANCE = @"SELECT * INTO DUMPPOSTINGPOSITION:tableid from DUMPPOSTINGPOSITION where 1<>1";

        /// <summary>
        /// Every UPDATE ... FROM below is an inner join: a row whose code finds no match keeps the
        /// column as it was, and when several rows match, the server uses one of them without a
        /// defined choice. Here OUCODE resolves OUID, which BIZTRANSACTIONTYPE_UPDATE needs, so
        /// this runs before it.
        /// </summary>
        public const string OU_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
        SET    OUID = MORGANIZATIONUNIT.ouid 
        FROM   MORGANIZATIONUNIT  
        WHERE  DUMPPOSTINGPOSITION:tableid.OUCODE=MORGANIZATIONUNIT.ORGANIZATIONUNITCODE 
";

        /// <summary>
        /// PERIODID is also read by BIZTRANSACTIONTYPE_UPDATE, so this must run first as well.
        /// </summary>
        public const string PERIOD_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    PERIODID = MPERIOD.PERIODID 
         FROM   MPERIOD  
         WHERE  DUMPPOSTINGPOSITION:tableid.PERIODCODE =MPERIOD.PERIODCODE 
";

        /// <summary>
        /// EMPLOYEEID is matched later by PREVIOUSPOSTINGPOSITION_UPDATE and
        /// POSTINGPOSITION_UPDATE.
        /// </summary>
        public const string EMPLOYEE_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
            SET    EMPLOYEEID = MEMPLOYEE.EMPLOYEEID 
            FROM   MEMPLOYEE  
            WHERE  DUMPPOSTINGPOSITION:tableid.EMPLOYEECODE = MEMPLOYEE.EMPLOYEECODE 
";

        /// <summary>
        /// PARTYID is needed by PARTYBRANCH_UPDATE and CONTRACT_UPDATE_WITHOUT_DOCUMENTNUMBER, so
        /// this runs before both.
        /// </summary>
        public const string PARTY_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
        SET    PARTYID = MPARTY.PARTYID 
        FROM   MPARTY  
        WHERE  DUMPPOSTINGPOSITION:tableid.PARTYCODE = MPARTY.PARTYCODE  
";

        /// <summary>
        /// Branch codes are matched within the row's party, so the same branch code under two
        /// parties resolves to each party's own branch; while PARTYID is still NULL, no branch is
        /// found.
        /// </summary>
        public const string PARTYBRANCH_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
       SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID 
       FROM   MPARTYBRANCH  
       WHERE  DUMPPOSTINGPOSITION:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE AND  DUMPPOSTINGPOSITION:tableid.PARTYID=MPARTYBRANCH.PARTYID  
";
        /// <summary>
        /// ROLECODE is looked up only among MGCM rows of one fixed GCMTYPEID.
        /// CONTRACT_UPDATE_WITHOUT_DOCUMENTNUMBER matches the same ROLECODE against item codes.
        /// </summary>
        public const string WORKTYPE_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
           SET    WORKTYPEID = MGCM.GCMID
           FROM   MGCM 
           WHERE  DUMPPOSTINGPOSITION:tableid.ROLECODE =MGCM.GCMCODE AND MGCM.GCMTYPEID=-1399999995  
";

        /// <summary>
        /// The CASE turns 'NOTGIVEN' into the candidate's own code, so the code test holds for any
        /// candidate that has a code, and any transaction type of the row's OU, period and fixed
        /// class matches. Example: code 'NOTGIVEN' with OUID 5 and PERIODID 3 takes one such type
        /// for OU 5 and period 3, while code 'X' takes only type X there. A NULL OUID or PERIODID
        /// matches nothing.
        /// </summary>
        public const string BIZTRANSACTIONTYPE_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
           SET    BIZTRANSACTIONTYPEID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
           FROM   MBIZTRANSACTIONTYPE 
           WHERE  case when  DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPECODE='NOTGIVEN' then MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE  else DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPECODE end =MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE 
           AND    MBIZTRANSACTIONTYPE.OUID=DUMPPOSTINGPOSITION:tableid.OUID 
           AND    MBIZTRANSACTIONTYPE.PERIODID=DUMPPOSTINGPOSITION:tableid.PERIODID 
           AND    MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID=-1399999789   
";

        /// <summary>
        /// Same lookup as WORKTYPE_UPDATE, taken from POSTINGTYPE within a different fixed
        /// GCMTYPEID. POSTINGTYPEID is then read by PREVIOUSPOSTINGPOSITION_UPDATE.
        /// </summary>
        public const string POSTINGTYPE_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    POSTINGTYPEID = MGCM.GCMID
         FROM   MGCM 
         WHERE  DUMPPOSTINGPOSITION:tableid.POSTINGTYPE =MGCM.GCMCODE AND MGCM.GCMTYPEID=-1399999868  
";

        /// <summary>
        /// Only rows whose MMDETAILID is NULL or -1 are filled, so a detail id already present is
        /// kept. A detail matches when its head has the row's party and branch, its item code
        /// equals ROLECODE, its head's type is in the listed class, and the head's EFFECTIVEFROM to
        /// EFFECTIVETO span covers the whole posting range with times dropped. A posting that ends
        /// one day after EFFECTIVETO finds no detail.
        /// </summary>
        public const string CONTRACT_UPDATE_WITHOUT_DOCUMENTNUMBER = @"UPDATE DUMPPOSTINGPOSITION:tableid 
      SET    MMDETAILID = TMMDETAIL.DOCUMENTDETAILID  
      FROM   TMMDETAIL,TMMHEAD,MITEM,MBIZTRANSACTIONTYPE 
      WHERE  DUMPPOSTINGPOSITION:tableid.PARTYID = TMMHEAD.PARTYID  
      AND    DUMPPOSTINGPOSITION:tableid.PARTYBRANCHID = TMMHEAD.PARTYBRANCHID  
      AND    TMMHEAD.DOCUMENTID=TMMDETAIL.DOCUMENTID  
      AND    TMMDETAIL.ITEMID=MITEM.ITEMID  
      AND    DUMPPOSTINGPOSITION:tableid.ROLECODE=MITEM.ITEMCODE 
      AND    ISNULL(DUMPPOSTINGPOSITION:tableid.MMDETAILID,-1)=-1
      AND    TMMHEAD.BIZTRANSACTIONTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
      AND    MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID IN(-1799999905)--SALE ORDER 
      AND    TMMHEAD.EFFECTIVEFROM<=CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE) AND TMMHEAD.EFFECTIVETO>=CAST(DUMPPOSTINGPOSITION:tableid.POSTINGTODATE AS DATE)  
";

        /// <summary>
        /// Links each row to an existing posting of the same employee and contract detail under the
        /// same party and branch. Rows whose POSTINGTYPEID is one of the two listed ids are skipped
        /// and keep their value. If several postings match, one of them is used with no order
        /// applied.
        /// </summary>
        public const string PREVIOUSPOSTINGPOSITION_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    PREVIOUSPOSTINGPOSITIONID = post.POSTINGPOSITIONID
         FROM   TPOSTINGPOSITION post,TMMDETAIL detail,TMMHEAD head 
         WHERE  post.EMPLOYEEID =DUMPPOSTINGPOSITION:tableid.EMPLOYEEID 
         AND    post.MMDETAILID=DUMPPOSTINGPOSITION:tableid.MMDETAILID 
                AND post.MMDETAILID = detail.DOCUMENTDETAILID
                AND detail.DOCUMENTID = head.DOCUMENTID
                AND head.PARTYID = DUMPPOSTINGPOSITION:tableid.PARTYID
                AND head.PARTYBRANCHID = DUMPPOSTINGPOSITION:tableid.PARTYBRANCHID  and DUMPPOSTINGPOSITION:tableid.POSTINGTYPEID NOT IN( -1199999698,-1199999694)--NEW POST ,TEMP POST 
";
        /// <summary>
        /// Finds a stored posting with the same employee, detail, transaction type and from and to
        /// dates, comparing dates without time, and copies its id and VERSION. Rows left unmatched
        /// are read back as POSTINGPOSITIONID 0 by GET_DUMPPOSTINGPOSITION.
        /// </summary>
        public const string POSTINGPOSITION_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid 
       SET    POSTINGPOSITIONID = TPOSTINGPOSITION.POSTINGPOSITIONID,VERSION=TPOSTINGPOSITION.VERSION 
       FROM   TPOSTINGPOSITION  
       WHERE  DUMPPOSTINGPOSITION:tableid.EMPLOYEEID = TPOSTINGPOSITION.EMPLOYEEID 
       AND  DUMPPOSTINGPOSITION:tableid.MMDETAILID = TPOSTINGPOSITION.MMDETAILID
       AND  DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPEID = TPOSTINGPOSITION.BIZTRANSACTIONTYPEID 
       AND  CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE) = TPOSTINGPOSITION.FROMDATE
       AND  CAST(DUMPPOSTINGPOSITION:tableid.POSTINGTODATE AS DATE  ) = TPOSTINGPOSITION.TODATE
";
        /// <summary>
        /// ROW_NUMBER over ID numbers the rows 1 to n in ID order, giving a gap-free sequence even
        /// when IDs skip; for example, IDs 7, 9 and 12 get SLNO 1, 2 and 3.
        /// </summary>
        public const string SLNO_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid
           SET    SLNO = SUB.SLNO
           FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                   FROM   DUMPPOSTINGPOSITION:tableid)SUB WHERE SUB.ID=DUMPPOSTINGPOSITION:tableid.ID 
";
        /// <summary>
        /// Maps the status text to 0 through 5, so 'HOLD' becomes 4. The CASE has no ELSE, so any
        /// other text, or a NULL status, sets POSTINGSTATUSID to NULL.
        /// </summary>
        public const string POSTINGPOSITIONSTATUS_UPDATE = @"UPDATE DUMPPOSTINGPOSITION:tableid
        SET    POSTINGSTATUSID =CASE POSTINGSTATUS 
                                           WHEN 'PLANNED' THEN 0  
                                           WHEN 'APPROVED' THEN 1  
                                           WHEN 'INPROGRESS' THEN 2 
                                           WHEN 'CLOSED' THEN 3 
                                           WHEN 'HOLD' THEN 4 
                                           WHEN 'DROP' THEN 5 END 
";
        /// <summary>
        /// Returns one row per dump row in ID order, the same order SLNO uses. ISNULL turns a
        /// missing previous posting into -1 and a missing posting id into 0, and the CAST calls
        /// drop the time from the three dates.
        /// </summary>
        public const string GET_DUMPPOSTINGPOSITION = @"SELECT OUID AS OUID,
        PERIODID AS PERIODID,
        EMPLOYEEID AS EMPLOYEEID,
        PARTYID   AS PARTYID,
        PARTYBRANCHID  AS PARTYBRANCHID,
        WORKTYPEID AS WORKTYPEID,
        BIZTRANSACTIONTYPEID  AS BIZTRANSACTIONTYPEID,
        POSTINGTYPEID  AS POSTINGTYPEID,
        MMDETAILID  AS MMDETAILID,
        ISNULL(PREVIOUSPOSTINGPOSITIONID,-1)  AS PREVIOUSPOSTINGPOSITIONID,
        isnull(POSTINGPOSITIONID,0) AS POSTINGPOSITIONID ,     
        VERSION AS   VERSION,
        POSTINGNUMBER AS   POSTINGNUMBER,
        CAST(POSTINGDATE AS DATE) AS   POSTINGDATE,
        CAST(POSTINGFROMDATE AS DATE) POSTINGFROMDATE,
        CAST(POSTINGTODATE AS DATE) POSTINGTODATE,
         POSTINGSTATUSID AS POSTINGSTATUSID,
         REMARKS AS REMARKS
 FROM   DUMPPOSTINGPOSITION:tableid ORDER BY ID 
";

        /// <summary>
        /// Removes the copy made by CREATE_INSTANCE, so :tableid must be the same suffix; after
        /// this, no statement above can use that copy.
        /// </summary>
        public const string DROP_TABLE_DUMP = @"DROP TABLE DUMPPOSTINGPOSITION:tableid";

    }
}
