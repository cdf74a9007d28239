/*
 * Holds one flattened stock-ledger row for reporting. It gives the item with its SKU, category,
 * subcategory, group, brand, model, code category and item type, each as an id, a code and a name.
 * It also gives the ledger date, store, work center, allocation, organization unit, transaction
 * type, class and subclass, unit of measure, inward and outward quantities with their posted
 * values, and two byte-coded type fields. It only stores values and computes or checks nothing, so
 * unset ints and doubles read 0, strings read null and the date reads DateTime.MinValue.
 */
using System;





namespace TalraVia.Poco.Reporting

{
	/// <summary>
	/// Marks the type for .NET runtime serialization, which works on the private fields below
	/// rather than on the properties.
	/// </summary>
	[Serializable]

	public class StockLedgerAbstractView

	{

		/// <summary>
		/// Each descriptor is kept three ways, as an int id, a code and a name, with no link
		/// between them, so a row can carry an id whose code or name disagrees.
		/// </summary>
		private int itemid;

		private string itemcode;

		private string itemname;

		private int skuid;

		private string skucode;

		private string skuname;

		private int categoryid;

		private string itemcategorycode;

		private string itemcategoryname;

		private int subcategoryid;

		private string itemsubcategorycode;

		private string itemsubcategoryname;

		private int itemgroupid;

		private string itemgroupcode;

		private string itemgroupname;

		private int itembrandid;

		private string itembrandcode;

		private string itembrandname;

		private int modelid;

		private string modelcode;

		private string modelname;

		private int codecategoryid;

		private string codecategorycode;

		private string codecategoryname;

		/// <summary>
		/// This is a non-nullable DateTime, so a row whose date was never set reads
		/// DateTime.MinValue rather than appearing absent.
		/// </summary>
		private DateTime stockledgerdate;

		/// <summary>
		/// The store is held as an id, a code and a name, while the work center, allocation and
		/// organization unit below carry only an int id.
		/// </summary>
		private int storeid;

		private string storecode;

		private string storename;

		private int workcenterid;

		private int allocationid;

		private int ouid;

		/// <summary>
		/// Transaction type, class and subclass are three independent ids; nothing enforces that
		/// the subclass belongs to the class.
		/// </summary>
		private int biztransactiontypeid;

		private int biztransactionclassid;

		private int biztransactionsubclassid;

		/// <summary>
		/// Inward and outward quantities each sit beside their own posted value; a row may carry
		/// both, and no net quantity is computed here.
		/// </summary>
		private double inward;

		private double inwardpostedvalue;

		private double outward;

		private double outwardpostedvalue;

		/// <summary>
		/// The unit of measure is kept as an id and a code, without a name.
		/// </summary>
		private int uomid;

		private string uomcode;

		/// <summary>
		/// PostedValue is stored on its own and is not derived from InwardPostedValue and
		/// OutwardPostedValue, so callers must not assume it equals their difference.
		/// </summary>
		private double postedvalue;

		private int itemtypeid;

		private string itemtypecode;

		private string itemtypename;

		/// <summary>
		/// Both type fields are bytes, so each holds a code from 0 to 255; their meanings are not
		/// defined in this class.
		/// </summary>
		private byte materialownershiptype;

		private byte locationtype;



		/// <summary>
		/// Every property is virtual, so a subclass can override any getter or setter; each one
		/// here just reads or writes its field.
		/// </summary>
		public virtual int ItemId {

			get {

				return itemid;

			}

			set {

				itemid= value;

			}

		}

		public virtual string ItemCode {

			get {

				return itemcode;

			}

			set {

				itemcode= value;

			}

		}

		public virtual string ItemName {

			get {

				return itemname;

			}

			set {

				itemname= value;

			}

		}

		public virtual int SKUId {

			get {

				return skuid;

			}

			set {

				skuid= value;

			}

		}

		public virtual string SKUCode {

			get {

				return skucode;

			}

			set {

				skucode= value;

			}

		}

		public virtual string SKUName {

			get {

				return skuname;

			}

			set {

				skuname= value;

			}

		}

		public virtual int CategoryId {

			get {

				return categoryid;

			}

			set {

				categoryid= value;

			}

		}

		public virtual string ItemCategoryCode {

			get {

				return itemcategorycode;

			}

			set {

				itemcategorycode= value;

			}

		}

		public virtual string ItemCategoryName {

			get {

				return itemcategoryname;

			}

			set {

				itemcategoryname= value;

			}

		}

		public virtual int SubCategoryId {

			get {

				return subcategoryid;

			}

			set {

				subcategoryid= value;

			}

		}

		public virtual string ItemSubCategoryCode {

			get {

				return itemsubcategorycode;

			}

			set {

				itemsubcategorycode= value;

			}

		}

