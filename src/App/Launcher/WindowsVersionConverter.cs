/*
 * A one-way multi-value converter that returns Visible when it gets exactly two WindowsVersion
 * values and the first differs from the current version or the second differs from the reference
 * version. All other input gives Hidden.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App.Launcher
{
	public sealed class WindowsVersionConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values.Length == 2)
			{
				if (values[0] is RenmeRen.Windows.Interop.Windows.WindowsVersion firstWindowsVersion)
				{
					if (values[1] is RenmeRen.Windows.Interop.Windows.WindowsVersion secondWindowsVersion)
					{
						// For example, a first value that matches the current version together
						// with a second value that does not match the reference version still
						// gives Visible.
						if (firstWindowsVersion != EnvironmentPaths.CurrentWindowsVersion || secondWindowsVersion != EnvironmentPaths.ReferenceWindowsVersion)
						{
							return Visibility.Visible;
						}
					}
				}
			}
			return Visibility.Hidden;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
