/*
 * Holds one integer id, BOMCriteriaId, as criteria data. The property reads and writes its backing
 * field with no checks, so the id stays 0 until a caller sets it.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Criteria
{
  public  class BOMCriteria
  {
      private int bomcriteriaid;
      public int BOMCriteriaId
      {
          get { return bomcriteriaid; }
          set { bomcriteriaid = value; }
      }
  }
}
