/*
 * Binding converter that negates a bool in both directions; a null value throws
 * NullReferenceException and a non-bool throws InvalidCastException on the cast.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dashboard_Mobile
{
    // Returns the inverse of the bool value
    public class XAMLBoolInverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(Boolean)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(Boolean)value;
        }
    }
}
