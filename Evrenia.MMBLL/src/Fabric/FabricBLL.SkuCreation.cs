/*
 * Creates three SKU records for one fabric item. It reserves three consecutive numbers from the
 * "SKU" scheme and builds one SKU DTO per variant, suffixed "/Checked", "/Processed" and "/None".
 * Each DTO is converted to a POCO, has standard fields applied and is saved, with one commit after
 * all three.
 */
using System;
using System.Collections.Generic;
using Oracle.DataAccess.Client;

//Own Created DTO
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Fabric;

//Own Created POCO
using TalraVia.Poco;

//Own Created Interface
using TalraVia.CustomCode.Fabric;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        /// <summary>
        /// Returns true after Commit; every failure surfaces as a rethrown exception, so false is
        /// never returned.
        /// </summary>
        private bool SKUNumber(FabricDTO FabricDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                // The three numbers are used in order: with a StartNumber of 700 the SKUs get ids
                // 700, 701 and 702.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO NumberObj = GenericLazyLoadingFrameDAL.GetNumber(3, "SKU", LoginDTO);

                List<TalraVia.DTO.Item.SKUDTO> List = new List<TalraVia.DTO.Item.SKUDTO>();
                for (int j = 1; j <= 3; j++)
                {
                    TalraVia.DTO.Item.SKUDTO DTO = new TalraVia.DTO.Item.SKUDTO();
                    if (j == 1)
                    {
                        DTO.SKUId = NumberObj.StartNumber;
                        DTO.SKUName = FabricDTO.FabricName + "/Checked";
                        // Grade and price point combine the loop index with a short tag, giving
                        // "1/Checked", "2/Pro" and "3/None".
                        DTO.SKUGrade = j.ToString() + "/Checked";
                        DTO.SKUPricePoint = j.ToString() + "/Checked";

                    }
                    if (j == 2)
                    {
                        DTO.SKUId = NumberObj.StartNumber + 1;
                        DTO.SKUName = FabricDTO.FabricName + "/Processed";
                        DTO.SKUGrade = j.ToString() + "/Pro";
                        DTO.SKUPricePoint = j.ToString() + "/Pro";
                    }
                    if (j == 3)
                    {
                        DTO.SKUId = NumberObj.StartNumber + 2;
                        DTO.SKUName = FabricDTO.FabricName + "/None";
                        DTO.SKUGrade = j.ToString() + "/None";
                        DTO.SKUPricePoint = j.ToString() + "/None";
                    }

                    // SKUCode keeps the last 20 characters: a 15-character FabricName plus
                    // "/Processed" makes 25 characters, so the first 5 are dropped and the code
                    // holds the fabric name's last 10 characters followed by "/Processed".
                    if (DTO.SKUName.Length > 20)
                    {
                        DTO.SKUCode = DTO.SKUName.Substring(DTO.SKUName.Length - 20);
                    }
                    else
                    {
                        DTO.SKUCode = DTO.SKUName;
                    }

                    DTO.CountId = -1;
                    DTO.ColorId = -1;
                    // ItemId ties all three SKUs to the fabric's FabricId.
                    DTO.ItemId = FabricDTO.FabricId;
                    DTO.SKUStatus = 1;//Active
                    DTO.SKUVersion = 1;
                    DTO.SKUSortOrder = 9999;
                    List.Add(DTO);
                }
                for (int i = 0; i < List.Count; i++)
                {
                    // Each SKU is converted, stamped and saved through the same lazy-loading DAL,
                    // and Commit is called once after the loop.
                    TalraVia.Poco.SKU Poco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.SKU>(List[i]);
                    Poco = GenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.SKU>("SKU", Poco, LoginDTO, true);
                    GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.SKU>(Poco, LoginDTO);
                }
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

    }
}