		public virtual string ItemSubCategoryName {

			get {

				return itemsubcategoryname;

			}

			set {

				itemsubcategoryname= value;

			}

		}

		public virtual int ItemGroupId {

			get {

				return itemgroupid;

			}

			set {

				itemgroupid= value;

			}

		}

		public virtual string ItemGroupCode {

			get {

				return itemgroupcode;

			}

			set {

				itemgroupcode= value;

			}

		}

		public virtual string ItemGroupName {

			get {

				return itemgroupname;

			}

			set {

				itemgroupname= value;

			}

		}

		public virtual int ItemBrandId {

			get {

				return itembrandid;

			}

			set {

				itembrandid= value;

			}

		}

		public virtual string ItemBrandCode {

			get {

				return itembrandcode;

			}

			set {

				itembrandcode= value;

			}

		}

		public virtual string ItemBrandName {

			get {

				return itembrandname;

			}

			set {

				itembrandname= value;

			}

		}

		public virtual int ModelId {

			get {

				return modelid;

			}

			set {

				modelid= value;

			}

		}

		public virtual string ModelCode {

			get {

				return modelcode;

			}

			set {

				modelcode= value;

			}

		}

		public virtual string ModelName {

			get {

				return modelname;

			}

			set {

				modelname= value;

			}

		}

		public virtual int CodeCategoryId {

			get {

				return codecategoryid;

			}

			set {

				codecategoryid= value;

			}

		}

		public virtual string CodeCategoryCode {

			get {

				return codecategorycode;

			}

			set {

				codecategorycode= value;

			}

		}

		public virtual string CodeCategoryName {

			get {

				return codecategoryname;

			}

			set {

				codecategoryname= value;

			}

		}

		/// <summary>
		/// Returns the stored value as is, with no truncation of the time of day and no time zone
		/// conversion.
		/// </summary>
		public virtual DateTime StockLedgerDate {

			get {

				return stockledgerdate;

			}

			set {

				stockledgerdate= value;

			}

		}

		public virtual int StoreId {

			get {

				return storeid;

			}

			set {

				storeid= value;

			}

		}

		public virtual string StoreCode {

			get {

				return storecode;

			}

			set {

				storecode= value;

			}

		}

		public virtual string StoreName {

			get {

				return storename;

			}

			set {

				storename= value;

			}

		}

		public virtual int WorkCenterId {

			get {

				return workcenterid;

			}

			set {

				workcenterid= value;

			}

		}

		public virtual int AllocationId {

			get {

				return allocationid;

			}

			set {

				allocationid= value;

			}

		}

		public virtual int OUId {

			get {

				return ouid;

			}

			set {

				ouid= value;

			}

		}

		public virtual int BizTransactionTypeId {

			get {

				return biztransactiontypeid;

			}

			set {

				biztransactiontypeid= value;

			}

		}

		public virtual int BizTransactionClassId {

			get {

				return biztransactionclassid;

			}

			set {

				biztransactionclassid= value;

			}

		}

		public virtual int BizTransactionSubClassId {

			get {

				return biztransactionsubclassid;

			}

			set {

				biztransactionsubclassid= value;

			}

		}

		/// <summary>
		/// Inward has no range check, so negative or fractional values are stored unchanged.
		/// </summary>
		public virtual double Inward {

			get {

				return inward;

			}

			set {

				inward= value;

			}

		}

		public virtual double InwardPostedValue {

			get {

				return inwardpostedvalue;

			}

			set {

				inwardpostedvalue= value;

			}

		}

		public virtual double Outward {

			get {

				return outward;

			}

			set {

				outward= value;

			}

		}

		public virtual double OutwardPostedValue {

			get {

				return outwardpostedvalue;

			}

			set {

				outwardpostedvalue= value;

			}

		}

		public virtual int UOMId {

			get {

				return uomid;

			}

			set {

				uomid= value;

			}

		}

		public virtual string UOMCode {

			get {

				return uomcode;

			}

			set {

				uomcode= value;

			}

		}

		public virtual double PostedValue {

			get {

				return postedvalue;

			}

			set {

				postedvalue= value;

			}

		}

		public virtual int ItemTypeId {

			get {

				return itemtypeid;

			}

			set {

				itemtypeid= value;

			}

		}

		public virtual string ItemTypeCode {

			get {

				return itemtypecode;

			}

			set {

				itemtypecode= value;

			}

		}

		public virtual string ItemTypeName {

			get {

				return itemtypename;

			}

			set {

				itemtypename= value;

			}

		}

		/// <summary>
		/// Returns the raw byte code; no enum or validation narrows it.
		/// </summary>
		public virtual byte MaterialOwnershipType {

			get {

				return materialownershiptype;

			}

			set {

				materialownershiptype= value;

			}

		}

		public virtual byte LocationType {

			get {

				return locationtype;

			}

			set {

				locationtype= value;

			}

		}

	}

}
