/*
 * Reads the charge rows and add-on rows stored for one document and returns them as lists of
 * MMChargesDTO or MMAddonDTO. Every method follows the same path: build a SQL select as one
 * string, add a DOCUMENTDETAILID condition, put the parameter values into the text with
 * ChangedByNamedParam, and pass the result to ExceuteSelectQuery. The charge queries join
 * TMMCHARGES to formula, charge detail, charge element, account, currency and user tables, and the
 * add-on queries join TMMADDON to MPARAMETER. Two methods work on data-access objects the caller
 * passes in, while the other three create their own and set those references to null when done.
 * The IsHead flag chooses between rows whose detail id is -1 or -2 and all other rows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Data.SqlClient;
namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        // =================================================== GetSelectedMMCharges ========================================== //
        public List<MMChargesDTO> GetSelectedMMCharges(int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO, bool IsHead = false)
        {
            // Returns the charge rows of DocumentId, limited by IsHead to either the -1/-2 detail
            // rows or every other row, never both at once. It runs on the Generic and
            // CommonFunctionFrameDAL objects the caller supplies and creates no data-access
            // objects of its own.
            try
            {
                // This empty value is overwritten at once by the select built below.
                string Query = "";

                // The FROM list uses comma joins with every link written in WHERE, so these act as
                // inner joins: a charge row comes back only if each id it refers to finds a match,
                // namely its formula, its charge detail, that detail's formula, both of the
                // detail's accounts, its depends-on charge element and that element's formula, the
                // currency, the row's own two accounts and the user. A NULL in any of these link
                // columns never equals anything, so such a row is left out. MFORMULA appears three
                // times and MACCOUNT four times because each alias joins on a different column.
                Query = " Select " +
              " A.DOCUMENTCHARGESID	as	MMChargesId," +
              " A.DOCUMENTID	as	DocumentId," +
              " A.DOCUMENTDETAILID	as	DocumentDetailId," +
              " A.SLNO	as	MMChargesSlNo," +
              " A.FORMULAID	as	FormulaId," +
              " B.FORMULACODE	as	FormulaCode," +
              " B.FORMULANAME	as	FormulaName," +
              " B.EXPRESSION	as	FormulaExpression," +
              " CAST(A.INPUTVALUE AS DOUBLE PRECISION)	as	MMChargesInputValue," +
              " A.INPUTTYPE	as	MMChargesInputType," +
              " CAST(A.CALCULATEDON	AS DOUBLE PRECISION) as	MMChargesCalculatedOn," +
              " CAST(A.CALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesCalculatedValue," +
              " CAST(A.AMOUNTPLUS	AS DOUBLE PRECISION) as	MMChargesAmountPlus," +
              " CAST(A.AMOUNTMINUS	AS DOUBLE PRECISION) as	MMChargesAmountMinus," +
              " A.CHARGEDETAILID	as	ChargeDetailId," +
              " C.FORMULAID	as	ChargeDetailFormulaId," +
              " D.FORMULACODE	as	ChargeDetailFormulaCode," +
              " D.FORMULANAME	as	ChargeDetailFormulaName," +
              " D.EXPRESSION	as	ChargeDetailFormulaExpression," +
              " D.PRINTINGNAME	as	ChargeDetailFormulaPrintingName," +
              " C.CHARGENATURE	as	ChargeDetailChargeNature," +
              " C.OPERATIONTYPE	as	ChargeDetailOperationType," +
              " C.PARTYACCOUNTTYPE	as	ChargeDetailPartyAccountType," +
              " C.PARTYLINKTYPE	as	ChargeDetailPartyLinkType," +
              " C.PARTYACCOUNTID	as	ChargeDetailPartyAccountId," +
              " E.ACCOUNTCODE	as	ChargeDetailPartyAccountCode," +
              " E.ACCOUNTNAME	as	ChargeDetailPartyAccountName," +
              " E.BILLALLOCATIONTYPE	as	ChargeDetailPartyAccountBillAllocationType," +
              " C.CONTRAACCOUNTTYPE	as	ChargeDetailContraAccountType," +
              " C.CONTRAACCOUNTID	as	ChargeDetailContraAccountId," +
              " F.ACCOUNTCODE	as	ChargeDetailContraAccountCode," +
              " F.ACCOUNTNAME	as	ChargeDetailContraAccountName," +
              " F.BILLALLOCATIONTYPE	as	ChargeDetailContraAccountBillAllocationType," +
              " C.INPUTTYPE 	as	ChargeDetailInputType," +
              " CAST(C.DEFAULTMINIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMinimumValue," +
              " CAST(C.DEFAULTMAXIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMaximumValue," +
              " CAST(C.INCLUDEINCOST	AS DOUBLE PRECISION) as	ChargeDetailIncludeInCost," +
              " C.INCLUDEINREALISATION	as	ChargeDetailIncludeInRealisation," +
              " C.DEPENDSONCHARGEELEMENT	as	ChargeDetailDependsOnChargeElementId," +
              " G.CHARGEELEMENTCODE	as	ChargeDetailDependsOnChargeElementCode," +
              " G.CHARGEELEMENTNAME	as	ChargeDetailDependsOnChargeElementName," +
              " G.FORMULAID	as	ChargeDetailDependsOnChargeElementFormulaId," +
              " H.FormulaName	as	ChargeDetailDependsOnChargeElementFormulaName," +
              " H.EXPRESSION	as	ChargeDetailDependsOnChargeElementFormulaExpression," +
              " CAST(A.FCCALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesFCCalculatedValue," +
              " A.CURRENCYID	as	CurrencyId," +
              " I.CURRENCYCODE	as	CurrencyCode," +
              " I.CURRENCYNAME	as	CurrencyName," +
              " CAST(A.CURRENCYCONVERSION	AS DOUBLE PRECISION) as	MMChargesCurrencyConversion," +
              " A.PARTYACCOUNTID	as	PartyAccountId," +
              " J.ACCOUNTCODE	as	PartyAccountCode," +
              " J.ACCOUNTNAME	as	PartyAccountName," +
              " A.CONTRAACCOUNTID	as	ContraAccountId," +
              " K.ACCOUNTCODE	as	ContraAccountCode," +
              " K.ACCOUNTNAME	as	ContraAccountName," +
              " A.REASON	as	MMChargesReason," +
              " A.REMARKS	as	MMChargesRemarks," +
              " A.PERSONID	as	PersonId," +
              " L.USERCODE	as	PersonCode," +
              " L.USERNAME	as	PersonName" +
              " FROM" +
              " TMMCHARGES A," +
              " MFORMULA B," +
              " MCHARGEDETAIL C," +
              " MFORMULA D," +
              " MACCOUNT E," +
              " MACCOUNT F," +
              " MCHARGEELEMENT G," +
              " MFORMULA H," +
              " MCURRENCY I," +
              " MACCOUNT J," +
              " MACCOUNT K," +
              " MUSER L" +
              " WHERE 1=1" +
              " AND A.FORMULAID = B.FORMULAID" +
              " AND A.CHARGEDETAILID = C.CHARGEDETAILID" +
              " AND C.FORMULAID = D.FORMULAID" +
              " AND C.PARTYACCOUNTID = E.ACCOUNTID" +
              " AND C.CONTRAACCOUNTID = F.ACCOUNTID" +
              " AND C.DEPENDSONCHARGEELEMENT = G.CHARGEELEMENTID " +
              " and G.FORMULAID = H.FORMULAID" +
              " and A.CURRENCYID = I.CURRENCYID" +
              " and A.PARTYACCOUNTID = J.ACCOUNTID" +
              " and A.CONTRAACCOUNTID = K.ACCOUNTID" +
              " and A.PERSONID = L.USERID  " +
              " and A.DOCUMENTID in (:documentid) " +
              "";

                // fieldName and fieldValue are parallel arrays: the name at each index goes with
                // the value at the same index, here the single :documentid placeholder.
                string[] fieldName = { "documentid" };
                object[] fieldValue = { DocumentId };

                // Substitution runs before the IsHead condition is appended, which works only
                // because the appended text holds no placeholder. A named parameter added to those
                // conditions would have to be appended before this call, as the WithSelectedItem
                // method does.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, fieldName, fieldValue);

                // The two ifs are exclusive, so exactly one DOCUMENTDETAILID condition is always
                // added. For DocumentId 42 with rows at detail ids -1, 5 and 7, IsHead true keeps
                // only the -1 row.
                if (IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID  In (-1,-2 )" + "\n";
                }
                // With IsHead false the same document 42 yields the rows at detail ids 5 and 7,
                // and the -1 row is excluded.
                if (!IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID  Not In (-1,-2 )" + "\n";
                }
                // The list comes straight from ExceuteSelectQuery typed as MMChargesDTO; the
                // result columns carry the alias names given in the select, such as MMChargesId or
                // ChargeDetailFormulaCode.
                return Generic.ExceuteSelectQuery<MMChargesDTO>(Query, LoginDTO);


            }
            catch (Exception es)
            {
                // Any failure while building or running the query goes on to the caller instead of
                // turning into an empty list.
                throw es;
            }
            finally
            {

            }
        }
        // =================================================== GetSelectedMMCharges ========================================== //
        // =================================================== GetSelectedMMChargesWithSelectedItem ========================================== //
        public List<MMChargesDTO> GetSelectedMMChargesWithSelectedItem(int DocumentId, int DocumentDetailId, LoginDTO LoginDTO, bool IsHead = false)
        {
            // Returns the charge rows of one document and, when IsHead is false, of one detail
            // line only. Unlike GetSelectedMMCharges it creates its own GenericNhibernateFrameDAL
            // and CommonFunctionFrameDAL rather than taking them from the caller.
            IGenericFrameDAL Generic = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";

                // Same columns, joins and CASTs as GetSelectedMMCharges, so the same inner-join
                // rule holds: a row with any unmatched or NULL link is not returned. A change to
                // the columns or joins has to be repeated in each copy in this file to keep the
                // charge methods returning the same shape. WHERE 1=1 lets every real condition
                // start with AND.
                Query = " Select " +
              " A.DOCUMENTCHARGESID	as	MMChargesId," +
              " A.DOCUMENTID	as	DocumentId," +
              " A.DOCUMENTDETAILID	as	DocumentDetailId," +
              " A.SLNO	as	MMChargesSlNo," +
              " A.FORMULAID	as	FormulaId," +
              " B.FORMULACODE	as	FormulaCode," +
              " B.FORMULANAME	as	FormulaName," +
              " B.EXPRESSION	as	FormulaExpression," +
              " CAST(A.INPUTVALUE AS DOUBLE PRECISION)	as	MMChargesInputValue," +
              " A.INPUTTYPE	as	MMChargesInputType," +
              " CAST(A.CALCULATEDON	AS DOUBLE PRECISION) as	MMChargesCalculatedOn," +
              " CAST(A.CALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesCalculatedValue," +
              " CAST(A.AMOUNTPLUS	AS DOUBLE PRECISION) as	MMChargesAmountPlus," +
              " CAST(A.AMOUNTMINUS	AS DOUBLE PRECISION) as	MMChargesAmountMinus," +
              " A.CHARGEDETAILID	as	ChargeDetailId," +
              " C.FORMULAID	as	ChargeDetailFormulaId," +
              " D.FORMULACODE	as	ChargeDetailFormulaCode," +
              " D.FORMULANAME	as	ChargeDetailFormulaName," +
              " D.EXPRESSION	as	ChargeDetailFormulaExpression," +
              " D.PRINTINGNAME	as	ChargeDetailFormulaPrintingName," +
              " C.CHARGENATURE	as	ChargeDetailChargeNature," +
              " C.OPERATIONTYPE	as	ChargeDetailOperationType," +
              " C.PARTYACCOUNTTYPE	as	ChargeDetailPartyAccountType," +
              " C.PARTYLINKTYPE	as	ChargeDetailPartyLinkType," +
              " C.PARTYACCOUNTID	as	ChargeDetailPartyAccountId," +
              " E.ACCOUNTCODE	as	ChargeDetailPartyAccountCode," +
              " E.ACCOUNTNAME	as	ChargeDetailPartyAccountName," +
              " E.BILLALLOCATIONTYPE	as	ChargeDetailPartyAccountBillAllocationType," +
              " C.CONTRAACCOUNTTYPE	as	ChargeDetailContraAccountType," +
              " C.CONTRAACCOUNTID	as	ChargeDetailContraAccountId," +
              " F.ACCOUNTCODE	as	ChargeDetailContraAccountCode," +
              " F.ACCOUNTNAME	as	ChargeDetailContraAccountName," +
              " F.BILLALLOCATIONTYPE	as	ChargeDetailContraAccountBillAllocationType," +
              " C.INPUTTYPE 	as	ChargeDetailInputType," +
              " CAST(C.DEFAULTMINIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMinimumValue," +
              " CAST(C.DEFAULTMAXIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMaximumValue," +
              " CAST(C.INCLUDEINCOST	AS DOUBLE PRECISION) as	ChargeDetailIncludeInCost," +
              " C.INCLUDEINREALISATION	as	ChargeDetailIncludeInRealisation," +
              " C.DEPENDSONCHARGEELEMENT	as	ChargeDetailDependsOnChargeElementId," +
              " G.CHARGEELEMENTCODE	as	ChargeDetailDependsOnChargeElementCode," +
              " G.CHARGEELEMENTNAME	as	ChargeDetailDependsOnChargeElementName," +
              " G.FORMULAID	as	ChargeDetailDependsOnChargeElementFormulaId," +
              " H.FormulaName	as	ChargeDetailDependsOnChargeElementFormulaName," +
              " H.EXPRESSION	as	ChargeDetailDependsOnChargeElementFormulaExpression," +
              " CAST(A.FCCALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesFCCalculatedValue," +
              " A.CURRENCYID	as	CurrencyId," +
              " I.CURRENCYCODE	as	CurrencyCode," +
              " I.CURRENCYNAME	as	CurrencyName," +
              " CAST(A.CURRENCYCONVERSION	AS DOUBLE PRECISION) as	MMChargesCurrencyConversion," +
              " A.PARTYACCOUNTID	as	PartyAccountId," +
              " J.ACCOUNTCODE	as	PartyAccountCode," +
              " J.ACCOUNTNAME	as	PartyAccountName," +
              " A.CONTRAACCOUNTID	as	ContraAccountId," +
              " K.ACCOUNTCODE	as	ContraAccountCode," +
              " K.ACCOUNTNAME	as	ContraAccountName," +
              " A.REASON	as	MMChargesReason," +
              " A.REMARKS	as	MMChargesRemarks," +
              " A.PERSONID	as	PersonId," +
              " L.USERCODE	as	PersonCode," +
              " L.USERNAME	as	PersonName" +
              " FROM" +
              " TMMCHARGES A," +
              " MFORMULA B," +
              " MCHARGEDETAIL C," +
              " MFORMULA D," +
              " MACCOUNT E," +
              " MACCOUNT F," +
              " MCHARGEELEMENT G," +
              " MFORMULA H," +
              " MCURRENCY I," +
              " MACCOUNT J," +
              " MACCOUNT K," +
              " MUSER L" +
              " WHERE 1=1" +
              " AND A.FORMULAID = B.FORMULAID" +
              " AND A.CHARGEDETAILID = C.CHARGEDETAILID" +
              " AND C.FORMULAID = D.FORMULAID" +
              " AND C.PARTYACCOUNTID = E.ACCOUNTID" +
              " AND C.CONTRAACCOUNTID = F.ACCOUNTID" +
              " AND C.DEPENDSONCHARGEELEMENT = G.CHARGEELEMENTID " +
              " and G.FORMULAID = H.FORMULAID" +
              " and A.CURRENCYID = I.CURRENCYID" +
              " and A.PARTYACCOUNTID = J.ACCOUNTID" +
              " and A.CONTRAACCOUNTID = K.ACCOUNTID" +
              " and A.PERSONID = L.USERID  " +
              " and A.DOCUMENTID in (:documentid) " +
              "";
                // Both IsHead conditions are appended before substitution here, because the false
                // branch adds the :documentdetailid placeholder that ChangedByNamedParam has to
                // see in the text.
                if (IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID  In (-1,-2 )" + "\n";
                }
                if (!IsHead)
                {
                    // With IsHead false both conditions apply together, so DocumentDetailId must
                    // be an id other than -1 or -2.
                    Query = Query + " AND A.DOCUMENTDETAILID  Not In (-1,-2 )" + "\n";
                    // Passing DocumentDetailId 7 returns only rows of detail 7 in the document,
                    // while passing -1 or -2 contradicts the Not In condition above and yields an
                    // empty list.
                    Query = Query + " AND A.DOCUMENTDETAILID =:documentdetailid " + "\n";
                }
                // documentdetailid is listed even when IsHead is true, although the query text
                // then has no :documentdetailid placeholder, so in that case DocumentDetailId does
                // not narrow the rows.
                string[] fieldName = { "documentid", "documentdetailid" };
                object[] fieldValue = { DocumentId, DocumentDetailId };

                // Called only after all conditions are in place, so the returned text is the final
                // query.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, fieldName, fieldValue);


                // Runs on the GenericNhibernateFrameDAL created at the top of this method.
                return Generic.ExceuteSelectQuery<MMChargesDTO>(Query, LoginDTO);


            }
            catch (Exception es)
            {
                // Any failure goes on to the caller; the finally block below still runs first.
                throw es;
            }
            finally
            {
                // The finally block runs on both the return and the rethrow path and only clears
                // these local references; the list already returned is not affected.
                Generic = null;
                CommonFunctionFrameDAL = null;
            }
        }
        // =================================================== GetSelectedMMChargesWithSelectedItem ========================================== //
        // =================================================== GetMMCharges ========================================== //
        public List<MMChargesDTO> GetMMCharges(int DocumentId, LoginDTO LoginDTO)
        {
            // Returns every charge row of DocumentId with no DOCUMENTDETAILID condition, so the
            // -1/-2 rows and the other detail rows come back together in one list. Like the
            // WithSelectedItem variant it creates its own data-access objects.
            IGenericFrameDAL Generic = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";

                // Identical select and join list to the other two charge queries, so rows with an
                // unmatched or NULL link are dropped here too. The in (:documentid) form holds a
                // single value, so it matches just that one document.
                Query = " Select " +
              " A.DOCUMENTCHARGESID	as	MMChargesId," +
              " A.DOCUMENTID	as	DocumentId," +
              " A.DOCUMENTDETAILID	as	DocumentDetailId," +
              " A.SLNO	as	MMChargesSlNo," +
              " A.FORMULAID	as	FormulaId," +
              " B.FORMULACODE	as	FormulaCode," +
              " B.FORMULANAME	as	FormulaName," +
              " B.EXPRESSION	as	FormulaExpression," +
              " CAST(A.INPUTVALUE AS DOUBLE PRECISION)	as	MMChargesInputValue," +
              " A.INPUTTYPE	as	MMChargesInputType," +
              " CAST(A.CALCULATEDON	AS DOUBLE PRECISION) as	MMChargesCalculatedOn," +
              " CAST(A.CALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesCalculatedValue," +
              " CAST(A.AMOUNTPLUS	AS DOUBLE PRECISION) as	MMChargesAmountPlus," +
              " CAST(A.AMOUNTMINUS	AS DOUBLE PRECISION) as	MMChargesAmountMinus," +
              " A.CHARGEDETAILID	as	ChargeDetailId," +
              " C.FORMULAID	as	ChargeDetailFormulaId," +
              " D.FORMULACODE	as	ChargeDetailFormulaCode," +
              " D.FORMULANAME	as	ChargeDetailFormulaName," +
              " D.EXPRESSION	as	ChargeDetailFormulaExpression," +
              " D.PRINTINGNAME	as	ChargeDetailFormulaPrintingName," +
              " C.CHARGENATURE	as	ChargeDetailChargeNature," +
              " C.OPERATIONTYPE	as	ChargeDetailOperationType," +
              " C.PARTYACCOUNTTYPE	as	ChargeDetailPartyAccountType," +
              " C.PARTYLINKTYPE	as	ChargeDetailPartyLinkType," +
              " C.PARTYACCOUNTID	as	ChargeDetailPartyAccountId," +
              " E.ACCOUNTCODE	as	ChargeDetailPartyAccountCode," +
              " E.ACCOUNTNAME	as	ChargeDetailPartyAccountName," +
              " E.BILLALLOCATIONTYPE	as	ChargeDetailPartyAccountBillAllocationType," +
              " C.CONTRAACCOUNTTYPE	as	ChargeDetailContraAccountType," +
              " C.CONTRAACCOUNTID	as	ChargeDetailContraAccountId," +
              " F.ACCOUNTCODE	as	ChargeDetailContraAccountCode," +
              " F.ACCOUNTNAME	as	ChargeDetailContraAccountName," +
              " F.BILLALLOCATIONTYPE	as	ChargeDetailContraAccountBillAllocationType," +
              " C.INPUTTYPE 	as	ChargeDetailInputType," +
              " CAST(C.DEFAULTMINIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMinimumValue," +
              " CAST(C.DEFAULTMAXIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMaximumValue," +
              " CAST(C.INCLUDEINCOST	AS DOUBLE PRECISION) as	ChargeDetailIncludeInCost," +
              " C.INCLUDEINREALISATION	as	ChargeDetailIncludeInRealisation," +
              " C.DEPENDSONCHARGEELEMENT	as	ChargeDetailDependsOnChargeElementId," +
              " G.CHARGEELEMENTCODE	as	ChargeDetailDependsOnChargeElementCode," +
              " G.CHARGEELEMENTNAME	as	ChargeDetailDependsOnChargeElementName," +
              " G.FORMULAID	as	ChargeDetailDependsOnChargeElementFormulaId," +
              " H.FormulaName	as	ChargeDetailDependsOnChargeElementFormulaName," +
              " H.EXPRESSION	as	ChargeDetailDependsOnChargeElementFormulaExpression," +
              " CAST(A.FCCALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesFCCalculatedValue," +
              " A.CURRENCYID	as	CurrencyId," +
              " I.CURRENCYCODE	as	CurrencyCode," +
              " I.CURRENCYNAME	as	CurrencyName," +
              " CAST(A.CURRENCYCONVERSION	AS DOUBLE PRECISION) as	MMChargesCurrencyConversion," +
              " A.PARTYACCOUNTID	as	PartyAccountId," +
              " J.ACCOUNTCODE	as	PartyAccountCode," +
              " J.ACCOUNTNAME	as	PartyAccountName," +
              " A.CONTRAACCOUNTID	as	ContraAccountId," +
              " K.ACCOUNTCODE	as	ContraAccountCode," +
              " K.ACCOUNTNAME	as	ContraAccountName," +
              " A.REASON	as	MMChargesReason," +
              " A.REMARKS	as	MMChargesRemarks," +
              " A.PERSONID	as	PersonId," +
              " L.USERCODE	as	PersonCode," +
              " L.USERNAME	as	PersonName" +
              " FROM" +
              " TMMCHARGES A," +
              " MFORMULA B," +
              " MCHARGEDETAIL C," +
              " MFORMULA D," +
              " MACCOUNT E," +
              " MACCOUNT F," +
              " MCHARGEELEMENT G," +
              " MFORMULA H," +
              " MCURRENCY I," +
              " MACCOUNT J," +
              " MACCOUNT K," +
              " MUSER L" +
              " WHERE 1=1" +
              " AND A.FORMULAID = B.FORMULAID" +
              " AND A.CHARGEDETAILID = C.CHARGEDETAILID" +
              " AND C.FORMULAID = D.FORMULAID" +
              " AND C.PARTYACCOUNTID = E.ACCOUNTID" +
              " AND C.CONTRAACCOUNTID = F.ACCOUNTID" +
              " AND C.DEPENDSONCHARGEELEMENT = G.CHARGEELEMENTID " +
              " and G.FORMULAID = H.FORMULAID" +
              " and A.CURRENCYID = I.CURRENCYID" +
              " and A.PARTYACCOUNTID = J.ACCOUNTID" +
              " and A.CONTRAACCOUNTID = K.ACCOUNTID" +
              " and A.PERSONID = L.USERID  " +
              " and A.DOCUMENTID in (:documentid) " +
              "";

                // Only the one placeholder is named, since nothing else is appended to this query.
                string[] fieldName = { "documentid" };
                object[] fieldValue = { DocumentId };

                // No condition follows this call, so the text returned here is exactly what is
                // executed.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, fieldName, fieldValue);

                // The result holds every matching charge row of the document, head and detail
                // alike.
                return Generic.ExceuteSelectQuery<MMChargesDTO>(Query, LoginDTO);


            }
            catch (Exception es)
            {
                // Any failure goes on to the caller after the finally block runs.
                throw es;
            }
            finally
            {
                // Clears the local references on either path; the returned list is not affected.
                Generic = null;
                CommonFunctionFrameDAL = null;
            }
        }
        // =================================================== GetMMCharges ========================================== //

        // =================================================== GetSelectedMMAddon ========================================== //
        public List<MMAddonDTO> GetSelectedMMAddon(int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO, bool IsHead = false)
        {
            // Returns the add-on rows of DocumentId, split by IsHead in the same way as
            // GetSelectedMMCharges, using the Generic and CommonFunctionFrameDAL objects the
            // caller passes in.
            try
            {
                string Query = "";

                // Only MPARAMETER is joined, so an add-on row is returned only when its
                // PARAMETERID exists there. INPUTVALUE and FINALVALUE are cast to DOUBLE
                // PRECISION, while INPUTDATE and INPUTTEXT come back as stored.
                Query = " Select " +
            " A.DOCUMENTADDONID	as	MMAddonId," +
            " A.DOCUMENTID	as	DocumentId," +
            " A.DOCUMENTDETAILID	as	DocumentDetailId," +
            " A.SLNO	as	MMAddonSlNo," +
            " A.PARAMETERID	as	ParameterId," +
            " B.PARAMETERCODE	as	ParameterCode," +
            " B.PARAMETERNAME	as	ParameterName," +
            " A.INPUTDATE	as	MMAddonInputDate," +
            " A.INPUTTEXT	as	MMAddonInputText," +
            " CAST(A.INPUTVALUE	AS DOUBLE PRECISION) as	MMAddonInputValue," +
            " CAST(A.FINALVALUE	AS DOUBLE PRECISION) as	MMAddonFinalValue" +
            " FROM " +
            " TMMADDON A," +
            " MPARAMETER B" +
            " WHERE 1=1" +
            " AND A.PARAMETERID = B.PARAMETERID" +
            " and A.DOCUMENTID in (:documentid)  " +
            "";

                string[] fieldName = { "documentid" };
                object[] fieldValue = { DocumentId };

                // As in GetSelectedMMCharges, substitution happens before the IsHead condition is
                // appended, which holds only while that condition carries no placeholder.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, fieldName, fieldValue);
                // Exactly one of the two conditions is added. For a document whose add-ons sit at
                // detail ids -2 and 3, IsHead true returns the -2 row.
                if (IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID In (-1,-2 )" + "\n";
                }
                // With IsHead false the same document returns only the row at detail id 3.
                if (!IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID  Not In (-1,-2 )" + "\n";
                }

                // The list comes from ExceuteSelectQuery typed as MMAddonDTO, with columns named
                // by the aliases in the select.
                return Generic.ExceuteSelectQuery<MMAddonDTO>(Query, LoginDTO);



            }
            catch (Exception es)
            {
                // Any failure goes on to the caller instead of turning into an empty list.
                throw es;
            }
            finally
            {

                // Setting this parameter to null changes only this method's copy of the reference;
                // the caller's object is unaffected, and Generic is not cleared here.
                CommonFunctionFrameDAL = null;
            }
        }
        // =================================================== GetSelectedMMAddon ========================================== //
        // =================================================== GetSelectedMMAddonWithItem ========================================== //
        public List<MMAddonDTO> GetSelectedMMAddonWithItem(int DocumentId, int DocumentDetailId, LoginDTO LoginDTO, bool IsHead = false)
        {
            // Returns the add-on rows of one document and, when IsHead is false, of one detail
            // line only, using data-access objects it creates itself.
            IGenericFrameDAL Generic = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";

                // Same select and single join as GetSelectedMMAddon, so an add-on whose
                // PARAMETERID has no MPARAMETER row is left out.
                Query = " Select " +
           " A.DOCUMENTADDONID	as	MMAddonId," +
           " A.DOCUMENTID	as	DocumentId," +
           " A.DOCUMENTDETAILID	as	DocumentDetailId," +
           " A.SLNO	as	MMAddonSlNo," +
           " A.PARAMETERID	as	ParameterId," +
           " B.PARAMETERCODE	as	ParameterCode," +
           " B.PARAMETERNAME	as	ParameterName," +
           " A.INPUTDATE	as	MMAddonInputDate," +
           " A.INPUTTEXT	as	MMAddonInputText," +
           " CAST(A.INPUTVALUE	AS DOUBLE PRECISION) as	MMAddonInputValue," +
           " CAST(A.FINALVALUE	AS DOUBLE PRECISION) as	MMAddonFinalValue" +
           " FROM " +
           " TMMADDON A," +
           " MPARAMETER B" +
           " WHERE 1=1" +
           " AND A.PARAMETERID = B.PARAMETERID" +
           " and A.DOCUMENTID in (:documentid)  " +
           " ";

                // Conditions are appended before substitution so the :documentdetailid placeholder
                // is present when ChangedByNamedParam runs.
                if (IsHead)
                {
                    Query = Query + " AND A.DOCUMENTDETAILID In (-1,-2 )" + "\n";
                }
                if (!IsHead)
                {
                    // With IsHead false both conditions apply together, so DocumentDetailId must
                    // be an id other than -1 or -2.
                    Query = Query + " AND A.DOCUMENTDETAILID  Not In (-1,-2 )" + "\n";
                    // Passing DocumentDetailId 3 returns only add-ons of detail 3, while passing
                    // -2 contradicts the Not In condition above and yields an empty list.
                    Query = Query + " AND A.DOCUMENTDETAILID =:documentdetailid " + "\n";
                }
                // documentdetailid is listed even when IsHead is true, although the text then has
                // no :documentdetailid placeholder, so in that case DocumentDetailId does not
                // narrow the rows.
                string[] fieldName = { "documentid", "documentdetailid" };
                object[] fieldValue = { DocumentId, DocumentDetailId };

                // Called after all conditions are appended, so the text returned here is the final
                // query.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, fieldName, fieldValue);

                // Runs on the GenericNhibernateFrameDAL created at the top of this method.
                return Generic.ExceuteSelectQuery<MMAddonDTO>(Query, LoginDTO);



            }
            catch (Exception es)
            {
                // Any failure goes on to the caller; the finally block still runs first.
                throw es;
            }
            finally
            {
                // Clears the local references on both the return and the rethrow path; the
                // returned list is not affected.
                Generic = null;
                CommonFunctionFrameDAL = null;
            }
        }
        // =================================================== GetSelectedMMAddonWithItem ========================================== //
    }
}
