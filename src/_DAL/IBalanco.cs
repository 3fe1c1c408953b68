/*
 * Contract of the count stores: look up a barcode's count rows, and insert one count.
 */
using System.Data.Common;
using System.Collections.Generic;

using RalreRio._Modelos;

namespace RalreRio._DAL
{
    interface IBalanco
    {
        List<clsContagemBalanco> getCamposContagem(string codigobarras);
        bool doInsertContagem(clsContagemBalanco contagem);
    }
}
