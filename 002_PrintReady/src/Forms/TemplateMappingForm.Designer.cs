using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrintReady.Forms
{
    partial class TemplateMappingForm 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateMappingForm));
            this.groupBoxTemplateSelection = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxDataSheet = new System.Windows.Forms.ComboBox();
            this.labelData = new System.Windows.Forms.Label();
            this.comboBoxTemplates = new System.Windows.Forms.ComboBox();
            this.labelChart = new System.Windows.Forms.Label();
            this.comboBoxChartSheet = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tableLayoutPanelMappings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxRequired = new System.Windows.Forms.GroupBox();
            this.labelValue = new System.Windows.Forms.Label();
            this.comboBoxYAxisData = new System.Windows.Forms.ComboBox();
            this.labelTime = new System.Windows.Forms.Label();
            this.comboBoxXAxisData = new System.Windows.Forms.ComboBox();
            this.labelSeriesGrouping = new System.Windows.Forms.Label();
            this.comboBoxSeriesGrouping = new System.Windows.Forms.ComboBox();
            this.groupBoxOptional = new System.Windows.Forms.GroupBox();
            this.checkBoxGrouping = new System.Windows.Forms.CheckBox();
            this.checkBoxMultipleDataSheets = new System.Windows.Forms.CheckBox();
            this.comboBoxChartGrouping = new System.Windows.Forms.ComboBox();
            this.groupBoxTemplateSelection.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tableLayoutPanelMappings.SuspendLayout();
            this.groupBoxRequired.SuspendLayout();
            this.groupBoxOptional.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTemplateSelection
            // 
            this.groupBoxTemplateSelection.Controls.Add(this.tableLayoutPanel);
            resources.ApplyResources(this.groupBoxTemplateSelection, "groupBoxTemplateSelection");
            this.groupBoxTemplateSelection.Name = "groupBoxTemplateSelection";
            this.groupBoxTemplateSelection.TabStop = false;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.comboBoxDataSheet, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelData, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxTemplates, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelChart, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxChartSheet, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonBrowse, 3, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // comboBoxDataSheet
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxDataSheet, 2);
            resources.ApplyResources(this.comboBoxDataSheet, "comboBoxDataSheet");
            this.comboBoxDataSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataSheet.FormattingEnabled = true;
            this.comboBoxDataSheet.Name = "comboBoxDataSheet";
            this.comboBoxDataSheet.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // labelData
            // 
            resources.ApplyResources(this.labelData, "labelData");
            this.tableLayoutPanel.SetColumnSpan(this.labelData, 2);
            this.labelData.Name = "labelData";
            // 
            // comboBoxTemplates
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxTemplates, 3);
            resources.ApplyResources(this.comboBoxTemplates, "comboBoxTemplates");
            this.comboBoxTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplates.FormattingEnabled = true;
            this.comboBoxTemplates.Name = "comboBoxTemplates";
            this.comboBoxTemplates.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemplates_SelectedIndexChanged);
            // 
            // labelChart
            // 
            resources.ApplyResources(this.labelChart, "labelChart");
            this.tableLayoutPanel.SetColumnSpan(this.labelChart, 2);
            this.labelChart.Name = "labelChart";
            // 
            // comboBoxChartSheet
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxChartSheet, 2);
            resources.ApplyResources(this.comboBoxChartSheet, "comboBoxChartSheet");
            this.comboBoxChartSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChartSheet.FormattingEnabled = true;
            this.comboBoxChartSheet.Name = "comboBoxChartSheet";
            this.comboBoxChartSheet.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            this.statusStrip.Stretch = false;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.toolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripProgressBar.Maximum = 1000;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // tableLayoutPanelMappings
            // 
            resources.ApplyResources(this.tableLayoutPanelMappings, "tableLayoutPanelMappings");
            this.tableLayoutPanelMappings.Controls.Add(this.groupBoxRequired, 0, 0);
            this.tableLayoutPanelMappings.Controls.Add(this.groupBoxOptional, 1, 0);
            this.tableLayoutPanelMappings.Name = "tableLayoutPanelMappings";
            // 
            // groupBoxRequired
            // 
            this.groupBoxRequired.Controls.Add(this.labelValue);
            this.groupBoxRequired.Controls.Add(this.comboBoxYAxisData);
            this.groupBoxRequired.Controls.Add(this.labelTime);
            this.groupBoxRequired.Controls.Add(this.comboBoxXAxisData);
            this.groupBoxRequired.Controls.Add(this.labelSeriesGrouping);
            this.groupBoxRequired.Controls.Add(this.comboBoxSeriesGrouping);
            resources.ApplyResources(this.groupBoxRequired, "groupBoxRequired");
            this.groupBoxRequired.Name = "groupBoxRequired";
            this.groupBoxRequired.TabStop = false;
            // 
            // labelValue
            // 
            resources.ApplyResources(this.labelValue, "labelValue");
            this.labelValue.Name = "labelValue";
            // 
            // comboBoxYAxisData
            // 
            resources.ApplyResources(this.comboBoxYAxisData, "comboBoxYAxisData");
            this.comboBoxYAxisData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYAxisData.FormattingEnabled = true;
            this.comboBoxYAxisData.Name = "comboBoxYAxisData";
            this.comboBoxYAxisData.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            // 
            // comboBoxXAxisData
            // 
            resources.ApplyResources(this.comboBoxXAxisData, "comboBoxXAxisData");
            this.comboBoxXAxisData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxXAxisData.FormattingEnabled = true;
            this.comboBoxXAxisData.Name = "comboBoxXAxisData";
            this.comboBoxXAxisData.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // labelSeriesGrouping
            // 
            resources.ApplyResources(this.labelSeriesGrouping, "labelSeriesGrouping");
            this.labelSeriesGrouping.Name = "labelSeriesGrouping";
            // 
            // comboBoxSeriesGrouping
            // 
            resources.ApplyResources(this.comboBoxSeriesGrouping, "comboBoxSeriesGrouping");
            this.comboBoxSeriesGrouping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeriesGrouping.FormattingEnabled = true;
            this.comboBoxSeriesGrouping.Name = "comboBoxSeriesGrouping";
            this.comboBoxSeriesGrouping.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // groupBoxOptional
            // 
            this.groupBoxOptional.Controls.Add(this.checkBoxGrouping);
            this.groupBoxOptional.Controls.Add(this.checkBoxMultipleDataSheets);
            this.groupBoxOptional.Controls.Add(this.comboBoxChartGrouping);
            resources.ApplyResources(this.groupBoxOptional, "groupBoxOptional");
            this.groupBoxOptional.Name = "groupBoxOptional";
            this.groupBoxOptional.TabStop = false;
            // 
            // checkBoxGrouping
            // 
            resources.ApplyResources(this.checkBoxGrouping, "checkBoxGrouping");
            this.checkBoxGrouping.Name = "checkBoxGrouping";
            this.checkBoxGrouping.UseVisualStyleBackColor = true;
            this.checkBoxGrouping.CheckedChanged += new System.EventHandler(this.checkBoxGrouping_CheckedChanged);
            // 
            // checkBoxMultipleDataSheets
            // 
            resources.ApplyResources(this.checkBoxMultipleDataSheets, "checkBoxMultipleDataSheets");
            this.checkBoxMultipleDataSheets.Name = "checkBoxMultipleDataSheets";
            this.checkBoxMultipleDataSheets.UseVisualStyleBackColor = true;
            // 
            // comboBoxChartGrouping
            // 
            resources.ApplyResources(this.comboBoxChartGrouping, "comboBoxChartGrouping");
            this.comboBoxChartGrouping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChartGrouping.FormattingEnabled = true;
            this.comboBoxChartGrouping.Name = "comboBoxChartGrouping";
            // 
            // TemplateMappingForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tableLayoutPanelMappings);
            this.Controls.Add(this.groupBoxTemplateSelection);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.Name = "TemplateMappingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Shown += new System.EventHandler(this.TemplateMappingForm_Shown);
            this.groupBoxTemplateSelection.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tableLayoutPanelMappings.ResumeLayout(false);
            this.groupBoxRequired.ResumeLayout(false);
            this.groupBoxRequired.PerformLayout();
            this.groupBoxOptional.ResumeLayout(false);
            this.groupBoxOptional.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private GroupBox groupBoxTemplateSelection;
        private Panel panelButtons;
        private Button buttonCancel;
        private Button buttonOK;
        private TableLayoutPanel tableLayoutPanelMappings;
        private GroupBox groupBoxRequired;
        private Label labelValue;
        private ComboBox comboBoxYAxisData;
        private Label labelTime;
        private ComboBox comboBoxXAxisData;
        private Label labelSeriesGrouping;
        private ComboBox comboBoxSeriesGrouping;
        private GroupBox groupBoxOptional;
        private CheckBox checkBoxMultipleDataSheets;
        private ComboBox comboBoxChartGrouping;
        private Button buttonBrowse;
        private Label labelData;
        private TableLayoutPanel tableLayoutPanel;
        private ComboBox comboBoxDataSheet;
        private ComboBox comboBoxChartSheet;
        private Label labelChart;
        private ComboBox comboBoxTemplates;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        private CheckBox checkBoxGrouping;
    }
}
