/*
 * Keeps table locks as TTABLELOCK rows through the generic NHibernate DAL. LockTable saves a row
 * with the table, the login's user and work unit, and the current time. ReleaseTable deletes every
 * row for the table, and GetListOfLockedTable reads the rows back as JSON. Each method opens its
 * own session from the login. The writing methods commit or roll back, while the read closes its
 * session in finally. LockTable adds a row whatever rows already stand, so whether a table is
 * taken is learned from the list.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.TableLock;

namespace Evrenia.FrameworkBLL.TableLock
{
    /// <summary>
    /// Locks on tables that a long job works on, one TTABLELOCK row a lock, through the
    /// framework's generic DAL.
    /// </summary>
    public class TableLockFrameBLL : ITableLockFrameBLL
    {
        public string GetListOfLockedTable(LoginDTO LoginDTO, string TableName)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            ICommonFunctionFrameDAL commonDAL = new CommonFunctionFrameDAL();
            try
            {
                // Rows match on exact equality of TableName. A table with no locks gives an empty
                // list.
                IList<FrameworkDAL.Poco.TableLock.TableLock> locks = genericDAL.GetCondition<FrameworkDAL.Poco.TableLock.TableLock>("TableName", TableName, OperationType.Equal, LoginDTO);
                // The pocos are converted to TableLockDTO before serializing, so the JSON has the
                // DTO's shape.
                return commonDAL.SerializeJson(commonDAL.GenericConversionPocoListToDToList<TableLockDTO>(locks));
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

        public void LockTable(LoginDTO LoginDTO, string TableName)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                FrameworkDAL.Poco.TableLock.TableLock tableLock = new FrameworkDAL.Poco.TableLock.TableLock();
                tableLock.TableName = TableName;
                tableLock.UserId = LoginDTO.UserId;
                tableLock.OUId = LoginDTO.WorkOUId;
                // DateTime.Now stamps the lock with the server's local time, not UTC.
                tableLock.LockedOn = DateTime.Now;
                genericDAL.Save(tableLock, LoginDTO);
                genericDAL.Commit();
            }
            catch (Exception)
            {
                // Rollback undoes the save when Save or Commit throws, and the exception then goes
                // on to the caller.
                genericDAL.Rollback();
                throw;
            }
        }

        public void ReleaseTable(LoginDTO LoginDTO, string TableName)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // Removes every lock on the table, whoever took it, one delete by Id at a time,
                // under one commit. With no rows, the method only commits.
                foreach (FrameworkDAL.Poco.TableLock.TableLock tableLock in genericDAL.GetCondition<FrameworkDAL.Poco.TableLock.TableLock>("TableName", TableName, OperationType.Equal, LoginDTO))
                {
                    genericDAL.Delete<FrameworkDAL.Poco.TableLock.TableLock>(tableLock.Id, LoginDTO);
                }
                genericDAL.Commit();
            }
            catch (Exception)
            {
                genericDAL.Rollback();
                throw;
            }
        }
    }
}
