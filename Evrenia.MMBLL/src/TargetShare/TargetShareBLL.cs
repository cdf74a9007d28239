/*
 * Saves and reads target shares. SaveTargetShares converts the DTOs to Poco objects and makes one
 * GetNumber call for all new rows. New rows then get ids from that block and are inserted, while
 * existing rows are deleted by id and written again. All of this runs on one lazy-loading DAL,
 * which is committed once at the end or rolled back if any step throws. Get joins targets, target
 * data and shares for one target, optionally narrowed by OUId, and returns the rows as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TargetShare;
using TalraVia.Poco;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

namespace Evrenia.MMBLL.TargetShare
{
    public class TargetShareBLL : ITargetShareBLL
    {
        public bool SaveTargetShares(List<TargetShareDTO> TargetShareDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Value counts the shares whose Id is 0, the ones that have no row yet, and sets
                // the size of the number block requested below.
                Int32 Value = 0;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<TalraVia.Poco.TargetShare> TargetShare = new List<TalraVia.Poco.TargetShare>();
                for (int i = 0; i < TargetShareDTOs.Count; i++)
                {
                    TalraVia.Poco.TargetShare TargetShareModel = new TalraVia.Poco.TargetShare();
                    TargetShareModel = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.TargetShare>(TargetShareDTOs[i]);
                    TargetShare.Add(TargetShareModel);
                }
                // For example, three DTOs with ids 0, 57 and 0 give Value = 2.
                for (int i = 0; i < TargetShare.Count; i++)
                {
                    if (TargetShare[i].Id == 0)
                        Value = Value + 1;
                }
                // A single request covers the whole batch, so the new ids are consecutive. With
                // StartNumber 500 and the example above, the two new shares get 500 and 501.
                var Number = GenericLazyLoadingFrameDAL.GetNumber(Value, "TARGETSHARE", LoginDTO);
                // j counts only the new shares, so existing shares between them take no numbers
                // from the block.
                int j = 0;
                for (int i = 0; i < TargetShare.Count; i++)
                {
                    if (TargetShare[i].Id == 0)
                    {
                        TargetShare[i].Id = Number.StartNumber + j;
                        
                        GenericLazyLoadingFrameDAL.Save(TargetShare[i], LoginDTO, null);
                        j = j + 1;
                    }
                    else 
                    {
                        // The stored row of an existing share is deleted by its id before
                        // SaveOrUpdateGeneric writes the current state back. Both calls run on the
                        // same DAL, so they commit or roll back together.
                        string DeleteObjHistoryQuery = "DELETE FROM MTARGETSHARE WHERE TARGETSHAREID =" + TargetShare[i].Id.ToString() + " ";
                        GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DeleteObjHistoryQuery, LoginDTO);
                        GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(TargetShare[i], LoginDTO, null);

                    }
                }
                // Nothing is committed until every share has been written. An exception on any one
                // of them sends control to the Rollback in the catch.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunction = null;
            }
        }

        public string Get(Int32 TargetId, Int32 OUId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                IList<TargetShareDetailDTO> TargetShareDetailDTOs = new List<TargetShareDetailDTO>();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Query = @"select ts.TARGETSHAREID as TargetShareId,
                     ts.TARGETDATAID as TargetDataId,
                     ts.SLNO as TargetShareSlNo,
                     ts.FORTHEDATE as TargetShareForthdate,
                     ts.SHAREPERCENTAGE as TargetShareSharePercentage
                from mtarget t, MTARGETDATA td, MTARGETSHARE ts
                where 1=1
            and t.TARGETID = td.TARGETID
            and td.TARGETDATAID = ts.TARGETDATAID
";
                // An OUId of -1 adds no OUID condition, so the query returns the shares of every
                // target data row under the target.
                if (OUId != -1)
                {
                    Query = Query + " and td.OUID =" + OUId.ToString() + "\r\n";

                }
                Query = Query + " and t.TARGETID =" + TargetId.ToString() + "\r\n";

                TargetShareDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TargetShareDetailDTO>(Query, LoginDTO);
                // The query runs inside the DAL's transaction. That transaction is committed and
                // the connection closed before the rows are serialized; on failure the catch rolls
                // back instead.
                GenericLazyLoadingFrameDAL.Commit();
                GenericLazyLoadingFrameDAL.CloseConnection();
                return CommonFunction.SerializeJosn(TargetShareDetailDTOs);
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                CommonFunction = null;
                GenericLazyLoadingFrameDAL = null;
               
            }
        }
    }
}
