/*
 * Handles document pegging records through DocumentPeggingDAL and the lazy-loading DAL. Inserts go
 * straight to the DAL and answer with a fixed message. Reads pass paging values and criteria
 * through and return JSON. Deletes run a raw SQL DELETE on TDOCUMENTPEGGING by id, committed, or
 * rolled back on failure.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.DocumentPegging;
using TalraVia.DTO.DocumentPegging;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.DocumentPegging
{
   public class DocumentPeggingBLL:IDocumentPeggingBLL
    {
        #region SaveDocumentPeggingInsert

        public string SaveDocumentPeggingInsert(DocumentPeggingDTO DocumentPeggingDTO, LoginDTO LoginDTO)
        {
            IDocumentPeggingDAL _DocumentPeggingDAL = new DocumentPeggingDAL();
            try
            {
                // The fixed message below is returned once this call finishes without throwing;
                // errors reach the caller only as exceptions.
                bool issave = _DocumentPeggingDAL.SaveDocumentPeggingInsert(DocumentPeggingDTO, LoginDTO);

                return "Document Saved.";


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _DocumentPeggingDAL = null;

            }
        }


        #endregion

        #region GetDocumentPegging
        public  string GetDocumentPegging(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            List<DocumentPeggingDTO> DocumentPeggingDTOList = new List<DocumentPeggingDTO>();

            IDocumentPeggingDAL _DocumentPeggingDAL = new DocumentPeggingDAL();
            try
            {

                // FirstNumber and MaxResult go to the DAL as given, with the criteria, and the
                // list it returns replaces the empty one created above.
                DocumentPeggingDTOList = _DocumentPeggingDAL.GetDocumentPegging(FirstNumber,MaxResult,CriteriaDTO,LoginDTO);

                // Serialization here goes through SerializeJosn rather than the generic
                // SerializeJson used by the picklist methods.
                return _CommonFunctionDAL.SerializeJosn(DocumentPeggingDTOList);




            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _CommonFunctionDAL = null;
                DocumentPeggingDTOList = null;

                _DocumentPeggingDAL = null;

            }
        }
        #endregion

        #region DeleteDocumentPeggingId

        public string DeleteDocumentPeggingId(int DocumentPeggingId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;

            try
            {
                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The id is appended to the SQL text; e.g. 42 gives DELETE FROM TDOCUMENTPEGGING
                // WHERE DOCUMENTPEGGINGID=42.
                string Qury = "DELETE FROM TDOCUMENTPEGGING WHERE DOCUMENTPEGGINGID=" + DocumentPeggingId.ToString();

                // Commit follows the statement; on any exception the unit is rolled back, if the
                // DAL was created, and the error is rethrown.
                _GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Qury,LoginDTO,null);

                _GenericNhibernateLazyLoadingFrameDAL.Commit();
                return "Document Deleted";

            }
            catch (Exception ex)
            {
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _CommonFunctionDAL = null;
                _GenericNhibernateLazyLoadingFrameDAL = null;


            }
        }
        #endregion
    }
}
