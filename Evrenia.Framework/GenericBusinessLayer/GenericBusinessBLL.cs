/*
 * Looks up records of any mapped entity by a name given at run time and returns them as JSON. Each
 * public method resolves the class from the session factory's metadata, calls the generic DAL by
 * reflection because the type is known only then, converts each loaded object to its DTO class and
 * serializes the result. Each call builds its own DAL and closes it in a finally block.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using NHibernate;

namespace Evrenia.GenericBusinessLayer
{
    /// <summary>
    /// Records of any mapped entity by its name, loaded through the framework's generic DAL and
    /// converted to the entity's DTO.
    /// </summary>
    public class GenericBusinessBLL : IGenericBusinessBLL
    {
        public string GetGenericId(string EntityName, int Id, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            ICommonFunctionFrameDAL commonDAL = new CommonFunctionFrameDAL();
            try
            {
                // Resolving the type first makes an unknown name fail with NotFoundException
                // before any record is read; PocoType opens and disposes its own session for this.
                Type pocoType = PocoType(EntityName, LoginDTO);
                // Get is generic, so it is closed over the run-time type and invoked with its
                // arguments in their declared order.
                object poco = typeof(IGenericLazyLoadingFrameDAL).GetMethod("Get").MakeGenericMethod(pocoType)
                    .Invoke(genericDAL, new object[] { Id, LoginDTO, EventLogDTO });
                if (poco == null)
                {
                    throw new NotFoundException(EntityName + " " + Id + " not found.");
                }
                return commonDAL.SerializeJosn(commonDAL.GenericConversionPocoToDTo(poco, DTOType(pocoType)));
            }
            catch (TargetInvocationException Ex)
            {
                // Reflection wraps whatever the DAL throws, so the inner exception is rethrown to
                // give callers the DAL's own exception type rather than the wrapper.
                throw Ex.InnerException;
            }
            finally
            {
                genericDAL.CloseConnection();
            }
        }

        public string GetGenericCondition(string EntityName, string FieldName, object FieldValue, OperationType OperationType, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            ICommonFunctionFrameDAL commonDAL = new CommonFunctionFrameDAL();
            try
            {
                Type pocoType = PocoType(EntityName, LoginDTO);
                // When the DAL returns an empty sequence, the JSON is an empty list; no
                // NotFoundException is thrown here, unlike in GetGenericId.
                IEnumerable pocos = (IEnumerable)typeof(IGenericLazyLoadingFrameDAL).GetMethod("GetCondition").MakeGenericMethod(pocoType)
                    .Invoke(genericDAL, new object[] { FieldName, FieldValue, OperationType, LoginDTO, -1, -1, null });
                Type dtoType = DTOType(pocoType);
                return commonDAL.SerializeJosn(pocos.Cast<object>().Select(poco => commonDAL.GenericConversionPocoToDTo(poco, dtoType)).ToList());
            }
            catch (TargetInvocationException Ex)
            {
                throw Ex.InnerException;
            }
            finally
            {
                genericDAL.CloseConnection();
            }
        }

        /// <summary>The mapped class whose name is the entity name, in any letter case.</summary>
        static Type PocoType(string EntityName, LoginDTO LoginDTO)
        {
            using (ISession session = NHibernateSessionFactory.OpenSession(LoginDTO))
            {
                // Matching ignores letter case, so "indent" and "INDENT" both find a class named
                // Indent; if two mapped classes share a name, the first in the metadata's
                // enumeration wins.
                Type type = session.SessionFactory.GetAllClassMetadata().Values
                    .Select(metadata => metadata.MappedClass)
                    .FirstOrDefault(mapped => mapped != null && string.Equals(mapped.Name, EntityName, StringComparison.OrdinalIgnoreCase));
                if (type == null)
                {
                    throw new NotFoundException("No entity " + EntityName + " is mapped.");
                }
                return type;
            }
        }

        /// <summary>The DTO of a Poco class: the class of its name and "DTO" in its assembly, a DTO namespace first.</summary>
        static Type DTOType(Type PocoType)
        {
            // The name match is exact and case-sensitive: a Poco named Port needs a type named
            // PortDTO in the same assembly. Among several, one whose namespace contains ".DTO"
            // ranks 0 and the others rank 1, and OrderBy keeps GetTypes order within a rank.
            Type type = PocoType.Assembly.GetTypes()
                .Where(candidate => candidate.Name == PocoType.Name + "DTO")
                .OrderBy(candidate => (candidate.Namespace ?? "").Contains(".DTO") ? 0 : 1)
                .FirstOrDefault();
            if (type == null)
            {
                throw new NotFoundException("No DTO of " + PocoType.Name + " is found.");
            }
            return type;
        }
    }
}
