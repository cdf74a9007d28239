/*
 * Defines three flat rows for clinical billing import: a header, its detail lines, and advance
 * return vouchers. Each holds text values such as codes and numbers alongside int ids like OUID
 * and ACCOUNTID, all as auto-properties with no logic, so nothing here resolves a code to its id
 * or checks that the two agree.
 */
using System;

namespace TalraVia.DTO.MMHead
{
   /// <summary>
   /// Header row of a clinical billing import; detail rows in OBLARIOClinicalDetailDTO link back
   /// to it by DOCUMENTNUMBER, so that value must match exactly on both sides.
   /// </summary>
   public class OBLARIOClinicalDTO
    {
        public string MRDNO { get; set; }
        public string CATEGORY { get; set; }
        public string SUBCATEGORY { get; set; }
        public string REFERENCENUMBER { get; set; }
        public string DOCUMENTNUMBER { get; set; }
        public DateTime DOCUMENTDATE { get; set; }
        /// <summary>
        /// DOCUMENTAMOUNT, INSURANCEAMOUNT, PATIENTAMOUNT and DISCOUNT are stored separately;
        /// nothing checks that, for example, 1000 equals 700 insurance plus 300 patient.
        /// </summary>
        public decimal DOCUMENTAMOUNT { get; set; }
        public decimal INSURANCEAMOUNT { get; set; }
        public decimal PATIENTAMOUNT { get; set; }
        public decimal DISCOUNT { get; set; }
        public string BILLERNAME { get; set; }
        public string REMARKS { get; set; }
        public string ALLOCATION { get; set; }
        public string OU { get; set; }
        public string TYPEOFIMPORT { get; set; }
        /// <summary>
        /// These int ids default to 0 when not set, so an unassigned id cannot be told from a
        /// stored 0.
        /// </summary>
        public int CONTACTID { get; set; }
        public int PARTYAGENTID { get; set; }
        public int PARTYBRANCHID { get; set; }
        public int BILLTOADDERESSID { get; set; }
        public int MMHEADPARTYAGENTID { get; set; }
        public int OUID { get; set; }
        public int OUCURRENCYID { get; set; }
        public int PERIODID { get; set; }
        public int BIZTYPECLASSID { get; set; }
        public int BIZTYPEID { get; set; }
        public int STOREID { get; set; }
        public int OTHERCHARGEID { get; set; }
        public int ADDITIONALCHARGEID { get; set; }
        public int ACCOUNTPOSTTYPE { get; set; }
        public int ALLOCATIONID { get; set; }
        public int TAXTRANSACTIONTYPEID { get; set; }
    }
    public class OBLARIOClinicalDetailDTO
    {
        public string DOCUMENTNUMBER { get; set; }
        public int ITEMID { get; set; }
        public string ITEMCODE { get; set; }
        public int PURCHASEUOMID { get; set; }
        /// <summary>
        /// ITEMISSTOCKPOSTING is an int, not a bool, so any integer is accepted; the class does not
        /// limit it to 0 and 1.
        /// </summary>
        public int ITEMISSTOCKPOSTING { get; set; }
        public string ITEMNAME { get; set; }
        public int ACCOUNTID { get; set; }
        public string ACCOUNTCODE { get; set; }
        public int INSTRUMENTID { get; set; }
        public int INSTRUMENTACCOUNTID { get; set; }
        /// <summary>
        /// Detail lines carry their own insurance and patient amounts, and nothing here enforces
        /// that they sum to the header's figures.
        /// </summary>
        public decimal PATIENTPAID { get; set; }
        public decimal INSTRUMENTAMOUNT { get; set; }
        public decimal INSURANCEAMOUNT { get; set; }
        public decimal PATIENTAMOUNT { get; set; }
    }
    public class OBLARIOClinicalAdvanceReturnDTO
    {
        public int ID { get; set; }
        public string MRDNUMBER { get; set; }
        public string REFERENCENUMBER { get; set; }
        public string VOUCHERNUMBER { get; set; }
        /// <summary>
        /// VOUCHERDATE is a DateTime and reads DateTime.MinValue if never set.
        /// </summary>
        public DateTime VOUCHERDATE { get; set; }
        public decimal VOUCHERAMOUNT { get; set; }
        public int OUID { get; set; }
        public int OUCURRENCYID { get; set; }
        public int PERIODID { get; set; }
        public int BIZTYPECLASSID { get; set; }
        public int BIZTYPEID { get; set; }
        public int ACCOUNTID { get; set; }
        public string ACCOUNTCODE { get; set; }
        public int INSTRUMENTID { get; set; }
    }
}
