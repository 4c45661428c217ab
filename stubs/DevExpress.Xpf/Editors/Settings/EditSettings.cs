// Stands in for DevExpress.Xpf.Editors.Settings (DevExpress 21.2): the editor settings a grid column carries, and the
// combo box style settings. They are Freezables so that their bindings see the column's data context.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Editors.Settings
{
    public abstract class BaseEditSettings : Freezable
    {
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
            nameof(IsTextEditable), typeof(bool), typeof(BaseEditSettings), new PropertyMetadata(true));

        public static readonly DependencyProperty DisplayFormatProperty = DependencyProperty.Register(
            nameof(DisplayFormat), typeof(string), typeof(BaseEditSettings), new PropertyMetadata(null));

        public bool IsTextEditable
        {
            get => (bool)GetValue(IsTextEditableProperty);
            set => SetValue(IsTextEditableProperty, value);
        }

        public string DisplayFormat
        {
            get => (string)GetValue(DisplayFormatProperty);
            set => SetValue(DisplayFormatProperty, value);
        }

        public bool IsReadOnly { get; set; }

        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public enum EditSettingsHorizontalAlignment
    {
        Default,
        Left,
        Center,
        Right,
        Stretch
    }

    public class TextEditSettings : BaseEditSettings
    {
        /// <summary>
        /// MaskType, Mask and MaskUseAsDisplayFormat are plain properties here, unlike DevExpress,
        /// where they are dependency properties, so in this stub they can't be the target of a
        /// binding.
        /// </summary>
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }

        protected override Freezable CreateInstanceCore() => new TextEditSettings();
    }

    public class CheckEditSettings : BaseEditSettings
    {
        protected override Freezable CreateInstanceCore() => new CheckEditSettings();
    }

    public class ImageEditSettings : BaseEditSettings
    {
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public double MaxHeight { get; set; } = double.PositiveInfinity;
        public Stretch Stretch { get; set; } = Stretch.Uniform;

        protected override Freezable CreateInstanceCore() => new ImageEditSettings();
    }

    public class ButtonEditSettings : TextEditSettings
    {
        public bool AllowDefaultButton { get; set; } = true;
        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();

        public event RoutedEventHandler DefaultButtonClick;

        /// <summary>Raises DefaultButtonClick for the cell editor's button.</summary>
        internal void RaiseDefaultButtonClick(object source) => DefaultButtonClick?.Invoke(source, new RoutedEventArgs(null, source));

        protected override Freezable CreateInstanceCore() => new ButtonEditSettings();
    }

    public class ComboBoxEditSettings : ButtonEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(ComboBoxEditSettings), new PropertyMetadata(null));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            nameof(DisplayMember), typeof(string), typeof(ComboBoxEditSettings), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(
            nameof(ValueMember), typeof(string), typeof(ComboBoxEditSettings), new PropertyMetadata(null));

        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register(
            nameof(StyleSettings), typeof(BaseEditStyleSettings), typeof(ComboBoxEditSettings), new PropertyMetadata(null));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMember
        {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        public string ValueMember
        {
            get => (string)GetValue(ValueMemberProperty);
            set => SetValue(ValueMemberProperty, value);
        }

        public BaseEditStyleSettings StyleSettings
        {
            get => (BaseEditStyleSettings)GetValue(StyleSettingsProperty);
            set => SetValue(StyleSettingsProperty, value);
        }

        protected override Freezable CreateInstanceCore() => new ComboBoxEditSettings();
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// The style settings classes are empty here, unlike DevExpress, where each one sets how the
    /// combo box looks and selects; for example, CheckedComboBoxStyleSettings shows check boxes and
    /// allows several items.
    /// </summary>
    public abstract class BaseEditStyleSettings : DependencyObject
    {
    }

    public class ComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    /// <summary>Lets the combo box keep several checked items.</summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }
}
