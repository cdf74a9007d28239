using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate
{
    /// <summary>
    /// Generic data access on mapped Pocos through NHibernate; every call opens and closes its own
    /// session.
    /// </summary>
    public class GenericNhibernateFrameDAL : IGenericFrameDAL
    {
        public List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null)
        {
            ISession session = null;
            try
            {
                session = NHibernateSessionFactory.OpenSession(LoginDTO);
                ICriteria criteria = session.CreateCriteria(typeof(T));
                HqlCriteriaBuilder builder = new HqlCriteriaBuilder(criteria, typeof(T));
                builder.Apply(CriteriaDTO);
                ProjectionList projections = Projections.ProjectionList();
                foreach (string field in Fields.Split(',').Select(f => f.Trim()).Where(f => f.Length > 0))
                {
                    projections.Add(Projections.Property(builder.PropertyPath(field)), field);
                }
                criteria.SetProjection(projections).SetResultTransformer(Transformers.AliasToBean(typeof(T)));
                if (FirstNumber > 0)
                {
                    criteria.SetFirstResult(FirstNumber);
                }
                if (MaxResult > 0)
                {
                    criteria.SetMaxResults(MaxResult);
                }
                return criteria.List<T>().ToList();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }
        }
    }
}
