/*
 * Describes a table as a name plus an ordered list of clssub_campo fields, added in call order by
 * either addCampo overload. getUltimoCampo reads the name of the field added last, and getCampos
 * hands out the list itself, so changes made through it alter this object.
 */
using System;
using System.Collections.Generic;

using System.Data.Common;
using System.Data.SqlClient;

using RalreRio._Modelos;


namespace RalreRio._Modelos
{
    public class clsBanco
    { 
        string str_Tabela;
        List<clssub_campo> lstCampos = new List<clssub_campo>();
        
        public clsBanco(string NomeTabela)
        { 
            this.str_Tabela = NomeTabela;
        }

        public string getUltimoCampo()
        {
            // With no fields added the index is -1 and the list throws
            // ArgumentOutOfRangeException.
            return lstCampos[lstCampos.Count - 1]._Campo;
        }

        public string getNomeTabela()
        { 
            return str_Tabela;
        }

        public void addCampo(string nome, Type tipo, string valor)
        { 
            this.lstCampos.Add(new clssub_campo(nome, tipo, valor));
        }

        public List<clssub_campo> getCampos()
        {
            return this.lstCampos;
        }

        public void addCampo(string nome, Type tipo)
        {
            this.lstCampos.Add(new clssub_campo(nome, tipo));
        }
    }
}
