/*
 * Builds a JSON picklist for one page of bin types. Rows are loaded with only their Id, Code and
 * Name fields through the NHibernate-backed generic data layer. The common-function layer then
 * converts them to picklist DTOs and serializes them. When a count is requested, no query runs and
 * the text "0" is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using TalraVia.DTO;
using TalraVia.Poco;
using TalraVia.DTO.BinType;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.BinType
{
    public class BinTypeBLL : IBinTypeBLL
    {
        public string GetSelectListBinType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL lCommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL lGenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<BinTypePicklistDTO> lPOPicklistDTO = null;
            try
            {
                string lBinTypePicklistDTOSerialize = "";
                if (!IsCount)
                {
                    List<TalraVia.Poco.BinType> lBinType = new List<TalraVia.Poco.BinType>();
                    // FirstNumber and MaxResult pass straight through as the paging window, with
                    // CriteriaDTO as the filter and LoginDTO as the user context; this result
                    // replaces the empty list created above.
                    lBinType = lGenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.BinType>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);

                    lPOPicklistDTO = lCommonFunctionDAL.GenericConversionPocoListToPicklist<BinTypePicklistDTO>(lBinType);
                    lBinTypePicklistDTOSerialize = lCommonFunctionDAL.SerializeJson(lPOPicklistDTO);
                }
                else
                {
                    // The count path returns the fixed string "0" without touching the database.
                    lBinTypePicklistDTOSerialize = 0.ToString() ;
                }
                return lBinTypePicklistDTOSerialize ;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                lCommonFunctionDAL = null;
                lGenericDAL = null;
                lPOPicklistDTO = null;
            }
        }
    }
}
