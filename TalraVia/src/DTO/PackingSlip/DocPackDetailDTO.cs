/*
 * Holds one detail line of a packing document as a plain mutable object. Every property reads and
 * writes its own private field with no validation, conversion or side effect, so a value comes
 * back exactly as it was set. Nothing here computes totals. PackDetailTotalNetWeight,
 * PackingTotalGrossWeight and ItemBasicValueFC stay as stored, whatever TareWeight, NumberOfPacks,
 * RateFC or Quantity hold, so callers must keep related values consistent. Numeric members mix
 * int, long, double and decimal, which decides which copies to and from the other packing DTOs
 * need explicit casts. Unset members read as their defaults: 0, DateTime.MinValue or null.
 */
using System;

namespace TalraVia.DTO.PackingSlip
{
    /// <summary>
    /// No Equals or GetHashCode override is declared, so == and Equals use reference identity. Two
    /// instances with identical values compare unequal, and deduplicating lines means comparing
    /// keys such as PackDocumentDetailId by hand.
    /// </summary>
    public class DocPackDetailDTO
    {
        private int packdocumentid;
        private string packname;
        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }        

        /// <summary>
        /// PackDocumentId, PackDocumentDetailId and PackLotId are non-nullable int. An id that was
        /// never set reads as 0, the same as an explicit 0, so "not set" cannot be told apart from
        /// zero.
        /// </summary>
        public int PackDocumentId
        {
            get { return packdocumentid; }
            set { packdocumentid = value; }
        }

        private int packdocumentdetailid;
        public int PackDocumentDetailId
        {
            get { return packdocumentdetailid; }
            set { packdocumentdetailid = value; }
        }

        private int packlotid;
        public int PackLotId
        {
            get { return packlotid; }
            set { packlotid = value; }
        }

        /// <summary>
        /// PackDetailSlNo is long here but short in PackingSlipReportDTO. Copying it across needs
        /// an explicit cast, and in an unchecked context values above 32767 wrap: 40000 becomes
        /// -25536.
        /// </summary>
        private long packdetailslno;
        public long PackDetailSlNo
        {
            get { return packdetailslno; }
            set { packdetailslno = value; }
        }
           

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
       
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
         
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
         
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
       
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
          
        /// <summary>
        /// These totals are double, while PackNetWeight and PackGrossWeight below are decimal, and
        /// the two types convert only through explicit casts. Double arithmetic is binary: 0.1 +
        /// 0.2 gives 0.30000000000000004, whereas 0.1m + 0.2m gives exactly 0.3m.
        /// </summary>
        private double packdetailtotalgrossweight;
        public double PackDetailTotalGrossWeight
        {
            get { return packdetailtotalgrossweight; }
            set { packdetailtotalgrossweight = value; }
        }

        private double packdetailtotalnetweight;
        public double PackDetailTotalNetWeight
        {
            get { return packdetailtotalnetweight; }
            set { packdetailtotalnetweight = value; }
        }
          
        /// <summary>
        /// Neither setter checks that CEXMinNumber is at most CEXMaxNumber, so a reversed pair is
        /// stored as given.
        /// </summary>
        private int cexminnumber;
        public int CEXMinNumber
        {
            get { return cexminnumber; }
            set { cexminnumber = value; }
        }
          
        private int cexmaxnumber;
        public int CEXMaxNumber
        {
            get { return cexmaxnumber; }
            set { cexmaxnumber = value; }
        }
          
        /// <summary>
        /// MINPackNumber and MAXPackNumber are strings, so ordering them as pack numbers means
        /// parsing them first. Ordinal string comparison puts "10" before "9".
        /// </summary>
        private string minpacknumber;
        public string MINPackNumber
        {
            get { return minpacknumber; }
            set { minpacknumber = value; }
        }
          
        private string maxpacknumber;
        public string MAXPackNumber
        {
            get { return maxpacknumber; }
            set { maxpacknumber = value; }
        }
         
        private string packlotnumber;
        public string PackLotNumber
        {
            get { return packlotnumber; }
            set { packlotnumber = value; }
        }

        private string packdimension;
        public string PackDimension
        {
            get { return packdimension; }
            set { packdimension = value; }
        }
         
        /// <summary>
        /// TareWeight is stored on its own. Setting net 10.0 and tare 0.5 does not make any gross
        /// weight 10.5; the gross totals change only when assigned.
        /// </summary>
        private double tareweight;
        public double TareWeight
        {
            get { return tareweight; }
            set { tareweight = value; }
        }


        /// <summary>
        /// NumberOfPacks is long. PackingSlipReportDTO.TotalPacks is decimal: long converts to
        /// decimal implicitly and exactly, but going back needs a cast that drops the fraction, so
        /// 2.7m becomes 2.
        /// </summary>
        private long numberofpacks;
        public long NumberOfPacks
        {
            get { return numberofpacks; }
            set { numberofpacks = value; }
        }

