/*
 * Holds one count row passed between the form and the count stores: barcode, description, sector,
 * quantity, date, time and device name. Strings start empty and numbers at zero, while both dates
 * start at DateTime.MinValue and _Mac at null.
 */
using System;

namespace RalreRio._Modelos
{
    public class clsContagemBalanco
    {
        private string str_CodigoBarra =string.Empty;
        private string str_Descricao =string.Empty;
        private double dbl_Nreg = 0;
        
        private int i_CodSetor = 0;        
        private double dbl_Qtd = 0;
        /// <summary>
        /// Only the date part is written; the stores send it as yyyy-MM-dd, apart from _Hora.
        /// </summary>
        private DateTime dt_Data;
        /// <summary>
        /// Only the time of day is written, as HH:mm:ss.
        /// </summary>
        private DateTime dt_Hora;
        /// <summary>
        /// Null until set; the stores write null as SQL NULL.
        /// </summary>
        private string str_Mac;

        public double _Nreg
        {
            get { return dbl_Nreg; }
            set { dbl_Nreg = value; }
        }

        public string _CodigoBarra
        {
            get { return str_CodigoBarra; }
            set { str_CodigoBarra = value; }
        }

        public string _Descricao
        {
            get { return str_Descricao; }
            set { str_Descricao = value; }
        }

        public int _CodigoSetor
        {
            get { return i_CodSetor; }
            set { i_CodSetor = value; }
        }

        public double _Quantidade
        {
            get { return dbl_Qtd; }
            set { dbl_Qtd = value; }
        }

        public DateTime _Data
        {
            get { return dt_Data; }
            set { dt_Data = value; }
        }

        public DateTime _Hora
        {
            get { return dt_Hora; }
            set { dt_Hora = value; }
        }

        public string _Mac
        {
            get { return str_Mac; }
            set { str_Mac = value; }
        }
    }
}
