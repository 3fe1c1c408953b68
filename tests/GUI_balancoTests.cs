/*
 * Drives the count form GUI_balanco on a display against MariaDB. The tests set control text,
 * click buttons and raise key and mouse events, then read labels, boxes, the history list and the
 * stored rows. Each test gets a new form that is disposed after it. The assembly attribute below
 * makes the tests run one at a time, because they share the database, the thread's culture and the
 * message loop.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalreRio._GUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalreRio.Tests
{
    /// <summary>
    /// The count form on screen (Xvfb), driven through its own controls against MariaDB.
    /// </summary>
    public class GUI_balancoTests : IDisposable
    {
        readonly GUI_balanco form = new GUI_balanco();

        public GUI_balancoTests()
        {
            // Showing the form and pumping messages creates its controls and runs its load
            // handlers before any test reads them.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        T Get<T>(string nome) where T : Control
        {
            // Searches nested containers too. Single throws if no control, or more than one, has
            // that name.
            return (T)form.Controls.Find(nome, true).Single();
        }

        /// <summary>Raises a control's event as the keyboard or mouse would, through its On... method.</summary>
        static T Raise<T>(Control control, string metodo, T args)
        {
            // The On... methods are protected virtual members of Control, so they are looked up on
            // that type, and the call still reaches any override on the form.
            typeof(Control).GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            Application.DoEvents();
            // The args are returned so callers can read Handled after the handlers have run.
            return args;
        }

        void Localizar(string codigo)
        {
            Get<TextBox>("txtCodigo").Text = codigo;
            Get<Button>("btnLocalizar").PerformClick();
        }

        void Adicionar(string qtd)
        {
            Get<TextBox>("txtQtd").Text = qtd;
            Get<Button>("btnAdicionar").PerformClick();
        }

        [Fact]
        public void Starts_waiting_for_a_barcode()
        {
            Assert.Equal("[Contagem de Balanço]", form.Text);
            Assert.Equal("Entre com o código:", Get<Label>("lblMsg").Text);
            Assert.False(Get<TextBox>("txtQtd").Enabled);
            Assert.False(Get<Button>("btnAdicionar").Enabled);
            Assert.Equal(new[] { "DATA", "HORA", "DISP.", "QTD" },
                Get<ListView>("lstHistorico").Columns.Cast<ColumnHeader>().Select(c => c.Text));
        }

        [Fact]
        public void Lookup_shows_the_item_and_its_earlier_counts()
        {
            string codigo = Db.NewItem("CAFE PILAO 500G");
            Db.Exec("INSERT INTO contagem VALUES (@p0, 0, 4, '2026-12-01', '09:15:00', 'HH01'), (@p0, 0, 6.5, '2026-12-02', '10:20:00', 'HH02')", codigo);

            Localizar(codigo);

            Assert.Equal("CAFE PILAO 500G", Get<Label>("lblDescricao").Text);
            Assert.Equal(codigo, Get<Label>("lblMsg").Text);
            Assert.True(Get<TextBox>("txtQtd").Enabled);
            Assert.True(Get<Button>("btnAdicionar").Enabled);
            // Each history row is expected as date yyyy/MM/dd, time HH:mm without seconds, device
            // and quantity, in insertion order.
            Assert.Equal(new[] { "2026/12/01 09:15 HH01 4", "2026/12/02 10:20 HH02 6.5" },
                Get<ListView>("lstHistorico").Items.Cast<ListViewItem>()
                    .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
        }

        [Fact]
        public void Lookup_refuses_an_empty_or_unknown_code()
        {
            Localizar("");
            Assert.Equal("Código Inválido", Get<Label>("lblMsg").Text);

            Localizar("nao-existe");
            Assert.Equal("Produto inexistente.", Get<Label>("lblMsg").Text);
            Assert.Equal("Produto inexistente.", Get<Label>("lblDescricao").Text);
            Assert.False(Get<TextBox>("txtQtd").Enabled);
        }

        [Fact]
        public void Adicionar_stores_the_count_and_waits_for_the_next_barcode()
        {
            string codigo = Db.NewItem("ARROZ TIO JOAO TIPO 1 5KG");
            Localizar(codigo);

            Adicionar("2.5");

            string[] campos = Db.Contagens(codigo).Split('|');
            // The form is expected to store sector 0 and today's date.
            Assert.Equal(new[] { "0", "2.5", DateTime.Today.ToString("yyyy-MM-dd") }, campos.Take(3));
            Assert.InRange(DateTime.Now - DateTime.Parse(campos[3]), TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Equal(Environment.MachineName, campos[4]);
            // The description in the message is expected cut to its first 15 characters with the
            // trailing space kept: "ARROZ TIO JOAO TIPO 1 5KG" gives "ARROZ TIO JOAO ".
            Assert.Equal("Quantidade: 2.5 inseridas(os) de ARROZ TIO JOAO ", Get<Label>("lblMsg").Text);
            // After storing, the add button is expected off and the history cleared until the next
            // lookup.
            Assert.False(Get<Button>("btnAdicionar").Enabled);
            Assert.Empty(Get<ListView>("lstHistorico").Items);
        }

        [Fact]
        public void Adicionar_after_an_invalid_quantity_stores_under_the_barcode_on_a_portuguese_device()
        {
            CultureInfo antes = Thread.CurrentThread.CurrentCulture;
            // Under pt-BR the decimal separator is a comma. The typed "2.5" must still be stored
            // as 2.5, while the message shows "2,5".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                string codigo = Db.NewItem("FEIJAO");
                Localizar(codigo);

                // An empty box and a lone dot are each refused, and nothing is stored for them.
                foreach (string qtd in new[] { "", "." })
                {
                    Adicionar(qtd);
                    Assert.Equal("Quantidade inválida", Get<Label>("lblMsg").Text);
                }
                Assert.Equal("", Db.Contagens(codigo));

                Adicionar("2.5");
                Assert.StartsWith("0|2.5|", Db.Contagens(codigo));
                Assert.Equal("Quantidade: 2,5 inseridas(os) de FEIJAO", Get<Label>("lblMsg").Text);
            }
            finally
            {
                // Restored in finally so the pt-BR culture doesn't carry over to later code on
                // this thread.
                Thread.CurrentThread.CurrentCulture = antes;
            }
        }

        [Fact]
        public void Keyboard_looks_up_moves_between_boxes_and_filters_the_quantity()
        {
            string codigo = Db.NewItem("ACUCAR");
            TextBox txtCodigo = Get<TextBox>("txtCodigo"), txtQtd = Get<TextBox>("txtQtd");
            txtCodigo.Text = codigo;
            // A carriage-return key press in the barcode box is expected to run the lookup, as
            // Enter would.
            Raise(txtCodigo, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal("ACUCAR", Get<Label>("lblDescricao").Text);

            // Up arrow in the quantity box moves focus to the barcode box, and Down moves it back.
            Raise(txtQtd, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.True(txtCodigo.Focused);
            Raise(txtCodigo, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.True(txtQtd.Focused);

            // Types '1', '.', ',' and 'a' one by one and keeps those the box lets through. The
            // comma and the letter are expected to be swallowed, leaving "1.".
            Assert.Equal("1.", new string("1.,a".Where(c => !Raise(txtQtd, "OnKeyPress", new KeyPressEventArgs(c)).Handled).ToArray()));
        }

        [Fact]
        public void Double_click_fills_the_sample_barcode_and_shows_the_device()
        {
            Raise(form, "OnDoubleClick", EventArgs.Empty);

            Assert.Equal("7894900011517", Get<TextBox>("txtCodigo").Text);
            // The device name shown is the machine name, which cls_uteis.GetOemInfo returns.
            Assert.Equal(Environment.MachineName, Get<Label>("lblMsg").Text);
        }

        [Fact]
        public void Fechar_ends_the_program()
        {
            // The click is queued now and runs only once Application.Run below starts pumping
            // messages for the form.
            form.BeginInvoke(new Action(() => Get<Button>("btnFechar").PerformClick()));

            Application.Run(form);   // returns once the program is closed

            Assert.True(form.IsDisposed);
        }
    }
}
