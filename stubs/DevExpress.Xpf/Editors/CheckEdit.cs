// Stands in for DevExpress.Xpf.Editors.CheckEdit, DateEdit and ImageEdit (DevExpress 21.2): a WPF CheckBox, a WPF
// DatePicker and a hosted WPF Image, each with the EditValue the suite binds.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Editors
{
    public class CheckEdit : CheckBox
    {
        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(CheckEdit), new PropertyMetadata(false));

        private bool syncing;

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public event EditValueChangedEventHandler EditValueChanged;

        protected override void OnToggle()
        {
            if (!IsReadOnly)
                base.OnToggle();
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            PushIsChecked();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            PushIsChecked();
        }

        protected override void OnIndeterminate(RoutedEventArgs e)
        {
            base.OnIndeterminate(e);
            PushIsChecked();
        }

        private void PushIsChecked()
        {
            if (syncing)
                return;
            syncing = true;
            EditValue = IsChecked;
            syncing = false;
        }

        private void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
            {
                syncing = true;
                if (newValue == null || newValue == DBNull.Value)
                    IsChecked = IsThreeState ? (bool?)null : false;
                else
                    IsChecked = Convert.ToBoolean(newValue);
                syncing = false;
            }
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    public class DateEdit : DatePicker
    {
        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(DateEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(DateEdit), new PropertyMetadata(false));

        /// <summary>
        /// Mask does not restrict typing here and is read only by DisplayText when
        /// MaskUseAsDisplayFormat is set, unlike DevExpress, which applies the mask to input.
        /// </summary>
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            nameof(Mask), typeof(string), typeof(DateEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register(
            nameof(MaskType), typeof(MaskType), typeof(DateEdit), new PropertyMetadata(MaskType.DateTime));

        public static readonly DependencyProperty MaskUseAsDisplayFormatProperty = DependencyProperty.Register(
            nameof(MaskUseAsDisplayFormat), typeof(bool), typeof(DateEdit), new PropertyMetadata(false));

        /// <summary>
        /// NullText is stored but never shown here, while a DevExpress DateEdit shows it when the
        /// value is empty.
        /// </summary>
        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(
            nameof(NullText), typeof(string), typeof(DateEdit), new PropertyMetadata(null));

        private bool syncing;

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        /// <summary>The chosen date; DateTime.MinValue when none is chosen.</summary>
        public DateTime DateTime
        {
            get => SelectedDate ?? DateTime.MinValue;
            set => SelectedDate = value == DateTime.MinValue ? (DateTime?)null : value;
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public MaskType MaskType
        {
            get => (MaskType)GetValue(MaskTypeProperty);
            set => SetValue(MaskTypeProperty, value);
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

        public bool IsPopupOpen
        {
            get => IsDropDownOpen;
            set => IsDropDownOpen = value && !IsReadOnly;
        }

        public string EditText => Text;

        public string DisplayText => SelectedDate.HasValue && MaskUseAsDisplayFormat && !string.IsNullOrEmpty(Mask)
            ? SelectedDate.Value.ToString(Mask)
            : Text;

        public event EditValueChangedEventHandler EditValueChanged;

        /// <summary>
        /// IsReadOnly here only keeps the calendar closed, so the text box still takes typed dates,
        /// which DevExpress blocks on a read-only editor.
        /// </summary>
        protected override void OnCalendarOpened(RoutedEventArgs e)
        {
            if (IsReadOnly)
                IsDropDownOpen = false;
            base.OnCalendarOpened(e);
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (syncing)
                return;
            syncing = true;
            EditValue = SelectedDate;
            syncing = false;
        }

        private void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
            {
                syncing = true;
                if (newValue == null || newValue == DBNull.Value)
                    SelectedDate = null;
                else if (newValue is DateTime date)
                    SelectedDate = date;
                else if (DateTime.TryParse(Convert.ToString(newValue), out DateTime parsed))
                    SelectedDate = parsed;
                syncing = false;
            }
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    public class ImageEdit : HostControl
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(ImageSource), typeof(ImageEdit), new PropertyMetadata(null, (d, e) => ((ImageEdit)d).image.Source = (ImageSource)e.NewValue));

        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(ImageEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ImageEdit)d).OnEditValueChanged(e.NewValue)));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register(
            nameof(Stretch), typeof(Stretch), typeof(ImageEdit), new PropertyMetadata(Stretch.Uniform, (d, e) => ((ImageEdit)d).image.Stretch = (Stretch)e.NewValue));

        private readonly Image image = new Image { Stretch = Stretch.Uniform };

        public ImageEdit()
        {
            HostedChild = image;
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>The image as an ImageSource or as encoded bytes.</summary>
        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public Stretch Stretch
        {
            get => (Stretch)GetValue(StretchProperty);
            set => SetValue(StretchProperty, value);
        }

        /// <summary>
        /// ShowMenu is ignored here, since there is no menu for loading, saving or clearing the
        /// image, which DevExpress offers on this editor when it is true.
        /// </summary>
        public bool ShowMenu { get; set; } = true;

        public bool ShowBorder
        {
            get => BorderThickness != new Thickness(0);
            set => BorderThickness = value ? new Thickness(1) : new Thickness(0);
        }

        public bool IsReadOnly { get; set; }

        private void OnEditValueChanged(object value)
        {
            if (value is ImageSource source)
                Source = source;
            else if (value is byte[] bytes && bytes.Length > 0)
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new System.IO.MemoryStream(bytes);
                bitmap.EndInit();
                Source = bitmap;
            }
            else if (value == null)
                Source = null;
        }
    }
}
