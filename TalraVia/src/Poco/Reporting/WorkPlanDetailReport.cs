/*
 * Holds one SKU line of a work plan, with required and planned quantities and a reference back to
 * its plan.
 */
namespace TalraVia.Poco.Reporting

{
	public class WorkPlanDetailReport

	{

		private int id;

		/// <summary>
		/// Points to the parent plan; WorkPlanReport keeps no list of details, so the link can be
		/// followed from detail to plan but not back.
		/// </summary>
		private WorkPlanReport workplan;

		private SKUReport sku;

		private double requiredquantity;

		private double plannedquantity;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual WorkPlanReport WorkPlan {

			get {

				return workplan;

			}

			set {

				workplan= value;

			}

		}

		public virtual SKUReport Sku {

			get {

				return sku;

			}

			set {

				sku= value;

			}

		}

		public virtual double RequiredQuantity {

			get {

				return requiredquantity;

			}

			set {

				requiredquantity= value;

			}

		}

		public virtual double PlannedQuantity {

			get {

				return plannedquantity;

			}

			set {

				plannedquantity= value;

			}

		}

	}

}
