namespace PetriNetBase
{
    partial class ReferenceNodeEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lbPetriNets;
        private System.Windows.Forms.Label lbContainingNetCaption;
        private System.Windows.Forms.ListBox lbNodes;
        private System.Windows.Forms.Label lbNodeCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox cbNoReference;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.lbPetriNets = new System.Windows.Forms.ListBox();
            this.lbContainingNetCaption = new System.Windows.Forms.Label();
            this.lbNodes = new System.Windows.Forms.ListBox();
            this.lbNodeCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbNoReference = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbPetriNets
            // 
            this.lbPetriNets.FormattingEnabled = true;
            this.lbPetriNets.Location = new System.Drawing.Point(12, 52);
            this.lbPetriNets.Name = "lbPetriNets";
            this.lbPetriNets.Size = new System.Drawing.Size(120, 95);
            this.lbPetriNets.TabIndex = 0;
            this.lbPetriNets.SelectedIndexChanged += new System.EventHandler(this.lbPetriNets_SelectedIndexChanged);
            // 
            // lbContainingNetCaption
            // 
            this.lbContainingNetCaption.AutoSize = true;
            this.lbContainingNetCaption.Location = new System.Drawing.Point(9, 35);
            this.lbContainingNetCaption.Name = "lbContainingNetCaption";
            this.lbContainingNetCaption.Size = new System.Drawing.Size(78, 13);
            this.lbContainingNetCaption.TabIndex = 1;
            this.lbContainingNetCaption.Text = "Containing net:";
            // 
            // lbNodes
            // 
            this.lbNodes.FormattingEnabled = true;
            this.lbNodes.Location = new System.Drawing.Point(149, 52);
            this.lbNodes.Name = "lbNodes";
            this.lbNodes.Size = new System.Drawing.Size(120, 95);
            this.lbNodes.TabIndex = 2;
            this.lbNodes.SelectedIndexChanged += new System.EventHandler(this.lbNodes_SelectedIndexChanged);
            // 
            // lbNodeCaption
            // 
            this.lbNodeCaption.AutoSize = true;
            this.lbNodeCaption.Location = new System.Drawing.Point(147, 35);
            this.lbNodeCaption.Name = "lbNodeCaption";
            this.lbNodeCaption.Size = new System.Drawing.Size(36, 13);
            this.lbNodeCaption.TabIndex = 3;
            this.lbNodeCaption.Text = "Node:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(194, 153);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbNoReference
            // 
            this.cbNoReference.AutoSize = true;
            this.cbNoReference.Location = new System.Drawing.Point(12, 12);
            this.cbNoReference.Name = "cbNoReference";
            this.cbNoReference.Size = new System.Drawing.Size(88, 17);
            this.cbNoReference.TabIndex = 5;
            this.cbNoReference.Text = "No reference";
            this.cbNoReference.UseVisualStyleBackColor = true;
            this.cbNoReference.CheckedChanged += new System.EventHandler(this.cbNoReference_CheckedChanged);
            // 
            // ReferenceNodeEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 182);
            this.ControlBox = false;
            this.Controls.Add(this.cbNoReference);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbNodeCaption);
            this.Controls.Add(this.lbNodes);
            this.Controls.Add(this.lbContainingNetCaption);
            this.Controls.Add(this.lbPetriNets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReferenceNodeEditorForm";
            this.Text = "ReferenceNodeEditorForm";
            this.Load += new System.EventHandler(this.ReferenceNodeEditorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
