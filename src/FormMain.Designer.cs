using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ImageComparer
{
    partial class FormMain
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripProgressBar1 = new ToolStripProgressBar();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.buttonPath = new Button();
            this.buttonCompare = new Button();
            this.label2 = new Label();
            this.checkedListBoxFiles = new CheckedListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnselect = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new Label();
            this.checkedListBoxSimilarFiles = new CheckedListBox();
            this.buttonDelete = new Button();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonBytes = new System.Windows.Forms.RadioButton();
            this.radioButtonPixels = new System.Windows.Forms.RadioButton();
            this.buttonSusspendResume = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(38, 17);
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Step = 1;
            this.toolStripProgressBar1.Style = ProgressBarStyle.Continuous;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 69);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Folder Path: ";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(83, 66);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(393, 20);
            this.textBox1.TabIndex = 3;
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new Point(495, 63);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new Size(75, 25);
            this.buttonPath.TabIndex = 4;
            this.buttonPath.Text = "Load";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += buttonPath_Click;
            // 
            // buttonCompare
            // 
            this.buttonCompare.Location = new Point(705, 4);
            this.buttonCompare.Name = "buttonCompare";
            this.buttonCompare.Size = new Size(75, 25);
            this.buttonCompare.TabIndex = 5;
            this.buttonCompare.Text = "Compare";
            this.buttonCompare.UseVisualStyleBackColor = true;
            this.buttonCompare.Click += buttonCompare_Click;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 89);
            this.label2.Name = "label2";
            this.label2.Size = new Size(44, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Images:";
            // 
            // checkedListBoxFiles
            // 
            this.checkedListBoxFiles.ContextMenuStrip = this.contextMenuStrip1;
            this.checkedListBoxFiles.FormattingEnabled = true;
            this.checkedListBoxFiles.HorizontalScrollbar = true;
            this.checkedListBoxFiles.Location = new Point(13, 106);
            this.checkedListBoxFiles.Name = "checkedListBoxFiles";
            this.checkedListBoxFiles.ScrollAlwaysVisible = true;
            this.checkedListBoxFiles.Size = new Size(380, 199);
            this.checkedListBoxFiles.TabIndex = 7;
            this.checkedListBoxFiles.SelectedIndexChanged += OnSelect1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSelect,
            this.toolStripMenuItemUnselect});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // toolStripMenuItemSelect
            // 
            this.toolStripMenuItemSelect.Name = "toolStripMenuItemSelect";
            this.toolStripMenuItemSelect.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemSelect.Text = "Select all";
            this.toolStripMenuItemSelect.Click += new System.EventHandler(this.toolStripMenuItemSelect_Click);
            // 
            // toolStripMenuItemUnselect
            // 
            this.toolStripMenuItemUnselect.Name = "toolStripMenuItemUnselect";
            this.toolStripMenuItemUnselect.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemUnselect.Text = "Unselect all";
            this.toolStripMenuItemUnselect.Click += new System.EventHandler(this.toolStripMenuItemUnselect_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(397, 89);
            this.label3.Name = "label3";
            this.label3.Size = new Size(79, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Similar images: ";
            // 
            // checkedListBoxSimilarFiles
            // 
            this.checkedListBoxSimilarFiles.ContextMenuStrip = this.contextMenuStrip1;
            this.checkedListBoxSimilarFiles.FormattingEnabled = true;
            this.checkedListBoxSimilarFiles.HorizontalScrollbar = true;
            this.checkedListBoxSimilarFiles.Location = new Point(400, 106);
            this.checkedListBoxSimilarFiles.Name = "checkedListBoxSimilarFiles";
            this.checkedListBoxSimilarFiles.ScrollAlwaysVisible = true;
            this.checkedListBoxSimilarFiles.Size = new Size(380, 199);
            this.checkedListBoxSimilarFiles.TabIndex = 9;
            this.checkedListBoxSimilarFiles.SelectedIndexChanged += OnSelect2;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new Point(705, 32);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(75, 25);
            this.buttonDelete.TabIndex = 10;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += buttonDelete_Click;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Location = new Point(13, 312);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(380, 236);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.WaitOnLoad = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox2.Location = new Point(400, 311);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(380, 236);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.WaitOnLoad = true;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Properties.Resources.logo_pscom_default1;
            this.pictureBox3.InitialImage = Properties.Resources.logo_pscom_default1;
            this.pictureBox3.Location = new Point(246, 4);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(324, 53);
            this.pictureBox3.TabIndex = 13;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += OnClick;
            this.pictureBox3.MouseEnter += OnHover;
            this.pictureBox3.MouseLeave += OnLeave;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {this.toolStripStatusLabel3});
            this.statusStrip1.Location = new System.Drawing.Point(0, 551);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(792, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(38, 17);
            this.toolStripStatusLabel3.Text = "Ready";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(587, 68);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(112, 17);
            this.checkBox1.TabIndex = 15;
            this.checkBox1.Text = "Include subfolders";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += DoWork;
            this.backgroundWorker1.ProgressChanged += backgroundWorker1_ProgressChanged;
            this.backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonBytes);
            this.groupBox1.Controls.Add(this.radioButtonPixels);
            this.groupBox1.Location = new System.Drawing.Point(587, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(112, 58);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Compare by";
            // 
            // radioButtonBytes
            // 
            this.radioButtonBytes.AutoSize = true;
            this.radioButtonBytes.Checked = true;
            this.radioButtonBytes.Location = new System.Drawing.Point(6, 37);
            this.radioButtonBytes.Name = "radioButtonBytes";
            this.radioButtonBytes.Size = new System.Drawing.Size(86, 17);
            this.radioButtonBytes.TabIndex = 1;
            this.radioButtonBytes.TabStop = true;
            this.radioButtonBytes.Text = "Bytes (faster)";
            this.radioButtonBytes.UseVisualStyleBackColor = true;
            // 
            // radioButtonPixels
            // 
            this.radioButtonPixels.AutoSize = true;
            this.radioButtonPixels.Location = new System.Drawing.Point(6, 19);
            this.radioButtonPixels.Name = "radioButtonPixels";
            this.radioButtonPixels.Size = new System.Drawing.Size(52, 17);
            this.radioButtonPixels.TabIndex = 0;
            this.radioButtonPixels.Text = "Pixels";
            this.radioButtonPixels.UseVisualStyleBackColor = true;
            // 
            // buttonSusspendResume
            // 
            this.buttonSusspendResume.Location = new System.Drawing.Point(706, 63);
            this.buttonSusspendResume.Name = "buttonSusspendResume";
            this.buttonSusspendResume.Size = new System.Drawing.Size(75, 23);
            this.buttonSusspendResume.TabIndex = 17;
            this.buttonSusspendResume.UseVisualStyleBackColor = true;
            this.buttonSusspendResume.Visible = false;
            this.buttonSusspendResume.Click += new System.EventHandler(this.buttonSusspendResume_Click);
            this.buttonSusspendResume.MouseLeave += new System.EventHandler(this.buttonSusspendResume_MouseLeave);
            this.buttonSusspendResume.MouseHover += new System.EventHandler(this.buttonSusspendResume_MouseHover);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(792, 573);
            this.Controls.Add(this.buttonSusspendResume);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.checkedListBoxSimilarFiles);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkedListBoxFiles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonCompare);
            this.Controls.Add(this.buttonPath);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(800,600);
            this.MinimumSize = new System.Drawing.Size(800,600);
            this.Name = "FormMain";
            this.Text = "Image Comparer";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private Label label1;
        public TextBox textBox1;
        public Button buttonPath;
        public Button buttonCompare;
        private Label label2;
        public CheckedListBox checkedListBoxFiles;
        private Label label3;
        public CheckedListBox checkedListBoxSimilarFiles;
        public Button buttonDelete;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel toolStripStatusLabel3;
        private FolderBrowserDialog folderBrowserDialog1;
        public CheckBox checkBox1;
        private bool waitCursor = true;
        private BackgroundWorker backgroundWorker1;
        private GroupBox groupBox1;
        private Comparer comparer;
        private RadioButton radioButtonBytes;
        private RadioButton radioButtonPixels;
        private Button buttonSusspendResume;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItemSelect;
        private ToolStripMenuItem toolStripMenuItemUnselect;
        private String selectedList = String.Empty;
    }
}
