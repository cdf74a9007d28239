/*
 * Carries one row of a schedule-receipt detail report from an MRP run: the item and SKU, each as
 * id, code and name; a document and a reference, each as number and date; a party branch id and a
 * work-centre id with party and work-centre codes and names; and the schedule's date, quantity,
 * amount to receive and amount in process. DateFrom and DateTo hold a period in the same object as
 * the row values. No property derives its value from another.
 */
using System;

namespace TalraVia.DTO.MRPRun
{
    public class MRPScheduleReceiptDetailReportDTO
    {
        /// <summary>
        /// Every id starts at 0, every text at empty and every date at DateTime.MinValue, so unset
        /// members read as these defaults rather than null.
        /// </summary>
        int itemid = 0;
        string itemcode = string.Empty;
        string itemname = string.Empty;

        int skuid = 0;
        string skucode = string.Empty;
        string skuname = string.Empty;
        DateTime documentdate = DateTime.MinValue;
        string documentnumber = string.Empty;
        DateTime referencedate = DateTime.MinValue;
        string referencenumber = string.Empty;
        /// <summary>
        /// PartyBranchId and WorkCenterId are separate fields, and nothing here requires that
        /// exactly one be set, so a reader should check both before choosing which code and name
        /// pair to show.
        /// </summary>
        int partybranchid = 0;
        int workcenterid = 0;
        string partycode = string.Empty;
        string partyname = string.Empty;
        string workcentercode = string.Empty;
        string workcentername = string.Empty;

        /// <summary>
        /// DateFrom and DateTo are stored as given; no check keeps DateFrom at or before DateTo,
        /// and both stay DateTime.MinValue, equal to default(DateTime), until assigned.
        /// </summary>
        DateTime datefrom = DateTime.MinValue;
        DateTime dateto = DateTime.MinValue;
        /// <summary>
        /// ScheduleQuantity, ToReceive and InProcess are independent decimals; the class computes
        /// none from the others, so a schedule of 100 with 30 to receive and 20 in process keeps
        /// exactly those three values as set.
        /// </summary>
        decimal schedulequantity = 0;
        DateTime scheduledate = DateTime.MinValue;
        decimal toreceive = 0;
        decimal inprocess = 0;

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        /// <summary>
        /// DocumentDate and ReferenceDate default to DateTime.MinValue; compare against that value
        /// to detect a date that was never filled.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }

        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }
            set
            {
                partybranchid = value;
            }
        }
        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        public string WorkCenterCode
        {
            get
            {
                return workcentercode;
            }
            set
            {
                workcentercode = value;
            }
        }
        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }
            set
            {
                workcentername = value;
            }
        }
        public DateTime DateFrom
        {
            get
            {
                return datefrom;
            }
            set
            {
                datefrom = value;
            }
        }
        public DateTime DateTo
        {
            get
            {
                return dateto;
            }
            set
            {
                dateto = value;
            }
        }
        public decimal ScheduleQuantity
        {
            get
            {
                return schedulequantity;
            }
            set
            {
                schedulequantity = value;
            }
        }
        /// <summary>
        /// ScheduleDate is a single date for the row, distinct from the DateFrom to DateTo period,
        /// and it also defaults to DateTime.MinValue.
        /// </summary>
        public DateTime ScheduleDate
        {
            get
            {
                return scheduledate;
            }
            set
            {
                scheduledate = value;
            }
        }
        public decimal ToReceive
        {
            get
            {
                return toreceive;
            }
            set
            {
                toreceive = value;
            }
        }
        /// <summary>
        /// InProcess here has an upper-case P, while the planning summary report spells its similar
        /// property Inprocess, so case-sensitive name matching treats the two as different.
        /// </summary>
        public decimal InProcess
        {
            get
            {
                return inprocess;
            }
            set
            {
                inprocess = value;
            }
        }

    }
}
