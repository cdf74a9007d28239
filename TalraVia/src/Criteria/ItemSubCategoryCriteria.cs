/*
 * Holds a sub-category's id, code, name and a selected flag as read-write properties that store
 * and return private fields unchanged. Strings start null and numbers at 0.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class ItemSubCategoryCriteria
	{
		private int itemsubcategorycriteriaid;
		private string itemsubcategorycriteriacode;
		private string itemsubcategorycriterianame;
		/// <summary>
		/// A byte, not a bool, so any value from 0 to 255 can be stored; nothing here limits it to
		/// 0 and 1.
		/// </summary>
		private byte itemsubcategorycriteriaisselected;
			
		
		public int ItemSubCategoryCriteriaId
		{
			get { return this.itemsubcategorycriteriaid; }
			set { this.itemsubcategorycriteriaid = value; }
		}	
		
		public string ItemSubCategoryCriteriaCode
		{
			get { return this.itemsubcategorycriteriacode; }
			set { this.itemsubcategorycriteriacode = value; }
		}	
		
		public string ItemSubCategoryCriteriaName
		{
			get { return this.itemsubcategorycriterianame; }
			set { this.itemsubcategorycriterianame = value; }
		}	
		
		public byte ItemSubCategoryCriteriaIsSelected
		{
			get { return this.itemsubcategorycriteriaisselected; }
			set { this.itemsubcategorycriteriaisselected = value; }
		}	
	}
}
