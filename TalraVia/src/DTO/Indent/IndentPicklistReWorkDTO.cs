/*
 * Carries one picklist row for rework, with the indent header, nesting plan, detail ids, SKU, item
 * and process fields that the other picklist rows also hold. It also has planned, production and
 * balance quantities and a business type given as id, code and name. All properties are plain get
 * and set over private fields. Nothing links the ids to their codes and names or keeps the
 * quantities in step.
 */
using System;
using TalraVia.DTO.WorkCenter;

namespace TalraVia.DTO.Indent
{
	public class IndentPicklistReWorkDTO
	{
		private int id;
		private string indentnumber;
		/// <summary>
		/// Both dates lack initializers and read as DateTime.MinValue until assigned.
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
		private decimal balancequantity;
        /// <summary>
        /// ResourcePunchStatus is a bare int with no set of values defined in this class, and it
        /// reads 0 until assigned.
        /// </summary>
        private int resourcepunchstatus;
		/// <summary>
		/// The business type fields are the only members that set this row apart from the
		/// dismantling row. A row whose type was never assigned shows BiztypeId 0 with a null
		/// BiztypeCode and BiztypeName.
		/// </summary>
		private int biztypeid;
		private string biztypecode;
		private string biztypename;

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
        public int BiztypeId { get => biztypeid; set => biztypeid = value; }
        public string BiztypeCode { get => biztypecode; set => biztypecode = value; }
        public string BiztypeName { get => biztypename; set => biztypename = value; }
    }
}
