/*
 * Holds SQL Server query text used to stage header and line data. It includes lookups that turn
 * codes or names into ids or codes, statements that create and fill the #TEMP_1 header and #Temp_2
 * line temporary tables, calls to a validation procedure and a main procedure that each take an
 * output table name, reads of those output tables, and drops of them. The strings are only
 * constants with :name placeholders, so the caller substitutes the values and decides the order of
 * execution.
 */
namespace TalraVia.Query.MM
{
    public class WonderSoftQueryBuilder
    {
        
        #region Item

        /// <summary>
        /// Each lookup puts its placeholder inside single quotes, so the substituted text becomes
        /// the string literal compared with the code column; the always-true 1=1 lets the AND
        /// condition follow WHERE directly.
        /// </summary>
        public const string GET_ITEM_BASED_CODE = "SELECT ITEMID as ItemId\r\n               From \r\n             MITEM where 1=1 \r\n              and ITEMCODE =':itemcode' \r\n";
        public const string GET_CATEGORY_BASED_CODE = "SELECT ITEMCATEGORYID as ItemCategoryId\r\n               From \r\n             MITEMCATEGORY where 1=1 \r\n              and ITEMCATEGORYCODE =':itemcategorycode' \r\n";
        public const string GET_SUBCATEGORY_BASED_CODE = "SELECT ITEMSUBCATEGORYID as ItemSubCategoryId\r\n               From \r\n             MITEMSUBCATEGORY where 1=1 \r\n              and ITEMSUBCATEGORYCODE =':itemsubcategorycode' \r\n";
        public const string GET_BRAND_BASED_CODE = "SELECT ITEMBRANDID as ItemBrandId\r\n               From \r\n             MITEMBRAND where 1=1 \r\n              and ITEMBRANDCODE =':itembrandcode' \r\n";
        public const string GET_TAXTABLE_BASED_CODE = "SELECT TAXTABLEID as TaxTableId\r\n               From \r\n             MTAXTABLE where 1=1 \r\n              and TAXTABLECODE =':taxtablecode' \r\n";
        public const string GET_ITEMGROUP_BASED_CODE = "SELECT ITEMGROUPID as ItemGroupId\r\n               From \r\n             MITEMGROUP where 1=1 \r\n              and ITEMGROUPCODE =':groupcode' \r\n";
        public const string GET_ITEMMODEL_BASED_CODE = "SELECT MODELID as ModelId\r\n               From \r\n             MMODEL where 1=1 \r\n              and MODELCODE =':modelcode' \r\n";
        #endregion
        #region Party
        public const string GET_PARTY_BASED_CODE = "SELECT PARTYID as PartyId\r\n               From \r\n             MPARTY where 1=1 \r\n              and PARTYCODE =':partycode' \r\n";
       #endregion
        #region City

        public const string GET_CITY_BASED_NAME = "SELECT CITYCODE as CityCode\r\n               From \r\n             MCITY where 1=1 \r\n              and CITYNAME =':cityname' \r\n";
        #endregion
        #region State

        public const string GET_STATE_BASED_CODE = "SELECT GSTSTATECODE as GSTStateCode\r\n               From \r\n             MSTATE where 1=1 \r\n              and STATECODE =':statecode' \r\n";
        #endregion
        #region Country

        /// <summary>
        /// Despite its name, this lookup matches on COUNTRYNAME and returns COUNTRYCODE.
        /// </summary>
        public const string GET_COUNTRY_BASED_CODE = "SELECT COUNTRYCODE as CountryCode\r\n               From \r\n             MCOUNTRY where 1=1 \r\n              and COUNTRYNAME =':countryname' \r\n";
        #endregion
        #region Header Temptable

        /// <summary>
        /// A # prefix makes a local temporary table that SQL Server keeps only for the session that
        /// created it, so the create, insert and exec statements must share one connection for the
        /// procedures to see the rows.
        /// </summary>
        public const string CREATE_HEADER_TEMP_TABLE = "CREATE TABLE #TEMP_1\r\n        (\r\n        ID INT,\r\n        OUID INT,\r\n        PERIODID INT,\r\n        DOCNUMBER VARCHAR(200),\r\n        DOCDATE DATE,\r\n        REFNO    VARCHAR(200),\r\n        REFDATE DATE,\r\n        PARTYCODE    VARCHAR(200),\r\n        PARTYNAME VARCHAR(200),\r\n        PARTYREFNO VARCHAR(200),\r\n        PARTYREFDATE DATE,\r\n        STOCKTYPE     VARCHAR(200)\r\n        )";
        #endregion
        #region Tail Temptable

