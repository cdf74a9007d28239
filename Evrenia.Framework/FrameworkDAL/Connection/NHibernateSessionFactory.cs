using System;
using System.Collections.Concurrent;
using System.Reflection;
using Evrenia.FrameworkDAL.DTO.Login;
using NHibernate;
using NHibernate.Cfg;

namespace Evrenia.FrameworkDAL.Connection
{
    /// <summary>
    /// Builds one NHibernate session factory per database type from the settings file, with the
    /// .hbm.xml mappings embedded in the mapping assemblies the settings name.
    /// </summary>
    public static class NHibernateSessionFactory
    {
        static readonly ConcurrentDictionary<int, ISessionFactory> factories = new ConcurrentDictionary<int, ISessionFactory>();

        static NHibernateSessionFactory()
        {
            // Pocos hold plain DateTime values; keep Npgsql's timestamp without time zone mapping.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        /// <summary>
        /// A session on the database of the settings. A login that names that database but no
        /// database type (as a mailed link's login, made from the database name alone) takes the
        /// settings' type.
        /// </summary>
        public static ISession OpenSession(LoginDTO LoginDTO)
        {
            int databaseType = LoginDTO == null || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL && LoginDTO.DatabaseName == (string)FrameworkSettings.Settings["Login"]?["DatabaseName"] ? FrameworkSettings.DatabaseType : LoginDTO.DatabaseType;
            return factories.GetOrAdd(databaseType, Build).WithOptions().Interceptor(new HeldEntityInterceptor()).OpenSession();
        }

        static ISessionFactory Build(int databaseType)
        {
            if (databaseType != 2)
            {
                throw new NotSupportedException("Database type " + databaseType + " is not set up; only 2 (PostgreSQL) is.");
            }
            Configuration configuration = new Configuration();
            configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.Driver.NpgsqlDriver).AssemblyQualifiedName);
            configuration.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.PostgreSQL83Dialect).AssemblyQualifiedName);
            configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionString, FrameworkSettings.ConnectionString);
            foreach (string assemblyName in FrameworkSettings.MappingAssemblies)
            {
                configuration.AddAssembly(Assembly.Load(assemblyName));
            }
            return configuration.BuildSessionFactory();
        }

        /// <summary>
        /// Takes an object that stands for an entity the session already holds (a reference built
        /// from an id, to a Poco saved earlier in the same unit of work and not yet flushed) for a
        /// saved one; everything else is left to NHibernate.
        /// </summary>
        class HeldEntityInterceptor : EmptyInterceptor
        {
            NHibernate.Engine.ISessionImplementor session;

            public override void SetSession(ISession Session)
            {
                session = Session.GetSessionImplementation();
            }

            public override bool? IsTransient(object Entity)
            {
                NHibernate.Persister.Entity.IEntityPersister persister;
                try
                {
                    persister = session.Factory.GetEntityPersister(NHibernateUtil.GetClass(Entity).FullName);
                }
                catch (MappingException)
                {
                    return null;
                }
                object id = persister.GetIdentifier(Entity);
                if (id == null || session.PersistenceContext.GetEntity(session.GenerateEntityKey(id, persister)) == null)
                {
                    return null;
                }
                return false;
            }
        }
    }
}
