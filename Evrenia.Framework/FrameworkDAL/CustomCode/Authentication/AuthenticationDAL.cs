/*
 * Looks up a user's id from a user code with one parameterised query on MUSER. The query runs
 * through a generic data access object opened for the login and closed whatever the outcome.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.Authentication
{
    /// <summary>
    /// Who a user is, from MUSER.
    /// </summary>
    public class AuthenticationDAL : IAuthenticationDAL
    {
        public int GetUserId(LoginDTO LoginDTO, string UserCode)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // UserCode is bound to @usercode as a varchar value rather than pasted into the
                // SQL text.
                List<int> ids = genericDAL.ExceuteSelectQueryParameter<int>("select USERID from MUSER where USERCODE = @usercode",
                    new string[,] { { "usercode", "varchar", UserCode } }, LoginDTO);
                // An unknown code gives an empty list here, which becomes a NotFoundException
                // instead of a default id.
                if (ids.Count == 0)
                {
                    throw new NotFoundException("User " + UserCode + " not found.");
                }
                // Where several rows share the code, the first id returned is taken.
                return ids[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // This runs on success, on the not-found throw and on any query error alike, so
                // the connection is closed every way.
                genericDAL.CloseConnection();
            }
        }
    }
}
