/*
 * Deletes one packing and everything that hangs off it in a single database session, and returns a
 * fixed message once the deletes are committed. The packing is read and converted to a DTO in a
 * first session, which is committed straight away. A second session then does the following in
 * order: restores pack-number statuses, checks user rights and back-date settings, and deletes
 * pack details, lots, lot details, stock, the packing row and its pack numbers. Any exception
 * rolls back the current session and is rethrown.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.MMBLL.Stock;
using TalraVia.Constant;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.PackDetail;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.AdminBLL.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Packing
{
    public partial class PackingBLL : IPackingBLL
    {
        #region Public Methods

        public string DeletePackingFromPickSlip(int PackingId, LoginDTO LoginDTO)
        {
            // Stays null until a session is created, so the catch block only rolls back when a
            // session exists.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL _IAuthorizationFrameBLL = new AuthorizationFrameBLL();
            IBIZTransactionTypeBLL _IBIZTransactionTypeBLL = new BIZTransactionTypeBLL();
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IPackDetailDAL _IPackDetailDAL = new PackDetailDAL();
            IStockLib _IStockLib = new StockLib();
            string _BillNumber = "";
            string _updateQuery = "";
            try
            {
                // The first session only reads the packing; it is committed before any change is
                // made.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Packing _Packing = _IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Packing>(PackingId, LoginDTO, null);
                // The DTO copy is what the stock deletion receives further down.
                PackingDTO _PackingDTO = _ICommonFunctionFrameDAL.GenericConversionPocoToDTo<PackingDTO>(_Packing);
                _IGenericLazyLoadingFrameDAL.Commit();

                // A fresh session carries every write below, so all of them commit or roll back
                // together.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The packing number is kept here because the pack-number rows are matched by it
                // after the TPACKING row itself is gone.
                _BillNumber = _Packing.PackingNumber;
                // Sets each pack number's status back to the FROMPACKSTATUS of the transaction
                // type on its pack detail rows for this packing. It must run before those
                // TPACKDETAIL rows are deleted, because its subquery reads them. The integer id is
                // spliced in as text, so PackingId 57 gives "OBJECTID =57".
                _updateQuery = @"Update TPACKNUMBER SET STATUS = sub.FROMPACKSTATUS
                          from
                         (select a.PACKNUMBERID,b.FROMPACKSTATUS
                         FROM TPACKDETAIL a, MBIZTRANSACTIONTYPE b
                         WHERE  OBJECTHEADERTYPEID = -1399999916
                                AND OBJECTHEADERID =:packingid
                                AND OBJECTTYPEID = -1399999916
                                and a.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID
                                AND OBJECTID =:packingid)sub       
                          WHERE 1=1   
                          and TPACKNUMBER.PACKNUMBERID=sub.PACKNUMBERID  
                "; _updateQuery = _updateQuery.Replace(":packingid", PackingId.ToString());
                _IGenericLazyLoadingFrameDAL.ExceuteQuery(_updateQuery, LoginDTO, null);
                /******************************************************************************
                * To Authorise the User 
                ******************************************************************************/
                _IAuthorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_PACKING_DELETE, _Packing.BizTransactionType.BIZTransactionTypeClassId, _Packing.PackingDate, FrameworkEnumDTO.OperationType.Delete, LoginDTO);
                /******************************************************************************
                * BACKDATE RESTRINCTION CHECKING 
                ******************************************************************************/
                _IBIZTransactionTypeBLL.CheckBackDateSettings(_Packing.PackingDate, _Packing.BizTransactionType.Id, FrameworkEnumDTO.OperationType.Delete, LoginDTO);
                //==========Delete the PACKDETAIL===============//              
                string deletePackDetailId = _IPackDetailDAL.DeletePackDetail(_Packing.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingId, EntityConstant.ObjectPacking);
                // Removes this packing's pack details whose object type is the packing entity
                // constant.
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(deletePackDetailId, LoginDTO, null);
                // Same delete for the same packing header, but for rows whose object type is
                // -1899996087 instead of the packing constant.
                string deletePackDetailIdForPallet = _IPackDetailDAL.DeletePackDetail(_Packing.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingId, -1899996087);
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(deletePackDetailIdForPallet, LoginDTO, null);
                // Selects lot ids from this packing's TLOTDETAIL rows, so it runs before they are
                // deleted below.
                string deleteLot = "DELETE FROM TLOT WHERE LOTID IN (SELECT LOTID FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectPacking.ToString() + " AND OBJECTHEADERID=" + PackingId.ToString() + " AND STOCKPOSTTYPE=0)";
                // Only lots referenced with STOCKPOSTTYPE 0 are removed; lots reached through
                // other lot detail rows stay.
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(deleteLot, LoginDTO, null);
                //==Delete the TLOT details===//
                string deleteLotDetail = "DELETE FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectPacking.ToString() + " AND OBJECTHEADERID=" + PackingId.ToString();
                // Unlike the lot delete, this removes every lot detail row of the packing,
                // whatever its STOCKPOSTTYPE.
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(deleteLotDetail, LoginDTO, null);

                // Stock rows are removed through the same session, so a later failure rolls them
                // back with the other deletes.
                _IStockLib.StockDelete(_PackingDTO, EntityConstant.ObjectPacking, LoginDTO, _IGenericLazyLoadingFrameDAL);

                _updateQuery = "DELETE FROM TPACKING where PACKINGID=:packingid";
                _updateQuery = _updateQuery.Replace(":packingid", PackingId.ToString());
                // The packing row is deleted only after its dependent rows are gone.
                _IGenericLazyLoadingFrameDAL.ExceuteQuery(_updateQuery, LoginDTO, null);

                // Matches the pack numbers the save names after this packing: the packing number
                // itself or the packing number with a "/n" suffix; quotes are doubled below.
                _updateQuery = @"delete
              FROM TPACKNUMBER
              WHERE  PACKNUMBER = ':packingnumber' OR PACKNUMBER LIKE ':packingnumber/%'   
";
                // Doubling quotes keeps the number inside the SQL literals; for example, O'B-12
                // becomes O''B-12, which matches 'O''B-12' exactly and anything starting with
                // 'O''B-12/'. A null packing number throws here and lands in the rollback path.
                _updateQuery = _updateQuery.Replace(":packingnumber", _BillNumber.ToString().Replace("'", "''"));
                _IGenericLazyLoadingFrameDAL.ExceuteQuery(_updateQuery, LoginDTO, null);

                //==========Commiting===============//
                _IGenericLazyLoadingFrameDAL.Commit();
                // The message is returned only after the commit succeeded; failures never reach
                // this line.
                return "Record deleted successfully..";
            }
            catch (Exception _Exception)
            {
                //===============Rolling Back=========//
                if (_IGenericLazyLoadingFrameDAL != null) { _IGenericLazyLoadingFrameDAL.Rollback(); }
                // The rollback undoes only the second session's changes; the first session had
                // only read data.
                throw _Exception;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                _IAuthorizationFrameBLL = new AuthorizationFrameBLL();
                _IBIZTransactionTypeBLL = new BIZTransactionTypeBLL();
                _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
                _IPackDetailDAL = new PackDetailDAL();
                _IStockLib = new StockLib();
                _BillNumber = "";
                _updateQuery = "";
            }
        }
        #endregion
    }
}
