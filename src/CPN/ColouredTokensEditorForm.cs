/*
 * A Windows Forms dialog that edits the initial tokens of one coloured place. The left list shows
 * the tokens on the place with their multiplicities, and the right list shows every token of the
 * selected colour set. The buttons and the colour-set selector write straight to the place as the
 * user acts, and each action sets the flag that IsModified reports. Initialize must be called
 * after construction and before the dialog is used, because the handlers dereference the place it
 * stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace PetriNetBase.CPN
{
    public class ColouredTokensEditorForm : Form
    {
        /// <summary>
        /// The place being edited. Every edit in this dialog is applied to it immediately.
        /// </summary>
        private ColouredPlace place;

        /// <summary>
        /// Stays false until Initialize finishes, so the selector handler ignores selection changes
        /// made by code rather than by the user.
        /// </summary>
        private bool initialized = false;
        private bool modified = false;

        /// <summary>
        /// A list item pairing a token with its count. For a count of 3, the display text is "3",
        /// then the first character of multiplicitySeparator, then the token's ValueString.
        /// </summary>
        private class PlaceTokenDescriptor
        {
            public ColouredDescartesToken Token { get; set; }

            public int Multiplicity { get; set; }

            public override string ToString()
            {
                return string.Format("{0}{2}{1}", Multiplicity.ToString(), Token.ValueString, Binding.Parser.multiplicitySeparator[0]);
            }
        }

        /// <summary>
        /// Wraps a domain token so the list box shows the token's ValueString.
        /// </summary>
        private class TokenDescriptor
        {
            public ColouredDescartesToken Token { get; set; }

            public override string ToString()
            {
                return string.Format("{0}", Token.ValueString);
            }
        }

        public ColouredTokensEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header text is built from the label's Tag, used as a format string with the place
        /// name. Setting SelectedItem here raises SelectedIndexChanged, but the handler returns
        /// early because initialized is still false. That is why initialized is set only at the
        /// end.
        /// </summary>
        public void Initialize(ColouredPlace place, ReadOnlyCollection<ColouredDescartesTokenType> tokenTypes)
        {
            this.place = place;

            foreach (ColouredDescartesTokenType cdtt in tokenTypes)
            {
                cbTokenType.Items.Add(cdtt);
            }

            lblTokensOnPlaceHeader.Text = string.Format(lblTokensOnPlaceHeader.Tag.ToString(), place.Name);

            FillTokensInPlaceList();

            if (place.TokenType != null)
            {
                FillTokenTypeTokenList(place.TokenType);
                cbTokenType.SelectedItem = place.TokenType;
            }

            initialized = true;
        }

        public bool IsModified { get { return modified; } }

        private void Modified()
        {
            modified = true;
        }

        /// <summary>
        /// Rebuilds the left list from scratch with one item per key/value pair of the place's
        /// initial tokens. Any selection in the list is lost.
        /// </summary>
        private void FillTokensInPlaceList()
        {
            lbTokensOnPlace.Items.Clear();
            foreach(var tok in place.InitialTokens)
            {
                lbTokensOnPlace.Items.Add(new PlaceTokenDescriptor() { Token = tok.Key, Multiplicity = tok.Value });
            }
        }

        /// <summary>
        /// Lists every combination in the colour set, so the item count is the product of all
        /// component interval lengths.
        /// </summary>
        private void FillTokenTypeTokenList(ColouredDescartesTokenType tokenType)
        {
            lbTokensInTokenType.Items.Clear();
            foreach (ColouredDescartesToken cdt in tokenType.GetFullDomain())
            {
                lbTokensInTokenType.Items.Add(new TokenDescriptor { Token = cdt});
            }
        }

        /// <summary>
        /// Adds one copy of each selected domain token. The dialog is marked modified even when
        /// nothing is selected.
        /// </summary>
        private void btnAddOne_Click(object sender, EventArgs e)
        {
            Modified();

            foreach (object item in lbTokensInTokenType.SelectedItems)
            {
                TokenDescriptor td = item as TokenDescriptor;
                if(td != null)
                {
                    place.AddInitialToken(td.Token);
                }
            }
            FillTokensInPlaceList();
        }

        /// <summary>
        /// Removes one copy per selected item, then reselects the tokens that are still on the
        /// place, since the refill cleared the selection. Matching uses the HashSet, so it relies
        /// on ColouredDescartesToken's Equals and GetHashCode.
        /// </summary>
        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            Modified();

            ICollection<ColouredDescartesToken> selectedTokens = new HashSet<ColouredDescartesToken>();

            foreach (object item in lbTokensOnPlace.SelectedItems)
            {
                PlaceTokenDescriptor ptd = item as PlaceTokenDescriptor;
                if(ptd != null)
                {
                    place.RemoveInitialToken(ptd.Token);
                    selectedTokens.Add(ptd.Token);
                }
            }
            FillTokensInPlaceList();

            SelectGivenTokens(selectedTokens);
        }

        /// <summary>
        /// Removes as many copies as the item's multiplicity, which empties that token from the
        /// place. Unlike single removal, nothing is reselected afterwards.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            Modified();

            foreach (object item in lbTokensOnPlace.SelectedItems)
            {
                PlaceTokenDescriptor ptd = item as PlaceTokenDescriptor;
                if(ptd != null)
                {
                    for(int i = 0; i < ptd.Multiplicity; ++i)
                    {
                        place.RemoveInitialToken(ptd.Token);
                    }
                }
            }
            FillTokensInPlaceList();
        }

        /// <summary>
        /// Every item in the left list is expected to be a PlaceTokenDescriptor, because the result
        /// of the as-cast is dereferenced without a check.
        /// </summary>
        private void SelectGivenTokens(ICollection<ColouredDescartesToken> selectedTokens)
        {
            for(int i = 0; i < lbTokensOnPlace.Items.Count; ++i)
            {
                if(selectedTokens.Contains((lbTokensOnPlace.Items[i] as PlaceTokenDescriptor).Token))
                {
                    lbTokensOnPlace.SetSelected(i, true);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation only when the place already has a type, a new type is selected,
        /// and the place holds tokens. After the type is set, both lists are refilled so they show
        /// the place's tokens and the new domain.
        /// </summary>
        private void cbTokenType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (place.TokenType != null && cbTokenType.SelectedItem != null && place.InitialTokens.ElementCount > 0)
            {
                DialogResult dr = MessageBox.Show("Do you really want to change the token type of the current place? It will remove all tokens from the place!", "Colour set change", MessageBoxButtons.YesNo);
                if(dr == DialogResult.No)
                {
                    // The selector goes back to the place's type without asking again.
                    initialized = false;
                    cbTokenType.SelectedItem = place.TokenType;
                    initialized = true;
                    return;
                }
            }

            ColouredDescartesTokenType selectedTokenType = cbTokenType.SelectedItem as ColouredDescartesTokenType;
            if (selectedTokenType == null)
            {
                return;
            }
            place.TokenType = selectedTokenType;
            FillTokensInPlaceList();
            FillTokenTypeTokenList(selectedTokenType);
            Modified();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only during an explicit dispose, then lets the
            // base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColouredTokensEditorForm));
            this.lbTokensOnPlace = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnRemoveOne = new System.Windows.Forms.Button();
            this.btnAddOne = new System.Windows.Forms.Button();
            this.lbTokensInTokenType = new System.Windows.Forms.ListBox();
            this.lblTokensOnPlaceHeader = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbTokenType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTokensOnPlace
            // 
            this.lbTokensOnPlace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTokensOnPlace.FormattingEnabled = true;
            this.lbTokensOnPlace.Location = new System.Drawing.Point(3, 43);
            this.lbTokensOnPlace.Name = "lbTokensOnPlace";
            this.lbTokensOnPlace.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTokensOnPlace.Size = new System.Drawing.Size(223, 241);
            this.lbTokensOnPlace.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lbTokensOnPlace, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbTokensInTokenType, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTokensOnPlaceHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(558, 287);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.btnRemoveAll, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.btnRemoveOne, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnAddOne, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(232, 43);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(94, 241);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveAll.Location = new System.Drawing.Point(3, 63);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(88, 24);
            this.btnRemoveAll.TabIndex = 4;
            this.btnRemoveAll.Text = "Remove all >";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnRemoveOne
            // 
            this.btnRemoveOne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveOne.Location = new System.Drawing.Point(3, 33);
            this.btnRemoveOne.Name = "btnRemoveOne";
            this.btnRemoveOne.Size = new System.Drawing.Size(88, 24);
            this.btnRemoveOne.TabIndex = 3;
            this.btnRemoveOne.Text = "Remove one >";
            this.btnRemoveOne.UseVisualStyleBackColor = true;
            this.btnRemoveOne.Click += new System.EventHandler(this.btnRemoveOne_Click);
            // 
            // btnAddOne
            // 
            this.btnAddOne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddOne.Location = new System.Drawing.Point(3, 3);
            this.btnAddOne.Name = "btnAddOne";
            this.btnAddOne.Size = new System.Drawing.Size(88, 24);
            this.btnAddOne.TabIndex = 0;
            this.btnAddOne.Text = "< Add one";
            this.btnAddOne.UseVisualStyleBackColor = true;
            this.btnAddOne.Click += new System.EventHandler(this.btnAddOne_Click);
            // 
            // lbTokensInTokenType
            // 
            this.lbTokensInTokenType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTokensInTokenType.FormattingEnabled = true;
            this.lbTokensInTokenType.Location = new System.Drawing.Point(332, 43);
            this.lbTokensInTokenType.Name = "lbTokensInTokenType";
            this.lbTokensInTokenType.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTokensInTokenType.Size = new System.Drawing.Size(223, 241);
            this.lbTokensInTokenType.TabIndex = 2;
            // 
            // lblTokensOnPlaceHeader
            // 
            this.lblTokensOnPlaceHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTokensOnPlaceHeader.Location = new System.Drawing.Point(3, 0);
            this.lblTokensOnPlaceHeader.Name = "lblTokensOnPlaceHeader";
            this.lblTokensOnPlaceHeader.Size = new System.Drawing.Size(223, 40);
            this.lblTokensOnPlaceHeader.TabIndex = 3;
            this.lblTokensOnPlaceHeader.Tag = "Tokens on the {0} place";
            this.lblTokensOnPlaceHeader.Text = "Tokens on the {0} place";
            this.lblTokensOnPlaceHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbTokenType);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(332, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 34);
            this.panel1.TabIndex = 5;
            // 
            // cbTokenType
            // 
            this.cbTokenType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTokenType.FormattingEnabled = true;
            this.cbTokenType.Location = new System.Drawing.Point(66, 7);
            this.cbTokenType.Name = "cbTokenType";
            this.cbTokenType.Size = new System.Drawing.Size(157, 21);
            this.cbTokenType.TabIndex = 4;
            this.cbTokenType.SelectedIndexChanged += new System.EventHandler(this.cbTokenType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 3;
            this.label2.Tag = "";
            this.label2.Text = "Colour set:";
            // 
            // ColouredTokensEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 287);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColouredTokensEditorForm";
            this.Text = "Add and remove coloured tokens";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controls built in InitializeComponent. The three buttons and the combo box are wired
        /// there to the click and selection handlers above.
        /// </summary>
        private System.Windows.Forms.ListBox lbTokensOnPlace;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Button btnRemoveOne;
        private System.Windows.Forms.Button btnAddOne;
        private System.Windows.Forms.ListBox lbTokensInTokenType;
        private System.Windows.Forms.Label lblTokensOnPlaceHeader;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbTokenType;
        private System.Windows.Forms.Label label2;
    }
}
