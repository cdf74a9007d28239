/*
 * Carries one charge and its detail lines as a mutable record. Each property reads and writes a
 * private field without checks, so whatever a caller assigns is kept exactly as given, including
 * null strings or a null list.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Charge
{
        public class ChargeDTO
        {


                /// <summary>
                /// Fields that are never set keep the language defaults: 0 for numbers and bytes,
                /// null for strings, and DateTime.MinValue for the dates. Two fields differ: isswap
                /// starts at 1 and the detail list starts empty rather than null.
                /// </summary>
                private int chargeid, reverseformulaid, chargecreatedbyid, chargemodifiedbyid; private string chargecode, chargename; private string reverseformulacode; private string reverseformulaname, reverseformulaexpression; private DateTime chargecreatedon, chargemodifiedon; private byte chargetype; private byte chargestatus; private List<ChargeDetailDTO> chargedetailarray = new List<ChargeDetailDTO>(); private short chargesortorder, chargeversion; private int isswap = 1;

                #region Properties
                public int ChargeId { get { return chargeid; } set { chargeid = value; } }
                public string ChargeCode { get { return chargecode; } set { chargecode = value; } }
                public string ChargeName { get { return chargename; } set { chargename = value; } }
                public byte ChargeType { get { return chargetype; } set { chargetype = value; } }
                public int ReverseFormulaId { get { return reverseformulaid; } set { reverseformulaid = value; } }
                public string ReverseFormulaCode { get { return reverseformulacode; } set { reverseformulacode = value; } }
                public string ReverseFormulaName { get { return reverseformulaname; } set { reverseformulaname = value; } }
                public string ReverseFormulaExpression { get { return reverseformulaexpression; } set { reverseformulaexpression = value; } }
                /// <summary>
                /// IsSwap is an int rather than a bool, so any integer is accepted and kept, not
                /// only 0 and 1.
                /// </summary>
                public int IsSwap { get { return isswap; } set { isswap = value; } }
                /// <summary>
                /// The getter returns the stored list itself, so adding lines through it changes
                /// this charge. The setter keeps the caller's reference and can replace the
                /// starting empty list with null. Each detail line has its own ChargeId, ChargeCode
                /// and ChargeName, and nothing here keeps them equal to this charge's values.
                /// </summary>
                public List<ChargeDetailDTO> ChargeDetailArray { get { return chargedetailarray; } set { chargedetailarray = value; } }
                public int ChargeCreatedById { get { return chargecreatedbyid; } set { chargecreatedbyid = value; } }
                public DateTime ChargeCreatedOn { get { return chargecreatedon; } set { chargecreatedon = value; } }
                public int ChargeModifiedById { get { return chargemodifiedbyid; } set { chargemodifiedbyid = value; } }
                public DateTime ChargeModifiedOn { get { return chargemodifiedon; } set { chargemodifiedon = value; } }
                public short ChargeSortOrder { get { return chargesortorder; } set { chargesortorder = value; } }
                public byte ChargeStatus { get { return chargestatus; } set { chargestatus = value; } }
                public short ChargeVersion { get { return chargeversion; } set { chargeversion = value; } }
                #endregion


        }
}
