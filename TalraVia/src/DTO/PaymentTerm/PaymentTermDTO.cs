/*
 * Holds one payment term: its code, name and remarks, audit fields for who created and last
 * modified it and when, sort order, status and version, and a list of PaymentTermDetailDTO lines.
 * The created-by and modified-by names sit beside their ids as separate values, set independently.
 * Apart from the detail list, no field has an initializer, so ids read 0, strings null and dates
 * DateTime.MinValue until set.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.PaymentTerm
{
    public class PaymentTermDTO
    {

        private int paymenttermid;
        private string paymenttermcode;
        private string paymenttermname;
        private string paymenttermremarks;
        private int paymenttermcreatedbyid;
        private DateTime paymenttermcreatedon;
        private string paymenttermcreatedbyname;
        private int paymenttermmodifiedbyid;
        private DateTime paymenttermmodifiedon;
        private string paymenttermmodifiedbyname;
        /// <summary>
        /// Sort order and version are shorts and status is a byte, each stored as given, so they
        /// are limited by their types alone.
        /// </summary>
        private short paymenttermsortorder;
        private byte paymenttermstatus;
        private short paymenttermversion;
        /// <summary>
        /// The detail list starts empty and is handed out directly. PaymentTermDetailArray returns
        /// this same list, so adding lines through it changes the term, and its setter can replace
        /// the list with another one or with null.
        /// </summary>
        private List<PaymentTermDetailDTO> paymenttermdetailarray = new List<PaymentTermDetailDTO>();
        public int PaymentTermId
        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }

        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }

        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }

        public string PaymentTermRemarks
        {
            get { return paymenttermremarks; }
            set { paymenttermremarks = value; }
        }
        public List<PaymentTermDetailDTO> PaymentTermDetailArray
        {
            get { return paymenttermdetailarray; }
            set { paymenttermdetailarray = value; }
        }

        public int PaymentTermCreatedById
        {
            get { return paymenttermcreatedbyid; }
            set { paymenttermcreatedbyid = value; }
        }

        public DateTime PaymentTermCreatedOn
        {
            get { return paymenttermcreatedon; }
            set { paymenttermcreatedon = value; }
        }

        public string PaymentTermCreatedByName
        {
            get { return paymenttermcreatedbyname; }
            set { paymenttermcreatedbyname = value; }
        }
        public int PaymentTermModifiedById
        {
            get { return paymenttermmodifiedbyid; }
            set { paymenttermmodifiedbyid = value; }
        }

        public DateTime PaymentTermModifiedOn
        {
            get { return paymenttermmodifiedon; }
            set { paymenttermmodifiedon = value; }
        }

        public string PaymentTermModifiedByName
        {
            get { return paymenttermmodifiedbyname; }
            set { paymenttermmodifiedbyname = value; }
        }
        public byte PaymentTermStatus
        {
            get { return paymenttermstatus; }
            set { paymenttermstatus = value; }
        }

        /// <summary>
        /// PaymentTermVersion holds whatever is assigned, and nothing here increments it when other
        /// fields change.
        /// </summary>
        public short PaymentTermVersion
        {
            get { return paymenttermversion; }
            set { paymenttermversion = value; }
        }

        public short PaymentTermSortOrder
        {
            get { return paymenttermsortorder; }
            set { paymenttermsortorder = value; }
        }
        
    }
}
