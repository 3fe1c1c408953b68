/*
 * One field of a clsBanco table: its name, .NET Type and value as text, each of which can be
 * changed through the properties.
 */
using System;
using System.Data.Common;

namespace RalreRio._Modelos
{
    public class clssub_campo
    {
        string str_Campo;
        Type type_Tipo;
        string str_Valor;

        public clssub_campo(string nome, Type tipo, string valor)
        {
            this.str_Campo = nome;
            this.type_Tipo = tipo;
            this.str_Valor = valor;
        }
        /// <summary>
        /// Leaves the value null, for fields declared without one.
        /// </summary>
        public clssub_campo(string nome, Type tipo)
        { 
            this.str_Campo = nome;
            this.type_Tipo = tipo;
        }

        public string _Campo
        {
            get
            {
                return str_Campo;
            }
            set
            {
                str_Campo = value;
            }
        }

        public Type _Tipo
        {
            get
            {
                return type_Tipo;
            }
            set
            {
                type_Tipo = value;
            }
        }

        public string _Valor
        {
            get
            {
                return str_Valor;
            }
            set
            {
                str_Valor = value;
            }
        }

        /// <summary>
        /// Has an empty body and changes no state.
        /// </summary>
        public void doNada()
        { 
        
        }

    }
}
