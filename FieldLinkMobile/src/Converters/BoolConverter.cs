/*
 * A binding converter that negates a bool in both directions, so it suits two-way bindings; a null
 * or non-bool value throws on the cast.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FieldLinkMobile.Converters
{
    /// <summary>
    /// Inverts a bool.
    /// </summary>
    public class BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}
