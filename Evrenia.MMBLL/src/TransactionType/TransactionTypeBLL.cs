using System;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Collections.Generic;
using TalraVia.Poco;
using TalraVia.DTO.TransactionType;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.TransactionType
{
    using TransactionType = TalraVia.Poco.TransactionType;

    /// <summary>
    /// Pick-list source for transaction types.
    /// </summary>
    public class TransactionTypeBLL : ITransactionTypeBLL
    {
        /// <summary>
        /// Purpose : GetSelectListTransactionType - To Get All TransactionType for showing all TransactionType in Picklist form
        /// Created Date: June 07 2018
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO - To Pass Criteria of TransactionType to Filter</param>
        /// <param name="LoginDTO">LoginDTO - To Set Audit Fields</param>
        /// <returns>string - Returns Json as Success with 'IEnumerable of TransactionTypePicklistDTO' or Failure</returns>
        public string GetSelectListTransactionType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNHibernateDAL = new GenericNhibernateFrameDAL();
            IEnumerable<TransactionTypePicklistDTO> TransactionTypePicklistDTO = null;
            try
            {
                List<TransactionType> ilstTransactionType = new List<TransactionType>();
                // Passing -1 for both paging arguments requests every matching row. Only Id, Code,
                // Name and Type are loaded.
                ilstTransactionType = GenericNHibernateDAL.GetGenericCriteriaLoadFields<TransactionType>("Id,Code,Name,Type", -1, -1, LoginDTO, CriteriaDTO);
                TransactionTypePicklistDTO = CommonFunction.GenericConversionPocoListToPicklist<TransactionTypePicklistDTO>(ilstTransactionType);

                return CommonFunction.SerializeJson<IEnumerable<TransactionTypePicklistDTO>>(TransactionTypePicklistDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
                TransactionTypePicklistDTO = null;
            }
        }

    }
}
