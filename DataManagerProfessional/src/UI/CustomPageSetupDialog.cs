/*
 * Lets the user edit print page settings (paper size, orientation, margins in inches, header and
 * footer text with alignment, and a logo image) and stores them in the application's
 * Settings.Default. On Load the labels are localized, the paper and image combos are filled, and
 * saved values are copied into the controls. Then the alignment combo is filled and selected. OK
 * validates the four margins, then writes every control back to the settings and saves them;
 * Cancel closes without writing anything. The logo path is kept in _logoPath, set at load time and
 * by Browse, and that field is what gets saved. Each combo must be filled before its SelectedIndex
 * is set from settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace DataManagerProfessional.UI
{
    public partial class CustomPageSetupDialog : Form
    {
        /// <summary>
        /// Held only for the PageSettings property; the dialog's own load and save go through
        /// application settings, not this object.
        /// </summary>
        PageSettings _pageSettings;
        /// <summary>
        /// Path of the logo image: read from ChartLogoPath, replaced when a file is picked with
        /// Browse, and written back on OK whatever the image combo shows.
        /// </summary>
        private string _logoPath;

        /// <summary>
        /// Plain pass-through to _pageSettings; no code in this class sets or reads it otherwise.
        /// </summary>
        public PageSettings PageSettings
        {
            get { return _pageSettings; }
            set { _pageSettings = value; }
        }

        /// <summary>
        /// Only builds the designer controls; localized text and saved values are filled in later
        /// by the Load handler.
        /// </summary>
        public CustomPageSetupDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. SetLabels replaces the designer text first. Each combo's items must
        /// exist before its SelectedIndex is assigned, because an index past the item count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void CustomPageSetupDialog_Load(object sender, EventArgs e)
        {
            SetLabels();
            PopulatePaperSizeCombo();

            // Both branches add the item, so it is added whenever the string is not null,
            // including when it is empty. A null string leaves it out and moves the following item
            // down to index 0.
            string sNone = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("none");
            if (!string.IsNullOrEmpty(sNone))
            { comboBoxImage.Items.Add(sNone); }
            else if (sNone != null)
            { comboBoxImage.Items.Add(sNone); } 

            string sFromFile = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("from_file");
            if (!string.IsNullOrEmpty(sFromFile))
            { comboBoxImage.Items.Add(sFromFile); }
            else if (sFromFile != null)
            { comboBoxImage.Items.Add(sFromFile); }   
           
            // The saved PrintImage index must be -1, 0 or 1 given the two items above. Any change
            // handler run here sees an empty path box, because LoadSavedValues has not filled it
            // yet.
            comboBoxImage.SelectedIndex = global::DataManagerProfessional.Properties.Settings.Default.PrintImage;
            
            // Runs before the alignment items are added; it does not touch comboBoxAlignment, so
            // this order is fine.
            LoadSavedValues();

            // The add order Left, Right, Center defines what the stored ChartHeaderFooterAlignment
            // index means (0, 1, 2); reordering these changes how existing saved values are read.
            string sLeft = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("left");
            if (!string.IsNullOrEmpty(sLeft))
            { comboBoxAlignment.Items.Add(sLeft); }
            else if (sLeft != null)
            { comboBoxAlignment.Items.Add(sLeft); }        

            string sRight = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("right");
            if (!string.IsNullOrEmpty(sRight))
            { comboBoxAlignment.Items.Add(sRight); }
            else if (sRight != null)
            { comboBoxAlignment.Items.Add(sRight); } 
 
            string sCenter = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("center");
            if (!string.IsNullOrEmpty(sCenter))
            { comboBoxAlignment.Items.Add(sCenter); }
            else if (sCenter != null)
            { comboBoxAlignment.Items.Add(sCenter); } 

            // The stored value must be -1, 0, 1 or 2 here, or the assignment throws.
            comboBoxAlignment.SelectedIndex = global::DataManagerProfessional.Properties.Settings.Default.ChartHeaderFooterAlignment;

        }

        /// <summary>
        /// Copies every saved setting except alignment into the controls, and loads the logo
        /// picture when an image is selected.
        /// </summary>
        private void LoadSavedValues()
        {
            // Shown with the current culture's ToString, which matches the culture float.TryParse
            // uses in ValidateInput, so the value round-trips.
            textBoxMarginLeft.Text = global::DataManagerProfessional.Properties.Settings.Default.LeftMargin.ToString();
            textBoxMarginRight.Text = global::DataManagerProfessional.Properties.Settings.Default.RightMargin.ToString();
            textBoxMarginTop.Text = global::DataManagerProfessional.Properties.Settings.Default.TopMargin.ToString();
            textBoxMarginBottom.Text = global::DataManagerProfessional.Properties.Settings.Default.BottomMargin.ToString();
            // Both buttons are set explicitly, so exactly one is checked regardless of the
            // designer state.
            radioButtonLandscape.Checked = global::DataManagerProfessional.Properties.Settings.Default.Landscape;
            radioButtonPortrait.Checked = !global::DataManagerProfessional.Properties.Settings.Default.Landscape;
            // PaperKind.ToString gives the enum name, such as "Letter". On a drop-down list this
            // selects the item with that name, which raises comboBoxPaperSize_SelectedIndexChanged
            // and updates the size label. If no item matches, nothing is selected and the label
            // keeps its designer text.
            comboBoxPaperSize.Text = global::DataManagerProfessional.Properties.Settings.Default.PaperSize.ToString();
            comboBoxImage.SelectedIndex = global::DataManagerProfessional.Properties.Settings.Default.PrintImage;

            // A null or empty saved header leaves the box with its designer text, which is empty.
            string sHeader = global::DataManagerProfessional.Properties.Settings.Default.ChartHeader;
            if (!string.IsNullOrEmpty(sHeader))
            {
                textBoxHeader.Text = sHeader;
            }

            string sFooter = global::DataManagerProfessional.Properties.Settings.Default.ChartFooter;
            if (!string.IsNullOrEmpty(sFooter))
            {
                textBoxFooter.Text = sFooter;
            }

            // The path is shown even when "none" is selected, so it survives switching the image
            // off and on again.
            _logoPath = global::DataManagerProfessional.Properties.Settings.Default.ChartLogoPath;            
            textBoxImagePath.Text = _logoPath;

            // Only an index other than 0 loads the picture. For example, PrintImage 1 with a path
            // set shows the image, while PrintImage 0 leaves the picture empty although the path
            // still shows.
            if (!string.IsNullOrEmpty(_logoPath) && comboBoxImage.SelectedIndex != 0)
            {
                // A missing or unreadable file is ignored; the picture stays empty and the path
                // text stays as saved.
                try
                {
                    pictureBoxLogo.Image = Image.FromFile(_logoPath);
                }
                catch
                { }
            }

            checkBoxPrintHeaderFooter.Checked = global::DataManagerProfessional.Properties.Settings.Default.IsPrintChartHeaderFooter;          
        }

        /// <summary>
        /// The item order sets the indexes that comboBoxPaperSize_SelectedIndexChanged switches on
        /// (0 is A3 through 8 is Tabloid). Items are enum names, matched as text when loading and
        /// saving.
        /// </summary>
        private void PopulatePaperSizeCombo()
        {
            comboBoxPaperSize.Items.Add(PaperKind.A3.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.A4.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.A5.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.B4.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.B5.ToString());           
            comboBoxPaperSize.Items.Add(PaperKind.JapanesePostcard.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.Legal.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.Letter.ToString());
            comboBoxPaperSize.Items.Add(PaperKind.Tabloid.ToString());
        }

        /// <summary>
        /// Nothing is saved when validation fails; the dialog stays open with focus on the
        /// offending box. On success the settings are written before the form closes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateInput())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                SavePageSetupSettings();
                Close();
            }
        }

        /// <summary>
        /// All four margins are parsed first, then range-checked, each time in the order left,
        /// right, top, bottom. The first failure shows a localized message, focuses that box and
        /// returns false.
        /// </summary>
        private bool ValidateInput()
        {
            string sMessage;

            float left;
            // Parsing uses the current culture, so the decimal separator the user types must match
            // it.
            if (!float.TryParse(textBoxMarginLeft.Text, out left))
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_left_margin_value");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginLeft.Focus();
                return false;
            }

            float right; 
            if (!float.TryParse(textBoxMarginRight.Text, out right))
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_right_margin_value");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginRight.Focus();
                return false;
            }

            float top;
            if (!float.TryParse(textBoxMarginTop.Text, out top))
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_top_margin_value");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginTop.Focus();
                return false;
            }

            float bottom;
            if (!float.TryParse(textBoxMarginBottom.Text, out bottom))
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_bottom_margin_value");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value")); 
                textBoxMarginBottom.Focus();
                return false;
            }

            // The bounds are inclusive: 0 and 5.0 pass, while -0.1 and 5.01 are rejected.
            if (left < 0.0F || left > 5.0F)
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("left") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("margin_value_between_0_and_5");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginLeft.Focus();
                return false;
            }

            if (right < 0.0F || right > 5.0F)
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("right") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("margin_value_between_0_and_5"); 
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginRight.Focus();
                return false;
            }

            if (top < 0.0F || top > 5.0F)
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("top") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("margin_value_between_0_and_5");
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginTop.Focus();
                return false;
            }

            if (bottom < 0.0F || bottom > 5.0F)
            {
                sMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("bottom") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("margin_value_between_0_and_5"); 
                Utility.ErrorMessageBox(sMessage, DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("invalid_value"));
                textBoxMarginBottom.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-reads the text boxes rather than reusing the values parsed in ValidateInput, then
        /// writes all controls to Settings.Default.
        /// </summary>
        private void SavePageSetupSettings()
        {           
            float left;
            if (!float.TryParse(textBoxMarginLeft.Text, out left))
            {
                // The 0.5 fallback applies only to text that does not parse, which ValidateInput
                // already rejects when this is called from OK.
                left = 0.50F;
            }
            float right;
            if (!float.TryParse(textBoxMarginRight.Text, out right))
            {
                right = 0.50F;
            }
            float top;
            if (!float.TryParse(textBoxMarginTop.Text, out top))
            {
                top = 0.50F;
            }
            float bottom;
            if (!float.TryParse(textBoxMarginBottom.Text, out bottom))
            {
                bottom = 0.50F;
            }

            global::DataManagerProfessional.Properties.Settings.Default.LeftMargin = left;
            global::DataManagerProfessional.Properties.Settings.Default.RightMargin = right;
            global::DataManagerProfessional.Properties.Settings.Default.TopMargin = top;
            global::DataManagerProfessional.Properties.Settings.Default.BottomMargin = bottom;

            // Portrait is stored as Landscape = false.
            global::DataManagerProfessional.Properties.Settings.Default.Landscape = radioButtonLandscape.Checked;

            // Maps the selected enum name back to PaperKind. If the text matches none of the nine
            // names, PaperSize keeps its previously stored value.
            if (comboBoxPaperSize.Text == PaperKind.A3.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.A3; 
            }
            else if (comboBoxPaperSize.Text == PaperKind.A4.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.A4;          
            }
            else if (comboBoxPaperSize.Text == PaperKind.A5.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.A5;     
            }
            else if (comboBoxPaperSize.Text == PaperKind.B4.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.B4;            
            }
            else if (comboBoxPaperSize.Text == PaperKind.B5.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.B5;          
            }
            else if (comboBoxPaperSize.Text == PaperKind.JapanesePostcard.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.JapanesePostcard;                    
            }
            else if (comboBoxPaperSize.Text == PaperKind.Legal.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.Legal;           
            }
            else if (comboBoxPaperSize.Text == PaperKind.Letter.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.Letter;        
            }
            else if (comboBoxPaperSize.Text == PaperKind.Tabloid.ToString())
            {
                global::DataManagerProfessional.Properties.Settings.Default.PaperSize = PaperKind.Tabloid;      
            }

            // Stored exactly as typed, empty text included.
            global::DataManagerProfessional.Properties.Settings.Default.ChartHeader = textBoxHeader.Text;
            global::DataManagerProfessional.Properties.Settings.Default.ChartFooter = textBoxFooter.Text;

            // Saved from the field, not from textBoxImagePath, and saved even when the image combo
            // is on "none".
            global::DataManagerProfessional.Properties.Settings.Default.ChartLogoPath = _logoPath;

            global::DataManagerProfessional.Properties.Settings.Default.IsPrintChartHeaderFooter = checkBoxPrintHeaderFooter.Checked;
            // Raw indexes are stored; the Load handler assigns them straight back to
            // SelectedIndex, so they depend on the item order used there.
            global::DataManagerProfessional.Properties.Settings.Default.ChartHeaderFooterAlignment = comboBoxAlignment.SelectedIndex;
            global::DataManagerProfessional.Properties.Settings.Default.PrintImage = comboBoxImage.SelectedIndex;            
            // Without Save the new values would only live in memory for this run of the
            // application.
            global::DataManagerProfessional.Properties.Settings.Default.Save();                    
        }

        /// <summary>
        /// On OK the chosen file is loaded into the picture box, its path is shown and _logoPath is
        /// updated. The image combo selection is left as it is. Cancelling the file dialog changes
        /// nothing.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Bitmap (*.BMP)|*.BMP|" +
                                "Icon file (*.ICO)|*.ICO|" +
                                "JPEG (*.JPG; * JPEG)|*.jpg;*jpeg|" +
                                "GIF (*.GIF)|*.GIF|" +
                                "PNG (*.PNG)|*.PNG|" +
                                "TIFF (*.TIF;*.TIFF)|*.TIF;*.TIFF";

            // Clears the designer's placeholder FileName, so the file dialog opens with an empty
            // name box.
            openFileDialog1.FileName = string.Empty;

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = openFileDialog1.FileName;
                Image icon = Image.FromFile(fileName);
                pictureBoxLogo.Image = icon;
                textBoxImagePath.Text = fileName;
                _logoPath = fileName;
            }
        }

        /// <summary>
        /// Index -1 (nothing selected) or 0 clears the picture. Index 1 reloads it from the path
        /// box. An empty path leaves the current picture in place, and a file that fails to load is
        /// ignored.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxImage.SelectedIndex <= 0)
            {
                pictureBoxLogo.Image = null;
                return;
            }
            else if (comboBoxImage.SelectedIndex == 1)
            {
                try
                {
                    string imagePath = textBoxImagePath.Text;
                    if (string.IsNullOrEmpty(imagePath))
                    {
                        return;
                    }

                    Image icon = Image.FromFile(imagePath);
                    pictureBoxLogo.Image = icon;
                }
                catch 
                { }
            }           
        }

        /// <summary>
        /// Shows the dimensions for the selected paper; the cases follow the PopulatePaperSizeCombo
        /// order. For example, choosing Legal (index 6) shows 8.5'' x 14''. Any other index, such
        /// as -1, falls back to the Letter size.
        /// </summary>
        private void comboBoxPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxPaperSize.SelectedIndex)
            {
                case 0:
                    paperKind.Text = "11.69'' x 16.54''";
                    break;

                case 1:
                    paperKind.Text = "8.27'' x 11.69''";
                    break;

                case 2:
                    paperKind.Text = "5.83'' x 8.27''";
                    break;

                case 3:
                    paperKind.Text = "10.12'' x 14.33''";
                    break;

                case 4:
                    paperKind.Text = "7.17'' x 10.12''";
                    break;

                case 5:
                    paperKind.Text = "4.5'' x 6''";
                    break;

                case 6:
                    paperKind.Text = "8.5'' x 14''";
                    break;

                case 7:
                    paperKind.Text = "8.5'' x 11''";
                    break;

                case 8:
                    paperKind.Text = "11'' x 17''";
                    break;

                default:
                    paperKind.Text = "8.5'' x 11''";
                    break;
            }
        }

        #region "Set Configuration Labels"
        /// <summary>
        /// Replaces the designer's English text with localized strings. Compound labels are built
        /// by joining looked-up words with spaces, for example "header" + " " + "text".
        /// </summary>
        private void SetLabels()
        {
            this.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("page_setup");
            buttonOK.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("cancel");
            labelSize.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("size");
            labelLeft.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("left");
            labelRight.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("right");
            labelTop.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("top");
            labelBottom.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("bottom");
            labelHeaderText.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("header") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("text");
            labelFooterText.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("footer") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("text");
            labelAlignment.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("alignment");
            labelImage.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("image");
            labelImageFile.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("image_file");
            groupBoxPaper.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("paper");
            groupBoxOrientation.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("orientation");
            // The unit word is wrapped in parentheses after the localized "margin", giving for
            // example "Margin (Inches)".
            groupBoxMargin.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("margin") + " (" + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("inches") + ")";
            groupBoxHeaderFooter.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("header") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("and") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("footer");
            groupBoxLogo.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("logo");
            checkBoxPrintHeaderFooter.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("print") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("header") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("and") + " " + DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("footer");
            radioButtonPortrait.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("portrait");
            radioButtonLandscape.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("landscape");
        }
        #endregion          
    }
}
