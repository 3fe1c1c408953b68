/*
 * Reads a barcode's item and count rows from MySQL and inserts new count rows, using the
 * connection string that DAL_dbGeneric gives for the MYSQL provider. getCamposContagem opens its
 * own local connection, returns one clsContagemBalanco per joined row and closes the connection in
 * finally. doInsertContagem builds a new connection in the Conn field on each call, writes one
 * parameterized row and closes it in finally. Both methods come from IBalanco, so callers can use
 * this store and the SQL Server Compact one the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

using MySql.Data.MySqlClient;

using RalreRio._Modelos;
using ObleVel.DAL;

namespace RalreRio._DAL
{
    /// <summary>
    /// MySQL version of the count store; same insert as the SQL Server Compact store.
    /// </summary>
    public class DAL_Balanco_MySQL : IBalanco
    {
        /// <summary>
        /// Replaced on each doInsertContagem call; getCamposContagem declares a local of the same
        /// name and never touches this field.
        /// </summary>
        MySqlConnection Conn;

        public DAL_Balanco_MySQL()
        {         
        }

        /// <summary>
        /// Verifica se existe o codigo de barra na tabela de itens.
        /// Retorna a descrição do produto e a qtd que ele ja foi coletado
        /// </summary>
        /// <param name="codigobarras">Codigo de barras que sera consultado</param>
        /// <returns>Lista de contagem</returns>
        public List<clsContagemBalanco> getCamposContagem(string codigobarras)        
        {
            
            // Stays empty when itens has no row for the barcode, so the caller can read a zero
            // count as an unknown product.
            List<clsContagemBalanco> lstcontagem = new List<clsContagemBalanco>();
            clsContagemBalanco contagem;
            /*
            * selecionar do banco de dados no formato:codbarra, descricao, qtd-contada            
            */
            MySqlConnection Conn = new MySqlConnection(DAL_dbGeneric.getStrConexao(DAL_dbGeneric.PROVEDOR_BANCO.MYSQL));
            
            try
            {
                MySqlDataReader reader;                

                // The LEFT JOIN gives one row per count of the item, or a single row with NULL
                // count columns when the item has none; the date comes back as year/month/day
                // text.
                string strquery = "SELECT it1.codigobarra, it1.descricao, ct1.qtd, DATE_FORMAT(ct1.data,'%Y/%m/%d') as data, TIME(ct1.hora) as hora, ct1.nome_dispositivo, ct1.codsetor FROM itens as it1 LEFT JOIN contagem as ct1 ON it1.codigobarra = ct1.codigobarra WHERE it1.codigobarra=@codigobarra;";

                MySqlCommand cmd = new MySqlCommand(strquery, Conn);
                // The barcode goes in as a parameter, not as part of the SQL text.
                cmd.Parameters.AddWithValue("@codigobarra", codigobarras);
                Conn.Open();

                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    contagem = new clsContagemBalanco();

                    contagem._CodigoBarra = reader.GetString("codigobarra");
                    contagem._Descricao = reader.GetString("descricao");

                    // A NULL date reads as DBNull, whose text is empty, so an item with no counts
                    // keeps quantity 0 and sector 0, and the form's history list skips such rows.
                    if (!reader["data"].ToString().Equals(string.Empty))
                    {
                        contagem._CodigoSetor = reader.GetInt32("codsetor");
                        contagem._Data = reader.GetDateTime("data");
                        // The time is parsed again into a DateTime, so _Hora holds the current
                        // date with the stored time of day.
                        contagem._Hora = DateTime.Parse(Convert.ToDateTime(reader["hora"].ToString()).TimeOfDay.ToString());
                        contagem._Mac = reader["nome_dispositivo"].ToString();
                        contagem._Quantidade = reader.GetDouble("qtd");
                    }

                    lstcontagem.Add(contagem);
                }
                return lstcontagem;
            }
            catch (MySqlException me)
            {
                throw me;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs after the return or a rethrow, so the connection is closed on every path.
                Conn.Close();
            }
        }
        
        /// <summary>
        /// Insere no banco de dados as informações contidas no objeto clsContagemBalanco
        /// </summary>
        /// <param name="contagem">Objeto contendo as informações a serem inseridas</param>
        public bool doInsertContagem(clsContagemBalanco contagem)
        {
            try
            {
                Conn = new MySqlConnection(DAL_dbGeneric.getStrConexao(DAL_dbGeneric.PROVEDOR_BANCO.MYSQL));

                string query = "INSERT INTO contagem(codigobarra, codsetor, qtd, data, hora, nome_dispositivo) VALUES (@codigobarra, @codsetor, @qtd, @data, @hora, @nome_dispositivo);";                
                MySqlCommand com = new MySqlCommand(query, this.Conn);
                com.Parameters.AddWithValue("@codigobarra", contagem._CodigoBarra);
                com.Parameters.AddWithValue("@codsetor", contagem._CodigoSetor);
                // Four decimals are kept, so 2.123456 is sent as 2.1235.
                com.Parameters.AddWithValue("@qtd", Math.Round(contagem._Quantidade, 4));
                // Date and time go as separate text columns, the time in 24-hour form.
                com.Parameters.AddWithValue("@data", contagem._Data.ToString("yyyy-MM-dd"));
                com.Parameters.AddWithValue("@hora", contagem._Hora.ToString("HH:mm:ss"));
                // A null device name is stored as SQL NULL.
                com.Parameters.AddWithValue("@nome_dispositivo", (object)contagem._Mac ?? DBNull.Value);
                Conn.Open();
                //Executa o query.
                com.ExecuteNonQuery();

                // Errors are rethrown rather than turned into false, so true is the only value
                // returned.
                return true;
            }
            catch (MySqlException x)
            {
                throw x;
            }
            catch (Exception z)
            {
                throw z;
            }
            finally
            {
                Conn.Close();
            }
        }     
    }
}
