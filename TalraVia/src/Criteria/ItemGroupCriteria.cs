/*
 * Holds one item group's id, code, name, parent id and status as read-write properties. Each
 * property passes straight through to a private field, with no checks or logic.
 */
using System.Windows.Forms;
namespace TalraVia.Criteria
{
	public class ItemGroupCriteria
	{
		/// <summary>
		/// Unlike the sibling criteria classes, these fields start with explicit values. A fresh
		/// instance therefore reports empty strings rather than null for code and name, and 0 for
		/// the numbers.
		/// </summary>
		private int itemmgroupid = 0;
		private string itemgroupcode = "";
		private string itemgroupname = "";
		private int itemgroupparentid = 0;
		private byte itemgroupstatus = 0;
			
		
		public int ItemGroupId
		{
			get { return this.itemmgroupid; }
			set { this.itemmgroupid = value; }
		}	
		
		public string ItemGroupCode
		{
			get { return this.itemgroupcode; }
			set { this.itemgroupcode = value; }
		}	
		
		public string ItemGroupName
		{
			get { return this.itemgroupname; }
			set { this.itemgroupname = value; }
		}	
		
		public int ItemGroupParentId
		{
			get { return this.itemgroupparentid; }
			set { this.itemgroupparentid = value; }
		}	
		
		public byte ItemGroupStatus
		{
			get { return this.itemgroupstatus; }
			set { this.itemgroupstatus = value; }
		}	
	}
}
