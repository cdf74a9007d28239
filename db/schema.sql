-- Tables, views and functions that the jobs' SQL and the NHibernate mappings need (PostgreSQL).
-- Loaded by .ci/run into a fresh database; identifiers are unquoted, as the given SQL names them.

CREATE TABLE MCOLOR (
    COLORID   INTEGER PRIMARY KEY,
    COLORCODE VARCHAR(50) NOT NULL,
    COLORNAME VARCHAR(200)
);

-- Auto-numbers: the last number handed out for each key (GetNumber reserves blocks after it).
CREATE TABLE MAUTONUMBER (
    KEYNAME    VARCHAR(100) PRIMARY KEY,
    LASTNUMBER INTEGER NOT NULL
);

-- Event log (Evrenia.FrameworkDAL.Poco.Event.EventLog).
CREATE TABLE TEVENTLOG (
    EVENTLOGID           SERIAL PRIMARY KEY,
    DESCRIPTION          TEXT,
    REMARKS              TEXT,
    BIZTRANSACTIONTYPEID INTEGER,
    USERID               INTEGER,
    FIELDNAME            VARCHAR(200),
    FIELDVALUE           TEXT,
    DATA                 TEXT,
    MACHINEIP            VARCHAR(100),
    EVENTTYPEID          INTEGER,
    OBJECTHEADERTYPEID   INTEGER,
    OBJECTHEADERID       INTEGER,
    OBJECTID             INTEGER,
    OBJECTTYPEID         INTEGER,
    OUID                 INTEGER,
    EVENTTIME            TIMESTAMP
);

-- Locks and their validations (Evrenia.FrameworkDAL.Poco.Lock).
CREATE TABLE MLOCK (
    LOCKID   INTEGER PRIMARY KEY,
    LOCKCODE VARCHAR(50),
    LOCKNAME VARCHAR(200)
);

CREATE TABLE MLOCKVALIDATION (
    LOCKVALIDATIONID INTEGER PRIMARY KEY,
    LOCKID           INTEGER REFERENCES MLOCK (LOCKID),
    SLNO             INTEGER,
    EXPRESSION       TEXT,
    DESCRIPTION      TEXT
);

-- Tables held by running jobs (Evrenia.FrameworkDAL.Poco.TableLock, TableLockFrameBLL).
CREATE TABLE TTABLELOCK (
    TABLELOCKID SERIAL PRIMARY KEY,
    TABLENAME   VARCHAR(100) NOT NULL,
    USERID      INTEGER,
    OUID        INTEGER,
    LOCKEDON    TIMESTAMP
);

-- Code categories (Evrenia.FrameworkDAL.Poco.Code.CodeDefine).
CREATE TABLE MCODEDEFINE (
    CODEDEFINEID INTEGER PRIMARY KEY,
    CATEGORYCODE VARCHAR(50),
    CATEGORYNAME VARCHAR(200),
    AUTOLOADID   INTEGER
);

-- User rights (Evrenia.FrameworkBLL.Authorization.AuthorizationFrameBLL): a row grants a user a
-- web service for a business transaction class and an operation (-1 for any), from FROMDATE on.
CREATE TABLE MUSERRIGHT (
    USERID                INTEGER NOT NULL,
    WEBSERVICEID          INTEGER NOT NULL,
    BIZTRANSACTIONCLASSID INTEGER NOT NULL DEFAULT -1,
    OPERATIONTYPE         INTEGER NOT NULL DEFAULT -1,
    FROMDATE              TIMESTAMP
);

-- Framework masters (Evrenia.FrameworkDAL.Poco.User, UOM, Formula).
CREATE TABLE MUSER (
    USERID            INTEGER PRIMARY KEY,
    USERCODE          VARCHAR(50) NOT NULL,
    USERNAME          VARCHAR(200),
    PRIMARYMAIL       VARCHAR(200),
    PRIMARYMOBILE     VARCHAR(50),
    WORKOUID          INTEGER,
    WORKPERIODID      INTEGER,
    WORKPARTYBRANCHID INTEGER
);

CREATE TABLE MUOM (
    UOMID        INTEGER PRIMARY KEY,
    UOMCODE      VARCHAR(50) NOT NULL,
    UOMNAME      VARCHAR(200),
    NOOFDECIMALS SMALLINT DEFAULT 0
);

CREATE TABLE MFORMULA (
    FORMULAID   INTEGER PRIMARY KEY,
    FORMULACODE VARCHAR(50),
    FORMULANAME VARCHAR(200),
    EXPRESSION  TEXT
);

-- Requests remembered by CheckIdempotent (generic lazy-loading DAL).
CREATE TABLE TIDEMPOTENTREQUEST (
    REQUESTHASH VARCHAR(64) NOT NULL,
    REQUESTEDON TIMESTAMP NOT NULL
);

-- Workflow status of documents (RemoveWorkFlow deletes a document's rows).
CREATE TABLE TWORKFLOWSTATUS (
    WORKFLOWSTATUSID SERIAL PRIMARY KEY,
    ENTITYNAME       VARCHAR(100) NOT NULL,
    DOCUMENTID       INTEGER NOT NULL,
    STATUS           INTEGER,
    MODIFIEDON       TIMESTAMP
);
