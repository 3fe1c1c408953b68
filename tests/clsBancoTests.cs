/*
 * Checks that clsBanco keeps its table name and its fields in the order they were added, each with
 * its name, type and value.
 */
using System.Linq;
using RalreRio._Modelos;
using Xunit;

namespace RalreRio.Tests
{
    public class clsBancoTests
    {
        [Fact]
        public void Describes_a_table_with_its_fields_in_order()
        {
            var banco = new clsBanco("contagem");
            banco.addCampo("codigobarra", typeof(string), "789100");
            // Added without a value, so its _Valor is expected to be empty.
            banco.addCampo("qtd", typeof(double));

            Assert.Equal("contagem", banco.getNomeTabela());
            Assert.Equal("qtd", banco.getUltimoCampo());
            Assert.Equal(new[] { "codigobarra String 789100", "qtd Double " },
                banco.getCampos().Select(c => c._Campo + " " + c._Tipo.Name + " " + c._Valor));
        }
    }
}
