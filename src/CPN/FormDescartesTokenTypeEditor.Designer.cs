namespace PetriNetBase.CPN {
	partial class FormDescartesTokenTypeEditor {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose (bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent () {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDescartesTokenTypeEditor));
			this.lbDimensions = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pbColor = new System.Windows.Forms.PictureBox();
			this.tbShortName = new System.Windows.Forms.TextBox();
			this.tbLongName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnAddDimension = new System.Windows.Forms.Button();
			this.cbSingleTypes = new System.Windows.Forms.ComboBox();
			this.btnDeleteSelected = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.pbColor)).BeginInit();
			this.SuspendLayout();
			// 
			// lbDimensions
			// 
			this.lbDimensions.FormattingEnabled = true;
			this.lbDimensions.Location = new System.Drawing.Point(12, 124);
			this.lbDimensions.Name = "lbDimensions";
			this.lbDimensions.Size = new System.Drawing.Size(321, 108);
			this.lbDimensions.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 344);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(34, 13);
			this.label6.TabIndex = 17;
			this.label6.Text = "Color:";
			// 
			// pbColor
			// 
			this.pbColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbColor.BackColor = System.Drawing.Color.Red;
			this.pbColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbColor.Location = new System.Drawing.Point(54, 339);
			this.pbColor.Name = "pbColor";
			this.pbColor.Size = new System.Drawing.Size(21, 22);
			this.pbColor.TabIndex = 16;
			this.pbColor.TabStop = false;
			this.pbColor.Click += new System.EventHandler(this.pbColor_Click);
			// 
			// tbShortName
			// 
			this.tbShortName.Location = new System.Drawing.Point(100, 60);
			this.tbShortName.Name = "tbShortName";
			this.tbShortName.Size = new System.Drawing.Size(56, 20);
			this.tbShortName.TabIndex = 15;
			this.tbShortName.TextChanged += new System.EventHandler(this.tbShortName_TextChanged);
			// 
			// tbLongName
			// 
			this.tbLongName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLongName.Location = new System.Drawing.Point(100, 34);
			this.tbLongName.Name = "tbLongName";
			this.tbLongName.Size = new System.Drawing.Size(231, 20);
			this.tbLongName.TabIndex = 12;
			this.tbLongName.TextChanged += new System.EventHandler(this.tbLongName_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 13;
			this.label3.Text = "Short name:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Long name:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(178, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Complex token type properties";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 106);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 13);
			this.label4.TabIndex = 14;
			this.label4.Text = "Dimensions:";
			// 
			// btnAddDimension
			// 
			this.btnAddDimension.Location = new System.Drawing.Point(212, 238);
			this.btnAddDimension.Name = "btnAddDimension";
			this.btnAddDimension.Size = new System.Drawing.Size(121, 23);
			this.btnAddDimension.TabIndex = 18;
			this.btnAddDimension.Text = "Add dimension";
			this.btnAddDimension.UseVisualStyleBackColor = true;
			this.btnAddDimension.Click += new System.EventHandler(this.btnAddDimension_Click);
			// 
			// cbSingleTypes
			// 
			this.cbSingleTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSingleTypes.FormattingEnabled = true;
			this.cbSingleTypes.Location = new System.Drawing.Point(12, 240);
			this.cbSingleTypes.Name = "cbSingleTypes";
			this.cbSingleTypes.Size = new System.Drawing.Size(194, 21);
			this.cbSingleTypes.TabIndex = 19;
			// 
			// btnDeleteSelected
			// 
			this.btnDeleteSelected.Location = new System.Drawing.Point(11, 267);
			this.btnDeleteSelected.Name = "btnDeleteSelected";
			this.btnDeleteSelected.Size = new System.Drawing.Size(158, 23);
			this.btnDeleteSelected.TabIndex = 18;
			this.btnDeleteSelected.Text = "Delete selected dimension";
			this.btnDeleteSelected.UseVisualStyleBackColor = true;
			this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(261, 369);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 20;
			this.btnOK.Text = "Close";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FormDescartesTokenTypeEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 404);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cbSingleTypes);
			this.Controls.Add(this.btnDeleteSelected);
			this.Controls.Add(this.btnAddDimension);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.pbColor);
			this.Controls.Add(this.tbShortName);
			this.Controls.Add(this.tbLongName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbDimensions);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormDescartesTokenTypeEditor";
			this.Text = "Complex type editor";
			((System.ComponentModel.ISupportInitialize)(this.pbColor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListBox lbDimensions;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pbColor;
		private System.Windows.Forms.TextBox tbShortName;
		private System.Windows.Forms.TextBox tbLongName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnAddDimension;
		private System.Windows.Forms.ComboBox cbSingleTypes;
		private System.Windows.Forms.Button btnDeleteSelected;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ColorDialog colorDialog1;
	}
}
