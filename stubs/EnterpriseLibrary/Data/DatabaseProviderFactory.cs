/*
 * Stand-in for Enterprise Library: builds a Database from a connection string of the
 * application's config file. The connection string's providerName is the ADO.NET provider
 * registered under DbProviderFactories; CreateDefault takes the one that the dataConfiguration
 * section names as defaultDatabase.
 */
using System.Configuration;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class DatabaseProviderFactory
    {
        public Database CreateDefault()
        {
            DatabaseSettings settings = (DatabaseSettings)ConfigurationManager.GetSection(DatabaseSettings.SectionName);
            if (settings == null || string.IsNullOrEmpty(settings.DefaultDatabase))
            {
                throw new ConfigurationErrorsException("The dataConfiguration section names no defaultDatabase");
            }
            return Create(settings.DefaultDatabase);
        }

        public Database Create(string name)
        {
            ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings[name];
            if (connection == null)
            {
                throw new ConfigurationErrorsException("No connection string is named " + name);
            }
            return new Database(connection.ConnectionString, DbProviderFactories.GetFactory(connection.ProviderName));
        }
    }
}
