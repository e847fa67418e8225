using System;
using System.Linq;
using Cactus.Data.Model;
using NHibernate.Cfg;
using NHibernate.Mapping.ByCode;

namespace Cactus.Data.Mappings
{
    /// <summary>
    /// The NHibernate mapping of every entity in Cactus.Data.Model, by NHibernate's conventions.
    /// </summary>
    public static class CactusMapping
    {
        /// <summary>
        /// Adds the mapping to the configuration. "User", "Group" and "Join" are SQL keywords, so
        /// table and column names are quoted where needed.
        /// </summary>
        public static Configuration AddCactusMapping(this Configuration configuration)
        {
            var mapper = new ConventionModelMapper();

            // The repositories set Id = Guid.NewGuid() themselves before Save.
            mapper.BeforeMapClass += (inspector, type, map) => map.Id(id => id.Generator(Generators.Assigned));
            mapper.BeforeMapProperty += (inspector, member, map) =>
            {
                if (member.LocalMember.GetPropertyOrFieldType() == typeof(DateTimeOffset))
                {
                    map.Type<UtcTextDateTimeOffsetType>();
                }
            };

            var types = typeof(User).Assembly.GetExportedTypes().Where(t => t.Namespace == typeof(User).Namespace);
            configuration.AddMapping(mapper.CompileMappingFor(types));
            configuration.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, Hbm2DDLKeyWords.AutoQuote.ToString());

            return configuration;
        }
    }
}
