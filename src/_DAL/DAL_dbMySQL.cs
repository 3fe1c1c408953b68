/*
 * Declares a public class whose only member is an empty constructor.
 */
using System.Data.Common;
using MySql.Data.MySqlClient;


using RalreRio._Modelos;

namespace RalreRio._DAL
{
    public class DAL_dbMySQL
    {
        public DAL_dbMySQL()
        {
        }
    }
}
