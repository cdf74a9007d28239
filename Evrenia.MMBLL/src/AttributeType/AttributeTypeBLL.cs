/*
 * Exposes create, update, read, delete and paged pick-list operations for attribute types, each
 * returning JSON or a status message. Every method opens its own lazy-loading NHibernate
 * data-access object from the caller's login. It converts between DTOs and the persisted entity
 * through the common-function helper. It commits before returning, and most methods roll back when
 * anything throws. Save chooses insert or update by whether the incoming Id is zero, assigning a
 * new Id from the "ATTRIBUTETYPE" number series and writing an event-log entry either way.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.Poco;

using TalraVia.DTO.AttributeType;
using TalraVia.CustomCode.BarCode;


namespace Evrenia.MMBLL.AttributeType
{
    using AttributeType = TalraVia.Poco.AttributeType;

    #region Interface

    /// <summary>
    /// Contract through which callers reach attribute-type operations; every method takes the
    /// caller's LoginDTO, which feeds the data-access session and the audit fields.
    /// </summary>
    public interface IAttributeTypeBLL
    {
        string SaveAttributeType(AttributeTypeDTO AttributeTypeDTO, LoginDTO LoginDTO);

        string GetAttributeType(int AttributeTypeId, LoginDTO LoginDTO);

        string DeleteAttributeType(int AttributeTypeId, LoginDTO LoginDTO);

        string GetSelectListAttributeType(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    }

    #endregion

    #region Class

    public class AttributeTypeBLL : IAttributeTypeBLL
    {
        /// <summary>
        /// Inserts when the converted entity's Id is 0, otherwise updates the row with that Id, and
        /// returns a fixed success message or rethrows after rolling back.
        /// </summary>
        public string SaveAttributeType(AttributeTypeDTO AttributeTypeDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                // The DTO is copied into a fresh entity, so audit fields set below never reach
                // AttributeTypeDTO itself.
                var AttributeType = CommonFunctionFrameDAL.GenericConversionDToToPoco<AttributeType>(AttributeTypeDTO);
                // Created fields are set only for new records; modified fields are set on every call.
                if (AttributeType.Id == 0)
                {
                    AttributeType.CreatedById = LoginDTO.UserId;
                    AttributeType.CreatedOn = DateTime.Now;
                }
                AttributeType.ModifiedById = LoginDTO.UserId;
                AttributeType.ModifiedOn = DateTime.Now;
                // SourceType is taken from the login on every save, overwriting whatever the DTO
                // carried.
                AttributeType.SourceType = LoginDTO.SourceType;
                var Count = 1;
                // The Id is captured before it may be replaced below, so both branches that test
                // idatt still see whether the record arrived as new.
                var idatt = AttributeType.Id;
                // A block of one number is requested from the "ATTRIBUTETYPE" series before the
                // branch, so this call also runs on updates.
                var AutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(Count, "ATTRIBUTETYPE", LoginDTO);
                if (idatt == 0)
                {
                    // A new record takes the first number of the block, e.g. StartNumber 42 gives
                    // Id 42, which the event log below then records.
                    AttributeType.Id = (AutoNumberDTO.StartNumber);
                }
                
                string attributetypejson = CommonFunctionFrameDAL.SerializeJson(AttributeTypeDTO);

                if (idatt == 0)
                {
                    // The message distinguishes insert from update and embeds the entity Code,
                    // e.g. "Save AttributeType With Code>>COLOR".
                    var FillEventLog = FillFrameDLLEventLogDTO.FillEventLog("Save AttributeType With Code>>" + (AttributeType.Code), ("" ), -1, LoginDTO.UserId, ("" ), ("" ), ("" ), LoginDTO.MachineIP, -1399999275, -1, -1, AttributeType.Id, -1, -1, LoginDTO);
                    GenericNhibernateLazyLoadingFrameDAL.Save(AttributeType, LoginDTO, FillEventLog);
                }
                else
                {
                    var FillEventLog = FillFrameDLLEventLogDTO.FillEventLog("Update AttributeType With Code>>" + (AttributeType.Code), ("" ), -1, LoginDTO.UserId, ("" ), ("" ), ("" ), LoginDTO.MachineIP, -1399999275, -1, -1, AttributeType.Id, -1, -1, LoginDTO);
                    GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdate(AttributeType, LoginDTO, FillEventLog);
                }

                // The trigger runs before Commit, so if it throws, the save above is rolled back
                // together with it.
                CommonFunctionFrameDAL.PostEventTrigger(AttributeTypeDTO, -1399999275, LoginDTO, -1, -1, -1);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return "Details saved successfully";
            }
            catch (Exception exceptionType)
            {
                // The DAL may still be null if its constructor threw, hence the null check before
                // rolling back.
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw exceptionType;
            }
            finally { GenericNhibernateLazyLoadingFrameDAL = null; CommonFunctionFrameDAL = null; }
        }

        /// <summary>
        /// Loads one attribute type by Id, maps it back to AttributeTypeDTO and returns it as JSON;
        /// unlike the other methods, no rollback is attempted on failure.
        /// </summary>
        public string GetAttributeType(int AttributeTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var AttributeType = GenericNhibernateLazyLoadingFrameDAL.Get<AttributeType>(AttributeTypeId, LoginDTO);
				AttributeTypeDTO DTO = new AttributeTypeDTO();
                 // The DTO created just above is replaced by the converter's result.
                 DTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<AttributeTypeDTO>(AttributeType);
                 GenericNhibernateLazyLoadingFrameDAL.Commit();
                 return CommonFunctionFrameDAL.SerializeJson(DTO);
            }
            catch (Exception exceptionType)
            {
                throw exceptionType;
            }
        }

        /// <summary>
        /// Deletes the attribute type with the given Id inside its own transaction and returns a
        /// fixed message; any failure is rolled back and rethrown.
        /// </summary>
        public string DeleteAttributeType(int AttributeTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericNhibernateLazyLoadingFrameDAL.Delete<AttributeType>(AttributeTypeId, LoginDTO);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return "Detail Deleted Successfully";
            }
            catch (Exception exceptionType)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }

                throw exceptionType;
            }
            finally { GenericNhibernateLazyLoadingFrameDAL = null; CommonFunctionFrameDAL = null; }
        }

        /// <summary>
        /// Returns one page of attribute types as a JSON pick list filtered by CriteriaDTO, with
        /// FirstNumber and MaxResult passed straight through as paging arguments.
        /// </summary>
        public string GetSelectListAttributeType(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            IList<AttributeTypePickListDTO> PickList = null;
            string SerializedAttributeTypeOrder = "";
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false, false);
                List<AttributeType> GenericAttributeType = new List<AttributeType>();
                // Only Id, Code and Name are loaded, which are the fields the pick-list conversion
                // below works from.
                GenericAttributeType = (GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadFields<AttributeType>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO));
                PickList = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<AttributeTypePickListDTO>(GenericAttributeType);
                 SerializedAttributeTypeOrder = CommonFunctionFrameDAL.SerializeJson(PickList);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SerializedAttributeTypeOrder;
            }
            catch (Exception exceptionType)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw exceptionType;
            }
            finally { CommonFunctionFrameDAL = null; PickList = null; GenericNhibernateLazyLoadingFrameDAL = null; SerializedAttributeTypeOrder = null; }

        }

    }
    #endregion
}
