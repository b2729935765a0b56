namespace PetriNetBase
{
    partial class SubnetCollectionEditorForm
    {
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
            this.lbSelectedSubnetCaption = new System.Windows.Forms.Label();
            this.lbSubnetsCaption = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lbSubnetsListbox = new System.Windows.Forms.ListBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.txId = new System.Windows.Forms.TextBox();
            this.txName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbId = new System.Windows.Forms.Label();
            this.gbSelectedSubnet = new System.Windows.Forms.GroupBox();
            this.gbSelectedSubnet.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbSelectedSubnetCaption
            // 
            this.lbSelectedSubnetCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbSelectedSubnetCaption.Location = new System.Drawing.Point(176, 8);
            this.lbSelectedSubnetCaption.Name = "lbSelectedSubnetCaption";
            this.lbSelectedSubnetCaption.Size = new System.Drawing.Size(136, 23);
            this.lbSelectedSubnetCaption.TabIndex = 18;
            this.lbSelectedSubnetCaption.Text = "Selected subnet:";
            // 
            // lbSubnetsCaption
            // 
            this.lbSubnetsCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbSubnetsCaption.Location = new System.Drawing.Point(8, 8);
            this.lbSubnetsCaption.Name = "lbSubnetsCaption";
            this.lbSubnetsCaption.Size = new System.Drawing.Size(100, 23);
            this.lbSubnetsCaption.TabIndex = 17;
            this.lbSubnetsCaption.Text = "Subnets:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(240, 112);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(136, 72);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 23);
            this.btnDown.TabIndex = 15;
            this.btnDown.Text = "V";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(136, 40);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 23);
            this.btnUp.TabIndex = 14;
            this.btnUp.Text = "Λ";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(72, 112);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(56, 24);
            this.btnRemove.TabIndex = 13;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 112);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(56, 24);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbSubnetsListbox
            // 
            this.lbSubnetsListbox.Location = new System.Drawing.Point(8, 32);
            this.lbSubnetsListbox.Name = "lbSubnetsListbox";
            this.lbSubnetsListbox.Size = new System.Drawing.Size(120, 69);
            this.lbSubnetsListbox.TabIndex = 9;
            this.lbSubnetsListbox.SelectedIndexChanged += new System.EventHandler(this.lbSubnetsListbox_SelectedIndexChanged);
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(8, 40);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 30);
            this.listBox1.TabIndex = 10;
            // 
            // txId
            // 
            this.txId.Location = new System.Drawing.Point(48, 17);
            this.txId.Name = "txId";
            this.txId.Size = new System.Drawing.Size(83, 20);
            this.txId.TabIndex = 19;
            this.txId.TextChanged += new System.EventHandler(this.txId_TextChanged);
            // 
            // txName
            // 
            this.txName.Location = new System.Drawing.Point(48, 43);
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size(83, 20);
            this.txName.TabIndex = 20;
            this.txName.TextChanged += new System.EventHandler(this.txName_TextChanged);
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(6, 46);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(38, 13);
            this.lbName.TabIndex = 21;
            this.lbName.Text = "Name:";
            // 
            // lbId
            // 
            this.lbId.AutoSize = true;
            this.lbId.Location = new System.Drawing.Point(6, 20);
            this.lbId.Name = "lbId";
            this.lbId.Size = new System.Drawing.Size(19, 13);
            this.lbId.TabIndex = 22;
            this.lbId.Text = "Id:";
            // 
            // gbSelectedSubnet
            // 
            this.gbSelectedSubnet.Controls.Add(this.lbId);
            this.gbSelectedSubnet.Controls.Add(this.lbName);
            this.gbSelectedSubnet.Controls.Add(this.txName);
            this.gbSelectedSubnet.Controls.Add(this.txId);
            this.gbSelectedSubnet.Location = new System.Drawing.Point(175, 28);
            this.gbSelectedSubnet.Name = "gbSelectedSubnet";
            this.gbSelectedSubnet.Size = new System.Drawing.Size(136, 73);
            this.gbSelectedSubnet.TabIndex = 23;
            this.gbSelectedSubnet.TabStop = false;
            // 
            // SubnetCollectionEditorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(320, 144);
            this.Controls.Add(this.gbSelectedSubnet);
            this.Controls.Add(this.lbSelectedSubnetCaption);
            this.Controls.Add(this.lbSubnetsCaption);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lbSubnetsListbox);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SubnetCollectionEditorForm";
            this.Text = "SubnetCollectionEditorForm";
            this.Load += new System.EventHandler(this.SubnetCollectionEditorForm_Load);
            this.gbSelectedSubnet.ResumeLayout(false);
            this.gbSelectedSubnet.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbSelectedSubnetCaption;
        private System.Windows.Forms.Label lbSubnetsCaption;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lbSubnetsListbox;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TextBox txId;
        private System.Windows.Forms.TextBox txName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbId;
        private System.Windows.Forms.GroupBox gbSelectedSubnet;

    }
}
