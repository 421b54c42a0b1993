/*
 * Builds a filter expression from typed text, operator buttons and saved filters in a list, and
 * recolours it and checks it as it changes. Buttons and list double-clicks all go through
 * InsertText, which replaces the current selection in the rich text box. Each text change, plus
 * the Load event, runs HighlightExpression. That method repaints the whole text from the pattern
 * table built by LoadKeywords and sets ExpressionValidated. The Load handler then puts the caret
 * at the end of the text.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

#endregion

namespace BraviDor.UI.Controls
{
    /// <summary>
    ///     Filter expression builder control.
    /// </summary>
    public partial class FilterExpressionBuilderControl : UserControl
    {
        /// <summary>
        /// Maps each regular expression to the colour its matches get; filled once by LoadKeywords
        /// in the constructor and read on every highlight pass.
        /// </summary>
        private Dictionary<string, KeywordStyle> keywords;

        /// <summary>
        /// Setting this changes the box text, which raises TextChanged, so the new text is
        /// recoloured and revalidated at once.
        /// </summary>
        public string Expression
        {
            get { return richTextBoxExpression.Text; }
            set { richTextBoxExpression.Text = value; }
        }

        public bool SaveCancelButtonsVisible
        {
            // Reports only the Save button, since the setter always gives Cancel the same value.
            get { return buttonSave.Visible; }
            set
            {
                buttonSave.Visible = value;
                buttonCancel.Visible = value;
            }
        }

        /// <summary>
        /// Written by HighlightExpression after every text change, so it reflects the text as it
        /// was at the last highlight pass.
        /// </summary>
        public bool ExpressionValidated { get; set; }

        /// <summary>
        ///     Initialises a new instance of the FilterExpressionBuilderControl class.
        /// </summary>
        public FilterExpressionBuilderControl()
        {
            InitializeComponent();

            richTextBoxExpression.KeyDown += RichTextBoxExpressionOnKeyDown;

            panelExpression.PanelElement.PanelBorder.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            // The list is bound to the environment's filters; other handlers cast each item's
            // value back to Filter.
            listBoxAvailableFilters.DataSource = UIDataController.Controller.Environment.Filters;
            // An empty filter list leaves nothing selected, so the first item is picked only when
            // one exists.
            if (listBoxAvailableFilters.Items.Count > 0)
            {
                listBoxAvailableFilters.SelectedItem = listBoxAvailableFilters.Items[0];
            }
            LoadKeywords();
        }

        private void RichTextBoxExpressionOnKeyDown(object sender, KeyEventArgs e)
        {
            // Catches both paste shortcuts, Ctrl+V and Shift+Insert, so each pastes the same way.
            if ((e.Control && (e.KeyCode == Keys.V)) || (e.Shift && (e.KeyCode == Keys.Insert)))
            {
                richTextBoxExpression.SuspendLayout();
                // Only the text format is read from the clipboard and put in place of the
                // selection, so formatting from the source is not carried in.
                richTextBoxExpression.SelectedText = (string)Clipboard.GetData(DataFormats.Text);
                richTextBoxExpression.ResumeLayout();
                // Marks the key as handled so it is not processed further.
                e.Handled = true;
            }
        }

        private void LoadKeywords()
        {
            // In "a = 'x' -and b = 'y'", the field names come out black, the quoted values gray
            // and the -and blue. An -and or -or at the start, at the end or doubled comes out red.
            // Parentheses come out green.
            keywords = new Dictionary<string, KeywordStyle>
            {
                //And/or not at the start of the text or before filter
                {@"(?<!^\s+(-and|-or))(\s+(-and|-or)\s+)(?!\s*('|""))", new KeywordStyle {ForeColor = Color.Blue}},
                {@"(\s*|^)-not(\s*|\s*\()(?!\s+$|\s+\-)(?=\b|\s+\()", new KeywordStyle {ForeColor = Color.Blue}},
                {@"\(", new KeywordStyle {ForeColor = Color.Green}},
                {@"\s+(-and|-or)\s+($|\s+(-and|-or))", new KeywordStyle {ForeColor = Color.Red}},
                {@"^\s+(-and|-or)\s+", new KeywordStyle {ForeColor = Color.Red}},
                {@"\)", new KeywordStyle {ForeColor = Color.Green}},
                {
                    @"\b(?<!('|"")\s*)([A-Za-z]*)(?=\s*=)\b",
                    new KeywordStyle {ForeColor = Color.Black}
                },
                {@"\s*=\s*(?='|"")", new KeywordStyle {ForeColor = Color.Red}},
                {
                    @"([""'])(?:\\\1|.)*?\1",
                    new KeywordStyle {ForeColor = Color.Gray}
                }
            };
        }

        private class KeywordStyle
        {
            public KeywordStyle()
            {
                // Only ForeColor is set in the keyword table, so every match keeps this regular
                // font style.
                ForeColor = Color.Black;
                FontStyle = FontStyle.Regular;
            }

            public Color ForeColor { get; set; }

            public FontStyle FontStyle { get; set; }
        }

        #region Button Clicks

        private void ButtonAndClick(object sender, EventArgs e)
        {
            InsertText(" -and ");
        }

        private void ButtonClearClick(object sender, EventArgs e)
        {
            Clear();
        }

        private void ButtonOrClick(object sender, EventArgs e)
        {
            InsertText(" -or ");
        }

        private void ButtonNotClick(object sender, EventArgs e)
        {
            // With no selection, the operator is inserted with spaces around it; with a selection,
            // that text is wrapped as "-not (…)".
            if (richTextBoxExpression.SelectionLength == 0)
            {
                InsertText(" -not ");
            }
            else
            {
                InsertText("-not (" + richTextBoxExpression.SelectedText + ")");
            }
        }

        private void ButtonBracketsClick(object sender, EventArgs e)
        {
            if (richTextBoxExpression.SelectionLength == 0)
            {
                // After inserting " () " at caret 10, the caret sits at 14; moving back 2 puts it
                // at 12, between "(" and ")", ready for typing inside.
                InsertText(" () ");
                richTextBoxExpression.SelectionStart = richTextBoxExpression.SelectionStart - 2;
                richTextBoxExpression.SelectionLength = 0;
            }
            else
            {
                InsertText("(" + richTextBoxExpression.SelectedText + ")");
            }
        }
        #endregion

        private void ListBoxAvailableFiltersMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Acts only when the double-click lands on a list item, not on empty space in the
            // list.
            if (listBoxAvailableFilters.ElementTree.GetElementAtPoint(e.Location) is Telerik.WinControls.UI.RadListVisualItem)
            {
                string filterExpression = ((Filter)listBoxAvailableFilters.SelectedItem.Value).FilterExpression;
                InsertText(filterExpression);
            }
        }

        private void ListBoxAvailableFiltersToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            if (sender is Telerik.WinControls.UI.RadListVisualItem visualItem)
            {
                // Shows the hovered filter's full expression, so it can be read before it is
                // inserted.
                e.ToolTipText = ((Filter)visualItem.Data.Value).FilterExpression;
            }
        }

        private void Clear()
        {
            richTextBoxExpression.Clear();
        }

        private void InsertText(string text)
        {
            // Replaces any selected text, or inserts at the caret when nothing is selected. This
            // raises TextChanged and so a highlight pass.
            richTextBoxExpression.SelectedText = text;
            // Gives focus back to the box after a button click took it.
            richTextBoxExpression.Focus();
        }

        private void HighlightExpression()
        {
            richTextBoxExpression.BeginUpdate();
            // Kept so the caret can be put back after the many Select calls below move it.
            var selectionStart = richTextBoxExpression.SelectionStart;
            richTextBoxExpression.SelectAll();
            // Anything no pattern matches stays red; each match then repaints only its own
            // characters.
            richTextBoxExpression.SelectionColor = Color.Red;

            foreach (var keyword in keywords)
            {
                var seekEngine = new Regex(keyword.Key, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                var matches = seekEngine.Matches(richTextBoxExpression.Text);
                // A later match repaints characters an earlier pattern already coloured, so
                // overlapping patterns end with the last one's colour.
                foreach (Match match in matches)
                {
                    var start = match.Index;
                    var end = match.Length;
                    richTextBoxExpression.Select(start, end);
                    richTextBoxExpression.SelectionColor = keyword.Value.ForeColor;
                    richTextBoxExpression.SelectionFont = new Font(richTextBoxExpression.SelectionFont, keyword.Value.FontStyle);
                }
            }

            var invalidExpression = new Regex(@"\s+(-and|-or|-not\s*\)?)\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var invalidExpressionOutsideFilters = new Regex(@"=(?!\s*('|""))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var invalidEnteron = richTextBoxExpression.Text.ToCharArray().Count(s => s == '\"') % 2 != 0;
            var invalidQuotes = richTextBoxExpression.Text.ToCharArray().Count(s => s == '\'') % 2 != 0;
            // Invalid when the text ends in -and, -or or -not (with an optional ")"), when an "="
            // is not followed by a quote, or when the count of double or of single quotes is odd.
            // For example, "a = 'x' -and" fails on its trailing -and.
            if ((invalidExpression.IsMatch(richTextBoxExpression.Text) ||
                 invalidExpressionOutsideFilters.IsMatch(richTextBoxExpression.Text)) || invalidEnteron || invalidQuotes)
            {
                ExpressionValidated = false;
            }
            else
            {
                ExpressionValidated = true;
            }

            richTextBoxExpression.SelectionStart = selectionStart;
            richTextBoxExpression.SelectionLength = 0;
            // The caret is left with black as the typing colour, so new text is black until the
            // next pass repaints it.
            richTextBoxExpression.SelectionColor = Color.Black;
            richTextBoxExpression.EndUpdate();
        }

        private void RichTextBox1TextChanged(object sender, EventArgs e)
        {
            HighlightExpression();
        }

        private void FilterExpressionBuilderControlLoad(object sender, EventArgs e)
        {
            // Text set before the control loaded gets coloured and validated here.
            HighlightExpression();
            richTextBoxExpression.Select();
            // Puts the caret after the last character so typing continues the expression.
            richTextBoxExpression.SelectionStart = richTextBoxExpression.Text.Length;
            richTextBoxExpression.SelectionLength = 0;
        }
    }
}