        /// <summary>
        /// Quantity is decimal, TransactionQuantity double and TransactionActualQuantity decimal.
        /// Moving a value between these needs explicit casts, and double-to-decimal throws
        /// OverflowException for NaN or infinity.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private double transactionquantity;
        public double TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }
          
        /// <summary>
        /// The setter keeps the DateTime exactly as passed, including its Kind, so local and UTC
        /// values are not normalised.
        /// </summary>
        private DateTime packlotdate;
        public DateTime PackLotDate
         {
             get { return packlotdate; } 
             set { packlotdate = value; }
         }
         
        private string packdetailremarks;
        public string PackDetailRemarks
         {
             get { return packdetailremarks; }
             set { packdetailremarks = value; }
         }

        /// <summary>
        /// The Pre and PrePre number/date pairs are independent fields. Their dates are
        /// non-nullable DateTime, so an absent reference shows as DateTime.MinValue rather than
        /// null.
        /// </summary>
        private int predocumentid;
        public int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }

        private string predocumentnumber;
        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        private DateTime predocumentdate;
        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        private string prepredocumentnumber;
        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }

        private DateTime prepredocumentdate;
        public DateTime PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }

        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
           
        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
         
        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
           
        /// <summary>
        /// These party-reference pairs follow the same rules as the document pairs above. Their
        /// strings may be null and their dates default to DateTime.MinValue.
        /// </summary>
        private string prepartyreferencenumber;
        public string PrePartyReferenceNumber
        {
            get { return prepartyreferencenumber; }
            set { prepartyreferencenumber = value; }
        }

        private DateTime prepartyreferencedate;
        public DateTime PrePartyReferenceDate
        {
            get { return prepartyreferencedate; }
            set { prepartyreferencedate = value; }
        }

        private string preprepartyreferencenumber;
        public string PrePrePartyReferenceNumber
        {
            get { return preprepartyreferencenumber; }
            set { preprepartyreferencenumber = value; }
        }

        private DateTime preprepartyreferencedate;
        public DateTime PrePrePartyReferenceDate
        {
            get { return preprepartyreferencedate; }
            set { preprepartyreferencedate = value; }
        }

        private string newremarks;
        public string NewRemarks
        {
            get { return newremarks; }
            set { newremarks = value; }
        }

        private string packnumber;

        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }


        private decimal transactionactualquantity;
        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }

        private decimal itemnetweight;
        public decimal ItemNetWeight
        {
            get { return itemnetweight; }
            set { itemnetweight = value; }
        }




        /// <summary>
        /// GoodQuantity and RejectedQuantity are not checked against Quantity. Good 8 plus rejected
        /// 3 with Quantity 10 is accepted, and so are negative values.
        /// </summary>
        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private decimal rejectedquantity;

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        /// <summary>
        /// PackingTotalNetWeight and PackingTotalGrossWeight are double and separate from the
        /// PackDetailTotal pair. Nothing aggregates detail weights into them.
        /// </summary>
        private double packingtotalnetweight;

        public double PackingTotalNetWeight
        {
            get { return packingtotalnetweight; }
            set { packingtotalnetweight = value; }
        }
        private double packingtotalgrossweight;

        public double PackingTotalGrossWeight
        {
            get { return packingtotalgrossweight; }
            set { packingtotalgrossweight = value; }
        }
        
        /// <summary>
        /// SlNo, SerialNo, PackSlNo and PackDetailSlNo are four independent long values. Setting
        /// one never changes another, and nothing checks them for uniqueness.
        /// </summary>
        private long slno;

        public long SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private long serialno;

        public long SerialNo
        {
            get { return serialno; }
            set { serialno = value; }
        }
        private long packslno;

        public long PackSlNo
        {
            get { return packslno; }
            set { packslno = value; }
        }
        /// <summary>
        /// PackDetailQuantity is double here but decimal in PackingSlipReportDTO, so copying it
        /// either way needs an explicit cast.
        /// </summary>
        private double packdetailquantity;

        public double PackDetailQuantity
        {
            get { return packdetailquantity; }
            set { packdetailquantity = value; }
        }


        /// <summary>
        /// PackingNumber, PackNumber, PackName and PackLotNumber are unrelated strings, and setting
        /// one leaves the others unchanged.
        /// </summary>
        private string packingnumber;

        public string PackingNumber
        {
            get { return packingnumber; }
            set { packingnumber = value; }
        }

        /// <summary>
        /// BINNumber differs in case from PackingSlipReportDTO.BinNumber. C# member names are
        /// case-sensitive, so a name-based copy that matches case-sensitively will not pair them.
        /// </summary>
        private string binnumber;

        public string BINNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        /// <summary>
        /// ItemBasicValueFC is not derived from RateFC. With RateFC 2.5 and Quantity 4,
        /// ItemBasicValueFC still reads 0 until it is assigned.
        /// </summary>
        private decimal ratefc;
        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
        private decimal packnetweight;
        public decimal PackNetWeight
        {
            get { return packnetweight; }
            set { packnetweight = value; }
        }
        private decimal packgrossweight;
        public decimal PackGrossWeight
        {
            get { return packgrossweight; }
            set { packgrossweight = value; }
        }
        /// <summary>
        /// SOLVOFENCode is stored in the field hsncode and SOLVOFENName in hsnname, so inside the
        /// class those field names are the storage for these properties.
        /// </summary>
        private string hsncode;
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }
        private string hsnname;
        public string SOLVOFENName
        {
            get { return hsnname; }
            set { hsnname = value; }
        }

        private decimal itembasicvaluefc;
        public decimal ItemBasicValueFC
        {
            get { return itembasicvaluefc; }
            set { itembasicvaluefc = value; }
        }




    }
}
