/*
 * Describes a charge element with its value and input types, operation, party and contra accounts,
 * input limits and data fields, tolerance, criteria configs, dependency, formula, sort order,
 * status, version and audit data. Many of these settings also appear on ChargeDetailDTO under
 * ChargeDetail names, sometimes with a different numeric type. Two small picklist structs follow,
 * each carrying an id, a code and a name. Every property passes straight to a private field
 * without checks. Only the source type, starting at 5, and the version, starting at 1, have
 * non-default starting values.
 */
using System;

namespace TalraVia.DTO.Charge
{
        public class ChargeElementDTO
        {
                /// <summary>
                /// Unset fields stay at 0, null or DateTime.MinValue, except
                /// chargeelementsourcetype = 5 and chargeelementversion = 1. Here formulaid starts
                /// at 0, not the -1 used by ChargeDetailDTO. Copying an untouched element's
                /// FormulaId into a fresh detail therefore changes the detail's value from -1 to 0.
                /// </summary>
                private int chargeelementid, partyaccountid, partysubaccountid, contraaccountid, contrasubaccountid; private string chargeelementcode, chargeelementname; private string chargeelementnature; private string chargeelementsection; private byte chargeelementvaluetype; private byte chargeelementinputtype; private byte chargeelementoperationtype;     private byte chargeelementpartyaccounttype; private string partyaccountcode; private string partyaccountname; private string partysubaccountcode; private string partysubaccountname; private byte chargeelementpartylinktype; private byte chargeelementcontraaccounttype; private string contraaccountcode; private string contraaccountname; private string contrasubaccountcode; private string contrasubaccountname; private double chargeelementdefaultinputvalue, chargeelementdefaultminimumvalue, chargeelementdefaultmaximumvalue; private int inputdatafieldid; private string inputdatafieldfieldname; private int minimumdatafieldid; private string minimumdatafieldfieldname; private int maximumdatafieldid; private string maximumdatafieldfieldname; private byte chargeelementloadvalidationtype; private byte chargeelementtolerancetype; private double chargeelementtoleranceplusvalue, chargeelementtoleranceminusvalue; private int partyaccountcriteriaconfigid; private string partyaccountcriteriaconfigcode; private string partyaccountcriteriaconfigname; private int contraaccountcriteriaconfigid; private string contraaccountcriteriaconfigcode; private string contraaccountcriteriaconfigname; private int dependsonchargeelementid; private string dependsonchargeelementcode; private string dependsonchargeelementname; private int formulaid; private string formulacode; private string formulaname; private byte chargeelementpartyaccountmerge; private byte chargeelementcontraaccountmerge; private string chargeelementinputdatafieldtype; private string chargeelementminimumdatafieldtype; private string chargeelementmaximumdatafieldtype; private short chargeelementsortorder; private byte chargeelementstatus; private byte chargeelementsourcetype = 5; private short chargeelementversion = 1; private int chargeelementcreatedbyid; private DateTime chargeelementcreatedon; private string chargeelementcreatedbyname; private int chargeelementmodifiedbyid; private DateTime chargeelementmodifiedon; private string chargeelementmodifiedbyname; 
 #region Properties
                public int ChargeElementId { get { return chargeelementid; } set { chargeelementid = value; } }
                public string ChargeElementCode { get { return chargeelementcode; } set { chargeelementcode = value; } }
                public string ChargeElementName { get { return chargeelementname; } set { chargeelementname = value; } }
                /// <summary>
                /// Nature and section are free strings. Nothing here restricts them to a fixed set
                /// of values.
                /// </summary>
                public string ChargeElementNature { get { return chargeelementnature; } set { chargeelementnature = value; } }
                public string ChargeElementSection { get { return chargeelementsection; } set { chargeelementsection = value; } }
                public byte ChargeElementValueType { get { return chargeelementvaluetype; } set { chargeelementvaluetype = value; } }
                public byte ChargeElementInputType { get { return chargeelementinputtype; } set { chargeelementinputtype = value; } }
                /// <summary>
                /// This operation type is a byte, while the detail's matching value is a double.
                /// Assigning this value to the detail converts implicitly; the reverse needs an
                /// explicit cast.
                /// </summary>
                public byte ChargeElementOperationType { get { return chargeelementoperationtype; } set { chargeelementoperationtype = value; } }
                public byte ChargeElementPartyAccountType { get { return chargeelementpartyaccounttype; } set { chargeelementpartyaccounttype = value; } }
                public int PartyAccountId { get { return partyaccountid; } set { partyaccountid = value; } }
                public string PartyAccountCode { get { return partyaccountcode; } set { partyaccountcode = value; } }
                public string PartyAccountName { get { return partyaccountname; } set { partyaccountname = value; } }
                public int PartySubAccountId { get { return partysubaccountid; } set { partysubaccountid = value; } }
                public string PartySubAccountCode { get { return partysubaccountcode; } set { partysubaccountcode = value; } }
                public string PartySubAccountName { get { return partysubaccountname; } set { partysubaccountname = value; } }
                /// <summary>
                /// This link type is a byte, while the detail's matching value is an int. Copying
                /// from element to detail needs no cast.
                /// </summary>
                public byte ChargeElementPartyLinkType { get { return chargeelementpartylinktype; } set { chargeelementpartylinktype = value; } }
                public byte ChargeElementContraAccountType { get { return chargeelementcontraaccounttype; } set { chargeelementcontraaccounttype = value; } }
                public int ContraAccountId { get { return contraaccountid; } set { contraaccountid = value; } }
                public string ContraAccountCode { get { return contraaccountcode; } set { contraaccountcode = value; } }
                public string ContraAccountName { get { return contraaccountname; } set { contraaccountname = value; } }
                public int ContraSubAccountId { get { return contrasubaccountid; } set { contrasubaccountid = value; } }
                public string ContraSubAccountCode { get { return contrasubaccountcode; } set { contrasubaccountcode = value; } }
                public string ContraSubAccountName { get { return contrasubaccountname; } set { contrasubaccountname = value; } }
                /// <summary>
                /// Minimum and maximum are not compared with each other or with the default input.
                /// For example, minimum 8, maximum 3 and input 20 are all kept.
                /// </summary>
                public double ChargeElementDefaultInputValue { get { return chargeelementdefaultinputvalue; } set { chargeelementdefaultinputvalue = value; } }
                public double ChargeElementDefaultMinimumValue { get { return chargeelementdefaultminimumvalue; } set { chargeelementdefaultminimumvalue = value; } }
                public double ChargeElementDefaultMaximumValue { get { return chargeelementdefaultmaximumvalue; } set { chargeelementdefaultmaximumvalue = value; } }
                /// <summary>
                /// Each data field id is stored apart from its field name and from the type string
                /// declared further down. Updating one does not update the others.
                /// </summary>
                public int InputDataFieldId { get { return inputdatafieldid; } set { inputdatafieldid = value; } }
                public string InputDataFieldFieldName { get { return inputdatafieldfieldname; } set { inputdatafieldfieldname = value; } }
                public int MinimumDataFieldId { get { return minimumdatafieldid; } set { minimumdatafieldid = value; } }
                public string MinimumDataFieldFieldName { get { return minimumdatafieldfieldname; } set { minimumdatafieldfieldname = value; } }
                public int MaximumDataFieldId { get { return maximumdatafieldid; } set { maximumdatafieldid = value; } }
                public string MaximumDataFieldFieldName { get { return maximumdatafieldfieldname; } set { maximumdatafieldfieldname = value; } }
                public byte ChargeElementLoadValidationType { get { return chargeelementloadvalidationtype; } set { chargeelementloadvalidationtype = value; } }
                public byte ChargeElementToleranceType { get { return chargeelementtolerancetype; } set { chargeelementtolerancetype = value; } }
                /// <summary>
                /// Tolerance values accept any double, including negatives. Nothing here applies
                /// them or checks them against the tolerance type.
                /// </summary>
                public double ChargeElementTolerancePlusValue { get { return chargeelementtoleranceplusvalue; } set { chargeelementtoleranceplusvalue = value; } }
                public double ChargeElementToleranceMinusValue { get { return chargeelementtoleranceminusvalue; } set { chargeelementtoleranceminusvalue = value; } }
                public int PartyAccountCriteriaConfigId { get { return partyaccountcriteriaconfigid; } set { partyaccountcriteriaconfigid = value; } }
                public string PartyAccountCriteriaConfigCode { get { return partyaccountcriteriaconfigcode; } set { partyaccountcriteriaconfigcode = value; } }
                public string PartyAccountCriteriaConfigName { get { return partyaccountcriteriaconfigname; } set { partyaccountcriteriaconfigname = value; } }
                public int ContraAccountCriteriaConfigId { get { return contraaccountcriteriaconfigid; } set { contraaccountcriteriaconfigid = value; } }
                public string ContraAccountCriteriaConfigCode { get { return contraaccountcriteriaconfigcode; } set { contraaccountcriteriaconfigcode = value; } }
                public string ContraAccountCriteriaConfigName { get { return contraaccountcriteriaconfigname; } set { contraaccountcriteriaconfigname = value; } }
                /// <summary>
                /// The dependency id, code and name are set independently. There is no check
                /// against ChargeElementId, so an element may refer to itself.
                /// </summary>
                public int DependsOnChargeElementId { get { return dependsonchargeelementid; } set { dependsonchargeelementid = value; } }
                public string DependsOnChargeElementCode { get { return dependsonchargeelementcode; } set { dependsonchargeelementcode = value; } }
                public string DependsOnChargeElementName { get { return dependsonchargeelementname; } set { dependsonchargeelementname = value; } }
                public int FormulaId { get { return formulaid; } set { formulaid = value; } }
                public string FormulaCode { get { return formulacode; } set { formulacode = value; } }
                public string FormulaName { get { return formulaname; } set { formulaname = value; } }
                /// <summary>
                /// The merge settings are bytes, and any value from 0 to 255 is kept.
                /// </summary>
                public byte ChargeElementPartyAccountMerge { get { return chargeelementpartyaccountmerge; } set { chargeelementpartyaccountmerge = value; } }
                public byte ChargeElementContraAccountMerge { get { return chargeelementcontraaccountmerge; } set { chargeelementcontraaccountmerge = value; } }
                public string ChargeElementInputDataFieldType { get { return chargeelementinputdatafieldtype; } set { chargeelementinputdatafieldtype = value; } }
                public string ChargeElementMinimumDataFieldType { get { return chargeelementminimumdatafieldtype; } set { chargeelementminimumdatafieldtype = value; } }
                public string ChargeElementMaximumDataFieldType { get { return chargeelementmaximumdatafieldtype; } set { chargeelementmaximumdatafieldtype = value; } }
                /// <summary>
                /// Sort order is a short, limited to -32768 to 32767. Nothing here keeps values
                /// unique across elements.
                /// </summary>
                public short ChargeElementSortOrder { get { return chargeelementsortorder; } set { chargeelementsortorder = value; } }
                public byte ChargeElementStatus { get { return chargeelementstatus; } set { chargeelementstatus = value; } }
                /// <summary>
                /// Starts at 5 on a new element. The setter accepts any byte and replaces that
                /// starting value.
                /// </summary>
                public byte ChargeElementSourceType { get { return chargeelementsourcetype; } set { chargeelementsourcetype = value; } }
                /// <summary>
                /// Starts at 1 and is a short. Nothing in this class increments it when other
                /// properties change.
                /// </summary>
                public short ChargeElementVersion { get { return chargeelementversion; } set { chargeelementversion = value; } }
                /// <summary>
                /// The audit ids, dates and names are separate fields. A name is not looked up from
                /// its id, and a date left unset stays at DateTime.MinValue.
                /// </summary>
                public int ChargeElementCreatedById { get { return chargeelementcreatedbyid; } set { chargeelementcreatedbyid = value; } }
                public DateTime ChargeElementCreatedOn { get { return chargeelementcreatedon; } set { chargeelementcreatedon = value; } }
                public string ChargeElementCreatedByName { get { return chargeelementcreatedbyname; } set { chargeelementcreatedbyname = value; } }
                public int ChargeElementModifiedById { get { return chargeelementmodifiedbyid; } set { chargeelementmodifiedbyid = value; } }
                public DateTime ChargeElementModifiedOn { get { return chargeelementmodifiedon; } set { chargeelementmodifiedon = value; } }
                public string ChargeElementModifiedByName { get { return chargeelementmodifiedbyname; } set { chargeelementmodifiedbyname = value; } }
                #endregion

        }

