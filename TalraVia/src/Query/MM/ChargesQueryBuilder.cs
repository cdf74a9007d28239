/*
 * Supplies SQL text for loading one charge, loading its detail lines in SLNO order, and rewriting
 * those SLNO values. Parameters carry a leading colon, and every read query filters on :chargeid.
 * The store-and-tariff detail query swaps in per-OU accounts: two OUTER APPLY lookups on
 * MCHARGEDETAILou match :ouid, :storeid and :tariffid (FORACCOUNTTYPE 0 for party, 1 for contra),
 * and ISNULL keeps the detail's own account when nothing matches. Renumbering fills a temporary
 * table with (CHARGEDETAILID, slno) pairs through an INSERT_CHARGE variant, and the matching
 * FINAL_UPDATE_CHARGE variant then copies them onto MCHARGEDETAIL.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds only constants and no state. Both detail queries inner-join, by comma, every reference
    /// except the input data field, so a detail row appears only if its charge, element, formula,
    /// four accounts, two criteria configs, depends-on element and formula, and min and max addon
    /// fields all exist. InputDataFieldId is left-joined to both MFORMULA and MADDONFIELDS, and
    /// INPUTDATAFIELDTYPE = 'Formula' picks which name to show. GET_CHARGE_SQL likewise returns
    /// nothing when REVERSEFORMULAID has no MFORMULA row. Whatever replaces :replacefield1 and
    /// :replacefield2 must yield ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME and BILLALLOCATIONTYPE, and
    /// each extra matching override row repeats the detail row.
    /// </summary>
    public class ChargesQueryBuilder
    {
        /// <summary>
        /// Query to Get a Charge
        /// Argument Field: Int32 ChargeId
        /// </summary>
        public const string GET_CHARGE_SQL = @"SELECT charge.CHARGEID         AS ChargeId,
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

        /// <summary>
        /// Query to Get Charge Details by charge Id
        /// Argument Field: Int32 ChargeId
        /// </summary>
        public const string GET_CHARGEDETAILS_SQL = @"SELECT chargedetail.CHARGEID                    AS ChargeId,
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
        /// <summary>
        /// Query to Get Charge Details by charge Id
        /// Argument Field: Int32 ChargeId
        /// </summary>
        public const string GET_CHARGEDETAILS_SQL_WITH_STOREID_TARIFFID = @"SELECT chargedetail.CHARGEID                    AS ChargeId,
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

        /// <summary>
        /// Creates an empty SQL Server local temp table #temp with the same column types as
        /// MCHARGEDETAIL's CHARGEDETAILID and slno. SELECT ... INTO builds the table from the
        /// query's shape, and WHERE 1&lt;&gt;1 is never true, so no rows are copied. It must run
        /// before INSERT_CHARGE and FINAL_UPDATE_CHARGE on the same connection, because a # table
        /// is visible only to the session that made it and is dropped when that session ends.
        /// Running it a second time in the same session fails because #temp already exists.
        /// </summary>
        public const string TEMP_CHARGE = @"select 
            CHARGEDETAILID,slno
            into #temp
            from 
            MCHARGEDETAIL
            where 1<>1
";

        /// <summary>
        /// Adds one (CHARGEDETAILID, slno) pair to #temp and is run once per detail line being
        /// renumbered. VALUES is positional, so the order must match the columns TEMP_CHARGE
        /// created: the detail id first, the new number second. A detail id inserted twice leaves
        /// two rows for the same id, and the later UPDATE ... FROM then applies only one of them,
        /// with no fixed rule for which.
        /// </summary>
        public const string INSERT_CHARGE = @"insert into #temp values (:chargedetailid,:slno)";
        /// <summary>
        /// Oracle form of the insert. It targets a table named TEMP_CHARGEDETAIL, which TEMP_CHARGE
        /// does not create, so that table has to exist already with CHARGEDETAILID and SLNO as its
        /// first two columns. FINAL_UPDATE_CHARGE_ORACLE reads from the same table, so both
        /// statements must agree on its name.
        /// </summary>
        public const string INSERT_CHARGE_ORACLE = @"insert into TEMP_CHARGEDETAIL values (:chargedetailid,:slno)";
        /// <summary>
        /// PostgreSQL form of the insert. It writes to a table named temp, which must already exist
        /// and be reachable by that unqualified name, with the detail id and the serial number as
        /// its first two columns. FINAL_UPDATE_CHARGE_POSTGRE reads the same table.
        /// </summary>
        public const string INSERT_CHARGE_POSTGRE = @"insert into temp values (:chargedetailid,:slno)";

        /// <summary>
        /// SQL Server UPDATE ... FROM that joins MCHARGEDETAIL to #temp on CHARGEDETAILID and
        /// copies each new slno across. Rows with no #temp entry are not touched, so only the
        /// details inserted earlier change. For example, if #temp holds (41, 1) and (37, 2), detail
        /// 41 gets SLNO 1 and detail 37 gets SLNO 2, and every other detail keeps its value. The
        /// statement does not filter by CHARGEID; the contents of #temp alone decide its scope.
        /// </summary>
        public const string FINAL_UPDATE_CHARGE = @"update 
            MCHARGEDETAIL
            set
            SLNO=#temp.slno
            from
            #temp
            where  
            MCHARGEDETAIL.CHARGEDETAILID=#temp.CHARGEDETAILID
";

        /// <summary>
        /// Each row gets its SLNO from a correlated subquery on TEMP_CHARGEDETAIL. The WHERE EXISTS
        /// is needed: without it, every MCHARGEDETAIL row lacking a temp entry would be set to
        /// NULL, because the subquery returns no row for it. The subquery must return at most one
        /// row. If a CHARGEDETAILID appears twice in TEMP_CHARGEDETAIL, Oracle raises a single-row
        /// subquery error and the whole statement fails.
        /// </summary>
        public const string FINAL_UPDATE_CHARGE_ORACLE = @"update MCHARGEDETAIL a
            set a.SLNO= (select b.SLNO from TEMP_CHARGEDETAIL b where b.CHARGEDETAILID = a.CHARGEDETAILID)
            where exists
            (
            select* from TEMP_CHARGEDETAIL b
            where b.CHARGEDETAILID = a.CHARGEDETAILID
            )
";

        /// <summary>
        /// PostgreSQL UPDATE ... FROM with the same join as the SQL Server form, reading the table
        /// temp. Details with no temp row keep their SLNO. The SET target SLNO has no table prefix,
        /// as PostgreSQL requires, while the source column is qualified with temp. Like the other
        /// variants, it is bounded only by what the temp table holds and not by a charge id.
        /// </summary>
        public const string FINAL_UPDATE_CHARGE_POSTGRE = @"update 
            MCHARGEDETAIL
            set
            SLNO=temp.slno
            from
            temp
            where  
            MCHARGEDETAIL.CHARGEDETAILID=temp.CHARGEDETAILID
";

        /// <summary>
        /// Compacts one charge's SLNO values into 1..n. The derived table numbers that charge's
        /// details by their current slno with ROW_NUMBER, and the outer update writes each number
        /// back by CHARGEDETAILID. For example, slno values 3, 7 and 10 become 1, 2 and 3, and
        /// their order is kept. Details that share an slno still get distinct numbers, but the
        /// ORDER BY does not fix which of them comes first. The where 1=1 has no effect on the
        /// result.
        /// </summary>
        public const string SL_NO_UPDATE_IN_CHARGE_DETAIL_AFTER_COMMIT_SQL = @" update
            MCHARGEDETAIL
            set
            SLNO = b.SLNO

            from
            (select CHARGEDETAILID, ROW_NUMBER() over(order by slno asc) SLNO from MCHARGEDETAIL where CHARGEID=:chargeid) b
            where 1=1
            and
             MCHARGEDETAIL.CHARGEDETAILID=b.CHARGEDETAILID
";

        /// <summary>
        /// Oracle form of the same renumbering, written as a MERGE. The USING subquery numbers the
        /// details of :chargeid by slno, ON pairs each one with its MCHARGEDETAIL row, and WHEN
        /// MATCHED writes the new number. There is no WHEN NOT MATCHED branch, and every source row
        /// comes from MCHARGEDETAIL, so each one matches and nothing is inserted. Joining on
        /// CHARGEDETAILID matters, because Oracle rejects a MERGE that updates a column referenced
        /// in its ON clause, so SLNO could not serve as the key.
        /// </summary>
        public const string SL_NO_UPDATE_IN_CHARGE_DETAIL_AFTER_COMMIT_ORACLE = @" merge into 
            MCHARGEDETAIL a
             using            
           
            (select CHARGEDETAILID, ROW_NUMBER() over(order by slno asc) SLNO from MCHARGEDETAIL where CHARGEID=:chargeid) b on (a.CHARGEDETAILID=b.CHARGEDETAILID)
            when matched then
            update   set a.SLNO = b.SLNO
";

    }
}
