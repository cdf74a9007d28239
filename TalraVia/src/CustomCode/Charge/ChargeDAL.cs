/*
 * Builds and runs the SQL for charge master data. One method returns, as text, a delete statement
 * for a charge's detail rows. Three read methods load a charge header with its reverse formula,
 * its detail lines, or its detail lines with party and contra accounts taken from per-OU, store
 * and tariff overrides. Each read method follows the same path: pick a connection (a new
 * GenericNhibernateLazyLoadingFrameDAL or one the caller passes in), fill the named markers in the
 * SQL text through CommonFunctionFrameDAL.ChangedByNamedParam, run the typed select, and close the
 * connection only when it opened it. Callers that pass one connection object to several calls
 * share it and must close it themselves.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode;
using TalraVia.CustomCode.Charge;
using TalraVia.DTO.Charge;


namespace TalraVia.CustomCode.Charge
{
    /// <summary>
    /// Implements IChargeDAL with no fields, so every call builds its own helper objects. Between
    /// calls nothing is shared except a connection the caller chooses to pass in.
    /// </summary>
    public class ChargeDAL : IChargeDAL
    {

        /// <summary>
        /// Returns the delete statement as text and does not run it; the caller must execute it.
        /// For ChargeId 42 the result is Delete From MCHARGEDETAIL where 1=1 and CHARGEID='42'.
        /// </summary>
        public string DeleteChargeDetail(int ChargeId)
        {
            try
            {
                // The 1=1 term lets each filter start with "and". The id goes into the text as a
                // quoted literal, not through ChangedByNamedParam as in the read methods.
                return "Delete From MCHARGEDETAIL where 1=1"
                                          + " and CHARGEID='" + ChargeId.ToString() + "'";
            }
            catch (Exception EXP1)
            {
                throw EXP1;
            }


        }





        /// <summary>
        /// Loads the charge header for ChargeId with the code, name and expression of its reverse
        /// formula. A null SameGenericLazy means the method opens and closes its own connection. A
        /// non-null one is used as given and left open for the caller.
        /// </summary>
        public List<ChargeDTO> GetChargeSQL(int ChargeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null)
        {
            // Declared outside the try so that the catch can close whichever connection was
            // picked, and can see null when the failure came before one was assigned.
            IGenericLazyLoadingFrameDAL GenericLazy = null;


            // Helper that fills the named markers in the SQL text. A new one is made on every
            // call.
            ICommonFunctionFrameDAL commFun = new CommonFunctionFrameDAL();
            try
            {

                string SQLCommand = "";

                // Ownership is decided here and tested again after the query, so the close at the
                // end only happens for a connection this method opened.
                if (SameGenericLazy == null)
                {
                    // Opens a connection for the user in LoginDTO. All three read methods pass the
                    // same two flags.
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                }
                else
                {
                    // A caller-supplied connection lets this read run together with the caller's
                    // other work on that connection.
                    GenericLazy = SameGenericLazy;

                }

                // MCHARGE and MFORMULA are joined in the WHERE clause, which is an inner join. A
                // charge whose REVERSEFORMULAID matches no MFORMULA row therefore yields no row at
                // all, rather than a row with empty formula columns.
                SQLCommand = @"SELECT charge.CHARGEID         AS ChargeId,
                charge.VERSION          AS ChargeVersion,
                charge.CHARGECODE       AS ChargeCode,
                charge.CHARGENAME       AS ChargeName,
                charge.CHARGETYPE       AS ChargeType,
                charge.SORTORDER        AS ChargeSortOrder,
                charge.STATUS           AS ChargeStatus,
                charge.CREATEDBYID      AS ChargeCreatedById,
                charge.CREATEDON        AS ChargeCreatedOn,
                charge.MODIFIEDBYID     AS ChargeModifiedById,
                charge.MODIFIEDON       AS ChargeModifiedOn,       
                charge.REVERSEFORMULAID AS ReverseFormulaId,
                reverseformula.FORMULACODE AS ReverseFormulaCode,
                reverseformula.FORMULANAME AS ReverseFormulaName,
                reverseformula.EXPRESSION  AS ReverseFormulaExpression
                FROM   MCHARGE charge,MFORMULA reverseformula
                WHERE  
                reverseformula.FORMULAID=charge.REVERSEFORMULAID
                AND charge.CHARGEID = :chargeid 
";

                // Fills the :chargeid marker from ChargeId. The name in the array is the marker
                // without its colon, and the two must match.
                SQLCommand = commFun.ChangedByNamedParam(SQLCommand, new string[] { "chargeid" }, new object[] { ChargeId });


                // Runs the finished text on the chosen connection and reads each result row into a
                // ChargeDTO.
                List<ChargeDTO> ChargeDTOList = GenericLazy.ExceuteSelectQuery<ChargeDTO>(SQLCommand, LoginDTO);



                // Only the connection created above is closed here. A caller-supplied one stays
                // open so the caller can keep using it.
                if (SameGenericLazy == null)
                {
                    GenericLazy.CloseConnection();
                }


                return ChargeDTOList;
            }
            catch (Exception EXP1)
            {
                // On any failure the connection is closed, even one that came from the caller. A
                // caller sharing a connection should therefore not reuse it after this method
                // throws. The null check covers failures before a connection was assigned, such as
                // the constructor throwing.
                if (GenericLazy != null)
                {
                    GenericLazy.CloseConnection();
                }
                // The exception goes back to the caller after the close; the method returns
                // nothing in this case.
                throw EXP1;
            }
            finally
            {
                // Runs after both the return and the rethrow. It only drops the local references
                // and does not affect the returned list.
                GenericLazy = null;
                commFun = null;
            }
        }


        /// <summary>
        /// Loads every detail line of ChargeId, in SLNO order, with the codes and names of the rows
        /// each line refers to. Connection handling is the same as in GetChargeSQL.
        /// </summary>
        public List<ChargeDetailDTO> GetChargeDetailsSQL(int ChargeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null)
        {
            // Kept outside the try for the same reason as in GetChargeSQL: the catch must see it.
            IGenericLazyLoadingFrameDAL GenericLazy = null;


            ICommonFunctionFrameDAL commFun = new CommonFunctionFrameDAL();
            try
            {

                string SQLCommand = "";

                // Same ownership rule: a null argument means a connection is opened here and
                // closed before returning.
                if (SameGenericLazy == null)
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                }
                else
                {
                    GenericLazy = SameGenericLazy;

                }

                // Numeric and flag columns are cast to double precision. Both left joins use
                // InputDataFieldId, once against MFORMULA and once against MADDONFIELDS. The CASE
                // takes the formula name when INPUTDATAFIELDTYPE is 'Formula' and the add-on field
                // name otherwise. It gives the formula expression, as varchar(2000), only for
                // 'Formula' lines and an empty string for the rest. All other tables are
                // inner-joined in WHERE, so a line appears only when its charge, element, formula,
                // four accounts, two criteria configs, depends-on element with its formula, and
                // both minimum and maximum fields all exist.
                SQLCommand = @"SELECT chargedetail.CHARGEID                    AS ChargeId,
                charge.CHARGECODE					    AS ChargeCode,
                charge.CHARGENAME						AS ChargeName,
                chargedetail.CHARGEDETAILID              AS ChargeDetailId,       
                chargedetail.SLNO                        AS ChargeDetailSlNo,
                chargedetail.SECTION                     AS ChargeDetailSection,
                CAST(chargedetail.OPERATIONTYPE AS DOUBLE PRECISION)               AS ChargeDetailOperationType,
                chargedetail.CHARGENATURE                AS ChargeDetailChargeNature,
                CAST(chargedetail.INCLUDEINCOST AS DOUBLE PRECISION)               AS ChargeDetailIncludeInCost,
                CAST(chargedetail.INCLUDEINREALISATION AS DOUBLE PRECISION)        AS ChargeDetailIncludeInRealisation,
                chargedetail.INPUTVALUETYPE              AS ChargeDetailInputValueType,
                chargedetail.INPUTTYPE                   AS ChargeDetailInputType,
                CAST(chargedetail.DEFAULTINPUTVALUE AS DOUBLE PRECISION)           AS ChargeDetailDefaultInputValue,
                CAST(chargedetail.DEFAULTMINIMUMVALUE AS DOUBLE PRECISION)         AS ChargeDetailDefaultMinimumValue,
                CAST(chargedetail.DEFAULTMAXIMUMVALUE AS DOUBLE PRECISION)         AS ChargeDetailDefaultMaximumValue,
                chargedetail.LOADVALIDATIONTYPE          AS ChargeDetailLoadValidationType,
                chargedetail.TOLERANCETYPE               AS ChargeDetailToleranceType,
                CAST(chargedetail.TOLERANCEPLUSVALUE AS DOUBLE PRECISION)          AS ChargeDetailTolerancePlusValue,
                CAST(chargedetail.TOLERANCEMINUSVALUE AS DOUBLE PRECISION)         AS ChargeDetailToleranceMinusValue,
                chargedetail.PARTYACCOUNTTYPE            AS ChargeDetailPartyAccountType,
                chargedetail.PARTYLINKTYPE               AS ChargeDetailPartyLinkType,
                chargedetail.CONTRAACCOUNTTYPE           AS ChargeDetailContraAccountType,
                chargedetail.PARTYACCOUNTMERGE           AS ChargeDetailPartyAccountMerge,
                chargedetail.CONTRAACCOUNTMERGE          AS ChargeDetailContraAccountMerge,
                chargedetail.INPUTDATAFIELDID            AS InputDataFieldId,
                chargedetail.INPUTDATAFIELDTYPE          AS ChargeDetailInputDataFieldType,
                CASE WHEN chargedetail.INPUTDATAFIELDTYPE='Formula' then 
                inf.FORMULANAME else adf.FIELDNAME end as InputDataFieldFieldName,
                CASE WHEN chargedetail.INPUTDATAFIELDTYPE='Formula' then 
                cast (inf.EXPRESSION as varchar(2000)) else '' end as AddonFormulaExpression,
                chargedetail.MINIMUMDATAFIELDTYPE        AS ChargeDetailMinimumDataFieldType,
                chargedetail.MAXIMUMDATAFIELDTYPE        AS ChargeDetailMaximumDataFieldType,
                chargedetail.PRINTREQUIRED               AS ChargeDetailPrintRequired,       
                chargedetail.CHARGEELEMENTID             AS ChargeElementId,
                chargeelement.CHARGEELEMENTCODE		    AS ChargeElementCode,
                chargeelement.CHARGEELEMENTNAME			AS ChargeElementName,
                chargedetail.FORMULAID                   AS FormulaId,
                formula.FORMULACODE						AS FormulaCode,
                formula.FORMULANAME						AS FormulaName,
                formula.EXPRESSION						as FormulaExpression,
                formula.PRINTINGNAME						AS FormulaPrintingName,
                chargedetail.PARTYACCOUNTID              AS PartyAccountId,
                partyaccount.ACCOUNTCODE				    AS PartyAccountCode,
                partyaccount.ACCOUNTNAME					AS PartyAccountName,
                partyaccount.BILLALLOCATIONTYPE			as PartyAccountBillAllocationType,
                chargedetail.PARTYSUBACCOUNTID           AS PartySubAccountId,
                partysubaccount.ACCOUNTCODE				AS PartySubAccountCode,
                partysubaccount.ACCOUNTNAME				AS PartySubAccountName,
                chargedetail.CONTRAACCOUNTID             AS ContraAccountId,
                contraaccoount.ACCOUNTCODE				AS ContraAccountCode,
                contraaccoount.ACCOUNTNAME				AS ContraAccountName,
                contraaccoount.BILLALLOCATIONTYPE		as ContraAccountBillAllocationType,
                chargedetail.CONTRASUBACCOUNTID          AS ContraSubAccountId,
                contrasubaccount.ACCOUNTCODE				AS ContraSubAccountCode,
                contrasubaccount.ACCOUNTNAME				AS ContraSubAccountName,
                chargedetail.PARTYACCOUNTCRITERIACONFIG  AS PartyAccountCriteriaConfigId,
                partyaccountcriteria.CRITERIACONFIGNAME  AS PartyAccountCriteriaConfigName,       
                chargedetail.CONTRAACCOUNTCRITERIACONFIG AS ContraAccountCriteriaConfigId,       
                contraaccountcriteria.CRITERIACONFIGNAME AS ContraAccountCriteriaConfigName,
                chargedetail.DEPENDSONCHARGEELEMENT      AS DependsOnChargeElementId,
                dependsonchargeelement.CHARGEELEMENTCODE AS DependsOnChargeElementCode,
                dependsonchargeelement.CHARGEELEMENTNAME AS DependsOnChargeElementName,
                dependsonchargeelement.FORMULAID			AS DependsOnChargeElementFormulaId,
                dependsonformula.FORMULANAME				AS DependsOnChargeElementFormulaName,
                dependsonformula.EXPRESSION				AS DependsOnChargeElementFormulaExpression,
                chargedetail.MINIMUMDATAFIELDID          AS MinimumDataFieldId,
                minimumdatafield.FIELDNAME               AS MinimumDataFieldFieldName,
                chargedetail.MAXIMUMDATAFIELDID          AS MaximumDataFieldId,
                maximumdatafield.FIELDNAME			    AS MaximumDataFieldFieldName
                FROM   MCHARGEDETAIL chargedetail 
                left outer join mformula inf on (inf.formulaid=chargedetail.InputDataFieldId) 
                LEFT outer join MADDONFIELDS adf on (adf.ADDONFIELDID=chargedetail.InputDataFieldId),
                MCHARGE charge,MCHARGEELEMENT chargeelement,MFORMULA formula,
                MACCOUNT partyaccount,MACCOUNT partysubaccount,MACCOUNT contraaccoount,MACCOUNT contrasubaccount,
                TCRITERIACONFIG partyaccountcriteria,TCRITERIACONFIG contraaccountcriteria,MCHARGEELEMENT dependsonchargeelement,
                MADDONFIELDS minimumdatafield,MADDONFIELDS maximumdatafield,MFORMULA dependsonformula
                WHERE  
                charge.CHARGEID=chargedetail.CHARGEID
                AND chargeelement.CHARGEELEMENTID=chargedetail.CHARGEELEMENTID
                AND formula.FORMULAID=chargedetail.FORMULAID
                AND partyaccount.ACCOUNTID=chargedetail.PARTYACCOUNTID
                AND partysubaccount.ACCOUNTID=chargedetail.PARTYSUBACCOUNTID
                AND contraaccoount.ACCOUNTID=chargedetail.CONTRAACCOUNTID
                AND contrasubaccount.ACCOUNTID=chargedetail.CONTRASUBACCOUNTID
                AND partyaccountcriteria.CRITERIACONFIGID=chargedetail.PARTYACCOUNTCRITERIACONFIG
                AND contraaccountcriteria.CRITERIACONFIGID=chargedetail.CONTRAACCOUNTCRITERIACONFIG
                AND dependsonchargeelement.CHARGEELEMENTID=chargedetail.DEPENDSONCHARGEELEMENT
                AND dependsonformula.FORMULAID=dependsonchargeelement.FORMULAID
                AND minimumdatafield.ADDONFIELDID=chargedetail.MINIMUMDATAFIELDID
                AND maximumdatafield.ADDONFIELDID=chargedetail.MAXIMUMDATAFIELDID
                AND chargedetail.CHARGEID = :chargeid 
                ORDER BY chargedetail.SLNO
";

                // The query has a single marker, :chargeid, filled the same way as in
                // GetChargeSQL.
                SQLCommand = commFun.ChangedByNamedParam(SQLCommand, new string[] { "chargeid" }, new object[] { ChargeId });


                // Each result row becomes one ChargeDetailDTO, in the SLNO order set by the query.
                List<ChargeDetailDTO> ChargeDetailDTOList = GenericLazy.ExceuteSelectQuery<ChargeDetailDTO>(SQLCommand, LoginDTO);



                // A caller-supplied connection is left open here, as in GetChargeSQL.
                if (SameGenericLazy == null)
                {
                    GenericLazy.CloseConnection();
                }


                return ChargeDetailDTOList;
            }
            catch (Exception EXP1)
            {
                // A failure closes the connection whichever side supplied it, and the exception is
                // then rethrown.
                if (GenericLazy != null)
                {
                    GenericLazy.CloseConnection();
                }
                throw EXP1;
            }
            finally
            {
                // Only clears local references after return or rethrow.
                GenericLazy = null;
                commFun = null;
            }
        }




        /// <summary>
        /// Works like GetChargeDetailsSQL, but each line's party and contra account may be replaced
        /// by an MCHARGEDETAILou row for the user's working OU, the given StoreId and the given
        /// TariffId. The OU is not a parameter; it comes from LoginDTO.WorkOUId. The line's own
        /// party and contra accounts are still inner-joined, so a line is returned only when those
        /// default accounts exist, even if an override replaces them.
        /// </summary>
        public List<ChargeDetailDTO> GetChargeDetailsSQLWithStoreAndTarrif(int ChargeId,int StoreId,int TariffId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            ICommonFunctionFrameDAL commFun = new CommonFunctionFrameDAL();
            // These hold the column lists for the two outer apply subqueries. Their text depends
            // on the database type checked below.
            string replacefield1 = "";
            string replacefield2 = "";


            try
            {
                string SQLCommand = "";

                // Connection choice and ownership follow the same rule as the other read methods.
                if (SameGenericLazy == null)
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                }
                else
                {
                    GenericLazy = SameGenericLazy;

                }

                // For MSSQL the lists begin with top(1), so each subquery gives at most one
                // override row per detail line. Other database types get the same lists without
                // that row limit.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                     replacefield1 = "top(1) partychargedetailou.ACCOUNTID,acc.ACCOUNTCODE,acc.ACCOUNTNAME,acc.BILLALLOCATIONTYPE";
                     replacefield2 = "top(1) contrachargedetailou.ACCOUNTID,acc.ACCOUNTCODE,acc.ACCOUNTNAME,acc.BILLALLOCATIONTYPE";

                }
                else
                {
                   // Same columns as the MSSQL branch without top(1); the party list reads from
                   // the partychargedetailou alias and the contra list from contrachargedetailou.
                   replacefield1 = "partychargedetailou.ACCOUNTID,acc.ACCOUNTCODE,acc.ACCOUNTNAME,acc.BILLALLOCATIONTYPE";
                    replacefield2 = "contrachargedetailou.ACCOUNTID,acc.ACCOUNTCODE,acc.ACCOUNTNAME,acc.BILLALLOCATIONTYPE";

                }




                // Each outer apply runs its subquery once per detail line. Because it is an outer
                // apply, the line is kept when the subquery finds nothing, and the subquery's
                // columns are then null. ISNULL falls back to the line's own account. If no
                // MCHARGEDETAILou row with FORACCOUNTTYPE 0 matches the OU, store and tariff,
                // PartyAccountId is chargedetail.PARTYACCOUNTID. If one matches with ACCOUNTID 7,
                // PartyAccountId is 7, and the code, name and bill allocation type come from
                // account 7. The contra side works the same way with FORACCOUNTTYPE 1.
                // Sub-accounts are never overridden.
                SQLCommand = @"SELECT chargedetail.CHARGEID                    AS ChargeId,
                 charge.CHARGECODE AS ChargeCode,
                charge.CHARGENAME AS ChargeName,
                chargedetail.CHARGEDETAILID AS ChargeDetailId,
                chargedetail.SLNO AS ChargeDetailSlNo,
                chargedetail.SECTION AS ChargeDetailSection,
                CAST(chargedetail.OPERATIONTYPE AS DOUBLE PRECISION)               AS ChargeDetailOperationType,
                chargedetail.CHARGENATURE AS ChargeDetailChargeNature,
                CAST(chargedetail.INCLUDEINCOST AS DOUBLE PRECISION)               AS ChargeDetailIncludeInCost,
                CAST(chargedetail.INCLUDEINREALISATION AS DOUBLE PRECISION)        AS ChargeDetailIncludeInRealisation,
                chargedetail.INPUTVALUETYPE AS ChargeDetailInputValueType,
                chargedetail.INPUTTYPE AS ChargeDetailInputType,
                CAST(chargedetail.DEFAULTINPUTVALUE AS DOUBLE PRECISION)           AS ChargeDetailDefaultInputValue,
                CAST(chargedetail.DEFAULTMINIMUMVALUE AS DOUBLE PRECISION)         AS ChargeDetailDefaultMinimumValue,
                CAST(chargedetail.DEFAULTMAXIMUMVALUE AS DOUBLE PRECISION)         AS ChargeDetailDefaultMaximumValue,
                chargedetail.LOADVALIDATIONTYPE AS ChargeDetailLoadValidationType,
                chargedetail.TOLERANCETYPE AS ChargeDetailToleranceType,
                CAST(chargedetail.TOLERANCEPLUSVALUE AS DOUBLE PRECISION)          AS ChargeDetailTolerancePlusValue,
                CAST(chargedetail.TOLERANCEMINUSVALUE AS DOUBLE PRECISION)         AS ChargeDetailToleranceMinusValue,
                chargedetail.PARTYACCOUNTTYPE AS ChargeDetailPartyAccountType,
                chargedetail.PARTYLINKTYPE AS ChargeDetailPartyLinkType,
                chargedetail.CONTRAACCOUNTTYPE AS ChargeDetailContraAccountType,
                chargedetail.PARTYACCOUNTMERGE AS ChargeDetailPartyAccountMerge,
                chargedetail.CONTRAACCOUNTMERGE AS ChargeDetailContraAccountMerge,
                chargedetail.INPUTDATAFIELDID AS InputDataFieldId,
                chargedetail.INPUTDATAFIELDTYPE AS ChargeDetailInputDataFieldType,
                CASE WHEN chargedetail.INPUTDATAFIELDTYPE='Formula' then
                inf.FORMULANAME else adf.FIELDNAME end as InputDataFieldFieldName,
                CASE WHEN chargedetail.INPUTDATAFIELDTYPE= 'Formula' then
                cast (inf.EXPRESSION as varchar(2000)) else '' end as AddonFormulaExpression,
                chargedetail.MINIMUMDATAFIELDTYPE AS ChargeDetailMinimumDataFieldType,
                chargedetail.MAXIMUMDATAFIELDTYPE AS ChargeDetailMaximumDataFieldType,
                chargedetail.PRINTREQUIRED AS ChargeDetailPrintRequired,      
                chargedetail.CHARGEELEMENTID AS ChargeElementId,
                chargeelement.CHARGEELEMENTCODE AS ChargeElementCode,
                chargeelement.CHARGEELEMENTNAME AS ChargeElementName,
                chargedetail.FORMULAID AS FormulaId,
                formula.FORMULACODE AS FormulaCode,
                formula.FORMULANAME AS FormulaName,
                formula.EXPRESSION as FormulaExpression,
                formula.PRINTINGNAME AS FormulaPrintingName,

                --Changed
                --chargedetail.PARTYACCOUNTID AS PartyAccountId,
                ISNULL(partychargedetailou.ACCOUNTID, chargedetail.PARTYACCOUNTID) AS PartyAccountId,

                ISNULL(partychargedetailou.ACCOUNTCODE, partyaccount.ACCOUNTCODE) AS PartyAccountCode,
                ISNULL(partychargedetailou.ACCOUNTNAME,partyaccount.ACCOUNTNAME) AS PartyAccountName,
                ISNULL(partychargedetailou.BILLALLOCATIONTYPE,partyaccount.BILLALLOCATIONTYPE) as PartyAccountBillAllocationType,


                chargedetail.PARTYSUBACCOUNTID AS PartySubAccountId,
                partysubaccount.ACCOUNTCODE AS PartySubAccountCode,
                partysubaccount.ACCOUNTNAME AS PartySubAccountName,

                 --Changed
                 --chargedetail.CONTRAACCOUNTID AS ContraAccountId,
                 ISNULL(contrachargedetailou.ACCOUNTID, chargedetail.CONTRAACCOUNTID) AS ContraAccountId,

                ISNULL(contrachargedetailou.ACCOUNTCODE,contraaccoount.ACCOUNTCODE) AS ContraAccountCode,
                ISNULL(contrachargedetailou.ACCOUNTNAME,contraaccoount.ACCOUNTNAME) AS ContraAccountName,
                ISNULL(contrachargedetailou.BILLALLOCATIONTYPE,contraaccoount.BILLALLOCATIONTYPE) as ContraAccountBillAllocationType,

                chargedetail.CONTRASUBACCOUNTID AS ContraSubAccountId,
                contrasubaccount.ACCOUNTCODE AS ContraSubAccountCode,
                contrasubaccount.ACCOUNTNAME AS ContraSubAccountName,
                chargedetail.PARTYACCOUNTCRITERIACONFIG AS PartyAccountCriteriaConfigId,
                partyaccountcriteria.CRITERIACONFIGNAME AS PartyAccountCriteriaConfigName,      
                chargedetail.CONTRAACCOUNTCRITERIACONFIG AS ContraAccountCriteriaConfigId,      
                contraaccountcriteria.CRITERIACONFIGNAME AS ContraAccountCriteriaConfigName,
                chargedetail.DEPENDSONCHARGEELEMENT AS DependsOnChargeElementId,
                dependsonchargeelement.CHARGEELEMENTCODE AS DependsOnChargeElementCode,
                dependsonchargeelement.CHARGEELEMENTNAME AS DependsOnChargeElementName,
                dependsonchargeelement.FORMULAID AS DependsOnChargeElementFormulaId,
                dependsonformula.FORMULANAME AS DependsOnChargeElementFormulaName,
                dependsonformula.EXPRESSION AS DependsOnChargeElementFormulaExpression,
                chargedetail.MINIMUMDATAFIELDID AS MinimumDataFieldId,
                minimumdatafield.FIELDNAME AS MinimumDataFieldFieldName,
                chargedetail.MAXIMUMDATAFIELDID AS MaximumDataFieldId,
                maximumdatafield.FIELDNAME AS MaximumDataFieldFieldName
                FROM 
                MCHARGEDETAIL chargedetail              
          -- added
             -- added
                outer apply
                   (
                Select :replacefield1  from MCHARGEDETAILou partychargedetailou,maccount acc
                where 1=1
                and partychargedetailou.FORACCOUNTTYPE=0
                and partychargedetailou.Accountid=acc.accountid
                and chargedetail.CHARGEDETAILID = partychargedetailou.chargedetailid
                and partychargedetailou.ouid    =:ouid   
                and partychargedetailou.storeid =:storeid
                and partychargedetailou.Tariffid =:tariffid 
                  )  partychargedetailou
          -- added
          -- added
                outer apply
                   (
                Select :replacefield2  from MCHARGEDETAILou contrachargedetailou,maccount acc
                where 1=1
               and contrachargedetailou.FORACCOUNTTYPE=1
               and contrachargedetailou.Accountid=acc.accountid
                and chargedetail.CHARGEDETAILID = contrachargedetailou.chargedetailid
                and contrachargedetailou.ouid    =:ouid
                and contrachargedetailou.storeid = :storeid
                and contrachargedetailou.Tariffid =:tariffid 
                  )  contrachargedetailou


                left outer join mformula inf on(inf.formulaid= chargedetail.InputDataFieldId)
                LEFT outer join MADDONFIELDS adf on(adf.ADDONFIELDID= chargedetail.InputDataFieldId),
                MCHARGE charge, MCHARGEELEMENT chargeelement,MFORMULA formula,
                MACCOUNT partyaccount,MACCOUNT partysubaccount, MACCOUNT contraaccoount,MACCOUNT contrasubaccount,
                TCRITERIACONFIG partyaccountcriteria,TCRITERIACONFIG contraaccountcriteria, MCHARGEELEMENT dependsonchargeelement,
                MADDONFIELDS minimumdatafield, MADDONFIELDS maximumdatafield,MFORMULA dependsonformula
                WHERE
                charge.CHARGEID=chargedetail.CHARGEID
                AND chargeelement.CHARGEELEMENTID= chargedetail.CHARGEELEMENTID
                AND formula.FORMULAID= chargedetail.FORMULAID

                AND partyaccount.ACCOUNTID= chargedetail.PARTYACCOUNTID
                

                AND partysubaccount.ACCOUNTID= chargedetail.PARTYSUBACCOUNTID

                and contraaccoount.ACCOUNTID= chargedetail.CONTRAACCOUNTID

                AND contrasubaccount.ACCOUNTID= chargedetail.CONTRASUBACCOUNTID

                AND partyaccountcriteria.CRITERIACONFIGID= chargedetail.PARTYACCOUNTCRITERIACONFIG
                AND contraaccountcriteria.CRITERIACONFIGID= chargedetail.CONTRAACCOUNTCRITERIACONFIG
                AND dependsonchargeelement.CHARGEELEMENTID= chargedetail.DEPENDSONCHARGEELEMENT
                AND dependsonformula.FORMULAID= dependsonchargeelement.FORMULAID
                AND minimumdatafield.ADDONFIELDID= chargedetail.MINIMUMDATAFIELDID
                AND maximumdatafield.ADDONFIELDID= chargedetail.MAXIMUMDATAFIELDID
                AND chargedetail.CHARGEID = :chargeid
                ORDER BY chargedetail.SLNO 
";
                // Names and values are paired by position: chargeid to ChargeId, ouid to WorkOUId,
                // storeid to StoreId, tariffid to TariffId, and the two replacefield names to the
                // column lists built above. Reordering one array without the other puts a value
                // under the wrong marker.
                string[] parname = new string[]{ "chargeid", "ouid",
                "storeid",
                "tariffid",
                "replacefield1",
                "replacefield2"};
                // The :ouid, :storeid and :tariffid markers are each written in both subqueries
                // but listed once here. The column lists feed the :replacefield1 and
                // :replacefield2 markers at the head of the subqueries' select lists.
                object[] parval = new object[]{ ChargeId,
                LoginDTO.WorkOUId,
                StoreId,
                TariffId,
                replacefield1,
                replacefield2};
                // The returned text replaces SQLCommand and is the text that runs next.
                SQLCommand = commFun.ChangedByNamedParam(SQLCommand, parname , parval);

                // Runs the query on the chosen connection and reads each row, overrides already
                // applied, into a ChargeDetailDTO in SLNO order.
                List<ChargeDetailDTO> ChargeDetailDTOList = GenericLazy.ExceuteSelectQuery<ChargeDetailDTO>(SQLCommand,LoginDTO);



                // Closes only a connection this method opened; a shared one stays open for the
                // caller.
                if (SameGenericLazy == null)
                {
                    GenericLazy.CloseConnection();
                }

                return ChargeDetailDTOList; 


            }
            catch (Exception EXP1)
            {
                // As in the other read methods, a failure closes even a caller's connection before
                // the exception is rethrown.
                if (GenericLazy != null)
                {
                    GenericLazy.CloseConnection();
                }
                throw EXP1;
            }
            finally
            {
                // Drops the local references once the method has returned or thrown. The list
                // already handed back is not touched.
                GenericLazy = null;
                commFun = null;
            }

        }
    }
}
