namespace PetriNetBase.CPN {
	partial class FormSingleTokenTypeEditor {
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbLongName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbShortName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.nudMinValue = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.nudMaxValue = new System.Windows.Forms.NumericUpDown();
			this.cbOrdered = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tbValueNames = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pbColor = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.nudMinValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbColor)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Single token type properties";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Long name:";
			// 
			// tbLongName
			// 
			this.tbLongName.Location = new System.Drawing.Point(100, 34);
			this.tbLongName.Name = "tbLongName";
			this.tbLongName.Size = new System.Drawing.Size(231, 20);
			this.tbLongName.TabIndex = 2;
			this.tbLongName.TextChanged += new System.EventHandler(this.Input_Changed);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Short name:";
			// 
			// tbShortName
			// 
			this.tbShortName.Location = new System.Drawing.Point(100, 60);
			this.tbShortName.Name = "tbShortName";
			this.tbShortName.Size = new System.Drawing.Size(56, 20);
			this.tbShortName.TabIndex = 4;
			this.tbShortName.TextChanged += new System.EventHandler(this.Input_Changed);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 89);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Minimum value:";
			// 
			// nudMinValue
			// 
			this.nudMinValue.Location = new System.Drawing.Point(100, 86);
			this.nudMinValue.Maximum = new decimal(int.MaxValue);
			this.nudMinValue.Minimum = new decimal(int.MinValue);
			this.nudMinValue.Name = "nudMinValue";
			this.nudMinValue.Size = new System.Drawing.Size(80, 20);
			this.nudMinValue.TabIndex = 6;
			this.nudMinValue.ValueChanged += new System.EventHandler(this.Input_Changed);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 115);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Maximum value:";
			// 
			// nudMaxValue
			// 
			this.nudMaxValue.Location = new System.Drawing.Point(100, 112);
			this.nudMaxValue.Maximum = new decimal(int.MaxValue);
			this.nudMaxValue.Minimum = new decimal(int.MinValue);
			this.nudMaxValue.Name = "nudMaxValue";
			this.nudMaxValue.Size = new System.Drawing.Size(80, 20);
			this.nudMaxValue.TabIndex = 8;
			this.nudMaxValue.ValueChanged += new System.EventHandler(this.Input_Changed);
			// 
			// cbOrdered
			// 
			this.cbOrdered.AutoSize = true;
			this.cbOrdered.Checked = true;
			this.cbOrdered.Location = new System.Drawing.Point(200, 88);
			this.cbOrdered.Name = "cbOrdered";
			this.cbOrdered.Size = new System.Drawing.Size(64, 17);
			this.cbOrdered.TabIndex = 9;
			this.cbOrdered.Text = "Ordered";
			this.cbOrdered.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 141);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(260, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "Value names, one a line from the minimum value up:";
			// 
			// tbValueNames
			// 
			this.tbValueNames.Location = new System.Drawing.Point(12, 160);
			this.tbValueNames.Multiline = true;
			this.tbValueNames.Name = "tbValueNames";
			this.tbValueNames.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbValueNames.Size = new System.Drawing.Size(321, 150);
			this.tbValueNames.TabIndex = 11;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 324);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(34, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Color:";
			// 
			// pbColor
			// 
			this.pbColor.BackColor = System.Drawing.Color.Red;
			this.pbColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbColor.Location = new System.Drawing.Point(54, 319);
			this.pbColor.Name = "pbColor";
			this.pbColor.Size = new System.Drawing.Size(21, 22);
			this.pbColor.TabIndex = 13;
			this.pbColor.TabStop = false;
			this.pbColor.Click += new System.EventHandler(this.pbColor_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(258, 319);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FormSingleTokenTypeEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 354);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pbColor);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.tbValueNames);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cbOrdered);
			this.Controls.Add(this.nudMaxValue);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.nudMinValue);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbShortName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbLongName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FormSingleTokenTypeEditor";
			this.Text = "Single type editor";
			((System.ComponentModel.ISupportInitialize)(this.nudMinValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbColor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbLongName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbShortName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown nudMinValue;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown nudMaxValue;
		private System.Windows.Forms.CheckBox cbOrdered;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbValueNames;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pbColor;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ColorDialog colorDialog1;
	}
}
