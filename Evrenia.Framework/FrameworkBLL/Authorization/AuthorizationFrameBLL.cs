/*
 * Decides whether the login's user may run an operation by counting matching MUSERRIGHT rows in
 * one parameterized query. It throws MethodNotAllowedException when the count is zero. The DAL
 * session is opened for the call and closed in finally, whether the check passes or throws.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkBLL.Authorization
{
    /// <summary>
    /// What a user may do, from MUSERRIGHT: a row grants a user a web service for one business
    /// transaction class and one operation (-1 for any), from a date on (FROMDATE, empty for
    /// always).
    /// </summary>
    public class AuthorizationFrameBLL : IAuthorizationFrameBLL
    {
        /// <summary>
        /// A row with -1 in the class or operation column matches any value there. For example, a
        /// row with class -1 and operation 3 grants operation 3 for every class. A null FROMDATE
        /// matches any document date.
        /// </summary>
        const string RightSql = "select count(*) from MUSERRIGHT where USERID = @userid and WEBSERVICEID = @webserviceid"
            + " and BIZTRANSACTIONCLASSID in (-1, @classid) and OPERATIONTYPE in (-1, @operationtype)"
            + " and (FROMDATE is null or FROMDATE <= @documentdate)";

        public void CheckUserRights(int WebServiceId, int BIZTransactionClassId, DateTime Date, FrameworkEnumDTO.OperationType OperationType, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // Each parameter is a name, type and text triple. The date is written in
                // round-trip ("o") format, so its time and kind survive the text form.
                string[,] parameters = new string[,]
                {
                    { "userid", "int", LoginDTO.UserId.ToString() },
                    { "webserviceid", "int", WebServiceId.ToString() },
                    { "classid", "int", BIZTransactionClassId.ToString() },
                    { "operationtype", "int", ((int)OperationType).ToString() },
                    { "documentdate", "datetime", Date.ToString("o") }
                };
                // count(*) comes back as a long at index 0. Any count above zero lets the method
                // return normally.
                if (genericDAL.ExceuteSelectQueryParameter<long>(RightSql, parameters, LoginDTO)[0] == 0)
                {
                    throw new MethodNotAllowedException("User " + LoginDTO.UserCode + " has no right to " + OperationType + " on web service " + WebServiceId + ".");
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                genericDAL.CloseConnection();
            }
        }
    }
}
