/*
 * Links an id and two quantities to report objects for an organization unit, store, work center,
 * party branch, item and SKU, held as references rather than ids.
 */
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting

{
	public class StockPositionReport

	{

		private int id;

		/// <summary>
		/// Each reference starts null and is not checked, so code that reads through these
		/// references must handle a missing link.
		/// </summary>
		private OrganizationUnitReport ou;

		private StoreReport store;

		private WorkCenterReport workcenter;

		private PartyBranchReport partybranch;

		private ItemReport item;

		private SKUReport sku;

		/// <summary>
		/// Quantity and ShadowQuantity are independent doubles that both default to 0; nothing here
		/// keeps them equal or computes one from the other.
		/// </summary>
		private double quantity;

		private double shadowquantity;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual OrganizationUnitReport OU {

			get {

				return ou;

			}

			set {

				ou= value;

			}

		}

		public virtual StoreReport Store {

			get {

				return store;

			}

			set {

				store= value;

			}

		}

		public virtual WorkCenterReport WorkCenter {

			get {

				return workcenter;

			}

			set {

				workcenter= value;

			}

		}

		public virtual PartyBranchReport PartyBranch {

			get {

				return partybranch;

			}

			set {

				partybranch= value;

			}

		}

		public virtual ItemReport Item {

			get {

				return item;

			}

			set {

				item= value;

			}

		}

		public virtual SKUReport SKU {

			get {

				return sku;

			}

			set {

				sku= value;

			}

		}

		public virtual double Quantity {

			get {

				return quantity;

			}

			set {

				quantity= value;

			}

		}

		public virtual double ShadowQuantity {

			get {

				return shadowquantity;

			}

			set {

				shadowquantity= value;

			}

		}

	}

}