        /// <summary>
        /// numeric(18,4) keeps 4 decimal places within 18 digits, so the largest QUANTITY or RATE
        /// is 99999999999999.9999, and any extra decimal places are rounded.
        /// </summary>
        public const string CREATE_TAIL_TEMP_TABLE = "create table #Temp_2\r\n        (\r\n        Id INT,\r\n        SLNO INT,\r\n        ITEMCODE VARCHAR(200),\r\n        ITEMNAME VARCHAR(200),\r\n        QUANTITY numeric(18,4), \r\n        RATE numeric(18,4), \r\n        SKUCODE VARCHAR(200),\r\n        SGST numeric(18,4),\r\n        CSGT numeric(18,4),\r\n        IGST numeric(18,4),\r\n        GSTCESS numeric(18,4)\r\n        )";
        #endregion
        #region Insert Header Data

        /// <summary>
        /// Numeric placeholders are unquoted while text and date ones are quoted, so DOCDATE,
        /// REFDATE and PARTYREFDATE arrive as strings that SQL Server must be able to convert to
        /// DATE.
        /// </summary>
        public const string INSERT_HEADER_DATA = "insert into #TEMP_1 (ID,OUID,PERIODID,DOCNUMBER,DOCDATE,REFNO,REFDATE,PARTYCODE,PARTYNAME,PARTYREFNO,PARTYREFDATE,STOCKTYPE)\r\n               values(:id,:ouid,:periodid,':docnumber',':docdate',':refno',':refdate',':partycode',':partyname',':partyrefno',':partyrefdate',':stocktype')";
        #endregion
        #region Insert Tail Data

        public const string INSERT_TAIL_DATA = "Insert into #TEMP_2(Id,SLNO,ITEMCODE,ITEMNAME,QUANTITY,RATE,SKUCODE,SGST,CSGT,IGST,GSTCESS)\r\n             values(:id,:slno,':itemcode',':itemname',:quantity,:rate,':skucode',:sgst,:csgt,:igst,:gstcess)";
        #endregion

        #region Validate Procedures

        /// <summary>
        /// The output table name is passed to the procedure as a quoted string argument.
        /// </summary>
        public const string EXECUTE_VALIDATE_PROCEDURE = "exec Z_DUMP_WONDERSOFT_SLAES_VALIDATION_CUSTOMIZED ':validationoutputtable'";
        /// <summary>
        /// Here the same placeholder is unquoted and stands where a table name goes; SQL cannot
        /// bind a table name as a parameter, so it must be replaced as text.
        /// </summary>
        public const string GET_VALIDATION_BEFORE_END_OF_TRANSACTION = "select \r\n                  VALIDATIONCODE as ValidationCode, \r\n                  VALIDATIONMESSAGE as  ValidationName,\r\n                  VALIDATIONVALUE as ValidationValue \r\n           from :validationoutputtable\r\n";

        #endregion
        #region Procedures

        public const string EXECUTE_PROCEDURE = "exec Z_DUMP_WONDERSOFT_SLAES_CUSTOMIZED ':outputtablename'";
        #endregion
        #region Header Result
        /// <summary>
        /// Reads every column of the main procedure's output table; 1=1 leaves room to append AND
        /// filters.
        /// </summary>
        public const string GET_DATA_FROM_TABLE = "select * from  :outputtablename WHERE 1=1";
              #endregion
              /// <summary>
              /// Uses the same unquoted table-name placeholder as the reads, so it drops whichever
              /// table name is substituted.
              /// </summary>
              public  const string DROP_DUMP_TABLE = "DROP TABLE  :outputtablename";
              public  const string DROP_VALIDATION_DUMP_TABLE = "DROP TABLE  :validationoutputtable";
    }
}
