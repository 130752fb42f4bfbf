using System;
using System.Windows.Forms;

using LORREVEX.Framework.Controls;
using LORREVEX.Framework;

namespace LORREVEX.Forms
{
    partial class Calibration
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
            this.lorrevexUregTextBox = new LORREVEX.Framework.Controls.LORREVEXTextBox();
            this.lorrevexIregTextBox = new LORREVEX.Framework.Controls.LORREVEXTextBox();
            this.lorrevexStartOutputCalButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lorrevexContinueOutputCalButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.lorrevexListBox = new LORREVEX.Framework.Controls.LORREVEXListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lorrevexImonTextBox = new LORREVEX.Framework.Controls.LORREVEXTextBox();
            this.lorrevexUmonTextBox = new LORREVEX.Framework.Controls.LORREVEXTextBox();
            this.lorrevexContinueInputCalButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.lorrevexStartInputCalButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.onOffpictureBoxOutCal = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.onOffPictureBoxInCal = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onOffpictureBoxOutCal)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onOffPictureBoxInCal)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lorrevexUregTextBox
            // 
            this.lorrevexUregTextBox.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexUregTextBox.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexUregTextBox.Location = new System.Drawing.Point(51, 49);
            this.lorrevexUregTextBox.Name = "lorrevexUregTextBox";
            this.lorrevexUregTextBox.Size = new System.Drawing.Size(50, 20);
            this.lorrevexUregTextBox.TabIndex = 1;
            this.lorrevexUregTextBox.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexUregTextBox.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            // 
            // lorrevexIregTextBox
            // 
            this.lorrevexIregTextBox.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexIregTextBox.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexIregTextBox.Location = new System.Drawing.Point(51, 76);
            this.lorrevexIregTextBox.Name = "lorrevexIregTextBox";
            this.lorrevexIregTextBox.Size = new System.Drawing.Size(50, 20);
            this.lorrevexIregTextBox.TabIndex = 2;
            this.lorrevexIregTextBox.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexIregTextBox.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            // 
            // lorrevexStartOutputCalButton
            // 
            this.lorrevexStartOutputCalButton.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexStartOutputCalButton.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexStartOutputCalButton.Location = new System.Drawing.Point(6, 20);
            this.lorrevexStartOutputCalButton.Name = "lorrevexStartOutputCalButton";
            this.lorrevexStartOutputCalButton.Size = new System.Drawing.Size(120, 23);
            this.lorrevexStartOutputCalButton.TabIndex = 0;
            this.lorrevexStartOutputCalButton.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexStartOutputCalButton.Text = "Start";
            this.lorrevexStartOutputCalButton.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexStartOutputCalButton.UseVisualStyleBackColor = true;
            this.lorrevexStartOutputCalButton.Click += new System.EventHandler(this.lorrevexStartOutputCalButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(104, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "V";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(104, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "V";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Ireg";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 52);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Ureg";
            // 
            // lorrevexContinueOutputCalButton
            // 
            this.lorrevexContinueOutputCalButton.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexContinueOutputCalButton.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexContinueOutputCalButton.Location = new System.Drawing.Point(6, 102);
            this.lorrevexContinueOutputCalButton.Name = "lorrevexContinueOutputCalButton";
            this.lorrevexContinueOutputCalButton.Size = new System.Drawing.Size(120, 23);
            this.lorrevexContinueOutputCalButton.TabIndex = 3;
            this.lorrevexContinueOutputCalButton.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexContinueOutputCalButton.Text = "Weiter";
            this.lorrevexContinueOutputCalButton.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexContinueOutputCalButton.UseVisualStyleBackColor = true;
            this.lorrevexContinueOutputCalButton.Click += new System.EventHandler(this.lorrevexContinueOutputCalButton_Click);
            // 
            // lorrevexListBox
            // 
            this.lorrevexListBox.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexListBox.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lorrevexListBox.BackColor = System.Drawing.SystemColors.Info;
            this.lorrevexListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lorrevexListBox.FormattingEnabled = true;
            this.lorrevexListBox.Location = new System.Drawing.Point(8, 19);
            this.lorrevexListBox.Name = "lorrevexListBox";
            this.lorrevexListBox.Size = new System.Drawing.Size(265, 301);
            this.lorrevexListBox.TabIndex = 11;
            this.lorrevexListBox.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexListBox.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Imon";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Umon";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(104, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "V";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(104, 52);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "V";
            // 
            // lorrevexImonTextBox
            // 
            this.lorrevexImonTextBox.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexImonTextBox.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexImonTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.lorrevexImonTextBox.Location = new System.Drawing.Point(51, 76);
            this.lorrevexImonTextBox.Name = "lorrevexImonTextBox";
            this.lorrevexImonTextBox.Size = new System.Drawing.Size(50, 20);
            this.lorrevexImonTextBox.TabIndex = 6;
            this.lorrevexImonTextBox.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexImonTextBox.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            // 
            // lorrevexUmonTextBox
            // 
            this.lorrevexUmonTextBox.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexUmonTextBox.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexUmonTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.lorrevexUmonTextBox.Location = new System.Drawing.Point(51, 49);
            this.lorrevexUmonTextBox.Name = "lorrevexUmonTextBox";
            this.lorrevexUmonTextBox.Size = new System.Drawing.Size(50, 20);
            this.lorrevexUmonTextBox.TabIndex = 5;
            this.lorrevexUmonTextBox.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexUmonTextBox.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            // 
            // lorrevexContinueInputCalButton
            // 
            this.lorrevexContinueInputCalButton.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexContinueInputCalButton.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexContinueInputCalButton.Location = new System.Drawing.Point(6, 102);
            this.lorrevexContinueInputCalButton.Name = "lorrevexContinueInputCalButton";
            this.lorrevexContinueInputCalButton.Size = new System.Drawing.Size(120, 23);
            this.lorrevexContinueInputCalButton.TabIndex = 7;
            this.lorrevexContinueInputCalButton.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexContinueInputCalButton.Text = "Weiter";
            this.lorrevexContinueInputCalButton.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexContinueInputCalButton.UseVisualStyleBackColor = true;
            this.lorrevexContinueInputCalButton.Click += new System.EventHandler(this.lorrevexContinueInputCalButton_Click);
            // 
            // lorrevexStartInputCalButton
            // 
            this.lorrevexStartInputCalButton.AllowedTestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexStartInputCalButton.AllowedUserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexStartInputCalButton.Location = new System.Drawing.Point(6, 20);
            this.lorrevexStartInputCalButton.Name = "lorrevexStartInputCalButton";
            this.lorrevexStartInputCalButton.Size = new System.Drawing.Size(120, 23);
            this.lorrevexStartInputCalButton.TabIndex = 4;
            this.lorrevexStartInputCalButton.TestMode = ((LORREVEX.Framework.Options.TestMode)((LORREVEX.Framework.Options.TestMode.DebugSystemState | LORREVEX.Framework.Options.TestMode.Production)));
            this.lorrevexStartInputCalButton.Text = "Start";
            this.lorrevexStartInputCalButton.UserLevel = ((LORREVEX.Framework.Options.UserLevel)(((((LORREVEX.Framework.Options.UserLevel.ServiceAdmin | LORREVEX.Framework.Options.UserLevel.Service) 
            | LORREVEX.Framework.Options.UserLevel.DevelopmentAdmin) 
            | LORREVEX.Framework.Options.UserLevel.Development) 
            | LORREVEX.Framework.Options.UserLevel.User)));
            this.lorrevexStartInputCalButton.UseVisualStyleBackColor = true;
            this.lorrevexStartInputCalButton.Click += new System.EventHandler(this.lorrevexStartInputCalButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.onOffpictureBoxOutCal);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lorrevexContinueOutputCalButton);
            this.groupBox1.Controls.Add(this.lorrevexUregTextBox);
            this.groupBox1.Controls.Add(this.lorrevexIregTextBox);
            this.groupBox1.Controls.Add(this.lorrevexStartOutputCalButton);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(132, 169);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ausgang kalibrieren";
            // 
            // onOffpictureBoxOutCal
            // 
            this.onOffpictureBoxOutCal.BackColor = System.Drawing.Color.Transparent;
            this.onOffpictureBoxOutCal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.onOffpictureBoxOutCal.Image = global::LORREVEX.Properties.Resources.green_off_16;
            this.onOffpictureBoxOutCal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.onOffpictureBoxOutCal.Location = new System.Drawing.Point(20, 138);
            this.onOffpictureBoxOutCal.Name = "onOffpictureBoxOutCal";
            this.onOffpictureBoxOutCal.Size = new System.Drawing.Size(16, 16);
            this.onOffpictureBoxOutCal.TabIndex = 13;
            this.onOffpictureBoxOutCal.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(48, 133);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(67, 26);
            this.label9.TabIndex = 12;
            this.label9.Text = "Kalibration\r\ndurchgeführt";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.onOffPictureBoxInCal);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.lorrevexContinueInputCalButton);
            this.groupBox2.Controls.Add(this.lorrevexUmonTextBox);
            this.groupBox2.Controls.Add(this.lorrevexStartInputCalButton);
            this.groupBox2.Controls.Add(this.lorrevexImonTextBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(155, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(132, 169);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Eingang kalibrieren";
            // 
            // onOffPictureBoxInCal
            // 
            this.onOffPictureBoxInCal.BackColor = System.Drawing.Color.Transparent;
            this.onOffPictureBoxInCal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.onOffPictureBoxInCal.Image = global::LORREVEX.Properties.Resources.green_off_16;
            this.onOffPictureBoxInCal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.onOffPictureBoxInCal.Location = new System.Drawing.Point(20, 138);
            this.onOffPictureBoxInCal.Name = "onOffPictureBoxInCal";
            this.onOffPictureBoxInCal.Size = new System.Drawing.Size(16, 16);
            this.onOffPictureBoxInCal.TabIndex = 14;
            this.onOffPictureBoxInCal.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(48, 133);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 26);
            this.label10.TabIndex = 14;
            this.label10.Text = "Kalibration\r\ndurchgeführt";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lorrevexListBox);
            this.groupBox3.Location = new System.Drawing.Point(12, 187);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 336);
            this.groupBox3.TabIndex = 25;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ablauf der Kalibration";
            // 
            // Calibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 535);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Name = "Calibration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onOffpictureBoxOutCal)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onOffPictureBoxInCal)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private

        
        #region Private Constant
       
        private const int stabCount = 5;
        private readonly double[] aimValue = new double[] {LowerVoltage, UpperVoltage};
        private const double UpperVoltage = 4.0;
        private const double LowerVoltage = 1.0;
        #endregion

        #region Private Variable
        private readonly PowerSupply powerSupplyControl; 
        private int measurementCount;
        private double[] uReg, iReg;
        private double[,] uMon, iMon;
        private double[] uMonStab, iMonStab;
        private Double gainIreg, offsetIreg;
        private Double offsetUreg, gainUreg;
        private Double gainUmon, offsetUmon;
        private Double gainImon, offsetImon;

        #endregion
        #endregion
        private LORREVEXTextBox lorrevexUregTextBox;
        private LORREVEXTextBox lorrevexIregTextBox;
        private LORREVEXButton lorrevexStartOutputCalButton;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private LORREVEXButton lorrevexContinueOutputCalButton;
        private LORREVEXListBox lorrevexListBox;
        private Label label1;
        private Label label6;
        private Label label7;
        private Label label8;
        private LORREVEXTextBox lorrevexImonTextBox;
        private LORREVEXTextBox lorrevexUmonTextBox;
        private LORREVEXButton lorrevexContinueInputCalButton;
        private LORREVEXButton lorrevexStartInputCalButton;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label9;
        private GroupBox groupBox3;
        private Label label10;
        private PictureBox onOffpictureBoxOutCal;
        private PictureBox onOffPictureBoxInCal;




    }
}
