/*
 * Describes one detail line of a charge, plus the ChargeDetailOUDTO rows listed under it. A
 * ChargeDetailDTO holds the line's element, formula, input value limits and data fields,
 * tolerance, party and contra account settings, criteria configs and dependency. Both classes are
 * plain holders: properties pass straight to private fields with no checks and no derived values.
 * Every rule about how these values relate therefore lies with the code that fills and reads them.
 * A new detail differs from language defaults in only two ways: FormulaId starts at -1 and the row
 * list is created empty.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Charge
{
        public class ChargeDetailDTO
        {
                /// <summary>
                /// Unset fields stay at 0, null or 0.0, with one exception: formulaid starts at -1.
                /// A fresh detail therefore reports FormulaId -1 while every other id here reports
                /// 0. A check that treats 0 as unset will not see a fresh detail's formula as
                /// unset.
                /// </summary>
                private int chargedetailid, chargeid; private string chargecode, chargename; private int chargedetailslno; private string chargedetailsection; private int chargeelementid; private string chargeelementcode, chargeelementname; private int formulaid = -1; private string formulacode, formulaname, formulaexpression, formulaprintingname; private double chargedetailoperationtype; private string chargedetailchargenature; private double chargedetailincludeincost; private double chargedetailincludeinrealisation; private byte chargedetailinputvaluetype; private byte chargedetailinputtype; private double chargedetaildefaultinputvalue, chargedetaildefaultminimumvalue, chargedetaildefaultmaximumvalue; private int inputdatafieldid; private string inputdatafieldfieldname; private int minimumdatafieldid; private string minimumdatafieldfieldname; private int maximumdatafieldid; private string maximumdatafieldfieldname; private byte chargedetailloadvalidationtype; private byte chargedetailtolerancetype; private double chargedetailtoleranceplusvalue, chargedetailtoleranceminusvalue; private byte chargedetailpartyaccounttype; private int partyaccountid; private string partyaccountcode, partyaccountname; private byte partyaccountbillallocationtype; private int partysubaccountid; private string partysubaccountcode, partysubaccountname; private int chargedetailpartylinktype; private byte chargedetailcontraaccounttype;  private byte chargedetailprintrequired; 
 /// <summary>
 /// Each id, code and name trio is three separate fields: the contra account and sub account, both
 /// criteria configs, and the depends-on element and its formula. Changing an id does not refresh
 /// its code or name, so the caller keeps each trio consistent.
 /// </summary>
 private int contraaccountid; private string contraaccountcode, contraaccountname; private byte contraaccountbillallocationtype; private int contrasubaccountid; private string contrasubaccountcode, contrasubaccountname; private int partyaccountcriteriaconfigid; private string partyaccountcriteriaconfigcode, partyaccountcriteriaconfigname; private int contraaccountcriteriaconfigid; private string contraaccountcriteriaconfigcode, contraaccountcriteriaconfigname; private int dependsonchargeelementid, dependsonchargeelementformulaid; private string dependsonchargeelementcode, dependsonchargeelementname, dependsonchargeelementformulaname, dependsonchargeelementformulaexpression; private byte chargedetailpartyaccountmerge, chargedetailcontraaccountmerge; 
/// <summary>
/// The three data field type strings are stored apart from the matching data field ids and names.
/// The add-on expression is a separate string from FormulaExpression. Neither expression is parsed
/// or checked here.
/// </summary>
private string chargedetailinputdatafieldtype, chargedetailminimumdatafieldtype, chargedetailmaximumdatafieldtype;  private string addonformulaexpression;

                /// <summary>
                /// With no access modifier this field is private. Each instance creates its own
                /// empty list, so a new detail never shares rows with another detail.
                /// </summary>
                List<ChargeDetailOUDTO> chargedetailoudtos = new List<ChargeDetailOUDTO>();


                #region Properties
                public int ChargeDetailId { get { return chargedetailid; } set { chargedetailid = value; } }
                public int ChargeId { get { return chargeid; } set { chargeid = value; } }
                public string ChargeCode { get { return chargecode; } set { chargecode = value; } }
                public string ChargeName { get { return chargename; } set { chargename = value; } }
                /// <summary>
                /// ChargeDetailSlNo is a plain int. Nothing here keeps the numbers unique or
                /// consecutive across the lines of one charge.
                /// </summary>
                public int ChargeDetailSlNo { get { return chargedetailslno; } set { chargedetailslno = value; } }
                public string ChargeDetailSection { get { return chargedetailsection; } set { chargedetailsection = value; } }
                public int ChargeElementId { get { return chargeelementid; } set { chargeelementid = value; } }
                public string ChargeElementCode { get { return chargeelementcode; } set { chargeelementcode = value; } }
                public string ChargeElementName { get { return chargeelementname; } set { chargeelementname = value; } }
                /// <summary>
                /// Returns -1 on a new detail until a formula id is assigned.
                /// </summary>
                public int FormulaId { get { return formulaid; } set { formulaid = value; } }
                public string FormulaCode { get { return formulacode; } set { formulacode = value; } }
                public string FormulaName { get { return formulaname; } set { formulaname = value; } }
                /// <summary>
                /// Holds the formula text only. It is never evaluated or validated in this class.
                /// </summary>
                public string FormulaExpression { get { return formulaexpression; } set { formulaexpression = value; } }
                public string FormulaPrintingName { get { return formulaprintingname; } set { formulaprintingname = value; } }
                /// <summary>
                /// Operation type, include-in-cost and include-in-realisation are doubles here,
                /// while ChargeElementDTO stores its operation type as a byte. Copying element to
                /// detail converts implicitly. Copying detail to element needs an explicit cast,
                /// and in an unchecked context a value outside 0 to 255 gives an unspecified
                /// result.
                /// </summary>
                public double ChargeDetailOperationType { get { return chargedetailoperationtype; } set { chargedetailoperationtype = value; } }
                public string ChargeDetailChargeNature { get { return chargedetailchargenature; } set { chargedetailchargenature = value; } }
                public double ChargeDetailIncludeInCost { get { return chargedetailincludeincost; } set { chargedetailincludeincost = value; } }
                public double ChargeDetailIncludeInRealisation { get { return chargedetailincludeinrealisation; } set { chargedetailincludeinrealisation = value; } }
                public byte ChargeDetailInputValueType { get { return chargedetailinputvaluetype; } set { chargedetailinputvaluetype = value; } }
                public byte ChargeDetailInputType { get { return chargedetailinputtype; } set { chargedetailinputtype = value; } }
                /// <summary>
                /// The default input, minimum and maximum are independent. Nothing checks that
                /// minimum ≤ input ≤ maximum; for example, minimum 10 with maximum 5 is stored as
                /// given.
                /// </summary>
                public double ChargeDetailDefaultInputValue { get { return chargedetaildefaultinputvalue; } set { chargedetaildefaultinputvalue = value; } }
                public double ChargeDetailDefaultMinimumValue { get { return chargedetaildefaultminimumvalue; } set { chargedetaildefaultminimumvalue = value; } }
                public double ChargeDetailDefaultMaximumValue { get { return chargedetaildefaultmaximumvalue; } set { chargedetaildefaultmaximumvalue = value; } }
                /// <summary>
                /// Each limit has a data field id and field name, kept separately from the type
                /// strings declared further down. Setting an id does not fill in its name.
                /// </summary>
                public int InputDataFieldId { get { return inputdatafieldid; } set { inputdatafieldid = value; } }
                public string InputDataFieldFieldName { get { return inputdatafieldfieldname; } set { inputdatafieldfieldname = value; } }
                public int MinimumDataFieldId { get { return minimumdatafieldid; } set { minimumdatafieldid = value; } }
                public string MinimumDataFieldFieldName { get { return minimumdatafieldfieldname; } set { minimumdatafieldfieldname = value; } }
                public int MaximumDataFieldId { get { return maximumdatafieldid; } set { maximumdatafieldid = value; } }
                public string MaximumDataFieldFieldName { get { return maximumdatafieldfieldname; } set { maximumdatafieldfieldname = value; } }
                public byte ChargeDetailLoadValidationType { get { return chargedetailloadvalidationtype; } set { chargedetailloadvalidationtype = value; } }
                public byte ChargeDetailToleranceType { get { return chargedetailtolerancetype; } set { chargedetailtolerancetype = value; } }
                /// <summary>
                /// The plus and minus tolerances are plain doubles. Any sign or size is accepted,
                /// and neither value is applied or compared against an input here.
                /// </summary>
                public double ChargeDetailTolerancePlusValue { get { return chargedetailtoleranceplusvalue; } set { chargedetailtoleranceplusvalue = value; } }
                public double ChargeDetailToleranceMinusValue { get { return chargedetailtoleranceminusvalue; } set { chargedetailtoleranceminusvalue = value; } }
                public byte ChargeDetailPartyAccountType { get { return chargedetailpartyaccounttype; } set { chargedetailpartyaccounttype = value; } }
                /// <summary>
                /// The party account and sub account each carry an id, code and name that are set
                /// separately. The bill allocation type is a byte, so any value from 0 to 255 is
                /// kept.
                /// </summary>
                public int PartyAccountId { get { return partyaccountid; } set { partyaccountid = value; } }
                public string PartyAccountCode { get { return partyaccountcode; } set { partyaccountcode = value; } }
                public string PartyAccountName { get { return partyaccountname; } set { partyaccountname = value; } }
                public byte PartyAccountBillAllocationType { get { return partyaccountbillallocationtype; } set { partyaccountbillallocationtype = value; } }
                public int PartySubAccountId { get { return partysubaccountid; } set { partysubaccountid = value; } }
                public string PartySubAccountCode { get { return partysubaccountcode; } set { partysubaccountcode = value; } }
                public string PartySubAccountName { get { return partysubaccountname; } set { partysubaccountname = value; } }
                /// <summary>
                /// This link type is an int, while ChargeElementPartyLinkType on ChargeElementDTO
                /// is a byte. Moving a value from here to an element needs an explicit cast.
                /// </summary>
                public int ChargeDetailPartyLinkType { get { return chargedetailpartylinktype; } set { chargedetailpartylinktype = value; } }
                public byte ChargeDetailContraAccountType { get { return chargedetailcontraaccounttype; } set { chargedetailcontraaccounttype = value; } }
                public int ContraAccountId { get { return contraaccountid; } set { contraaccountid = value; } }
                public string ContraAccountCode { get { return contraaccountcode; } set { contraaccountcode = value; } }
                public string ContraAccountName { get { return contraaccountname; } set { contraaccountname = value; } }
                public byte ContraAccountBillAllocationType { get { return contraaccountbillallocationtype; } set { contraaccountbillallocationtype = value; } }
                public int ContraSubAccountId { get { return contrasubaccountid; } set { contrasubaccountid = value; } }
                public string ContraSubAccountCode { get { return contrasubaccountcode; } set { contrasubaccountcode = value; } }
                public string ContraSubAccountName { get { return contrasubaccountname; } set { contrasubaccountname = value; } }
                public int PartyAccountCriteriaConfigId { get { return partyaccountcriteriaconfigid; } set { partyaccountcriteriaconfigid = value; } }
                public string PartyAccountCriteriaConfigCode { get { return partyaccountcriteriaconfigcode; } set { partyaccountcriteriaconfigcode = value; } }
                public string PartyAccountCriteriaConfigName { get { return partyaccountcriteriaconfigname; } set { partyaccountcriteriaconfigname = value; } }
                public int ContraAccountCriteriaConfigId { get { return contraaccountcriteriaconfigid; } set { contraaccountcriteriaconfigid = value; } }
                public string ContraAccountCriteriaConfigCode { get { return contraaccountcriteriaconfigcode; } set { contraaccountcriteriaconfigcode = value; } }
                public string ContraAccountCriteriaConfigName { get { return contraaccountcriteriaconfigname; } set { contraaccountcriteriaconfigname = value; } }
                /// <summary>
                /// Stored as given, with no comparison against ChargeElementId. A line may
                /// therefore name its own element, and chains of dependencies are not followed or
                /// checked here.
                /// </summary>
                public int DependsOnChargeElementId { get { return dependsonchargeelementid; } set { dependsonchargeelementid = value; } }
                public string DependsOnChargeElementCode { get { return dependsonchargeelementcode; } set { dependsonchargeelementcode = value; } }
                public string DependsOnChargeElementName { get { return dependsonchargeelementname; } set { dependsonchargeelementname = value; } }
                public int DependsOnChargeElementFormulaId { get { return dependsonchargeelementformulaid; } set { dependsonchargeelementformulaid = value; } }
                public string DependsOnChargeElementFormulaName { get { return dependsonchargeelementformulaname; } set { dependsonchargeelementformulaname = value; } }
                public string DependsOnChargeElementFormulaExpression { get { return dependsonchargeelementformulaexpression; } set { dependsonchargeelementformulaexpression = value; } }
                /// <summary>
                /// The two merge settings are bytes held apart from the account ids they relate to.
                /// Any value from 0 to 255 is kept.
                /// </summary>
                public byte ChargeDetailPartyAccountMerge { get { return chargedetailpartyaccountmerge; } set { chargedetailpartyaccountmerge = value; } }
                public byte ChargeDetailContraAccountMerge { get { return chargedetailcontraaccountmerge; } set { chargedetailcontraaccountmerge = value; } }

                public string ChargeDetailInputDataFieldType { get { return chargedetailinputdatafieldtype; } set { chargedetailinputdatafieldtype = value; } }
                public string ChargeDetailMinimumDataFieldType { get { return chargedetailminimumdatafieldtype; } set { chargedetailminimumdatafieldtype = value; } }
                public string ChargeDetailMaximumDataFieldType { get { return chargedetailmaximumdatafieldtype; } set { chargedetailmaximumdatafieldtype = value; } }
                /// <summary>
                /// ChargeDetailPrintRequired is a byte rather than a bool, so values other than 0
                /// and 1 are stored unchanged.
                /// </summary>
                public byte ChargeDetailPrintRequired { get { return chargedetailprintrequired; } set { chargedetailprintrequired = value; } }
                public string AddonFormulaExpression { get { return addonformulaexpression; } set { addonformulaexpression = value; } }

                /// <summary>
                /// The getter returns the live list, so rows added through it belong to this
                /// detail. The setter keeps the caller's reference, which may be null.
                /// </summary>
                public List<ChargeDetailOUDTO> ChargeDetailOUDTOs { get { return chargedetailoudtos; } set { chargedetailoudtos = value; } }
                #endregion


        }

        /// <summary>
        /// Each row carries the detail id plus unit, store, tariff and account ids, an account type
        /// and remarks. The row holds the detail only as an id, not as an object reference.
        /// </summary>
        public class ChargeDetailOUDTO
        {

                private int chargedetailouid, chargedetailid, ouid, storeid, tariffid, accountid; private string remarks; 
                
private byte foraccounttype;


                #region Properties



                public int ChargeDetailOuId { get { return chargedetailouid; } set { chargedetailouid = value; } }
                /// <summary>
                /// The property name is DhargeDetailId, and code that binds by name must use that
                /// spelling. It reads and writes chargedetailid, which is not filled in when the
                /// row is added to a detail's ChargeDetailOUDTOs list, so the caller sets it.
                /// </summary>
                public int DhargeDetailId { get { return chargedetailid; } set { chargedetailid = value; } }
                public int OuId { get { return ouid; } set { ouid = value; } }
                public int StoreId { get { return storeid; } set { storeid = value; } }
                public int TariffId { get { return tariffid; } set { tariffid = value; } }
                public int AccountId { get { return accountid; } set { accountid = value; } }
                public string Remarks { get { return remarks; } set { remarks = value; } }
                /// <summary>
                /// ForAccountType is a byte that any value from 0 to 255 can take. Nothing here
                /// ties it to AccountId.
                /// </summary>
                public byte ForAccountType { get { return foraccounttype; } set { foraccounttype = value; } }

                #endregion

        }


}
