/*
 * Holds one flat picklist row for dismantling work. It carries the indent header numbers and
 * dates, the nesting plan, the indent and MM detail ids and a document number. It also carries the
 * SKU, item and process, each as id, code and name, plus planned, production and balance
 * quantities and a punch status. Every property reads and writes its own private field with no
 * checks and no derived values. Whatever fills the object must set each value itself, and nothing
 * here keeps the three quantities consistent with one another.
 */
using System;
using TalraVia.DTO.WorkCenter;

namespace TalraVia.DTO.Indent
{
	public class IndentPicklistDismantlingDTO
	{
		private int id;
		private string indentnumber;
		/// <summary>
		/// Neither date has an initializer, so an unset IndentDate or ReferenceDate stays at
		/// DateTime.MinValue rather than the current time.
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
		/// <summary>
		/// The quantities are decimal, so arithmetic done on them elsewhere keeps exact decimal
		/// fractions. BalanceQuantity is stored as given, not computed from PlannedQuantity and
		/// ProductionQuantity.
		/// </summary>
		private decimal plannedquantity;
		private decimal productionquantity;
		private decimal balancequantity;
        private int resourcepunchstatus;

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
		public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
		public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public int ResourcePunchStatus { get => resourcepunchstatus; set => resourcepunchstatus = value; }
    }
}
