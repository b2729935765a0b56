/*
 * Lets the user manage a Petri net's coloured token types from the property grid. The UITypeEditor
 * takes the ColouredNetData of the PetriNet being edited and opens
 * ColouredTokenTypesCollectionEditorForm over it as a modal dialog. The form lists the single
 * types and the non-hidden complex types, wrapping each one in a descriptor that supplies the list
 * text and, through ValueMember, the token type itself. The add, edit and remove buttons open the
 * CPN editor dialogs or change netData directly, then update or refill the lists so they match the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using PetriNetBase.CPN;

namespace PetriNetBase {
    public class ColouredTokenTypesCollectionEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // Modal makes the grid show an ellipsis button, and clicking it calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value){
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (edSvc == null) {
                return value;
            }

            ColouredNetData netData = null;
            try {
                // A null context, or an instance that is not a PetriNet, throws
                // NullReferenceException here, and the edit ends with the value unchanged.
                netData = (context.Instance as PetriNet).ColouredNetData;
            } catch { 
                return value;
            }

            ColouredTokenTypesCollectionEditorForm frmEditor = new ColouredTokenTypesCollectionEditorForm(netData);
            // ShowDialog blocks until the form closes, so Dispose runs only after every edit is
            // done.
            frmEditor.ShowDialog();
            frmEditor.Dispose();

            // The form has already changed netData in place, so the value is returned unchanged
            // whether the dialog closed with OK or not.
            return value;
        }
    }

    public class ColouredTokenTypesCollectionEditorForm : System.Windows.Forms.Form {
        
        /// <summary>
        /// Wraps a single token type for lbSingleTypes; the list box shows its ToString text and
        /// reads TokenType as the item's value.
        /// </summary>
        private class SingleTypeDescriptor {
            private ColouredSingleTokenType tokenType;
            public SingleTypeDescriptor(ColouredSingleTokenType tokenType) {
                this.tokenType = tokenType;
            }
            public ColouredSingleTokenType TokenType {
                get {
                    return tokenType;
                }
            }
            public override string ToString() {
                string valueString;
                // Up to three values are listed in full, and longer intervals are shortened.
                // Example: a type whose ValueIntervalLength is 5 shows the names at MinValue and
                // MinValue + 1, then "...", then the name at MaxValue.
                if (tokenType.ValueIntervalLength == 1) {
                    valueString = tokenType[tokenType.MinValue];
                } else if (tokenType.ValueIntervalLength == 2) {
                    valueString = String.Format("{0}, {1}", tokenType[tokenType.MinValue], tokenType[tokenType.MinValue + 1]);
                } else if (tokenType.ValueIntervalLength == 3) {
                    valueString = String.Format("{0}, {1}, {2}", tokenType[tokenType.MinValue], tokenType[tokenType.MinValue + 1], tokenType[tokenType.MinValue + 2]);
                } else {
                    valueString = String.Format("{0}, {1}, ..., {2}", tokenType[tokenType.MinValue], tokenType[tokenType.MinValue + 1], tokenType[tokenType.MaxValue]);
                }
                // The result reads like "LongName / ShortName (values: a, b)".
                return String.Format("{0} / {1} (values: {2})", tokenType.LongName, tokenType.ShortName, valueString);
            }
        }

        /// <summary>
        /// Wraps a complex type for lbComplexTypes. Its text is the type's long name followed by
        /// the long names of its components.
        /// </summary>
        private class ComplexTypeDescriptor {
            public ColouredDescartesTokenType TokenType { get; private set; }
            public ComplexTypeDescriptor(ColouredDescartesTokenType tokenType) {
                TokenType = tokenType;
            }
            public override string ToString() {
                string str = TokenType.LongName + ": ";
                // Example: a type named P with Dimension 2 over components A and B shows as "P: A
                // × B"; no separator follows the last component.
                for (int i = 0; i < TokenType.Dimension; ++i) {
                    str += TokenType[i].LongName;
                    if (i < TokenType.Dimension - 1) {
                        str += " × ";
                    }
                }
                return str;
            }
        }

        public List<ColouredSingleTokenType> EditorValue = new List<ColouredSingleTokenType>();
        /// <summary>
        /// Net data of the edited PetriNet; every add, remove and refill goes through it.
        /// </summary>
        private ColouredNetData netData;

        public ColouredTokenTypesCollectionEditorForm(ColouredNetData netData) {
            InitializeComponent();
            this.netData = netData;
            // ValueMember names the descriptors' TokenType property, so SelectedValue gives the
            // token type rather than the descriptor.
            lbSingleTypes.ValueMember = "TokenType";
            lbComplexTypes.ValueMember = "TokenType";
        }


        private void btnOK_Click(object sender, EventArgs e) {
            // The caller in this file does not read DialogResult, because the changes already sit
            // in netData.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnDeleteComplex_Click(object sender, EventArgs e) {
            DeleteSelectedComplexTokenType();
        }

        /// <summary>
        /// No is the default button, so pressing Enter keeps the type; the method returns true only
        /// when the user picks Yes.
        /// </summary>
        private bool DeleteConfirmationMessage(string tobedeleted) {
            return (MessageBox.Show(this, String.Format("Do you really want to delete: {0}? This will also delete all types and variables that uses {0}.", tobedeleted), "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes);
        }

        private void DeleteSelectedSingleTokenType() {
            SingleTypeDescriptor desc = lbSingleTypes.SelectedItem as SingleTypeDescriptor;
            if (desc == null) {
                MessageBox.Show("There aren't any selected single token type.");
                return;
            }
            if (!DeleteConfirmationMessage(desc.TokenType.LongName)) {
                return;
            }
            // The net data is changed only after the user confirms. The lists are refilled, since
            // the complex types built from the removed type go with it.
            lbSingleTypes.Items.Remove(desc);
            netData.RemoveSingleTokenType(desc.TokenType);
            FillListBox();
        }

        private void DeleteSelectedComplexTokenType() {
            ComplexTypeDescriptor desc = lbComplexTypes.SelectedItem as ComplexTypeDescriptor;
            if (desc == null) {
                MessageBox.Show("There aren't any selected complex token type.");
                return;
            }
            if (!DeleteConfirmationMessage(desc.TokenType.LongName)) {
                return;
            }
            // Unlike removing a single type, this takes out only this list entry and does not
            // refill either list.
            lbComplexTypes.Items.Remove(desc);
            netData.RemoveComplexTokenType(desc.TokenType);
        }
       

        /// <summary>
        /// Fills both lists and disables the edit and remove buttons while nothing is selected;
        /// lbTypes_SelectedIndexChanged enables them later.
        /// </summary>
        private void ColouredTokenTypesCollectionEditorForm_Load(object sender, EventArgs e) {
            if (EditorValue == null) {
                EditorValue = new List<ColouredSingleTokenType>();
            }
            FillListBox();
            SetEditComplexButtonsEnabled(false);
            SetEditSingleButtonsEnabled(false);
        }

        /// <summary>
        /// Rebuilds both lists from netData from scratch, so they match the data after any change.
        /// Complex types marked Hidden are left out.
        /// </summary>
        private void FillListBox() {
            lbSingleTypes.Items.Clear();
            foreach (ColouredSingleTokenType tokenType in netData.SingleTokenTypes) {
                lbSingleTypes.Items.Add(new SingleTypeDescriptor(tokenType));
            }
            lbComplexTypes.Items.Clear();
            foreach (ColouredDescartesTokenType tokenType in netData.ComplexTokenTypes) {
                if (!tokenType.Hidden) {
                    lbComplexTypes.Items.Add(new ComplexTypeDescriptor(tokenType));
                }
            }
        }


        /// <summary>
        /// Opens the single-type editor on the selected type and does nothing when there is no
        /// selection. The result is not read here; btnEditSingle_Click refills the lists
        /// afterwards.
        /// </summary>
        private void EditSelectedSingleTokenType(){
            SingleTypeDescriptor desc = lbSingleTypes.SelectedItem as SingleTypeDescriptor;
            if (desc == null) {
                return;
            }
            CPN.FormSingleTokenTypeEditor editor = new CPN.FormSingleTokenTypeEditor(desc.TokenType);
            editor.ShowDialog(this);
            editor.Dispose();
        }

        private void EditSelectedComplexTokenType() {
            ComplexTypeDescriptor desc = lbComplexTypes.SelectedItem as ComplexTypeDescriptor;
            if (desc == null) {
                return;
            }
            CPN.FormDescartesTokenTypeEditor editor = new CPN.FormDescartesTokenTypeEditor(desc.TokenType, netData.SingleTokenTypes);
            editor.ShowDialog(this);
            editor.Dispose();
        }

        private void btnAddNewSingleType_Click(object sender, EventArgs e) {
            // Passing null opens the editor without an existing type. Only after OK is
            // editor.TokenType added to netData and then listed; Cancel leaves both untouched.
            CPN.FormSingleTokenTypeEditor editor = new CPN.FormSingleTokenTypeEditor(null);
            
            if (editor.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                netData.AddSingleTokenType(editor.TokenType);
                lbSingleTypes.Items.Add(new SingleTypeDescriptor(editor.TokenType));
                lbSingleTypes.Refresh();
            }
            editor.Dispose();
        }

        private void btnAddNewComplexType_Click(object sender, EventArgs e) {
            // Follows the same flow as adding a single type, but the net's single types are passed
            // to the editor as well.
            CPN.FormDescartesTokenTypeEditor editor = new CPN.FormDescartesTokenTypeEditor(null, netData.SingleTokenTypes);

            if (editor.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                netData.AddComplexTokenType(editor.TokenType);
                lbComplexTypes.Items.Add(new ComplexTypeDescriptor(editor.TokenType));
                lbComplexTypes.Refresh();
            }
            editor.Dispose();
        }


        /// <summary>
        /// Both list boxes share this handler, so each change re-checks both lists and enables each
        /// Edit and Remove pair only while its own list has a selected item.
        /// </summary>
        private void lbTypes_SelectedIndexChanged(object sender, EventArgs e) {
            SetEditSingleButtonsEnabled(lbSingleTypes.SelectedItem is SingleTypeDescriptor);
            SetEditComplexButtonsEnabled(lbComplexTypes.SelectedItem is ComplexTypeDescriptor);
        }

        private void SetEditComplexButtonsEnabled(bool enabled) {
            btnEditComplex.Enabled = enabled;
            btnDeleteComplex.Enabled = enabled;
        }

        private void SetEditSingleButtonsEnabled(bool enabled) {
            btnEditSingle.Enabled = enabled;
            btnRemoveSingle.Enabled = enabled;
        }

        private void btnRemoveSingle_Click(object sender, EventArgs e) {
            DeleteSelectedSingleTokenType();
        }

        private void btnEditSingle_Click(object sender, EventArgs e) {
            EditSelectedSingleTokenType();
            // The lists are refilled after the dialog closes so that their text reflects any
            // change made in the editor.
            FillListBox();
        }

        private void btnEditComplex_Click(object sender, EventArgs e) {
            EditSelectedComplexTokenType();
            FillListBox();
        }
  
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lbSingleTypes;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnAddNewSingleType;
        private System.Windows.Forms.Button btnDeleteComplex;
        private System.Windows.Forms.Button btnEditComplex;
        private System.Windows.Forms.ListBox lbComplexTypes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddNewComplexType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnRemoveSingle;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnEditSingle;

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an 11-row table with single types in rows 1 to 4 and complex types in rows 6 to
        /// 9 of the left column. Their buttons sit in the fixed 89-pixel right column, with OK in
        /// the last row. The two 50% rows let the lists grow with the form.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColouredTokenTypesCollectionEditorForm));
            this.lbSingleTypes = new System.Windows.Forms.ListBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnAddNewSingleType = new System.Windows.Forms.Button();
            this.btnDeleteComplex = new System.Windows.Forms.Button();
            this.btnEditComplex = new System.Windows.Forms.Button();
            this.lbComplexTypes = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddNewComplexType = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnEditSingle = new System.Windows.Forms.Button();
            this.btnRemoveSingle = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbSingleTypes
            // 
            this.lbSingleTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSingleTypes.FormattingEnabled = true;
            this.lbSingleTypes.Location = new System.Drawing.Point(3, 33);
            this.lbSingleTypes.Name = "lbSingleTypes";
            this.tableLayoutPanel1.SetRowSpan(this.lbSingleTypes, 4);
            this.lbSingleTypes.Size = new System.Drawing.Size(335, 146);
            this.lbSingleTypes.TabIndex = 1;
            this.lbSingleTypes.SelectedIndexChanged += new System.EventHandler(this.lbTypes_SelectedIndexChanged);
            // 
            // lblTitle
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 2);
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(259, 30);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Tag = "Available single coloured token types in {0} net:";
            this.lblTitle.Text = "Available single coloured token types in net:";
            // 
            // btnAddNewSingleType
            // 
            this.btnAddNewSingleType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddNewSingleType.Location = new System.Drawing.Point(344, 33);
            this.btnAddNewSingleType.Name = "btnAddNewSingleType";
            this.btnAddNewSingleType.Size = new System.Drawing.Size(83, 24);
            this.btnAddNewSingleType.TabIndex = 3;
            this.btnAddNewSingleType.Text = "Add single";
            this.btnAddNewSingleType.UseVisualStyleBackColor = true;
            this.btnAddNewSingleType.Click += new System.EventHandler(this.btnAddNewSingleType_Click);
            // 
            // btnDeleteComplex
            // 
            this.btnDeleteComplex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteComplex.Location = new System.Drawing.Point(344, 245);
            this.btnDeleteComplex.Name = "btnDeleteComplex";
            this.btnDeleteComplex.Size = new System.Drawing.Size(83, 24);
            this.btnDeleteComplex.TabIndex = 3;
            this.btnDeleteComplex.Text = "Remove";
            this.btnDeleteComplex.UseVisualStyleBackColor = true;
            this.btnDeleteComplex.Click += new System.EventHandler(this.btnDeleteComplex_Click);
            // 
            // btnEditComplex
            // 
            this.btnEditComplex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEditComplex.Location = new System.Drawing.Point(344, 275);
            this.btnEditComplex.Name = "btnEditComplex";
            this.btnEditComplex.Size = new System.Drawing.Size(83, 24);
            this.btnEditComplex.TabIndex = 4;
            this.btnEditComplex.Text = "Edit";
            this.btnEditComplex.UseVisualStyleBackColor = true;
            this.btnEditComplex.Click += new System.EventHandler(this.btnEditComplex_Click);
            // 
            // lbComplexTypes
            // 
            this.lbComplexTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbComplexTypes.FormattingEnabled = true;
            this.lbComplexTypes.Location = new System.Drawing.Point(3, 215);
            this.lbComplexTypes.Name = "lbComplexTypes";
            this.tableLayoutPanel1.SetRowSpan(this.lbComplexTypes, 4);
            this.lbComplexTypes.Size = new System.Drawing.Size(335, 146);
            this.lbComplexTypes.TabIndex = 1;
            this.lbComplexTypes.SelectedIndexChanged += new System.EventHandler(this.lbTypes_SelectedIndexChanged);
            // 
            // label1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.Location = new System.Drawing.Point(3, 182);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(259, 30);
            this.label1.TabIndex = 2;
            this.label1.Tag = "Available complex coloured token types in {0} net:";
            this.label1.Text = "Available complex coloured token types in net:";
            // 
            // btnAddNewComplexType
            // 
            this.btnAddNewComplexType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddNewComplexType.Location = new System.Drawing.Point(344, 215);
            this.btnAddNewComplexType.Name = "btnAddNewComplexType";
            this.btnAddNewComplexType.Size = new System.Drawing.Size(83, 24);
            this.btnAddNewComplexType.TabIndex = 5;
            this.btnAddNewComplexType.Text = "Add complex";
            this.btnAddNewComplexType.UseVisualStyleBackColor = true;
            this.btnAddNewComplexType.Click += new System.EventHandler(this.btnAddNewComplexType_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.tableLayoutPanel1.Controls.Add(this.btnRemoveSingle, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAddNewComplexType, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnDeleteComplex, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lbSingleTypes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lbComplexTypes, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnAddNewSingleType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnEditComplex, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.btnEditSingle, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(430, 394);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.Location = new System.Drawing.Point(344, 367);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 24);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnEditSingle
            // 
            this.btnEditSingle.Location = new System.Drawing.Point(344, 93);
            this.btnEditSingle.Name = "btnEditSingle";
            this.btnEditSingle.Size = new System.Drawing.Size(83, 24);
            this.btnEditSingle.TabIndex = 7;
            this.btnEditSingle.Text = "Edit";
            this.btnEditSingle.UseVisualStyleBackColor = true;
            this.btnEditSingle.Click += new System.EventHandler(this.btnEditSingle_Click);
            // 
            // btnRemoveSingle
            // 
            this.btnRemoveSingle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveSingle.Location = new System.Drawing.Point(344, 63);
            this.btnRemoveSingle.Name = "btnRemoveSingle";
            this.btnRemoveSingle.Size = new System.Drawing.Size(83, 24);
            this.btnRemoveSingle.TabIndex = 8;
            this.btnRemoveSingle.Text = "Remove";
            this.btnRemoveSingle.UseVisualStyleBackColor = true;
            this.btnRemoveSingle.Click += new System.EventHandler(this.btnRemoveSingle_Click);
            // 
            // ColouredTokenTypesCollectionEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 394);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColouredTokenTypesCollectionEditorForm";
            this.Text = "Coloured token types";
            this.Load += new System.EventHandler(this.ColouredTokenTypesCollectionEditorForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
