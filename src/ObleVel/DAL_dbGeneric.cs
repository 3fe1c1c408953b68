using System.Configuration;

namespace ObleVel.DAL
{
    /// <summary>
    /// Connection strings of the program's settings (App.config), one per database provider.
    /// </summary>
    public class DAL_dbGeneric
    {
        public enum PROVEDOR_BANCO { MYSQL, MSSQLCE }

        public static string getStrConexao(PROVEDOR_BANCO provedor)
        {
            return ConfigurationManager.ConnectionStrings[provedor.ToString()].ConnectionString;
        }
    }
}
