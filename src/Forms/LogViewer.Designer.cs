namespace Garveren.Fenvazo.Forms
{
    partial class LogViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewer));
            this.panelQuery = new System.Windows.Forms.Panel();
            this.cmbPageLines = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.autoPageLinkCtrl = new Garveren.Fenvazo.Controls.AutoPageLinkCtrl();
            this.label2 = new System.Windows.Forms.Label();
            this.timeTo = new System.Windows.Forms.DateTimePicker();
            this.timeFrom = new System.Windows.Forms.DateTimePicker();
            this.chkTimeRange = new System.Windows.Forms.CheckBox();
            this.txtLogFile = new System.Windows.Forms.TextBox();
            this.btnFile = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.panelQuery.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelQuery
            // 
            this.panelQuery.Controls.Add(this.cmbPageLines);
            this.panelQuery.Controls.Add(this.label4);
            this.panelQuery.Controls.Add(this.autoPageLinkCtrl);
            this.panelQuery.Controls.Add(this.label2);
            this.panelQuery.Controls.Add(this.timeTo);
            this.panelQuery.Controls.Add(this.timeFrom);
            this.panelQuery.Controls.Add(this.chkTimeRange);
            this.panelQuery.Controls.Add(this.txtLogFile);
            this.panelQuery.Controls.Add(this.btnFile);
            this.panelQuery.Controls.Add(this.btnQuery);
            this.panelQuery.Controls.Add(this.cmbLevel);
            this.panelQuery.Controls.Add(this.label3);
            this.panelQuery.Controls.Add(this.label1);
            this.panelQuery.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelQuery.Location = new System.Drawing.Point(0, 0);
            this.panelQuery.Name = "panelQuery";
            this.panelQuery.Size = new System.Drawing.Size(953, 102);
            this.panelQuery.TabIndex = 0;
            // 
            // cmbPageLines
            // 
            this.cmbPageLines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPageLines.FormattingEnabled = true;
            this.cmbPageLines.Location = new System.Drawing.Point(105, 40);
            this.cmbPageLines.Name = "cmbPageLines";
            this.cmbPageLines.Size = new System.Drawing.Size(78, 23);
            this.cmbPageLines.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 15);
            this.label4.TabIndex = 10;
            this.label4.Text = "每页行数：";
            // 
            // autoPageLinkCtrl
            // 
            this.autoPageLinkCtrl.Location = new System.Drawing.Point(278, 73);
            this.autoPageLinkCtrl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.autoPageLinkCtrl.MaxLinesInOnePage = 100;
            this.autoPageLinkCtrl.MaxLinkPages = 19;
            this.autoPageLinkCtrl.Name = "autoPageLinkCtrl";
            this.autoPageLinkCtrl.Size = new System.Drawing.Size(571, 21);
            this.autoPageLinkCtrl.TabIndex = 7;
            this.autoPageLinkCtrl.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(496, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 15);
            this.label2.TabIndex = 9;
            this.label2.Text = "-";
            // 
            // timeTo
            // 
            this.timeTo.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.timeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeTo.Location = new System.Drawing.Point(520, 34);
            this.timeTo.Name = "timeTo";
            this.timeTo.Size = new System.Drawing.Size(201, 25);
            this.timeTo.TabIndex = 4;
            // 
            // timeFrom
            // 
            this.timeFrom.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.timeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeFrom.Location = new System.Drawing.Point(289, 34);
            this.timeFrom.Name = "timeFrom";
            this.timeFrom.Size = new System.Drawing.Size(201, 25);
            this.timeFrom.TabIndex = 3;
            // 
            // chkTimeRange
            // 
            this.chkTimeRange.AutoSize = true;
            this.chkTimeRange.Location = new System.Drawing.Point(190, 40);
            this.chkTimeRange.Name = "chkTimeRange";
            this.chkTimeRange.Size = new System.Drawing.Size(93, 19);
            this.chkTimeRange.TabIndex = 2;
            this.chkTimeRange.Text = "时间限制";
            this.chkTimeRange.UseVisualStyleBackColor = true;
            // 
            // txtLogFile
            // 
            this.txtLogFile.Location = new System.Drawing.Point(105, 6);
            this.txtLogFile.Name = "txtLogFile";
            this.txtLogFile.ReadOnly = true;
            this.txtLogFile.Size = new System.Drawing.Size(616, 25);
            this.txtLogFile.TabIndex = 0;
            this.txtLogFile.TabStop = false;
            // 
            // btnFile
            // 
            this.btnFile.Location = new System.Drawing.Point(727, 6);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(44, 23);
            this.btnFile.TabIndex = 1;
            this.btnFile.Text = "...";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(190, 70);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.TabIndex = 6;
            this.btnQuery.Text = "查  询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // cmbLevel
            // 
            this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel.FormattingEnabled = true;
            this.cmbLevel.Location = new System.Drawing.Point(105, 71);
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.Size = new System.Drawing.Size(78, 23);
            this.cmbLevel.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "日志文件：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "日志级别：";
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(0, 102);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(953, 446);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            // 
            // LogViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(953, 548);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.panelQuery);
            this.Font = new System.Drawing.Font("新宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LogViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日志查询工具";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LogViewer_Load);
            this.panelQuery.ResumeLayout(false);
            this.panelQuery.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelQuery;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbLevel;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtLogFile;
        private System.Windows.Forms.Button btnFile;
        private System.Windows.Forms.CheckBox chkTimeRange;
        private System.Windows.Forms.DateTimePicker timeFrom;
        private System.Windows.Forms.DateTimePicker timeTo;
        private System.Windows.Forms.Label label2;
        private Garveren.Fenvazo.Controls.AutoPageLinkCtrl autoPageLinkCtrl;
        private System.Windows.Forms.ComboBox cmbPageLines;
        private System.Windows.Forms.Label label4;
    }
}
