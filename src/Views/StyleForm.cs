/*
 * Provides a fixed dialog for editing a note's style: font, one of six color schemes, and opacity.
 * The constructor seeds it from a font, a scheme index and an opacity. Each user change is
 * reported at once through the optional StyleHandler. Note and text colors live in the shared
 * ColorSchemeService arrays, which the color buttons edit in place. UpdateButtons then redraws
 * every swatch, the font caption and the selected radio button. Controls map to schemes through
 * Tag strings "1" to "6", which the handlers turn into indices 0 to 5.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GooeyNotes.Services;

namespace GooeyNotes.Views
{
    public class StyleForm : Form
    {
        private System.Windows.Forms.TrackBar opacityTrackBar;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button fontButton;
        private System.Windows.Forms.Label noteColorLabel;
        private System.Windows.Forms.Label opacityLabel;
        private System.Windows.Forms.Button noteColorButton1;
        private System.Windows.Forms.Button textColorButton1;
        private Font _font;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton1;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton2;
        private System.Windows.Forms.Button textColorButton2;
        private System.Windows.Forms.Button noteColorButton2;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton3;
        private System.Windows.Forms.Button textColorButton3;
        private System.Windows.Forms.Button noteColorButton3;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton4;
        private System.Windows.Forms.Button textColorButton4;
        private System.Windows.Forms.Button noteColorButton4;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton5;
        private System.Windows.Forms.Button textColorButton5;
        private System.Windows.Forms.Button noteColorButton5;
        private System.Windows.Forms.RadioButton colorSchemeRadioButton6;
        private System.Windows.Forms.Button textColorButton6;
        private System.Windows.Forms.Button noteColorButton6;
        private System.Windows.Forms.Label textColorLabel;
        /// <summary>
        /// Zero-based index of the active scheme, 0 to 5; any other value leaves every radio button
        /// unchecked in UpdateButtons.
        /// </summary>
        private int _nColorScheme;

        /// <summary>
        /// While null, the handlers skip every notification, but color edits still reach
        /// ColorSchemeService.
        /// </summary>
        public INoteStyleHandler StyleHandler { get; set; }

        public StyleForm(Font font, int nColorScheme, double opacity)
        {
            InitializeComponent();

            _font = font;
            _nColorScheme = nColorScheme;

            // Must follow the field assignments, since it reads _font and _nColorScheme.
            UpdateButtons();

            // Maps opacity onto the track bar's 10 to 100 range, truncating, so 0.75 becomes 75
            // and 0.333 becomes 33; opacity below 0.1 or above 1.0 gives a value the track bar
            // rejects with an exception.
            opacityTrackBar.Value = (int)(opacity * 100);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void UpdateButtons()
        {
            // Show font in button
            this.fontButton.Font = _font;
            this.fontButton.Text = "Font - " + _font.Name;

            noteColorButton1.BackColor = ColorSchemeService.NoteColors[0];
            textColorButton1.BackColor =  ColorSchemeService.TextColors[0];

            noteColorButton2.BackColor = ColorSchemeService.NoteColors[1];
            textColorButton2.BackColor = ColorSchemeService.TextColors[1];

            noteColorButton3.BackColor = ColorSchemeService.NoteColors[2];
            textColorButton3.BackColor = ColorSchemeService.TextColors[2];

            noteColorButton4.BackColor = ColorSchemeService.NoteColors[3];
            textColorButton4.BackColor = ColorSchemeService.TextColors[3];

            noteColorButton5.BackColor = ColorSchemeService.NoteColors[4];
            textColorButton5.BackColor = ColorSchemeService.TextColors[4];

            noteColorButton6.BackColor = ColorSchemeService.NoteColors[5];
            textColorButton6.BackColor = ColorSchemeService.TextColors[5];

            // Changing Checked raises CheckedChanged, so clearing the selected button and checking
            // the new one both run colorSchemeRadioButton_CheckedChanged.
            colorSchemeRadioButton1.Checked = false;
            colorSchemeRadioButton2.Checked = false;
            colorSchemeRadioButton3.Checked = false;
            colorSchemeRadioButton4.Checked = false;
            colorSchemeRadioButton5.Checked = false;
            colorSchemeRadioButton6.Checked = false;
            switch (_nColorScheme)
            {
                case 0: colorSchemeRadioButton1.Checked = true; break;
                case 1: colorSchemeRadioButton2.Checked = true; break;
                case 2: colorSchemeRadioButton3.Checked = true; break;
                case 3: colorSchemeRadioButton4.Checked = true; break;
                case 4: colorSchemeRadioButton5.Checked = true; break;
                case 5: colorSchemeRadioButton6.Checked = true; break;
            }
        }

        private void InitializeComponent()
        {
            this.opacityTrackBar = new System.Windows.Forms.TrackBar();
            this.fontButton = new System.Windows.Forms.Button();
            this.noteColorLabel = new System.Windows.Forms.Label();
            this.opacityLabel = new System.Windows.Forms.Label();
            this.noteColorButton1 = new System.Windows.Forms.Button();
            this.textColorButton1 = new System.Windows.Forms.Button();
            this.colorSchemeRadioButton1 = new System.Windows.Forms.RadioButton();
            this.colorSchemeRadioButton2 = new System.Windows.Forms.RadioButton();
            this.textColorButton2 = new System.Windows.Forms.Button();
            this.noteColorButton2 = new System.Windows.Forms.Button();
            this.colorSchemeRadioButton3 = new System.Windows.Forms.RadioButton();
            this.textColorButton3 = new System.Windows.Forms.Button();
            this.noteColorButton3 = new System.Windows.Forms.Button();
            this.colorSchemeRadioButton4 = new System.Windows.Forms.RadioButton();
            this.textColorButton4 = new System.Windows.Forms.Button();
            this.noteColorButton4 = new System.Windows.Forms.Button();
            this.colorSchemeRadioButton5 = new System.Windows.Forms.RadioButton();
            this.textColorButton5 = new System.Windows.Forms.Button();
            this.noteColorButton5 = new System.Windows.Forms.Button();
            this.colorSchemeRadioButton6 = new System.Windows.Forms.RadioButton();
            this.textColorButton6 = new System.Windows.Forms.Button();
            this.noteColorButton6 = new System.Windows.Forms.Button();
            this.textColorLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.opacityTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // opacityTrackBar
            // 
            this.opacityTrackBar.Location = new System.Drawing.Point(8, 228);
            this.opacityTrackBar.Maximum = 100;
            this.opacityTrackBar.Minimum = 10;
            this.opacityTrackBar.Name = "opacityTrackBar";
            this.opacityTrackBar.Size = new System.Drawing.Size(350, 45);
            this.opacityTrackBar.TabIndex = 0;
            this.opacityTrackBar.TickFrequency = 10;
            this.opacityTrackBar.Value = 100;
            this.opacityTrackBar.ValueChanged += new System.EventHandler(this.opacityTrackBar_ValueChanged);
            // 
            // fontButton
            // 
            this.fontButton.Location = new System.Drawing.Point(8, 8);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(350, 42);
            this.fontButton.TabIndex = 1;
            this.fontButton.Text = "Font";
            this.fontButton.UseVisualStyleBackColor = true;
            this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
            // 
            // noteColorLabel
            // 
            this.noteColorLabel.AutoSize = true;
            this.noteColorLabel.Location = new System.Drawing.Point(12, 104);
            this.noteColorLabel.Name = "noteColorLabel";
            this.noteColorLabel.Size = new System.Drawing.Size(60, 13);
            this.noteColorLabel.TabIndex = 3;
            this.noteColorLabel.Text = "Note Color:";
            // 
            // opacityLabel
            // 
            this.opacityLabel.AutoSize = true;
            this.opacityLabel.Location = new System.Drawing.Point(8, 212);
            this.opacityLabel.Name = "opacityLabel";
            this.opacityLabel.Size = new System.Drawing.Size(43, 13);
            this.opacityLabel.TabIndex = 3;
            this.opacityLabel.Text = "Opacity";
            // 
            // noteColorButton1
            // 
            this.noteColorButton1.Location = new System.Drawing.Point(78, 97);
            this.noteColorButton1.Name = "noteColorButton1";
            this.noteColorButton1.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton1.TabIndex = 4;
            this.noteColorButton1.Tag = "1";
            this.noteColorButton1.UseVisualStyleBackColor = true;
            this.noteColorButton1.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // textColorButton1
            // 
            this.textColorButton1.Location = new System.Drawing.Point(78, 128);
            this.textColorButton1.Name = "textColorButton1";
            this.textColorButton1.Size = new System.Drawing.Size(41, 27);
            this.textColorButton1.TabIndex = 5;
            this.textColorButton1.Tag = "1";
            this.textColorButton1.UseVisualStyleBackColor = true;
            this.textColorButton1.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // colorSchemeRadioButton1
            // 
            this.colorSchemeRadioButton1.AutoSize = true;
            this.colorSchemeRadioButton1.Location = new System.Drawing.Point(90, 162);
            this.colorSchemeRadioButton1.Name = "colorSchemeRadioButton1";
            this.colorSchemeRadioButton1.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton1.TabIndex = 6;
            this.colorSchemeRadioButton1.TabStop = true;
            this.colorSchemeRadioButton1.Tag = "1";
            this.colorSchemeRadioButton1.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton1.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // colorSchemeRadioButton2
            // 
            this.colorSchemeRadioButton2.AutoSize = true;
            this.colorSchemeRadioButton2.Location = new System.Drawing.Point(137, 162);
            this.colorSchemeRadioButton2.Name = "colorSchemeRadioButton2";
            this.colorSchemeRadioButton2.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton2.TabIndex = 9;
            this.colorSchemeRadioButton2.TabStop = true;
            this.colorSchemeRadioButton2.Tag = "2";
            this.colorSchemeRadioButton2.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton2.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // textColorButton2
            // 
            this.textColorButton2.Location = new System.Drawing.Point(125, 128);
            this.textColorButton2.Name = "textColorButton2";
            this.textColorButton2.Size = new System.Drawing.Size(41, 27);
            this.textColorButton2.TabIndex = 8;
            this.textColorButton2.Tag = "2";
            this.textColorButton2.UseVisualStyleBackColor = true;
            this.textColorButton2.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // noteColorButton2
            // 
            this.noteColorButton2.Location = new System.Drawing.Point(125, 97);
            this.noteColorButton2.Name = "noteColorButton2";
            this.noteColorButton2.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton2.TabIndex = 7;
            this.noteColorButton2.Tag = "2";
            this.noteColorButton2.UseVisualStyleBackColor = true;
            this.noteColorButton2.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // colorSchemeRadioButton3
            // 
            this.colorSchemeRadioButton3.AutoSize = true;
            this.colorSchemeRadioButton3.Location = new System.Drawing.Point(184, 162);
            this.colorSchemeRadioButton3.Name = "colorSchemeRadioButton3";
            this.colorSchemeRadioButton3.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton3.TabIndex = 12;
            this.colorSchemeRadioButton3.TabStop = true;
            this.colorSchemeRadioButton3.Tag = "3";
            this.colorSchemeRadioButton3.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton3.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // textColorButton3
            // 
            this.textColorButton3.Location = new System.Drawing.Point(172, 128);
            this.textColorButton3.Name = "textColorButton3";
            this.textColorButton3.Size = new System.Drawing.Size(41, 27);
            this.textColorButton3.TabIndex = 11;
            this.textColorButton3.Tag = "3";
            this.textColorButton3.UseVisualStyleBackColor = true;
            this.textColorButton3.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // noteColorButton3
            // 
            this.noteColorButton3.Location = new System.Drawing.Point(172, 97);
            this.noteColorButton3.Name = "noteColorButton3";
            this.noteColorButton3.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton3.TabIndex = 10;
            this.noteColorButton3.Tag = "3";
            this.noteColorButton3.UseVisualStyleBackColor = true;
            this.noteColorButton3.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // colorSchemeRadioButton4
            // 
            this.colorSchemeRadioButton4.AutoSize = true;
            this.colorSchemeRadioButton4.Location = new System.Drawing.Point(231, 162);
            this.colorSchemeRadioButton4.Name = "colorSchemeRadioButton4";
            this.colorSchemeRadioButton4.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton4.TabIndex = 15;
            this.colorSchemeRadioButton4.TabStop = true;
            this.colorSchemeRadioButton4.Tag = "4";
            this.colorSchemeRadioButton4.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton4.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // textColorButton4
            // 
            this.textColorButton4.Location = new System.Drawing.Point(219, 128);
            this.textColorButton4.Name = "textColorButton4";
            this.textColorButton4.Size = new System.Drawing.Size(41, 27);
            this.textColorButton4.TabIndex = 14;
            this.textColorButton4.Tag = "4";
            this.textColorButton4.UseVisualStyleBackColor = true;
            this.textColorButton4.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // noteColorButton4
            // 
            this.noteColorButton4.Location = new System.Drawing.Point(219, 97);
            this.noteColorButton4.Name = "noteColorButton4";
            this.noteColorButton4.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton4.TabIndex = 13;
            this.noteColorButton4.Tag = "4";
            this.noteColorButton4.UseVisualStyleBackColor = true;
            this.noteColorButton4.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // colorSchemeRadioButton5
            // 
            this.colorSchemeRadioButton5.AutoSize = true;
            this.colorSchemeRadioButton5.Location = new System.Drawing.Point(278, 162);
            this.colorSchemeRadioButton5.Name = "colorSchemeRadioButton5";
            this.colorSchemeRadioButton5.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton5.TabIndex = 18;
            this.colorSchemeRadioButton5.TabStop = true;
            this.colorSchemeRadioButton5.Tag = "5";
            this.colorSchemeRadioButton5.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton5.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // textColorButton5
            // 
            this.textColorButton5.Location = new System.Drawing.Point(266, 128);
            this.textColorButton5.Name = "textColorButton5";
            this.textColorButton5.Size = new System.Drawing.Size(41, 27);
            this.textColorButton5.TabIndex = 17;
            this.textColorButton5.Tag = "5";
            this.textColorButton5.UseVisualStyleBackColor = true;
            this.textColorButton5.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // noteColorButton5
            // 
            this.noteColorButton5.Location = new System.Drawing.Point(266, 97);
            this.noteColorButton5.Name = "noteColorButton5";
            this.noteColorButton5.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton5.TabIndex = 16;
            this.noteColorButton5.Tag = "5";
            this.noteColorButton5.UseVisualStyleBackColor = true;
            this.noteColorButton5.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // colorSchemeRadioButton6
            // 
            this.colorSchemeRadioButton6.AutoSize = true;
            this.colorSchemeRadioButton6.Location = new System.Drawing.Point(325, 162);
            this.colorSchemeRadioButton6.Name = "colorSchemeRadioButton6";
            this.colorSchemeRadioButton6.Size = new System.Drawing.Size(14, 13);
            this.colorSchemeRadioButton6.TabIndex = 21;
            this.colorSchemeRadioButton6.TabStop = true;
            this.colorSchemeRadioButton6.Tag = "6";
            this.colorSchemeRadioButton6.UseVisualStyleBackColor = true;
            this.colorSchemeRadioButton6.CheckedChanged += new System.EventHandler(this.colorSchemeRadioButton_CheckedChanged);
            // 
            // textColorButton6
            // 
            this.textColorButton6.Location = new System.Drawing.Point(313, 128);
            this.textColorButton6.Name = "textColorButton6";
            this.textColorButton6.Size = new System.Drawing.Size(41, 27);
            this.textColorButton6.TabIndex = 20;
            this.textColorButton6.Tag = "6";
            this.textColorButton6.UseVisualStyleBackColor = true;
            this.textColorButton6.Click += new System.EventHandler(this.textColorButton_Click);
            // 
            // noteColorButton6
            // 
            this.noteColorButton6.Location = new System.Drawing.Point(313, 97);
            this.noteColorButton6.Name = "noteColorButton6";
            this.noteColorButton6.Size = new System.Drawing.Size(41, 27);
            this.noteColorButton6.TabIndex = 19;
            this.noteColorButton6.Tag = "6";
            this.noteColorButton6.UseVisualStyleBackColor = true;
            this.noteColorButton6.Click += new System.EventHandler(this.noteColorButton_Click);
            // 
            // textColorLabel
            // 
            this.textColorLabel.AutoSize = true;
            this.textColorLabel.Location = new System.Drawing.Point(12, 135);
            this.textColorLabel.Name = "textColorLabel";
            this.textColorLabel.Size = new System.Drawing.Size(58, 13);
            this.textColorLabel.TabIndex = 22;
            this.textColorLabel.Text = "Text Color:";
            // 
            // StyleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(370, 270);
            this.Controls.Add(this.textColorLabel);
            this.Controls.Add(this.colorSchemeRadioButton6);
            this.Controls.Add(this.textColorButton6);
            this.Controls.Add(this.noteColorButton6);
            this.Controls.Add(this.colorSchemeRadioButton5);
            this.Controls.Add(this.textColorButton5);
            this.Controls.Add(this.noteColorButton5);
            this.Controls.Add(this.colorSchemeRadioButton4);
            this.Controls.Add(this.textColorButton4);
            this.Controls.Add(this.noteColorButton4);
            this.Controls.Add(this.colorSchemeRadioButton3);
            this.Controls.Add(this.textColorButton3);
            this.Controls.Add(this.noteColorButton3);
            this.Controls.Add(this.colorSchemeRadioButton2);
            this.Controls.Add(this.textColorButton2);
            this.Controls.Add(this.noteColorButton2);
            this.Controls.Add(this.colorSchemeRadioButton1);
            this.Controls.Add(this.textColorButton1);
            this.Controls.Add(this.noteColorButton1);
            this.Controls.Add(this.opacityLabel);
            this.Controls.Add(this.noteColorLabel);
            this.Controls.Add(this.fontButton);
            this.Controls.Add(this.opacityTrackBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleFormNew";
            this.Text = "Style";
            ((System.ComponentModel.ISupportInitialize)(this.opacityTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void opacityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // Converts the track bar value back to a fraction, for example 45 to 0.45.
            StyleHandler?.OnOpacityChanged(opacityTrackBar.Value / 100.0);
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog with the current font; on cancel nothing changes.
            dlg.Font = _font;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _font = dlg.Font;
                StyleHandler?.OnFontChanged(_font);
                UpdateButtons();
            }
        }

        private void noteColorButton_Click(object sender, EventArgs e)
        {
            // Tag "3" parses to 3 and becomes index 2; a missing or non-numeric Tag parses to 0
            // and becomes -1, which is out of range for the lookup below.
            int.TryParse(((Control)sender).Tag as string, out var iScheme);
            iScheme--;
            ColorDialog dlg = new ColorDialog();
            dlg.Color = ColorSchemeService.NoteColors[iScheme];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Writes into the shared scheme table, so the new color is visible to all code
                // reading ColorSchemeService.
                ColorSchemeService.NoteColors[iScheme] = dlg.Color;
                UpdateButtons();
                // The handler is told only when the edited scheme is the active one; other edits
                // just update the swatches.
                if (iScheme == _nColorScheme)
                {
                    StyleHandler?.OnColorSchemeChanged(iScheme);
                }
            }
        }

        private void textColorButton_Click(object sender, EventArgs e)
        {
            int.TryParse(((Control)sender).Tag as string, out var iScheme);
            iScheme--;
            ColorDialog dlg = new ColorDialog();
            dlg.Color = ColorSchemeService.TextColors[iScheme];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Same flow as noteColorButton_Click, applied to the text color table.
                ColorSchemeService.TextColors[iScheme] = dlg.Color;
                UpdateButtons();
                if (iScheme == _nColorScheme)
                {
                    StyleHandler?.OnColorSchemeChanged(iScheme);
                }
            }
        }

        /// <summary>
        /// Runs for the button being unchecked as well as the one being checked, including changes
        /// made by UpdateButtons. Each call stores that button's index and notifies the handler.
        /// </summary>
        private void colorSchemeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            int.TryParse(((Control)sender).Tag as string, out var iScheme);
            iScheme--;
            _nColorScheme = iScheme;

            // Apply the selected color scheme
            StyleHandler?.OnColorSchemeChanged(iScheme);
        }
    }
}
