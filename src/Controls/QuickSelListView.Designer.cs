namespace Garveren.Fenvazo.Controls
{
    partial class QuickSelListView
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuickSelListView
            // 
            this.Enter += new System.EventHandler(this.QuickSelListView_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.QuickSelListView_MouseDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuickSelListView_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
