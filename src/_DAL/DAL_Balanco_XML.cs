/*
 * Defines a count store class whose lookup does nothing and whose insert always returns false; it
 * does not implement IBalanco.
 */
using System.Data.Common;
using System.Xml.Schema;

using RalreRio._Modelos;

namespace RalreRio._DAL
{
    class DAL_Balanco_XML
    {
        public DAL_Balanco_XML()
        {
        }

        public static void getCamposContagem(string codigobarras)
        {                
        }

        public bool doInsertContagem()
        {
            return false;
        }
    }
}
