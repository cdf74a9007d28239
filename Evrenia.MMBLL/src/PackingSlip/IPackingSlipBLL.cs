using System.Collections.Generic;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.PackingSlip
{
    /// <summary>
    /// Read side of packing slips. Each method returns a JSON string. When the count flag is set it
    /// returns only the record count as text.
    /// </summary>
    public interface IPackingSlipBLL
    {
        /// <summary> 
	    /// use to get list of PackingSlip present in Database depends on criteria.
	    /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PackingSlipDTO)</returns>
        /// </summary>
        string GetPackingSlip(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// FirstNumber and MaxResult page the rows. With Count true, only the total number of
        /// matching records comes back.
        /// </summary>
        string GetPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Unlike its siblings, the count flag has no default here. The class gives it one, but
        /// callers through this interface must pass it.
        /// </summary>
        string GetMMWithPackingDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool count);
         string GetSaleOrderPackingSlipSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetSaleOrderPackingSlipDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    }
}
