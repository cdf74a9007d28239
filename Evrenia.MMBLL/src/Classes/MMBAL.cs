/*
 * Forwards item-group stock and import queries to a new MMDAL instance for each call and returns
 * its lists unchanged. Each method passes the caller's criteria and login straight through and
 * rethrows any failure.
 */
using System;
using System.Collections.Generic;
using TalraVia.Criteria;
using TalraVia.CustomCode.MM;
using TalraVia.DTO.ItemGroup;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;

namespace Evrenia.MMBLL.Classes
{

    public class MMBAL : IMMBAL
    {        

        public List<ItemGroupStockDTO> GetItemStock(ItemGroupStockCriteria ItemGroupStockCriteria, LoginDTO LoginDTO)
        {
            // A fresh data-access object is created for each call, so no state is shared between
            // calls. The finally block drops the reference whether the call returned or threw.
            IMMDAL RmDAL = new TalraVia.CustomCode.MM.MMDAL();
            try
            {
                ItemGroupStockCriteria obj = new ItemGroupStockCriteria();
                return RmDAL.GetItemStock(ItemGroupStockCriteria, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                RmDAL = null;
            }

        } 
        public List<ItemGroupImportDTO> GetItemImport(ItemGroupImportCriteria ItemImportCriteria, LoginDTO LoginDTO)
        {
            IMMDAL RmDAL = new TalraVia.CustomCode.MM.MMDAL();
            try
            {
                ArrayList Result = new ArrayList();
                return RmDAL.GetItemImport(ItemImportCriteria, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                RmDAL = null;
            }

        } 
    }
}
