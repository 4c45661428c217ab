// Stands in for DevExpress.Xpf.Editors.TextEdit and PasswordBoxEdit (DevExpress 21.2): TextEdit is a WPF TextBox
// whose EditValue follows its text (a number under a Numeric mask); PasswordBoxEdit hosts a WPF PasswordBox.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Derives from the WPF TextBox here, unlike DevExpress, where TextEdit derives from the
    /// library's own BaseEdit line of editor classes.
    /// </summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(TextEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register(
            nameof(MaskType), typeof(MaskType), typeof(TextEdit), new PropertyMetadata(MaskType.None));

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            nameof(Mask), typeof(string), typeof(TextEdit), new PropertyMetadata(null, (d, e) => ((TextEdit)d).ShowEditValue()));

        public static readonly DependencyProperty MaskUseAsDisplayFormatProperty = DependencyProperty.Register(
            nameof(MaskUseAsDisplayFormat), typeof(bool), typeof(TextEdit), new PropertyMetadata(false, (d, e) => ((TextEdit)d).ShowEditValue()));

        /// <summary>
        /// NullText is only stored here: ShowEditValue writes an empty text for a null value,
        /// unlike DevExpress, which shows NullText while the value is null.
        /// </summary>
        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(
            nameof(NullText), typeof(string), typeof(TextEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(
            nameof(ShowBorder), typeof(bool), typeof(TextEdit), new PropertyMetadata(true, (d, e) => ((TextEdit)d).BorderThickness = (bool)e.NewValue ? new Thickness(1) : new Thickness(0)));

        /// <summary>
        /// Only stored; no method here reads it, unlike DevExpress, where it sets whether the value
        /// is validated on each typed change.
        /// </summary>
        public static readonly DependencyProperty ValidateOnTextInputProperty = DependencyProperty.Register(
            nameof(ValidateOnTextInput), typeof(bool), typeof(TextEdit), new PropertyMetadata(true));

        private bool syncing;

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public MaskType MaskType
        {
            get => (MaskType)GetValue(MaskTypeProperty);
            set => SetValue(MaskTypeProperty, value);
        }

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public bool MaskUseAsDisplayFormat
        {
            get => (bool)GetValue(MaskUseAsDisplayFormatProperty);
            set => SetValue(MaskUseAsDisplayFormatProperty, value);
        }

        public string NullText
        {
            get => (string)GetValue(NullTextProperty);
            set => SetValue(NullTextProperty, value);
        }

        public bool ShowBorder
        {
            get => (bool)GetValue(ShowBorderProperty);
            set => SetValue(ShowBorderProperty, value);
        }

        public bool ValidateOnTextInput
        {
            get => (bool)GetValue(ValidateOnTextInputProperty);
            set => SetValue(ValidateOnTextInputProperty, value);
        }

        public string DisplayText => Text;

        public string EditText => Text;

        public event EditValueChangedEventHandler EditValueChanged;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing)
                return;
            syncing = true;
            try
            {
                EditValue = ParseText(Text);
            }
            finally
            {
                syncing = false;
            }
        }

        /// <summary>
        /// Input is limited only under a Numeric mask and only character by character, so the
        /// mask's digit count and layout are not enforced and the other mask kinds accept any text,
        /// unlike DevExpress masks, which enforce the mask as the user types.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // A Numeric mask lets only digits, signs and separators in.
            if (MaskType == MaskType.Numeric && !IsReadOnly)
            {
                var format = CultureInfo.CurrentCulture.NumberFormat;
                foreach (char c in e.Text)
                    if (!char.IsDigit(c) && c != '-' && c != '+' && format.NumberDecimalSeparator.IndexOf(c) < 0 && format.NumberGroupSeparator.IndexOf(c) < 0)
                    {
                        e.Handled = true;
                        return;
                    }
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShowEditValue();
        }

        private object ParseText(string text)
        {
            if (MaskType == MaskType.Numeric)
            {
                if (string.IsNullOrWhiteSpace(text))
                    return null;
                if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal number))
                    return number;
            }
            return text;
        }

        private void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
                ShowEditValue();
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }

        /// <summary>Writes EditValue into the text, formatted by the mask when the mask is the display format.</summary>
        private void ShowEditValue()
        {
            if (syncing || IsKeyboardFocusWithin)
                return;
            syncing = true;
            try
            {
                object value = EditValue;
                string text;
                if (value is IFormattable formattable && MaskUseAsDisplayFormat && !string.IsNullOrEmpty(Mask))
                    text = formattable.ToString(Mask, CultureInfo.CurrentCulture);
                else
                    text = Convert.ToString(value, CultureInfo.CurrentCulture);
                if (Text != text)
                    Text = text;
            }
            catch (FormatException)
            {
                Text = Convert.ToString(EditValue, CultureInfo.CurrentCulture);
            }
            finally
            {
                syncing = false;
            }
        }
    }

    public class PasswordBoxEdit : HostControl
    {
        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(PasswordBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PasswordBoxEdit)d).OnEditValueChanged(e)));

        private readonly PasswordBox box = new PasswordBox();
        private bool syncing;

        public PasswordBoxEdit()
        {
            HostedChild = box;
            box.PasswordChanged += (s, e) =>
            {
                if (syncing)
                    return;
                syncing = true;
                EditValue = box.Password;
                syncing = false;
            };
        }

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public string Text
        {
            get => box.Password;
            set => box.Password = value ?? "";
        }

        public string Password
        {
            get => box.Password;
            set => box.Password = value ?? "";
        }

        public bool IsReadOnly
        {
            get => !box.IsEnabled;
            set => box.IsEnabled = !value;
        }

        public event EditValueChangedEventHandler EditValueChanged;

        public new bool Focus() => box.Focus();

        private void OnEditValueChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!syncing)
            {
                syncing = true;
                box.Password = Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
                syncing = false;
            }
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }
}
