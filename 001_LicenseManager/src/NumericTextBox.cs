/*
 * A numeric entry box that wraps a TextBox. KeyPress drops characters that cannot form a number.
 * TextChanged stores each parseable, in-bounds text as the value, and Validating puts the last
 * stored value back when the text is invalid. Enter and Validating format the text with their own
 * scales, and NumericValueChanged fires only when the stored value changes.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// A text box that takes only numbers within Minimum and Maximum; a value out of bounds or not
    /// a number goes back to the last accepted one when the box is left.
    /// </summary>
    public class NumericTextBox : UserControl
    {
        private readonly TextBox m_textBox = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// The last accepted value, null for an empty box; it is what Validating restores.
        /// </summary>
        private decimal? m_numericValue;

        public event EventHandler NumericValueChanged;

        public NumericTextBox()
        {
            Controls.Add(m_textBox);
            Height = m_textBox.PreferredHeight;
            m_textBox.KeyPress += TextBox_KeyPress;
            // Invalid text keeps the previous value: with Maximum 100, typing 1, 5 and 0 stores 1,
            // then 15, and "150" leaves 15.
            m_textBox.TextChanged += (s, e) => { if (TryParse(m_textBox.Text, out decimal? v)) SetValue(v); OnTextChanged(e); };
            // Valid text stays as typed, while invalid text becomes the stored value, so "150"
            // turns back into "15".
            m_textBox.Validating += (s, e) => { if (!TryParse(m_textBox.Text, out _)) m_textBox.Text = Format(m_numericValue, NumericScaleOnLostFocus); };
            m_textBox.Enter += (s, e) => m_textBox.Text = Format(m_numericValue, NumericScaleOnFocus);
        }

        public bool AllowDecimal { get; set; }
        public bool AllowNegative { get; set; }
        public decimal Maximum { get; set; } = decimal.MaxValue;
        public decimal Minimum { get; set; } = decimal.MinValue;
        public int NumericPrecision { get; set; } = 28;
        public int NumericScaleOnFocus { get; set; }
        public int NumericScaleOnLostFocus { get; set; }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        /// <summary>
        /// The accepted number, or null when the box is empty.
        /// </summary>
        public decimal? NumericValue
        {
            get { return m_numericValue; }
            set
            {
                // Null is always in bounds. The text is written after the value so that the
                // re-parse in TextChanged finds the same number.
                if (!InBounds(value))
                    throw new ArgumentOutOfRangeException(nameof(value));
                SetValue(value);
                m_textBox.Text = Format(value, NumericScaleOnLostFocus);
            }
        }

        private void SetValue(decimal? value)
        {
            if (value == m_numericValue) return;
            m_numericValue = value;
            NumericValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool InBounds(decimal? value)
        {
            // All rules must hold: without AllowNegative a negative fails even when it is above
            // Minimum, and without AllowDecimal 2.5 fails because Truncate gives 2.
            return value == null || (value >= Minimum && value <= Maximum && (AllowNegative || value >= 0) && (AllowDecimal || value == decimal.Truncate(value.Value)));
        }

        private bool TryParse(string text, out decimal? value)
        {
            value = null;
            // Blank text is valid and means null, so clearing the box clears the value.
            if (string.IsNullOrWhiteSpace(text)) return true;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal d)) return false;
            if (CountDigits(d) > NumericPrecision) return false;
            value = d;
            return InBounds(value);
        }

        private static int CountDigits(decimal d)
        {
            int count = 0;
            // Counts the digits of the invariant text, so the sign and point are skipped and kept
            // trailing zeros count: -12.50 gives 4.
            foreach (char c in d.ToString(CultureInfo.InvariantCulture)) if (char.IsDigit(c)) count++;
            return count;
        }

        private string Format(decimal? value, int scale)
        {
            if (value == null) return string.Empty;
            // Without AllowDecimal the value is truncated; with it, "F" formats to scale places,
            // so 2.5 at scale 2 shows "2.50".
            return AllowDecimal ? value.Value.ToString("F" + scale, CultureInfo.CurrentCulture) : decimal.Truncate(value.Value).ToString(CultureInfo.CurrentCulture);
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var nf = CultureInfo.CurrentCulture.NumberFormat;
            string key = e.KeyChar.ToString();
            // Control characters such as Backspace pass. Text pasted without keystrokes skips this
            // filter, so TryParse still guards it.
            bool ok = char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)
                || (AllowDecimal && key == nf.NumberDecimalSeparator)
                || (AllowNegative && key == nf.NegativeSign);
            e.Handled = !ok;
        }
    }
}
