/*
 * Checks DAL_Balanco_MySQL against MariaDB: counts written by doInsertContagem come back from
 * getCamposContagem in insertion order with the item's description, an item without counts gives
 * one empty row and an unknown code gives none.
 */
using System;
using RalreRio._DAL;
using RalreRio._Modelos;
using Xunit;

namespace RalreRio.Tests
{
    public class DAL_Balanco_MySQLTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, and tests are kept apart by the fresh barcode
        /// from Db.NewItem.
        /// </summary>
        readonly DAL_Balanco_MySQL balanco = new DAL_Balanco_MySQL();

        [Fact]
        public void Inserts_counts_and_looks_them_up()
        {
            string codigo = Db.NewItem("LEITE");
            balanco.doInsertContagem(new clsContagemBalanco { _CodigoBarra = codigo, _CodigoSetor = 2, _Quantidade = 1.23456,
                _Data = new DateTime(2026, 12, 1), _Hora = new DateTime(2026, 12, 1, 9, 15, 30), _Mac = "HH01" });
            // Leaves sector, time and device unset, to see which defaults the lookup returns for
            // them.
            balanco.doInsertContagem(new clsContagemBalanco { _CodigoBarra = codigo, _Quantidade = 7, _Data = new DateTime(2026, 12, 2) });

            var contagens = balanco.getCamposContagem(codigo);

            Assert.Equal(2, contagens.Count);
            Assert.Equal("LEITE", contagens[0]._Descricao);
            Assert.Equal(2, contagens[0]._CodigoSetor);
            // The stored quantity is expected rounded to four decimals: 1.23456 comes back as
            // 1.2346.
            Assert.Equal(1.2346, contagens[0]._Quantidade);
            Assert.Equal(new DateTime(2026, 12, 1), contagens[0]._Data);
            Assert.Equal("09:15:30", contagens[0]._Hora.ToString("HH:mm:ss"));
            Assert.Equal("HH01", contagens[0]._Mac);
            // A count stored without a device name comes back with an empty one.
            Assert.Equal(7, contagens[1]._Quantidade);
            Assert.Equal("", contagens[1]._Mac);
        }

        [Fact]
        public void Lookup_gives_one_empty_row_for_an_uncounted_item_and_none_for_an_unknown_code()
        {
            string codigo = Db.NewItem("OLEO");

            // The single row carries the description and zeroed count fields.
            var contagem = Assert.Single(balanco.getCamposContagem(codigo));
            Assert.Equal("OLEO", contagem._Descricao);
            Assert.Equal(0, contagem._Quantidade);
            Assert.Equal(DateTime.MinValue, contagem._Data);

            Assert.Empty(balanco.getCamposContagem("nao-existe"));
        }
    }
}
