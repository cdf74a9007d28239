/*
 * Turns the quality parameter lines of a production or an inspection into MMParameter rows, stamps
 * each with the header and object it belongs to, stores them, and reads such rows back joined with
 * lot, parameter, unit and list-of-values data. QualitySave gathers the lines and passes them to
 * QualityParameterSave together with the caller's data-access object, so the rows join the
 * caller's transaction. QualityParameterSave and GetQualityParameterList create and commit their
 * own data-access object only when none is passed in. Row ids come from a block reserved through
 * GetNumber under the key "MMHEAD".
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace Evrenia.MMBLL.QualityParameter
{
    public class QualityParameterLIB : IQualityParameterLIB
    {
        /// <summary>
        /// Gathers parameter lines for the entity kind given by EntityId and saves them through
        /// QualityParameterSave with GenericDal, so GenericDal must be the caller's open DAL or
        /// null. When EntityId matches neither production nor inspection, the list stays empty,
        /// nothing is saved and true is still returned.
        /// </summary>
        public bool QualitySave(object DTO, object POCO, int EntityId, int QualityTag, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            Evrenia.GenericBusinessLayer.IGenericBusinessBLL GenericBLLInstance = new Evrenia.GenericBusinessLayer.GenericBusinessBLL();
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Genericlazy = null;

            try
            {
                List<TalraVia.DTO.MMHead.MMParameterDTO> _ParamList = new List<TalraVia.DTO.MMHead.MMParameterDTO>();

                if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    TalraVia.DTO.Production.ProductionDTO Productiondto = new TalraVia.DTO.Production.ProductionDTO();
                    // DTO and POCO arrive as object and are converted to the production types; the
                    // POCO supplies the production Id that is written into every line.
                    Productiondto = CommonDAL.ConvertObjecttoAny<TalraVia.DTO.Production.ProductionDTO>(DTO);
                    TalraVia.Poco.Production Productionpoco = new TalraVia.Poco.Production();
                    Productionpoco = CommonDAL.ConvertObjecttoAny<TalraVia.Poco.Production>(POCO);


                    // Each production parameter line is tied to the production itself: header and
                    // object type are both ObjectProduction, header and object id are both the
                    // production id, and DocumentId and DocumentDetailId are -1.
                    for (int items = 0; items < Productiondto.ParameterArray.Count; items++)
                    {
                        TalraVia.DTO.MMHead.MMParameterDTO TempQualityDTO = new TalraVia.DTO.MMHead.MMParameterDTO();
                        TempQualityDTO = Productiondto.ParameterArray[items];
                        TempQualityDTO.ObjectHeaderTypeId = Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProduction;
                        TempQualityDTO.ObjectTypeId = Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProduction;
                        TempQualityDTO.ObjectHeaderId = Productionpoco.Id;
                        TempQualityDTO.DocumentDetailId = -1;
                        TempQualityDTO.DocumentId = -1;
                        TempQualityDTO.ObjectId = Productionpoco.Id;
                        TempQualityDTO.BIZTransactionTypeId = Productiondto.BIZTransactionTypeId;
                        _ParamList.Add(TempQualityDTO);
                    }
                }


                if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectInspection)
                {
                    TalraVia.DTO.Inspection.InspectionDTO Inspectiondto = new TalraVia.DTO.Inspection.InspectionDTO();
                    Inspectiondto = CommonDAL.ConvertObjecttoAny<TalraVia.DTO.Inspection.InspectionDTO>(DTO);
                    TalraVia.Poco.Inspection Inspectionpoco = new TalraVia.Poco.Inspection();
                    Inspectionpoco = CommonDAL.ConvertObjecttoAny<TalraVia.Poco.Inspection>(POCO);


                    // Inspection lines sit one level deeper, under each inspection detail, so the
                    // header is the inspection and the object is the detail. The detail id is read
                    // from the POCO's InspectionDetailArray at the same index as the DTO detail,
                    // so both arrays must list the details in the same order and the POCO needs at
                    // least as many. For example, two details with 3 and 2 parameters give 5 rows,
                    // and the first 3 carry the first detail's id.
                    for (int items = 0; items < Inspectiondto.InspectionDetailArray.Count; items++)
                    {
                        for (int item = 0; item < Inspectiondto.InspectionDetailArray[items].ParameterArray.Count; item++)
                        {
                            TalraVia.DTO.MMHead.MMParameterDTO TempQualityDTO = new TalraVia.DTO.MMHead.MMParameterDTO();
                            TempQualityDTO = Inspectiondto.InspectionDetailArray[items].ParameterArray[item];

                            TempQualityDTO.ObjectHeaderTypeId = Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectInspection;
                            TempQualityDTO.ObjectTypeId = Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectInspectionDetail;
                            TempQualityDTO.ObjectHeaderId = Inspectionpoco.Id;
                            TempQualityDTO.ObjectId = Inspectionpoco.InspectionDetailArray[items].Id;
                            TempQualityDTO.DocumentDetailId = -1;
                            TempQualityDTO.DocumentId = -1;
                            TempQualityDTO.BIZTransactionTypeId = Inspectiondto.BizTransactionTypeId;
                            _ParamList.Add(TempQualityDTO);
                        }

                    }
                }

                // The save, and with it the id reservation, only happens when at least one line
                // was gathered.
                if (_ParamList.Count > 0)
                {
                    QualityParameterSave(_ParamList, LoginDTO, GenericDal);

                }
                return true;

            }
            catch (Exception ex)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonDAL = null;
                GenericBLLInstance = null;
                Genericlazy = null;
            }
        }

        /// <summary>
        /// Saves each DTO as an MMParameter row with ids from one reserved block, so a batch of n
        /// lines gets n consecutive ids.
        /// </summary>
        public bool QualityParameterSave(List<TalraVia.DTO.MMHead.MMParameterDTO> MMParameterDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                int iscommit = 0;
                // A null GenericDal means this method owns the transaction: it creates the DAL and
                // commits at the end. When a DAL is passed in, committing is left to the caller,
                // but a failure here still rolls that DAL back.
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    iscommit = 1;
                }
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO startNumberTemp = new Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                // One call reserves as many numbers as there are lines; with 3 lines and
                // StartNumber 500, the rows get ids 500, 501 and 502 in list order.
                startNumberTemp = GenericDal.GetNumber(MMParameterDTOs.Count, "MMHEAD", LoginDTO);
                for (int items = 0; items < MMParameterDTOs.Count; items++)
                {
                    TalraVia.Poco.MMParameter MMParameter = new TalraVia.Poco.MMParameter();
                    MMParameter = CommonDAL.GenericConversionDToToPoco<TalraVia.Poco.MMParameter>(MMParameterDTOs[items]);
                    MMParameter.Id = startNumberTemp.StartNumber + items;
                    GenericDal.SaveWithoutWorkFlow<TalraVia.Poco.MMParameter>(MMParameter, LoginDTO);
                }
                if (iscommit == 1)
                {
                    GenericDal.Commit();
                }               

                return true;
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Returns the stored parameter lines that match all five ids, with lot number, parameter,
        /// unit and input names joined in.
        /// </summary>
        public List<TalraVia.DTO.MMHead.MMParameterDTO> GetQualityParameterList(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Genericlazy = null)
        
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";
                int iscommit = 0;
                // As in QualityParameterSave, a DAL is created and committed here only when the
                // caller passes none; a failure rolls back either one.
                if (Genericlazy == null)
                {
                    Genericlazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    iscommit = 1;
                }                
                // The joins are written as WHERE conditions, so they act as inner joins: a
                // parameter row whose lot, input list value, parameter or unit has no match is
                // left out. Numeric columns are cast to double precision, and the aliases name the
                // result columns for the typed select.
                Query = @"Select 
            A.DOCUMENTPARAMETERID As MMParameterId,
            A.DOCUMENTID As DocumentId,
            A.DOCUMENTDETAILID AS DocumentDetailId,
            A.LOTID As LotId,
            B.LOTNUMBER As LotLotNumber,
            A.PACKNUMBERID As PackNumberId,
            A.SAMPLENUMBER As MMParameterSampleNumber,
            A.SLNO As MMParameterSlNo,
            A.PARAMETERID As ParameterId,
            C.PARAMETERCODE As ParameterCode,
            C.PARAMETERNAME As ParameterName,
            C.LOVTYPEID As ParameterLovTypeId,
            CAST(A.STANDARD AS  DOUBLE PRECISION) As MMParameterStandard,
            CAST(A.ACTUAL AS  DOUBLE PRECISION)AS MMParameterActual,
            CAST(A.MINIMUM AS  DOUBLE PRECISION)AS MMParameterMinimum,
            CAST(A.MAXIMUM AS  DOUBLE PRECISION)AS MMParameterMaximum,
            CAST(A.TOLLERANCEPLUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTollerancePlusPercent,
            CAST(A.TOLLERANCEMINUSPERCENT AS  DOUBLE PRECISION)AS MMParameterTolleranceMinusPercent,
            A.STANDARDTEXT AS MMParameterStandardText,
            A.ACTUALTEXT AS MMParameterActualText,
            A.REMARKS As MMParameterRemarks,
            A.PARAMETERSTATUS As MMParameterParameterStatus,
            A.INPUTID As InputId,
            lov.LOVNAME As InputName,
            c.UOMID As MMParameterParameterUOMId,
            D.UOMCODE As MMParameterParameterUOMCode,
            D.UOMNAME As MMParameterParameterUOMName
          From 
            TMMPARAMETER A,
            TLOT B,
            MPARAMETER C,
            MUOM D ,MLOV lov 
          WHERE 1=1
            And A.LOTID = B.LOTID
            And A.INPUTID = lov.LOVID
            And A.PARAMETERID = C.PARAMETERID
            And C.UOMID = D.UOMID
            And A.OBJECTHEADERID In(:objectheaderid)
            And A.OBJECTHEADERTYPEID In(:objectheadertypeid)
            And A.OBJECTID In(:objectid)
            And A.OBJECTTYPEID In(:objecttypeid)
            And A.BIZTRANSACTIONTYPEID In(:biztransactiontypeid) 
";
                string[] paramname = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid", "objecttypeid", "objectid" };
                object[] paramvalue = { BizTransactionTypeId, ObjectHeaderTypeId, ObjectHeaderId, ObjectTypeId, ObjectId };
                // The placeholder names and values are paired by index, so the two arrays must
                // stay in step; the returned text becomes the query that runs.
                Query = CommonDAL.ChangedByNamedParam(Query, paramname, paramvalue);
               
                List<TalraVia.DTO.MMHead.MMParameterDTO> GetParameterlist = Genericlazy.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMParameterDTO>(Query, LoginDTO);
                if (iscommit == 1)
                {
                    Genericlazy.Commit();
                }
                return GetParameterlist;
            }
            catch (Exception ex)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonDAL = null;
            }

        }
    }
}
