using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;

using RalreRio._Modelos;

namespace RalreRio._DAL
{
    class DAL_Balanco_SQLCE : IBalanco
    {
        /// <summary>
        /// getCamposContagem opens its own local connection; only doInsertContagem replaces and
        /// uses this field.
        /// </summary>
        SqlCeConnection Conn = new SqlCeConnection();

        public DAL_Balanco_SQLCE()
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
            List<clsContagemBalanco> lstcontagem = new List<clsContagemBalanco>();
            clsContagemBalanco contagem;
            /*
            * selecionar do banco de dados no formato:codbarra, descricao, qtd-contada            
            */
            SqlCeConnection Conn = new SqlCeConnection(ObleVel.DAL.DAL_dbGeneric.getStrConexao(ObleVel.DAL.DAL_dbGeneric.PROVEDOR_BANCO.MSSQLCE));
            
            try
            {
                SqlCeDataReader reader;                

                // Plain columns, as SQL Server Compact has no DATE_FORMAT or TIME; the loop below
                // parses their text.
                string strquery = "SELECT it1.codigobarra, it1.descricao, ct1.qtd, ct1.data, ct1.hora, ct1.nome_dispositivo, ct1.codsetor FROM itens as it1 LEFT JOIN contagem as ct1 ON it1.codigobarra = ct1.codigobarra WHERE it1.codigobarra=@codigobarra;";

                SqlCeCommand cmd = new SqlCeCommand(strquery, Conn);
                cmd.Parameters.AddWithValue("@codigobarra", codigobarras);
                Conn.Open();

                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    contagem = new clsContagemBalanco();

                    contagem._CodigoBarra = reader["codigobarra"].ToString();
                    contagem._Descricao = reader["descricao"].ToString();

                    // An empty data column marks the left-join row of a product that has never
                    // been counted.
                    if (!reader["data"].ToString().Equals(string.Empty))
                    {
                        // Cast fails if codsetor is NULL while data is present.
                        contagem._CodigoSetor = (int)(reader["codsetor"]);
                        contagem._Data = DateTime.Parse(reader["data"].ToString());
                        // Going through TimeOfDay keeps only the time, placed on today's date.
                        contagem._Hora = DateTime.Parse(Convert.ToDateTime(reader["hora"].ToString()).TimeOfDay.ToString());
                        contagem._Mac = reader["nome_dispositivo"].ToString();
                        contagem._Quantidade = double.Parse(reader["qtd"].ToString());
                    }

                    lstcontagem.Add(contagem);
                }
                // Returning inside try still runs finally, which closes the connection.
                return lstcontagem;
            }
            catch (SqlCeException s)
            {
                throw s;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The reader is not closed on its own; closing the connection ends it.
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
                // A new connection on every call, so each insert opens and closes it.
                Conn = new SqlCeConnection(ObleVel.DAL.DAL_dbGeneric.getStrConexao(ObleVel.DAL.DAL_dbGeneric.PROVEDOR_BANCO.MSSQLCE));

                string query = "INSERT INTO contagem(codigobarra, codsetor, qtd, data, hora, nome_dispositivo) VALUES (@codigobarra, @codsetor, @qtd, @data, @hora, @nome_dispositivo);";                
                SqlCeCommand com = new SqlCeCommand(query, this.Conn);
                com.Parameters.AddWithValue("@codigobarra", contagem._CodigoBarra);
                com.Parameters.AddWithValue("@codsetor", contagem._CodigoSetor);
                // Quantity is stored rounded to 4 decimal places, so 1.23456 becomes 1.2346.
                com.Parameters.AddWithValue("@qtd", Math.Round(contagem._Quantidade, 4));
                com.Parameters.AddWithValue("@data", contagem._Data.ToString("yyyy-MM-dd"));
                com.Parameters.AddWithValue("@hora", contagem._Hora.ToString("HH:mm:ss"));
                // A missing device name is stored as NULL, not as an empty string.
                com.Parameters.AddWithValue("@nome_dispositivo", (object)contagem._Mac ?? DBNull.Value);
                Conn.Open();
                //Executa o query.
                com.ExecuteNonQuery();

                return true;
            }
            catch (SqlCeException x)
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
