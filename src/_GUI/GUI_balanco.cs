/*
 * A Windows Forms screen for stock counting: the user enters a barcode, looks it up in the SQL
 * Server Compact store, then enters a quantity to add a count row. btnLocalizar_Click loads the
 * item's description and earlier counts, keeps the barcode in lblMsg.Tag and enables the quantity
 * panel; btnAdicionar_Click reads that Tag, inserts the count and sends the user back to the
 * barcode box. The quantity panel is enabled only after a lookup finds the item, and is disabled
 * again at the start of each lookup and after each add.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;

using System.Data.Common;
using System.Data.SqlServerCe;

using RalreRio._Modelos;
using RalreRio._DAL;

namespace RalreRio._GUI
{
    public class GUI_balanco : Form
    {
        private Label lblMsg;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Button btnLocalizar;
        private Label lblDescricao;
        private Panel pnlQtd;
        private Button btnAdicionar;
        private TextBox txtQtd;
        private Label lblQtd;
        private Button btnFechar;
        private Label lblHist;
        private Panel panel1;
        private ListView lstHistorico;

        /// <summary>
        /// Created once in the constructor; the form reaches only the SQL Server Compact store
        /// through it.
        /// </summary>
        DAL_Balanco_SQLCE balanco;

        private IContainer components = null;

        #region "::devices_stuff::"
 	    protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.btnLocalizar = new Button();
            this.lblDescricao = new Label();
            this.pnlQtd = new Panel();
            this.btnAdicionar = new Button();
            this.txtQtd = new TextBox();
            this.lblQtd = new Label();
            this.btnFechar = new Button();
            this.lblHist = new Label();
            this.panel1 = new Panel();
            this.lstHistorico = new ListView();
            this.pnlQtd.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMsg.BackColor = Color.Gold;
            this.lblMsg.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.lblMsg.ForeColor = Color.White;
            this.lblMsg.Location = new Point(0, 0);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(240, 25);
            // 
            // lblCodigo
            // 
            this.lblCodigo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblCodigo.ForeColor = Color.LightGray;
            this.lblCodigo.Location = new Point(7, 31);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(212, 20);
            this.lblCodigo.Text = "Código de barras";
            // 
            // txtCodigo
            // 
            this.txtCodigo.Font = new Font("Consolas", 13F, FontStyle.Regular);
            this.txtCodigo.Location = new Point(7, 54);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(161, 27);
            this.txtCodigo.TabIndex = 2;
            this.txtCodigo.WordWrap = false;
            this.txtCodigo.KeyDown += new KeyEventHandler(this.txtCodigo_KeyDown);
            this.txtCodigo.KeyPress += new KeyPressEventHandler(this.txtCodigo_KeyPress);
            // 
            // btnLocalizar
            // 
            this.btnLocalizar.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btnLocalizar.Location = new Point(168, 54);
            this.btnLocalizar.Name = "btnLocalizar";
            this.btnLocalizar.Size = new Size(61, 27);
            this.btnLocalizar.TabIndex = 3;
            this.btnLocalizar.Text = "&Localizar";
            this.btnLocalizar.Click += new EventHandler(this.btnLocalizar_Click);
            // 
            // lblDescricao
            // 
            this.lblDescricao.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescricao.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.lblDescricao.ForeColor = Color.White;
            this.lblDescricao.Location = new Point(7, 84);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new Size(222, 20);
            // 
            // pnlQtd
            // 
            this.pnlQtd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlQtd.BackColor = Color.FromArgb(61, 112, 174);
            this.pnlQtd.Controls.Add(this.btnAdicionar);
            this.pnlQtd.Controls.Add(this.txtQtd);
            this.pnlQtd.Controls.Add(this.lblQtd);
            this.pnlQtd.Location = new Point(0, 109);
            this.pnlQtd.Name = "pnlQtd";
            this.pnlQtd.Size = new Size(240, 59);
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btnAdicionar.Location = new Point(168, 24);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new Size(61, 27);
            this.btnAdicionar.TabIndex = 10;
            this.btnAdicionar.Text = "&Adicionar";
            this.btnAdicionar.Click += new EventHandler(this.btnAdicionar_Click);
            // 
            // txtQtd
            // 
            this.txtQtd.Font = new Font("Consolas", 13F, FontStyle.Regular);
            this.txtQtd.Location = new Point(7, 24);
            this.txtQtd.Name = "txtQtd";
            this.txtQtd.Size = new Size(161, 27);
            this.txtQtd.TabIndex = 9;
            this.txtQtd.WordWrap = false;
            this.txtQtd.KeyDown += new KeyEventHandler(this.txtQtd_KeyDown);
            this.txtQtd.KeyPress += new KeyPressEventHandler(this.txtQtd_KeyPress);
            // 
            // lblQtd
            // 
            this.lblQtd.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblQtd.ForeColor = Color.LightGray;
            this.lblQtd.Location = new Point(7, 1);
            this.lblQtd.Name = "lblQtd";
            this.lblQtd.Size = new Size(212, 20);
            this.lblQtd.Text = "Quantidade";
            // 
            // btnFechar
            // 
            this.btnFechar.Location = new Point(168, 270);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new Size(61, 22);
            this.btnFechar.TabIndex = 12;
            this.btnFechar.Text = "&Fechar";
            this.btnFechar.Click += new EventHandler(this.btnFechar_Click);
            // 
            // lblHist
            // 
            this.lblHist.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblHist.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular);
            this.lblHist.ForeColor = Color.LightGray;
            this.lblHist.Location = new Point(7, 0);
            this.lblHist.Name = "lblHist";
            this.lblHist.Size = new Size(212, 13);
            this.lblHist.Text = "Histórico de coletas";
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.FromArgb(51, 92, 164);
            this.panel1.Controls.Add(this.lstHistorico);
            this.panel1.Controls.Add(this.lblHist);
            this.panel1.Location = new Point(0, 173);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(240, 97);
            // 
            // lstHistorico
            // 
            this.lstHistorico.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lstHistorico.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            this.lstHistorico.FullRowSelect = true;
            this.lstHistorico.Location = new Point(7, 16);
            this.lstHistorico.Name = "lstHistorico";
            this.lstHistorico.Size = new Size(222, 78);
            this.lstHistorico.TabIndex = 12;
            this.lstHistorico.View = View.Details;
            // 
            // GUI_balanco
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(51, 92, 164);
            this.ClientSize = new Size(238, 295);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlQtd);
            this.Controls.Add(this.lblDescricao);
            this.Controls.Add(this.btnLocalizar);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.lblMsg);
            this.Name = "GUI_balanco";
            this.Text = "[Contagem de Balanço]";
            this.TopMost = true;
            this.DoubleClick += new EventHandler(this.GUI_balanco_DoubleClick);
            this.pnlQtd.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public GUI_balanco()
        {
            // Must run before Inicializa, which sets text, colours and focus on the controls it
            // creates.
            this.InitializeComponent();
            this.balanco = new DAL_Balanco_SQLCE();            
            this.Inicializa();
        }

        #region "::metodos::"
        /// <summary>
        /// Start state, set by the constructor: prompt, quantity entry off and the history columns.
        /// </summary>
        void Inicializa()
        { 
            // The list columns are sized from this width in doAjustaLarguraListbox, so it is set
            // before that call below.
            this.Width = 240;
            this.Height = 320;

            this.Text = "[Contagem de Balanço]";
            this.AutoScroll = false;
            this.KeyPreview = true;
            this.BackColor = Color.FromArgb(51, 92, 164);

            lblMsg.BackColor = Color.Gold;
            this.setMensagem("Entre com o código:", lblMsg);
            this.doHabilitaPnlQtd(false);

            txtCodigo.SelectAll();
            txtCodigo.Focus();

            this.doAjustaLarguraListbox(lstHistorico);
        }

        /// <summary>
        /// Rebuilds the four history columns as shares of the form width, with QTD taking what is
        /// left of the list width. With Width 240 and a list 222 wide, DATA gets 52, HORA 40, DISP.
        /// 81 and QTD 222 - 173 = 49.
        /// </summary>
        void doAjustaLarguraListbox(ListView lsview)
        { 
            // Clear drops columns as well as items, so repeated calls do not stack columns.
            lsview.Clear();
            lsview.Columns.Add("DATA", (int)(this.Width * 0.22), HorizontalAlignment.Left);
            lsview.Columns.Add("HORA", (int)(this.Width * 0.17), HorizontalAlignment.Center);
            lsview.Columns.Add("DISP.", (int)(this.Width * 0.34), HorizontalAlignment.Center);
            lsview.Columns.Add("QTD", lsview.Width - (lsview.Columns[0].Width + lsview.Columns[1].Width + lsview.Columns[2].Width), HorizontalAlignment.Left);        
        }      

        void SetFocus(TextBox textbox)
        {
            textbox.Text = string.Empty;
            textbox.Focus();
        }

        void setMensagem(string str_mensagem, Label Label_1)
        {
            Label_1.Text = str_mensagem;
        }

        void setMensagem(string str_mensagem, Label Label_1, Label Label_2)
        {
            Label_1.Text = str_mensagem;
            Label_2.Text = str_mensagem;
        }

        void doLimpaListbox(ListView listview)
        {
            listview.Items.Clear();
        }

        void doHabilitaPnlQtd(bool bool_valor)
        {
            this.txtQtd.Enabled = bool_valor;
            this.btnAdicionar.Enabled = bool_valor;            
        }
        #endregion

        #region "::click::"
        /// <summary>
        /// Looks up the typed barcode and fills the screen from the rows that getCamposContagem
        /// returns.
        /// </summary>
        void btnLocalizar_Click(object sender, EventArgs e)
        {
            lblMsg.Text = "Aguarde...";
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                List<clsContagemBalanco> lstContagem;

                // History and quantity entry are reset first, so an invalid or unknown code leaves
                // neither from the previous item.
                doLimpaListbox(lstHistorico);
                doHabilitaPnlQtd(false);

                // Only an empty box is refused here; spaces pass and are trimmed before the
                // lookup.
                if (this.txtCodigo.Text.Equals(string.Empty))
                {
                    this.setMensagem("Código Inválido", lblMsg, lblDescricao);
                    this.SetFocus(this.txtCodigo);
                    return;
                }

                lstContagem = this.balanco.getCamposContagem(this.txtCodigo.Text.Trim());

                // No rows means itens has no such barcode; because of the LEFT JOIN, a known item
                // returns at least one row.
                if (lstContagem.Count == 0)
                {
                    this.setMensagem("Produto inexistente.", lblMsg, lblDescricao);
                    this.SetFocus(this.txtCodigo);
                    return;                      
                }
                
                // Description and barcode come from row 0, as every joined row repeats the same
                // item columns.
                this.setMensagem(lstContagem[0]._Descricao, this.lblDescricao);
                // The barcode is shown in lblMsg and kept in its Tag, which btnAdicionar_Click
                // reads as the code to store, whatever message lblMsg shows meanwhile.
                this.setMensagem(lstContagem[0]._CodigoBarra, this.lblMsg);
                this.lblMsg.Tag = lstContagem[0]._CodigoBarra;

                lstHistorico.Items.Clear();
                this.doAjustaLarguraListbox(lstHistorico);

                this.doHabilitaPnlQtd(true);

                txtCodigo.Text = string.Empty;
                this.SetFocus(this.txtQtd);

                // Rows with quantity 0 are skipped, including the single empty row of an item
                // never counted, so its history stays blank.
                for (int i = 0; i < lstContagem.Count; i++)
                {
                    if (lstContagem[i]._Quantidade > 0)
                    {
                        ListViewItem item = lstHistorico.Items.Add(new ListViewItem(lstContagem[i]._Data.ToString("yyyy/MM/dd")));
                        item.SubItems.Add(lstContagem[i]._Hora.ToString("HH:mm"));
                        item.SubItems.Add(lstContagem[i]._Mac);
                        item.SubItems.Add(lstContagem[i]._Quantidade.ToString());
                    }
                }
            }
            catch (TimeoutException te)
            {
                MessageBox.Show("Tempo limite de espera excedido" + "\nDetalhes: GUI_balanco.btnLocalizar_Click]\n" + te.Message, "Exceção");
            }
            catch (Exception ex)
            {
                // Any other error shows its full text and clears the message, which would
                // otherwise still read Aguarde.
                MessageBox.Show(ex.ToString(), "Exceção");
                lblMsg.Text = string.Empty;
            }
            finally
            {
                // Also runs on the early returns above, so the wait cursor is reset on every path.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a count row from the quantity box, the barcode kept by the last lookup and the
        /// current date and time, then inserts it.
        /// </summary>
        void btnAdicionar_Click(object sender, System.EventArgs e)
        {
            // The box takes '.' as the decimal point whatever the device's culture; an empty or
            // unreadable quantity such as "." is refused.
            double qtd;
            if (!double.TryParse(txtQtd.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out qtd))
            {
                this.setMensagem("Quantidade inválida", lblMsg);
                this.SetFocus(this.txtQtd);
            }
            else
            {
                clsContagemBalanco contagem = new clsContagemBalanco();
                // Takes the barcode that the lookup kept in the message label's Tag.
                contagem._CodigoBarra = lblMsg.Tag.ToString().Trim();
                contagem._Descricao = lblDescricao.Text;
                // Formatting and parsing again drops the time of day, so _Data holds today at
                // midnight.
                contagem._Data = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-d"));
                // Keeps the current time to the second on today's date; the stores write only its
                // time part.
                contagem._Hora = DateTime.Parse(DateTime.Now.ToString("HH:mm:ss"));
                contagem._Mac = ObleVel.Modelos.cls_uteis.GetOemInfo();
                contagem._Quantidade = qtd;
            
                try
                {
                    
                    // The returned bool is not checked; a failed insert comes as an exception
                    // whose message goes to lblMsg.
                    this.balanco.doInsertContagem(contagem);

                    // The description is cut to its first 15 characters, or kept whole if shorter,
                    // so a 4-character name is not overrun.
                    this.setMensagem("Quantidade: " + contagem._Quantidade.ToString() + " inseridas(os) de " + contagem._Descricao.Substring(0, Math.Min(15, contagem._Descricao.Length)),lblMsg);
                }
                catch (Exception ex)
                {
                    lblMsg.Text = ex.Message;
                }
                finally
                {
                    // Runs whether the insert worked or not, so each add needs a new lookup before
                    // the next one.
                    doHabilitaPnlQtd(false);
                    doLimpaListbox(lstHistorico);
                    this.SetFocus(this.txtCodigo);
                }
                txtQtd.Text = string.Empty;
                this.setMensagem(string.Empty, lblDescricao);
            }
        }     
        #endregion    

        #region "::textbox::"
        /// <summary>
        /// Handled is never set to true here, so every key reaches the box; only Enter (char 13)
        /// acts, running the lookup as the button would.
        /// </summary>
        void txtCodigo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(e.KeyChar == ',' || e.KeyChar == (char)13) && (e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == (char)13)
                {
                    this.btnLocalizar_Click(sender, e);
                }
            }
        }

        void txtQtd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keeps digits, '.' and Enter; a comma or any other key is dropped, in line with the
            // invariant-culture parse in btnAdicionar_Click.
            if (e.KeyChar == ',' || !(e.KeyChar == (char)13 || e.KeyChar == '.' || (e.KeyChar >= '0' && e.KeyChar <= '9')))
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Fills the barcode box with a fixed code and shows GetOemInfo's result in the message
        /// label.
        /// </summary>
        void GUI_balanco_DoubleClick(object sender, EventArgs e)
        {
            this.txtCodigo.Text = "7894900011517";
            this.lblMsg.Text = ObleVel.Modelos.cls_uteis.GetOemInfo();
        }

        void btnFechar_Click(object sender, EventArgs e)
        {
            // Closes all forms and ends the message loop.
            Application.Exit();
        }

        void txtCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)//Seta pra baixo
            {
                this.txtQtd.Focus();
            }            
        }

        void txtQtd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)//Seta pra cima
            {
                this.txtCodigo.Focus();
            }     
        }        
        
        #region LOGIN
        public static void Main(string[] args)
        {
            Application.Run(new GUI_balanco());
        }
        #endregion  

        private void getItemXML(string CodigoBarra)
        { 
        }
    }
}
