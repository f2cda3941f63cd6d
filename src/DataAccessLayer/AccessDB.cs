using System.Configuration;

namespace DataAccessLayer
{
    // The site's way into the database: the provider and connection string named "LabDB" in Web.config.
    public class AccessDB
    {
        public DBManager dbManager;

        public AccessDB()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["LabDB"];
            dbManager = new DBManager(setting.ProviderName, setting.ConnectionString);
        }
    }
}
