/*
 * Carries one picklist row for new production, with the same indent, nesting plan, detail, SKU,
 * item and process fields as the dismantling row. It adds good and rejected quantities and a
 * previously produced quantity. Each property is a plain pass-through to its private field, so no
 * total is checked or derived here. ProductionQuantity is not required to equal GoodQuantity plus
 * RejectedQuantity, and BalanceQuantity is whatever the filler stored.
 */
using System;
using TalraVia.DTO.WorkCenter;

namespace TalraVia.DTO.Indent
{
	public class IndentPicklistNewDTO
	{
		private int id;
		private string indentnumber;
		/// <summary>
		/// IndentDate and ReferenceDate have no initializer and stay at DateTime.MinValue until
		/// set.
		/// </summary>
		private DateTime indentdate;
		private string referencenumber;
		private DateTime referencedate;
		private int nestingplanid;
		private string nestingplancode;
		private int indentdetailid;
		private int mmdetailid;
		private string documentnumber;
		private int skuid;
		private string skucode;
		private string skuname;
		private int itemid;
		private string itemcode;
		private string itemname;
		private int processid;
		private string processcode;
		private string processname;
		private decimal plannedquantity;
		private decimal productionquantity;
		/// <summary>
		/// Good and rejected quantities are fields of their own beside ProductionQuantity. With 10
		/// good and 2 rejected, the object still reports whatever ProductionQuantity was set to,
		/// not 12.
		/// </summary>
		private decimal goodquantity;
		private decimal rejectedquantity;
		private decimal balancequantity;
        private int resourcepunchstatus;
        /// <summary>
        /// PrevProduced is a separate decimal. Nothing here adds it to ProductionQuantity or
        /// subtracts it from BalanceQuantity, so any such relation must be applied by the code that
        /// fills the row.
        /// </summary>
        private decimal prevproduced;

        public int Id { get => id; set => id = value; }
		public string IndentNumber { get => indentnumber; set => indentnumber = value; }
		public DateTime IndentDate { get => indentdate; set => indentdate = value; }
		public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
		public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
		public int NestingPlanId { get => nestingplanid; set => nestingplanid = value; }
		public string NestingPlanCode { get => nestingplancode; set => nestingplancode = value; }
		public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
		public int MMDetailId { get => mmdetailid; set => mmdetailid = value; }
		public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
		public int SKUId { get => skuid; set => skuid = value; }
		public string SKUCode { get => skucode; set => skucode = value; }
		public string SKUName { get => skuname; set => skuname = value; }
		public int ItemId { get => itemid; set => itemid = value; }
		public string ItemCode { get => itemcode; set => itemcode = value; }
		public string ItemName { get => itemname; set => itemname = value; }
		public int ProcessId { get => processid; set => processid = value; }
		public string ProcessCode { get => processcode; set => processcode = value; }
		public string ProcessName { get => processname; set => processname = value; }
		public decimal PlannedQuantity { get => plannedquantity; set => plannedquantity = value; }
		public decimal GoodQuantity { get => goodquantity; set => goodquantity = value; }
		public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
		public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
		public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public int ResourcePunchStatus { get => resourcepunchstatus; set => resourcepunchstatus = value; }
        public decimal PrevProduced { get => prevproduced; set => prevproduced = value; }
    }
}
