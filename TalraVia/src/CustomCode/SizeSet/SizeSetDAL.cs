/*
 * Produces SQL for size set details. One method returns a delete statement as text for the caller
 * to run; the other runs a paged search of detail rows. The search reads an optional size set id
 * and size value from the criteria, joins size sets to their details, and pages the result with
 * limits read from common configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


using TalraVia.DTO.SizeSet;

namespace TalraVia.CustomCode.SizeSet
{
    public class SizeSetDAL : ISizeSetDAL
    {
        #region DeleteSizeSetDetail
        /// <summary>
        /// Only builds the statement; nothing is executed here. When the caller runs it, every
        /// detail row of the given size set is removed.
        /// </summary>
        public string DeleteSizeSetDetail(int SizeSetId)
        {
            try
            {
                string Query = "";

                Query = "Delete From MSizeSetDetail where 1=1 and SizeSetID='" + SizeSetId.ToString() + "'";
                return Query;
            }
            catch (Exception exce)
            {
                throw exce;
            }
        }
        #endregion
         
        #region GetSelectListSizeSetDetail
 
         public List<SizeSetDetailDTO> GetSelectListSizeSetDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Paging bounds come from the FromNumber and ToNumber configuration entries;
                // Convert.ToInt32 throws if either holds text that is not a whole number.
                int FirstNumber = Convert.ToInt32(CommonFunctionFrameDAL.ReadValueFromCommonConfig("FromNumber"));

                int MaxResult = Convert.ToInt32(CommonFunctionFrameDAL.ReadValueFromCommonConfig("ToNumber"));

                string SizeValue = "";
                // -1 means no size set was given, and the size set condition is left out below.
                int SizeSetId = -1;

                if (CriteriaDTO!=null)
                {
                    for(int i=0;i<CriteriaDTO.SectionCriteriaList.Count;i++)
                    {
                        for(int j=0;j<CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count;j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sizevalue")
                            {
                                SizeValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sizesetid")
                            {
                                // A non-numeric sizesetid value makes Convert.ToInt32 throw, and
                                // the catch block rethrows it to the caller.
                                SizeSetId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                
                
                string hql = "";
                hql = "";

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                hql = @"select  
                ssd.SIZESETDETAILID as SizeSetDetailId, 
                ssd.SIZEVALUE as SizeSetDetailSize 
                from  
                MSIZESET ss, 
                MSIZESETDETAIL ssd 
                where 1=1 
                and ss.SIZESETID=ssd.SIZESETID
";

                if (SizeSetId != -1)
                {
                    hql = hql + " and ss.SIZESETID=" + SizeSetId.ToString();
                }

                // With no size value this becomes like '%%', which matches every detail whose
                // SIZEVALUE is not null. Quotes in the value are doubled so it stays inside the
                // literal.
                hql = hql + " and ssd.SIZEVALUE like '%" + (SizeValue ?? "").Replace("'", "''") + "%' ";

                return GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SizeSetDetailDTO>(hql, LoginDTO, FirstNumber, MaxResult);
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
         #endregion
    }
}