        #region Picklist
        /// <summary>
        /// Because this is a struct, assignment and method arguments copy it. A default instance
        /// has id 0 and null code and name. A property cannot be set on an element reached through
        /// a List indexer, which does not compile; copy it out, change the copy and write it back.
        /// </summary>
        public struct ChargeElementPicklistDTO
        {
                private int chargeelementpicklistid;
                private string chargeelementpicklistcode;
                private string chargeelementpicklistname;

                #region Properties
                public int ChargeElementPicklistId { get { return chargeelementpicklistid; } set { chargeelementpicklistid = value; } }
                public string ChargeElementPicklistCode { get { return chargeelementpicklistcode; } set { chargeelementpicklistcode = value; } }
                public string ChargeElementPicklistName { get { return chargeelementpicklistname; } set { chargeelementpicklistname = value; } }
                #endregion

        }


        /// <summary>
        /// Same shape as the element picklist struct but with generic member names. One cannot be
        /// assigned to the other, so moving values between them means copying Id, Code and Name one
        /// by one.
        /// </summary>
        public struct ChargePicklistDTO
        {
                private int id;
                private string code;
                private string name;

                #region Properties
                public int Id { get { return id; } set { id = value; } }
                public string Code { get { return code; } set { code = value; } }
                public string Name { get { return name; } set { name = value; } }
                #endregion

        }


        #endregion
}
