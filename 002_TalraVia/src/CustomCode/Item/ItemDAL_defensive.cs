namespace TalraVia.CustomCode.Item
{
	public partial class ItemDAL : IItemDAL
	{
		private sealed partial class iw
		{
			internal bool afi(TalraVia.DTO.Routing.RoutingCategorywiseDTO CategorywiseDTO)
			{
				// True when this entry's INSLNO equals the PREINSLNO of the entry at index vv.
				return CategorywiseDTO.INSLNO == afh.TempRoutingCategorywiseDTOs[vv].PREINSLNO;
			}
		}
	}
}
