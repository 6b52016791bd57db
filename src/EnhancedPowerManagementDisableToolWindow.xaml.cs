/*
 * Writes a .reg file that sets EnhancedPowerManagementEnabled to zero under the Device Parameters
 * key for the serial number held in CurrentSerialNumber, after the user picks a save location. The
 * lines are built from the constants in this order: header, blank line, key path with the serial
 * in the middle, then the value line.
 */
using System;
using System.Windows;
using System.IO;

namespace EnhancedPowerManagementDisableTool {
	public partial class EnhancedPowerManagementDisableToolWindow : Window {
		private const string RegistryEditorInfo = "Windows Registry Editor Version 5.00";
		private const string RegistryPathPrefix = "[HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_1B1F&PID_C00F\\";
		private const string RegistryPathSuffix = "\\Device Parameters]";
		private const string RegistryKey = "\"EnhancedPowerManagementEnabled\"";
		private const string RegistryValue = "=dword:00000000";

		public static readonly DependencyProperty CurrentSerialNumberProperty = DependencyProperty.Register(
			"CurrentSerialNumber", typeof(string), typeof(EnhancedPowerManagementDisableToolWindow), new UIPropertyMetadata(string.Empty));

		public EnhancedPowerManagementDisableToolWindow() {
			InitializeComponent();
			// Making the window its own DataContext lets XAML bindings reach CurrentSerialNumber
			// directly.
			this.DataContext = this;
		}

		public string CurrentSerialNumber
		{
			get { return (string)this.GetValue(CurrentSerialNumberProperty); }
			set { this.SetValue(CurrentSerialNumberProperty, value); }
		}

		private void ButtonGenerateRegistryKeyClick(object sender, RoutedEventArgs e) {
			var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
			saveFileDialog.Filter = "Registry-Datei|*.reg";

			if (saveFileDialog.ShowDialog() == true) {
				try {
					using (TextWriter writer = new StreamWriter(saveFileDialog.FileName)) {
						writer.WriteLine(RegistryEditorInfo);
						writer.WriteLine();
						// With the default empty serial, the path gets two adjacent backslashes
						// before Device Parameters.
						writer.WriteLine(RegistryPathPrefix + CurrentSerialNumber + RegistryPathSuffix);
						writer.WriteLine(RegistryKey + RegistryValue);
						writer.WriteLine();
					}
				} catch (Exception ex) {
					// Failures when opening or writing the file are shown to the user here rather
					// than passed on.
					System.Windows.MessageBox.Show("Die Registry-Datei konnte nicht gespeichert werden.\n" + ex.Message);
				}
			}
		}
	}
}
