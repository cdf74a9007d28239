/*
 * Handles barcode printing, batch saving, single lookup, pick lists and criteria-based loading.
 * Printing and loading delegate straight to BarCodeDAL and return its outcome. Saving and single
 * lookup open a lazy-loading NHibernate session and commit once at the end. The pick list uses the
 * non-lazy generic DAL with no explicit commit. Batch saving assigns Ids for new barcodes from the
 * "BARCODE" number series, offset by each item's position in the list, so the whole list is
 * written in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.DTO.BarCode;
using TalraVia.Poco;
using TalraVia.CustomCode.BarCode;

namespace Evrenia.MMBLL.BarCode
{
    using BarCode = TalraVia.Poco.BarCode;

    /// <summary>
    /// Contract for barcode operations; the two bool-returning methods either return true or throw.
    /// </summary>
    public interface IBarCodeBLL
    {
        bool BarCodePrint(string PrinterType, string LabelType, List<BarCodeDTO> BarCodeDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);

        string LoadBarCodeData(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);

        bool SaveBarcodeOrUpdate(List<BarCodeDTO> BarCodeDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);

        string GetSelectListBarCode(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);

        string GetBarcode(int BarCodeId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
    }

    public class BarCodeBLL : IBarCodeBLL
    {
        /// <summary>
        /// Passes printer type, label type and the barcodes to BarCodeDAL and reports true once
        /// that call returns without throwing.
        /// </summary>
        public bool BarCodePrint(string PrinterType, string LabelType, List<BarCodeDTO> BarCodeDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            try
            {
                IBarCodeDAL BarCodeDAL = new BarCodeDAL();
                BarCodeDAL.BarCodePrint(PrinterType, LabelType, BarCodeDTO, LoginDTO);
                return true;

            }
            catch (Exception exceptionType) { throw exceptionType; }
        }
        /// <summary>
        /// Saves every barcode in the list in one transaction: any failure rolls back the whole
        /// batch, and an empty list commits nothing and still returns true.
        /// </summary>
        public bool SaveBarcodeOrUpdate(List<BarCodeDTO> BarCodeDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;

            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Count is the full list length, including items that already have Ids, and is the
                // block size requested for each new item below.
                var Count = BarCodeDTO.Count;
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                for (int i = 0; i < BarCodeDTO.Count; i++)
                {
                    BarCode BarCode = new BarCode();
                    BarCode = CommonFunctionFrameDAL.GenericConversionDToToPoco<BarCode>(BarCodeDTO[i]);
                    if (BarCodeDTO[i].BarCodeId == 0)
                    {
                        var AutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(Count, "BARCODE", LoginDTO);
                        // New items are numbered by list position, e.g. with StartNumber 500 the
                        // item at index 2 gets Id 502.
                        BarCode.Id = (AutoNumberDTO.StartNumber + i);
                        // StandardFieldAssiging is applied on both paths, so new and existing
                        // barcodes get the same standard-field treatment before being persisted.
                        BarCode = GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("BARCODE", BarCode, LoginDTO, true);
                        GenericNhibernateLazyLoadingFrameDAL.Save(BarCode, LoginDTO);
                    }
                    else
                    {
                        BarCode = GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("BARCODE", BarCode, LoginDTO, true);
                        GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(BarCode, LoginDTO);
                    }
                }
                // The single commit after the loop is what makes the batch all-or-nothing.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception exceptionType)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw exceptionType;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                GenericDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns all barcodes matching CriteriaDTO as a JSON pick list, loading only Id and Code
        /// and passing -1 for both paging arguments rather than caller-supplied values.
        /// </summary>
        public string GetSelectListBarCode(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<BarCodePicklistDTO> PickList = null;
            try
            {
                List<BarCode> GenericBarCode = new List<BarCode>();
                GenericBarCode = GenericDAL.GetGenericCriteriaLoadFields<BarCode>("Id,Code", -1, -1, LoginDTO, CriteriaDTO);
                PickList = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<BarCodePicklistDTO>(GenericBarCode);
                return CommonFunctionFrameDAL.SerializeJson(PickList);
            }
            catch (Exception exceptionType) { throw exceptionType; }
            finally { CommonFunctionFrameDAL = null; GenericDAL = null; PickList = null; }

        }
        /// <summary>
        /// Loads one barcode by Id and returns it as JSON; the result is serialized before Commit,
        /// so a failed commit rolls back and rethrows rather than returning data.
        /// </summary>
        public string GetBarcode(int BarCodeId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var BarCode = GenericNhibernateLazyLoadingFrameDAL.Get<BarCode>(BarCodeId, LoginDTO);
                BarCodeDTO BarCodeDTO = new BarCodeDTO();
                BarCodeDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BarCodeDTO>(BarCode);
                var Serialize = CommonFunctionFrameDAL.SerializeJson(BarCodeDTO);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Serialize;
            }
            catch (Exception exceptionType)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw exceptionType;
            }
            finally { GenericNhibernateLazyLoadingFrameDAL = null; CommonFunctionFrameDAL = null; }
        }

        /// <summary>
        /// Returns BarCodeDAL's result for the criteria unchanged; the common-function object
        /// created here is not used by this method.
        /// </summary>
        public string LoadBarCodeData(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IBarCodeDAL BarCodeDAL = new BarCodeDAL();

                return BarCodeDAL.LoadBarCodeData(CriteriaDTO, LoginDTO);
            }
            catch (Exception exceptionType) { throw exceptionType; }
            finally { CommonFunctionFrameDAL = null; }
        }


    }
}
