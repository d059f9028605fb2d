using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVia.Printing.Management
{
    partial class ServiceForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnRemove_WR_PrinterProcess;
        private System.Windows.Forms.ListBox lb_List_PrintProc;
        private System.Windows.Forms.Label l_List_PrintProc;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Button btnAdd_WR_PrinterProcess;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_List_PrintProc = new System.Windows.Forms.ListBox();
            this.l_List_PrintProc = new System.Windows.Forms.Label();
            this.btnRemove_WR_PrinterProcess = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.btnAdd_WR_PrinterProcess = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_List_PrintProc
            // 
            this.lb_List_PrintProc.FormattingEnabled = true;
            this.lb_List_PrintProc.HorizontalScrollbar = true;
            this.lb_List_PrintProc.Location = new System.Drawing.Point(12, 27);
            this.lb_List_PrintProc.Name = "lb_List_PrintProc";
            this.lb_List_PrintProc.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lb_List_PrintProc.Size = new System.Drawing.Size(218, 147);
            this.lb_List_PrintProc.TabIndex = 1;
            // 
            // l_List_PrintProc
            // 
            this.l_List_PrintProc.AutoSize = true;
            this.l_List_PrintProc.Location = new System.Drawing.Point(12, 9);
            this.l_List_PrintProc.Name = "l_List_PrintProc";
            this.l_List_PrintProc.Size = new System.Drawing.Size(113, 13);
            this.l_List_PrintProc.TabIndex = 2;
            this.l_List_PrintProc.Text = "Обработчики печати:";
            // 
            // btnRemove_WR_PrinterProcess
            // 
            this.btnRemove_WR_PrinterProcess.Location = new System.Drawing.Point(15, 89);
            this.btnRemove_WR_PrinterProcess.Name = "btnRemove_WR_PrinterProcess";
            this.btnRemove_WR_PrinterProcess.Size = new System.Drawing.Size(120, 25);
            this.btnRemove_WR_PrinterProcess.TabIndex = 3;
            this.btnRemove_WR_PrinterProcess.Text = "Удалить";
            this.btnRemove_WR_PrinterProcess.UseVisualStyleBackColor = true;
            this.btnRemove_WR_PrinterProcess.Click += new System.EventHandler(this.btnRemove_WR_PrinterProcess_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 189);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(420, 22);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "statusStrip1";
            // 
            // btnAdd_WR_PrinterProcess
            // 
            this.btnAdd_WR_PrinterProcess.Location = new System.Drawing.Point(15, 43);
            this.btnAdd_WR_PrinterProcess.Name = "btnAdd_WR_PrinterProcess";
            this.btnAdd_WR_PrinterProcess.Size = new System.Drawing.Size(120, 25);
            this.btnAdd_WR_PrinterProcess.TabIndex = 5;
            this.btnAdd_WR_PrinterProcess.Text = "Добавить";
            this.btnAdd_WR_PrinterProcess.UseVisualStyleBackColor = true;
            this.btnAdd_WR_PrinterProcess.Click += new System.EventHandler(this.btnAdd_WR_PrinterProcess_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAdd_WR_PrinterProcess);
            this.groupBox1.Controls.Add(this.btnRemove_WR_PrinterProcess);
            this.groupBox1.Location = new System.Drawing.Point(256, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 135);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Обработчик для Jallaza";
            // 
            // ServiceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 211);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.l_List_PrintProc);
            this.Controls.Add(this.lb_List_PrintProc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "ServiceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сервис";
            this.Load += new System.EventHandler(this.ServiceForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Код, автоматически созданный конструктором форм Windows

    }

}
