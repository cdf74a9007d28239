namespace TalraVia.CustomCode.Item
{
	public partial class ItemDAL : IItemDAL
	{
		private sealed partial class iw
		{
			// Closure state: the closure holding the stage's entries, and the index of the entry.
			internal iw afh;
			internal int vv;
			internal System.Collections.Generic.List<TalraVia.DTO.Routing.RoutingCategorywiseDTO> TempRoutingCategorywiseDTOs;
			internal bool afi(TalraVia.DTO.Routing.RoutingCategorywiseDTO CategorywiseDTO)
			{
				// True when this entry's INSLNO equals the PREINSLNO of the entry at index vv.
				return CategorywiseDTO.INSLNO == afh.TempRoutingCategorywiseDTOs[vv].PREINSLNO;
			}
		}
	}
}
