/*
 * Carries a single detail-line id, BOMDetailCriteriaLineId, as criteria data. The property passes
 * straight through to its backing field, so any integer is accepted and 0 is the default.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Criteria
{
  public  class BOMDetailCriteria
  {
      private int bomdetailcriterialineid;
      public int BOMDetailCriteriaLineId 
      { 
          get { return bomdetailcriterialineid; }
          set { bomdetailcriterialineid = value; }
      }

  }
}
