using System;
using System.Collections;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.Code;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate
{
    /// <summary>
    /// Codes, duplicate requests, workflow rows and criteria on a type known at run time.
    /// </summary>
    public partial class GenericNhibernateLazyLoadingFrameDAL
    {
        /// <summary>
        /// Gives the Poco the next code of the key: the CategoryCode of its code category
        /// (CodeCategoryId, MCODEDEFINE) where it has one, then the next number of the key and
        /// category (MAUTONUMBER).
        /// </summary>
        public T AssignCode<T>(string Key, T Poco, LoginDTO LoginDTO)
        {
            try
            {
                PropertyInfo code = Poco.GetType().GetProperty("Code", BindingFlags.Public | BindingFlags.Instance);
                if (code == null || !code.CanWrite)
                {
                    throw new MethodNotAllowedException(typeof(T).Name + " has no Code to assign.");
                }
                PropertyInfo categoryProperty = Poco.GetType().GetProperty("CodeCategoryId", BindingFlags.Public | BindingFlags.Instance);
                int categoryId = categoryProperty == null ? -1 : Convert.ToInt32(categoryProperty.GetValue(Poco));
                CodeDefine category = categoryId == -1 ? null : Get<CodeDefine>(categoryId, LoginDTO);
                int number = GetNumber(1, Key + "CODE" + (category == null ? "" : "." + category.Id), LoginDTO).StartNumber;
                code.SetValue(Poco, (category == null ? "" : category.CategoryCode) + number.ToString("D5"));
                return Poco;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Refuses (FoundException) a request that repeats one of the last IdempotentMinutes (2
        /// where not set) minutes: the same user sending a Poco of the type with the same values.
        /// The request is remembered in TIDEMPOTENTREQUEST within this unit of work.
        /// </summary>
        public void CheckIdempotent(object Poco, Type Type, LoginDTO LoginDTO)
        {
            try
            {
                LoginDTO login = LoginDTO ?? loginDTO;
                StringBuilder values = new StringBuilder(Type.FullName).Append('|').Append(login == null ? -1 : login.UserId);
                foreach (PropertyInfo property in Poco.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                    .OrderBy(p => p.Name))
                {
                    values.Append('|').Append(property.Name).Append('=').Append(Convert.ToString(property.GetValue(Poco), System.Globalization.CultureInfo.InvariantCulture));
                }
                string hash;
                using (SHA256 sha = SHA256.Create())
                {
                    hash = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(values.ToString())));
                }
                string setting = Connection.FrameworkSettings.CommonConfig("IdempotentMinutes");
                int minutes = string.IsNullOrEmpty(setting) ? 2 : int.Parse(setting);
                using (DbCommand command = Command("select count(*) from TIDEMPOTENTREQUEST where REQUESTHASH = @hash and REQUESTEDON > @since"))
                {
                    AddParameter(command, "hash", hash);
                    AddParameter(command, "since", DateTime.Now.AddMinutes(-minutes));
                    if (Convert.ToInt64(command.ExecuteScalar()) > 0)
                    {
                        throw new FoundException("The same " + Type.Name + " was sent less than " + minutes + " minutes ago.");
                    }
                }
                using (DbCommand command = Command("insert into TIDEMPOTENTREQUEST (REQUESTHASH, REQUESTEDON) values (@hash, @now)"))
                {
                    AddParameter(command, "hash", hash);
                    AddParameter(command, "now", DateTime.Now);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Deletes the workflow status rows (TWORKFLOWSTATUS) of the document of the type.</summary>
        public int RemoveWorkFlow(int DocumentId, Type Type, LoginDTO LoginDTO)
        {
            try
            {
                using (DbCommand command = Command("delete from TWORKFLOWSTATUS where ENTITYNAME = @entity and DOCUMENTID = @documentid"))
                {
                    AddParameter(command, "entity", Type.Name.ToUpperInvariant());
                    AddParameter(command, "documentid", DocumentId);
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>The Pocos of the type that match the criteria, skipping FirstNumber and taking MaxResult.</summary>
        public IList GetGenricCriteria(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, Type Type, LoginDTO LoginDTO)
        {
            try
            {
                return (IList)GetType().GetMethod("Criteria").MakeGenericMethod(Type).Invoke(this, new object[] { CriteriaDTO, FirstNumber, MaxResult });
            }
            catch (TargetInvocationException Ex)
            {
                throw Ex.InnerException;
            }
        }
    }
}
