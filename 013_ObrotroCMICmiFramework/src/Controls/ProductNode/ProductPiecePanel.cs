/*
 * User control that shows a jigsaw piece's image with text to its right: the piece's name, a line
 * break, and then either its description or its post-discovery description. Setting either Piece
 * or PostDiscovery calls UpdateData, so the two can be assigned in any order. A null piece clears
 * the image and the text. Positions and widths are computed only inside UpdateData, not when the
 * control is resized.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Controls.Jigsaw;

namespace Obrotro.CMI.CmiFramework.Controls.ProductNode
{
    /// <summary>
    /// Summary description for ProductPiecePanel.
    /// </summary>
    public class ProductPiecePanel : System.Windows.Forms.UserControl
    {
        private JigsawPiece m_piece;
        private bool m_postDicovery;

        private System.Windows.Forms.PictureBox u_jigsawPiece;
        private Obrotro.WinFormsControls.Forms.TLabel u_productInfo;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Hidden from designer serialization, so the designer never writes the piece into
        /// generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public JigsawPiece Piece
        {
            get
            {
                return m_piece;
            }
            set
            {
                m_piece = value;
                UpdateData();
            }
        }

        /// <summary>
        /// Chooses which description UpdateData shows after the name.
        /// </summary>
        internal bool PostDiscovery
        {
            get
            {
                return m_postDicovery;
            }
            set
            {
                m_postDicovery = value;
                UpdateData();
            }
        }

        public ProductPiecePanel()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so the child controls exist before
        /// the Piece setter calls UpdateData.
        /// </summary>
        public ProductPiecePanel(JigsawPiece piece)
            : this()
        {
            Piece = piece;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected void UpdateData()
        {
            if (m_piece != null)
            {
                u_jigsawPiece.Image = m_piece.Image;
                // The picture box takes the image's size; a piece with a null Image would throw
                // here.
                u_jigsawPiece.Size = m_piece.Image.Size;

                // Worked example: a picture at x=8 that is 40 wide puts the text at x=58. With a
                // control 300 wide, the text width is 300-58-10=232.
                u_productInfo.Location = new Point(u_jigsawPiece.Location.X + u_jigsawPiece.Width + 10, u_productInfo.Location.Y);
                //deduct the padding on the right hand side
                u_productInfo.Width = this.Width - u_productInfo.Location.X - 10;

                // The product's name, then its description.
                u_productInfo.UText = m_piece.Name + Environment.NewLine + ((m_postDicovery == true) ? m_piece.PostDiscoveryDescription : m_piece.Description);
            }
            else
            {
                // Only the content is cleared; the text keeps its last position and width.
                u_jigsawPiece.Image = null;
                u_productInfo.UText = "";
            }
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProductPiecePanel));
            this.u_jigsawPiece = new System.Windows.Forms.PictureBox();
            this.u_productInfo = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_jigsawPiece
            // 
            this.u_jigsawPiece.AccessibleDescription = resources.GetString("u_jigsawPiece.AccessibleDescription");
            this.u_jigsawPiece.AccessibleName = resources.GetString("u_jigsawPiece.AccessibleName");
            this.u_jigsawPiece.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_jigsawPiece.Anchor")));
            this.u_jigsawPiece.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_jigsawPiece.BackgroundImage")));
            this.u_jigsawPiece.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_jigsawPiece.Dock")));
            this.u_jigsawPiece.Enabled = ((bool)(resources.GetObject("u_jigsawPiece.Enabled")));
            this.u_jigsawPiece.Font = ((System.Drawing.Font)(resources.GetObject("u_jigsawPiece.Font")));
            this.u_jigsawPiece.Image = ((System.Drawing.Image)(resources.GetObject("u_jigsawPiece.Image")));
            this.u_jigsawPiece.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_jigsawPiece.ImeMode")));
            this.u_jigsawPiece.Location = ((System.Drawing.Point)(resources.GetObject("u_jigsawPiece.Location")));
            this.u_jigsawPiece.Name = "u_jigsawPiece";
            this.u_jigsawPiece.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_jigsawPiece.RightToLeft")));
            this.u_jigsawPiece.Size = ((System.Drawing.Size)(resources.GetObject("u_jigsawPiece.Size")));
            this.u_jigsawPiece.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_jigsawPiece.SizeMode")));
            this.u_jigsawPiece.TabIndex = ((int)(resources.GetObject("u_jigsawPiece.TabIndex")));
            this.u_jigsawPiece.TabStop = false;
            this.u_jigsawPiece.Text = resources.GetString("u_jigsawPiece.Text");
            this.u_jigsawPiece.Visible = ((bool)(resources.GetObject("u_jigsawPiece.Visible")));
            // 
            // u_productInfo
            // 
            this.u_productInfo.AccessibleDescription = resources.GetString("u_productInfo.AccessibleDescription");
            this.u_productInfo.AccessibleName = resources.GetString("u_productInfo.AccessibleName");
            this.u_productInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_productInfo.Anchor")));
            this.u_productInfo.AutoScroll = ((bool)(resources.GetObject("u_productInfo.AutoScroll")));
            this.u_productInfo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_productInfo.AutoScrollMargin")));
            this.u_productInfo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_productInfo.AutoScrollMinSize")));
            this.u_productInfo.BackColor = System.Drawing.SystemColors.Window;
            this.u_productInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_productInfo.BackgroundImage")));
            this.u_productInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_productInfo.Dock")));
            this.u_productInfo.Enabled = ((bool)(resources.GetObject("u_productInfo.Enabled")));
            this.u_productInfo.Font = ((System.Drawing.Font)(resources.GetObject("u_productInfo.Font")));
            this.u_productInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_productInfo.ImeMode")));
            this.u_productInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_productInfo.Location = ((System.Drawing.Point)(resources.GetObject("u_productInfo.Location")));
            this.u_productInfo.MultiLine = true;
            this.u_productInfo.Name = "u_productInfo";
            this.u_productInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_productInfo.RightToLeft")));
            this.u_productInfo.Size = ((System.Drawing.Size)(resources.GetObject("u_productInfo.Size")));
            this.u_productInfo.TabIndex = ((int)(resources.GetObject("u_productInfo.TabIndex")));
            this.u_productInfo.TruncatedToolTipText = resources.GetString("u_productInfo.TruncatedToolTipText");
            this.u_productInfo.UnTruncatedToolTipText = resources.GetString("u_productInfo.UnTruncatedToolTipText");
            this.u_productInfo.UText = resources.GetString("u_productInfo.UText");
            this.u_productInfo.Visible = ((bool)(resources.GetObject("u_productInfo.Visible")));
            // 
            // ProductPiecePanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_productInfo);
            this.Controls.Add(this.u_jigsawPiece);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ProductPiecePanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion
    }
}
