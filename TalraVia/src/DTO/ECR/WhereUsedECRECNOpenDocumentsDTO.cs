/*
 * Represents one open-document row of the ECR/ECN where-used report as a flat, mutable property
 * bag with no logic. WhereUsedECRECNReportDTO keeps a list of these in
 * WhereUsedECRECNOpenDocumentsArray. This class's property names match that report class's
 * ...ForOpenDocuments properties one for one, while BIZTransactionTypeName, DocumentNumber,
 * DocumentDate, PendingDate and PendingQuantity match the report's unsuffixed properties of the
 * same names. System is imported here for DateTime.
 */
using System;

namespace TalraVia.DTO.ECR
{
    /// <summary>
    /// Unlike WhereUsedECRECNReportDTO, this class has no base class, so its rows carry none of the
    /// ReportPaginationDTO members.
    /// </summary>
    public class WhereUsedECRECNOpenDocumentsDTO
    {
        #region Propertys

        /// <summary>
        /// Type and nature are free strings, and nothing restricts them to a fixed set of values.
        /// Both stay null until assigned.
        /// </summary>
        private string typeforopendocuments;

        public string TypeForOpenDocuments
        {
            get { return typeforopendocuments; }
            set { typeforopendocuments = value; }
        }

        private string natureforopendocuments;

        public string NatureForOpenDocuments
        {
            get { return natureforopendocuments; }
            set { natureforopendocuments = value; }
        }

        /// <summary>
        /// LevelForOpenDocuments is an int with no range check, and it reads 0 for a row that was
        /// never given a level.
        /// </summary>
        private int levelforopendocuments;

        public int LevelForOpenDocuments
        {
            get { return levelforopendocuments; }
            set { levelforopendocuments = value; }
        }

        private int usedinitemidforopendocuments;

        public int UsedInItemIdForOpenDocuments
        {
            get { return usedinitemidforopendocuments; }
            set { usedinitemidforopendocuments = value; }
        }

        /// <summary>
        /// The Sku and Ou spellings in this class differ in case from the report's flat SKUId and
        /// OUId properties, so a case-sensitive name lookup has to use each class's exact spelling.
        /// </summary>
        private int skuidforopendocuments;

        public int SkuIdForOpenDocuments
        {
            get { return skuidforopendocuments; }
            set { skuidforopendocuments = value; }
        }

        private string usedinitemcodeforopendocuments;

        public string UsedInItemCodeForOpenDocuments
        {
            get { return usedinitemcodeforopendocuments; }
            set { usedinitemcodeforopendocuments = value; }
        }

        private string usedinitemnameforopendocuments;

        public string UsedInItemNameForOpenDocuments
        {
            get { return usedinitemnameforopendocuments; }
            set { usedinitemnameforopendocuments = value; }
        }

        private string usedinskucodeforopendocuments;

        public string UsedInSkuCodeForOpenDocuments
        {
            get { return usedinskucodeforopendocuments; }
            set { usedinskucodeforopendocuments = value; }
        }

        private string usedinskunameforopendocuments;

        public string UsedInSkuNameForOpenDocuments
        {
            get { return usedinskunameforopendocuments; }
            set { usedinskunameforopendocuments = value; }
        }

        /// <summary>
        /// MainItemQty, QtyPer and TotQtyUsed are stored independently, and the class does not
        /// compute one from the others. A caller that changes one therefore has to update the rest
        /// itself.
        /// </summary>
        private decimal mainitemqtyforopendocuments;

        public decimal MainItemQtyForOpenDocuments
        {
            get { return mainitemqtyforopendocuments; }
            set { mainitemqtyforopendocuments = value; }
        }

        private decimal qtyperforopendocuments;

        public decimal QtyPerForOpenDocuments
        {
            get { return qtyperforopendocuments; }
            set { qtyperforopendocuments = value; }
        }

        private int ouidforopendocuments;
        public int OuIdForOpenDocuments
        {
            get { return ouidforopendocuments; }
            set { ouidforopendocuments = value; }
        }



        private int storeidforopendocuments;
        public int StoreIdForOpenDocuments
        {
            get { return storeidforopendocuments; }
            set { storeidforopendocuments = value; }
        }



        private decimal totqtyusedforopendocuments;
        public decimal TotQtyUsedForOpenDocuments
        {
            get { return totqtyusedforopendocuments; }
            set { totqtyusedforopendocuments = value; }
        }



        /// <summary>
        /// The transaction-type id and the four object ids below are plain ints. Each reads 0 when
        /// never assigned, and no link between them is enforced here.
        /// </summary>
        private int biztransactiontypeidforopendocuments;
        public int BiztransactionTypeIdForOpenDocuments
        {
            get { return biztransactiontypeidforopendocuments; }
            set { biztransactiontypeidforopendocuments = value; }
        }




        private int objectheadertypeidforopendocuments;
        public int ObjectHeaderTypeIdForOpenDocuments
        {
            get { return objectheadertypeidforopendocuments; }
            set { objectheadertypeidforopendocuments = value; }
        }




        private int objecttypeidforopendocuments;
        public int ObjectTypeIdForOpenDocuments
        {
            get { return objecttypeidforopendocuments; }
            set { objecttypeidforopendocuments = value; }
        }




        private int objectheaderidforopendocuments;
        public int ObjectHeaderIdForOpenDocuments
        {
            get { return objectheaderidforopendocuments; }
            set { objectheaderidforopendocuments = value; }
        }



        private int objectidforopendocuments;
        public int ObjectIdForOpenDocuments
        {
            get { return objectidforopendocuments; }
            set { objectidforopendocuments = value; }
        }



        private string biztransactiontypename;

        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }



        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// DocumentDate and PendingDate are non-nullable DateTime values. An unset one reads as
        /// DateTime.MinValue, and no ordering between the two dates is checked.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }



        private DateTime pendingdate;

        public DateTime PendingDate
        {
            get { return pendingdate; }
            set { pendingdate = value; }
        }
        
        /// <summary>
        /// The work-center and party-branch ids default to 0 when they are not assigned.
        /// </summary>
        private int workcenteridforopendocuments;
        public int WorkCenterIdForOpenDocuments
        {
            get { return workcenteridforopendocuments; }
            set { workcenteridforopendocuments = value; }
        }




        private int partybranchidforopendocuments;
        public int PartyBranchIdForOpenDocuments
        {
            get { return partybranchidforopendocuments; }
            set { partybranchidforopendocuments = value; }
        }




        /// <summary>
        /// CodeForOpenDocuments and NameForOpenDocuments are plain strings that stay null until
        /// assigned.
        /// </summary>
        private string codeforopendocuments;
        public string CodeForOpenDocuments
        {
            get { return codeforopendocuments; }
            set { codeforopendocuments = value; }
        }





        private string nameforopendocuments;
        public string NameForOpenDocuments
        {
            get { return nameforopendocuments; }
            set { nameforopendocuments = value; }
        }







        /// <summary>
        /// PendingQuantity accepts any decimal, negative values included, and reads 0m when unset.
        /// </summary>
        private decimal pendingquantity;

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        #endregion
    }
}
