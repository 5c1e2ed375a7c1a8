/*
 * Keeps one string value in step with three radio buttons and a path picker. Values set from
 * outside are pushed into the controls by the coerce callback, and user changes flow back through
 * SetCurrentValue; the isChanging flag stops each path from feeding the other.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RenmeRen.Windows.Lockdown.Tweaks;

namespace App.Launcher
{
	public sealed partial class ShellSelector : UserControl
    {
		/// <summary>
		/// Set while the coerce callback updates the controls, so the handlers it triggers do not
		/// write SelectedValue back.
		/// </summary>
		private bool isChanging = default;

        #region DEPENDENCY PROPERTIES =======================================================
        public static readonly DependencyProperty SelectedValueProperty =
					DependencyProperty.Register(nameof(SelectedValue), typeof(object), typeof(ShellSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, OnSelectedValueCoerced));

        public object SelectedValue
        {
			get { return GetValue(SelectedValueProperty); }
			set { SetValue(SelectedValueProperty, value); }
        }

		/// <summary>
		/// Returns the value unchanged. Any string other than the two known constants is treated as
		/// a custom path; non-string values leave the controls as they are.
		/// </summary>
		private static object OnSelectedValueCoerced(DependencyObject d, object value)
        {
			if (d is ShellSelector control)
            {
				control.isChanging = true;

				if (value is string path)
				{
					if (path == TweakWindowsShell.DEFAULT)
					{
						control.defaultRadioButton.IsChecked = true;
					}
					else if (path == TweakWindowsShell.RENMEREN)
					{
						control.renmeRenRadioButton.IsChecked = true;
					}
					else
					{
						control.customRadioButton.IsChecked = true;
						control.pathPicker.SelectedPath = path;
					}
				}

				control.isChanging = false;
            }

			return value;
        }
        #endregion // DEPENDENCY PROPERTIES =================================================
        public ShellSelector()
        {
            InitializeComponent();
        }

        private void OnRadioChecked(object sender, RoutedEventArgs e)
        {
			UpdateSelectedValue();
        }

		private void OnCustomPathChanged(object sender, EventArgs e)
        {
			UpdateSelectedValue();
		}

		public void UpdateSelectedValue()
        {
			if (isChanging)
				return;

			if (defaultRadioButton.IsChecked == true)
            {
				// SetCurrentValue leaves an existing two-way binding in place.
				SetCurrentValue(SelectedValueProperty, TweakWindowsShell.DEFAULT);
			}
			else if (renmeRenRadioButton.IsChecked == true)
            {
				SetCurrentValue(SelectedValueProperty, TweakWindowsShell.RENMEREN);
			}
			else
            {
				// With neither known option checked, the picker's path becomes the value.
				SetCurrentValue(SelectedValueProperty, pathPicker.SelectedPath);
            }
        }
    }
}
