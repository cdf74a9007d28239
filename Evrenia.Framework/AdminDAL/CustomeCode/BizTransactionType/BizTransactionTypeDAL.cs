/*
 * Reads business transaction type settings from MBIZTRANSACTIONTYPE: a type's selection settings,
 * the types of a class, subclass or transaction, one type's flags, or a picklist filtered by
 * criteria. Fixed queries go through the private Select helper with values bound as named
 * parameters. Picklists use the criteria form of the generic query, with CriteriaColumns mapping
 * field names to columns. GetBizTransactionTypeBasedOnRights builds on
 * GetBizTransactionTypeBasedOnCriteria by adding the login's work unit and period as conditions.
 * Each call opens its own connection and closes it before returning or throwing.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.BizTransactionType
{
    /// <summary>
    /// Reads the settings of the business transaction types (MBIZTRANSACTIONTYPE).
    /// </summary>
    public class BizTransactionTypeDAL : IBizTransactionTypeDAL
    {
        public List<BIZTransactionTypeSelectionDTO> GetBizTransactionTypeSelectionDetails(int BizTransactionTypeId, LoginDTO LoginDTO)
        {
            string Sql = @"SELECT SELECTIONFROMTYPE AS SelectionFromType, SELECTIONCLASSID AS SelectionBizTransactionClassId,
                SELECTIONSUBCLASSID AS SelectionBizTransactionSubClassId, SELECTIONBIZTRANSACTIONID AS SelectionBizTransactionId
                FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = @biztransactiontypeid";
            // Returns an empty list when the id matches no type, rather than throwing.
            return Select<BIZTransactionTypeSelectionDTO>(Sql, new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
        }

        public List<BIZTransactionTypeIdDTO> GetBizTransactionTypeBasedOnSelection(int BizTransactionClassId, int BizTransactionSubClassId, int BizTransactionId, LoginDTO LoginDTO)
        {
            // A level passed as -1 is a wildcard. With class 5, subclass -1 and transaction -1,
            // the query returns every type of class 5 in id order; with all three set to -1 it
            // returns every type.
            string Sql = @"SELECT BIZTRANSACTIONTYPEID AS BizTransactionTypeId FROM MBIZTRANSACTIONTYPE
                WHERE (@classid = -1 OR BIZTRANSACTIONCLASSID = @classid)
                AND (@subclassid = -1 OR BIZTRANSACTIONSUBCLASSID = @subclassid)
                AND (@biztransactionid = -1 OR BIZTRANSACTIONID = @biztransactionid)
                ORDER BY BIZTRANSACTIONTYPEID";
            // Values are passed as strings with a type name and bound as parameters, not
            // concatenated into the SQL.
            return Select<BIZTransactionTypeIdDTO>(Sql, new string[,] { { "classid", "int", BizTransactionClassId.ToString() },
                { "subclassid", "int", BizTransactionSubClassId.ToString() }, { "biztransactionid", "int", BizTransactionId.ToString() } }, LoginDTO);
        }

        public BIZTransactionTypeDTO GetBIZTransactionTypeDTONew(int BizTransactionTypeId, LoginDTO LoginDTO)
        {
            string Sql = @"SELECT BIZTRANSACTIONTYPEID AS BIZTransactionTypeId, BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
                BIZTRANSACTIONCLASSID AS BIZTransactionTypeClassId, BIZTRANSACTIONID AS BIZTransactionId, OUID AS OrganizationUnitId,
                PERIODID AS PeriodId, STOREID AS StoreId, OTHERCHARGEID AS OtherChargeId, ADDITIONALCHARGEID AS AdditionalChargeId,
                NOGENERATIONTYPE AS BIZTransactionTypeNOGenerationType, ISBATCHDETAILS AS BIZTransactionTypeIsBatchDetails,
                SELECTIONTYPE AS BIZTransactionTypeSelectionType, ATTACHMENTTYPE AS BIZTransactionTypeAttachmentType
                FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = @biztransactiontypeid";
            List<BIZTransactionTypeDTO> Types = Select<BIZTransactionTypeDTO>(Sql, new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
            // Takes the first row, if any. A missing id gives null, so callers must check before
            // use.
            return Types.Count > 0 ? Types[0] : null;
        }

        public List<BIZTransactionTypePicklistDTO> GetBizTransactionTypeBasedOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // The base condition WHERE 1 = 1 is always true, so the filter built from the
                // criteria can follow it. Fields are matched to columns through CriteriaColumns,
                // where OUId and OrganizationUnit.Id both map to OUID, and PeriodId and Period.Id
                // both map to PERIODID.
                return GenericDAL.ExceuteSelectQueryParameter<BIZTransactionTypePicklistDTO>(@"SELECT BIZTRANSACTIONTYPEID AS Id,
                    BIZTRANSACTIONTYPECODE AS Code, BIZTRANSACTIONTYPENAME AS Name FROM MBIZTRANSACTIONTYPE WHERE 1 = 1", CriteriaDTO, CriteriaColumns, LoginDTO,
                    -1, -1, null, "BIZTRANSACTIONTYPEID");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (GenericDAL != null)
                {
                    GenericDAL.CloseConnection();
                }
            }
        }

        public List<BIZTransactionTypePicklistDTO> GetBizTransactionTypeBasedOnRights(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            CriteriaDTO Rights = new CriteriaDTO();
            // The caller's sections are copied into a new list, so adding the work-unit section
            // does not change the caller's CriteriaDTO. A null CriteriaDTO starts from no
            // sections.
            Rights.SectionCriteriaList = new List<SectionCriteriaDTO>(CriteriaDTO == null ? new List<SectionCriteriaDTO>() : CriteriaDTO.SectionCriteriaList);
            SectionCriteriaDTO WorkUnit = new SectionCriteriaDTO();
            WorkUnit.AttributesCriteriaList = new List<AttributesCriteriaDTO>();
            // Builds two equality conditions joined by AND: OUId equals the login's WorkOUId and
            // PeriodId equals its WorkPeriodId. Both names appear in CriteriaColumns.
            foreach (object[] Field in new object[][] { new object[] { "OUId", LoginDTO.WorkOUId }, new object[] { "PeriodId", LoginDTO.WorkPeriodId } })
            {
                AttributesCriteriaDTO Attribute = new AttributesCriteriaDTO();
                Attribute.FieldName = (string)Field[0];
                Attribute.OperationType = CriteriaDTO.OperationType.Equal;
                Attribute.FieldValue = Field[1];
                Attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                WorkUnit.AttributesCriteriaList.Add(Attribute);
            }
            Rights.SectionCriteriaList.Add(WorkUnit);
            return GetBizTransactionTypeBasedOnCriteria(Rights, LoginDTO);
        }

        /// <summary>
        /// Criteria field names (as the callers give them) and the MBIZTRANSACTIONTYPE columns they filter.
        /// </summary>
        static readonly string[,] CriteriaColumns = new string[,] {
            { "Id", "int", "BIZTRANSACTIONTYPEID" }, { "BIZTransactionClassId", "int", "BIZTRANSACTIONCLASSID" },
            { "BIZTransactionSubClassId", "int", "BIZTRANSACTIONSUBCLASSID" }, { "BizTransactionId", "int", "BIZTRANSACTIONID" },
            { "OUId", "int", "OUID" }, { "OrganizationUnit.Id", "int", "OUID" }, { "PeriodId", "int", "PERIODID" }, { "Period.Id", "int", "PERIODID" },
            { "Code", "string", "BIZTRANSACTIONTYPECODE" }, { "Name", "string", "BIZTRANSACTIONTYPENAME" } };

        /// <summary>
        /// Runs the query in a session of its own, with the values bound as parameters.
        /// </summary>
        List<T> Select<T>(string Sql, string[,] Parameters, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                // Each call gets its own session and closes it in the finally block, whether the
                // query returned or threw. The catch only rethrows, keeping the original stack
                // trace.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                return GenericDAL.ExceuteSelectQueryParameter<T>(Sql, Parameters, LoginDTO);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (GenericDAL != null)
                {
                    GenericDAL.CloseConnection();
                }
            }
        }
    }
}
