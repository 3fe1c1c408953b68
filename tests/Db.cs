/*
 * Reaches the program's MariaDB directly through MySql.Data with the program's MYSQL connection
 * string, to seed items and counts and to read back what the code under test stored.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using ObleVel.DAL;

namespace RalreRio.Tests
{
    /// <summary>
    /// Test data in the program's MariaDB: a new item of its own for each test, and its stored counts.
    /// </summary>
    static class Db
    {
        public static string NewItem(string descricao)
        {
            // Drops the first five digits of the tick count and keeps the fast-changing ones, so
            // successive calls give different barcodes.
            string codigo = DateTime.Now.Ticks.ToString().Substring(5);
            Exec("INSERT INTO itens(codigobarra, descricao) VALUES (@p0, @p1)", codigo, descricao);
            return codigo;
        }

        public static void Exec(string sql, params object[] valores)
        {
            using (var conn = new MySqlConnection(DAL_dbGeneric.getStrConexao(DAL_dbGeneric.PROVEDOR_BANCO.MYSQL)))
            {
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Stored counts of a barcode as "codsetor|qtd|data|hora|nome_dispositivo".</summary>
        public static string Contagens(string codigo)
        {
            using (var conn = new MySqlConnection(DAL_dbGeneric.getStrConexao(DAL_dbGeneric.PROVEDOR_BANCO.MYSQL)))
            {
                // CONCAT_WS skips NULL columns, so a missing field shortens the row instead of
                // leaving an empty slot. No rows give an empty string.
                var cmd = new MySqlCommand("SELECT CONCAT_WS('|', codsetor, qtd, data, hora, nome_dispositivo) FROM contagem WHERE codigobarra=@p0", conn);
                cmd.Parameters.AddWithValue("@p0", codigo);
                conn.Open();
                var linhas = new List<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        linhas.Add(reader.GetString(0));
                return string.Join("\n", linhas);
            }
        }
    }
}
