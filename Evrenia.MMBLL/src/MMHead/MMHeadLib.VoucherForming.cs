/*
 * Builds a voucher for an MMHeadDTO by handing every argument, unchanged, to
 * VoucherFormingFromMMHeadNew and returning its result.
 */
using System;





using Evrenia.FrameworkDAL;











using Evrenia.AccountsDAL.DTO.Instrument;

using Evrenia.AccountsDAL.DTO.Voucher;

using Evrenia.AccountsDAL.Poco;


using Evrenia.AdminDAL.Poco;


using Evrenia.FrameworkDAL.CustomCode.GenericClass;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;


using Evrenia.FrameworkDAL.DTO.Login;




using TalraVia.DTO.MMHead;


using TalraVia.Poco;




using Evrenia.MMBLL.MMReports;


using Evrenia.FrameworkBLL;



using TalraVia.DTO;




using Evrenia.AccountsDAL.DTO;





namespace Evrenia.MMBLL.MMHead

{
    public partial class MMHeadLib : IMMHeadLib

    {



        #region overridding

        /// <summary>
        /// GenericLazy1 may be left out; it then reaches VoucherFormingFromMMHeadNew as null.
        /// </summary>
        public MMHeadDTO VoucherFormingFromMMHead(MMHeadDTO MMHeadDTO, string DocumentNumber, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)

        {



            try
            {
                // Any change to how vouchers are formed belongs in VoucherFormingFromMMHeadNew.
                return VoucherFormingFromMMHeadNew(MMHeadDTO, DocumentNumber, biztype, LoginDTO, GenericLazy1);
            }

            catch (Exception ex)

            {

                // No exception is handled here, so callers still get any failure raised during
                // forming.
                throw ex;

            }



        }

        #endregion

    }

}
