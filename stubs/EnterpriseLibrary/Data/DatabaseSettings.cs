/*
 * Stand-in for Enterprise Library: the dataConfiguration section of the application's config
 * file, which names the default database among the connection strings.
 */
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    public class DatabaseSettings : ConfigurationSection
    {
        public const string SectionName = "dataConfiguration";

        [ConfigurationProperty("defaultDatabase")]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
            set { this["defaultDatabase"] = value; }
        }
    }
}
