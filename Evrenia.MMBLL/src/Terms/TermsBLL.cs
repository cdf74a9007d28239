/*
 * Lists and saves terms and terms sets. The two picklist methods load only the display fields that
 * match the criteria and return them as JSON. SaveTermsSet converts the DTO to a TermsSet Poco,
 * requests one number block for the set and its details, and numbers the details after the set.
 * Any detail term with Id 0 is first saved as a new Terms record through TermsSave on the same
 * DAL. The set is then inserted, or its detail rows are deleted and the set is saved again, with
 * one commit followed by a posted event. TermsSave itself never commits; the caller that owns the
 * DAL does that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Terms;
using TalraVia.CustomCode.Terms;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
namespace Evrenia.MMBLL.Terms
{
    public class TermsBLL : ITermsBLL
    {
        public string GetSelectListTerms(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
             IEnumerable<TermsPicklistDTO> Picklist = null;
            try
            {
                List<TalraVia.Poco.Terms> ListTerms = new List<TalraVia.Poco.Terms>();
                
                // The terms picklist is built from Id, Section and Description, not from Code and
                // Name.
                ListTerms = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Terms>("Id,Section,Description", -1, -1, LoginDTO, CriteriaDTO).Cast<TalraVia.Poco.Terms>().ToList();
                Picklist = CommonFunction.GenericConversionPocoListToPicklist<TermsPicklistDTO>(ListTerms);
                return CommonFunction.SerializeJson(Picklist);
               
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunction = null;
                GenericDAL = null;
                Picklist = null;
            }
        }

        public string GetSelectListTermsSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            
            try
            {
                List<TermsSetPicklistDTO> pickList=new List<TermsSetPicklistDTO>();
                List<TalraVia.Poco.TermsSet> ListTermsSet = new List<TermsSet>();
                // Terms sets carry only Id and Name into their picklist.
                ListTermsSet = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.TermsSet>("Id,Name", -1, -1, LoginDTO, CriteriaDTO).Cast<TalraVia.Poco.TermsSet>().ToList();
                pickList = CommonFunction.GenericConversionPocoListToPicklist<TermsSetPicklistDTO>(ListTermsSet);
                return CommonFunction.SerializeJson(pickList);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunction = null;
                GenericDAL = null;
            }
        }

        public int SaveTermsSet(TermsSetDTO TermsSetDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // The counter starts at 1 for the set and grows by one per detail. A set with 4
                // details requests a block of 5 numbers.
                int ValueTermsSetNo = 1;
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int Id;
                 var model = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.TermsSet>(TermsSetDTO);
                // The original id is kept to choose between insert and update after model.Id may
                // be overwritten.
                Id= model.Id;
                for (int i = 0; i < TermsSetDTO.TermsSetDetailArray.Count; i++)
                {
                        ValueTermsSetNo++;
                }
                 var Number=GenericDAL.GetNumber(ValueTermsSetNo,"TERMSSET",LoginDTO);
                 if (model.Id == 0)
                 {
                     model.Id = Number.StartNumber;
                 }
                 model = GenericDAL.StandardFieldAssiging("TERMSSET", model, LoginDTO, true);
                 for (int i = 0; i < model.TermsSetDetailArray.Count; i++)
                 {
                     // Detail i takes StartNumber + i + 1. With StartNumber 200, the details get
                     // 201, 202 and so on, leaving 200 for the set header. An existing set's
                     // details also take fresh numbers, because their old rows are deleted before
                     // saving.
                     model.TermsSetDetailArray[i].Id = Number.StartNumber + i + 1;
                     model.TermsSetDetailArray[i].TermsSet = model;
                     // A term with Id 0 has no stored record yet. It is rebuilt as a TermsDTO from
                     // its section, description and type, then saved first so the detail can refer
                     // to the new id.
                     if (model.TermsSetDetailArray[i].Terms.Id == 0)
                     {
                         TermsDTO d = new TermsDTO();
                         d.TermsSection = model.TermsSetDetailArray[i].Terms.Section;
                         d.TermsDescription = model.TermsSetDetailArray[i].Terms.Description;
                         d.TermsType = model.TermsSetDetailArray[i].Terms.Type;
                         // The new term is saved on this method's DAL, so it is committed together
                         // with the set or rolled back with it.
                         model.TermsSetDetailArray[i].Terms.Id = this.TermsSave(d, LoginDTO, GenericDAL);

                         
                         
                     }
                 }

                 //Event Log
                 string JsonData = CommonFunctionFrameDAL.SerializeJson(TermsSetDTO);
                 // The branch is decided by the original id, since model.Id is nonzero on both
                 // paths by this point.
                 if (Id == 0)
                 {
                     EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Save TermsSet With Name:" + TermsSetDTO.TermsSetName, "", -1,
                         LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTermsSetEventTypeId, -1, -1,
                         model.Id, -1, -1, LoginDTO);
                     GenericDAL.Save(model, LoginDTO, objEventLogDTO);
                 }
                 else
                 {
                    
                     EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Update TermsSet With Name:" + TermsSetDTO.TermsSetName, "", -1,
                         LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTermsSetEventTypeId, -1, -1,
                         model.Id, -1, -1, LoginDTO);

                     ITermsDAL objTermsDAL = new TermsDAL();
                     // The detail rows of an existing set are deleted by set id.
                     // SaveOrUpdateGeneric then writes back the set with its renumbered details,
                     // on the same DAL.
                     string Delete = objTermsDAL.DeleteTermsSetDetail(model.Id);
                     GenericDAL.ExceuteUpdateQuery(Delete, LoginDTO);
                     GenericDAL.SaveOrUpdateGeneric(model,LoginDTO, objEventLogDTO);
                 }
                GenericDAL.Commit();
                // The event is posted only after the commit succeeded.
                CommonFunctionFrameDAL.PostEventTrigger(TermsSetDTO, EventTypeConstant.SaveTermsSetEventTypeId, LoginDTO, -1, -1, -1);
                
                return model.Id;
            }
            catch (Exception e)
            {
                if (GenericDAL != null)
                    GenericDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunction = null;
                CommonFunctionFrameDAL = null;
                FillEventLogDTO = null;
            }
        }

        /// <summary>
        /// Saves one term through the caller's DAL and returns its id. It neither commits nor rolls
        /// back, so an exception reaches the caller's catch, which performs the rollback.
        /// </summary>
        public int TermsSave(TermsDTO TermsDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                TalraVia.Poco.Terms Terms = new TalraVia.Poco.Terms();
                Terms=CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.Terms>(TermsDTO);
                AutoNumberDTO AutoNumber=new AutoNumberDTO();
                // For a new term (TermsId 0), a one-number block is requested under TERMS and its
                // StartNumber becomes the term's id.
                if (TermsDTO.TermsId == 0)
                    AutoNumber = GenericDal.GetNumber(1, "TERMS", LoginDTO);
                Terms.Id = AutoNumber.StartNumber;
                Terms = GenericDal.StandardFieldAssiging("TERMS", Terms, LoginDTO, true);
                
               //Event Log
                string JsonData = CommonFunction.SerializeJson(TermsDTO);
                // This event log entry passes -1 where SaveTermsSet passes the record id.
                EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Save Terms",
                    "", -1, LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTermsEventTypeId, -1,
                    -1, -1, -1, -1, LoginDTO);
                GenericDal.Save(Terms, LoginDTO, objEventLogDTO);

                // SaveTermsSet stores this id in the detail's Terms.Id.
                return Terms.Id;
            }
            catch (Exception e)
            {
               throw e;
            }
            finally { 
                CommonFunction = null;
                FillEventLogDTO = null;
            }
        }
    }
}
