/*
 * Static helpers that show OK-only message boxes titled with the running executable's module name.
 * They cover the fixed registration texts and error messages.
 */
using System.Windows;

namespace SLA_LicenseAgreement {
    class Messages {
        private static string productRegistered = "SLA already registered.";
        private static string successful = "SLA has been successfully registered.";
        public static void registered()
        {
            showMessage(productRegistered);
        }
        public static void successfuly()
        {
            showMessage(successful);
        }
        private static void showMessage(string message, MessageBoxImage flags = MessageBoxImage.Information)
        {
            // ModuleName is the executable's file name with extension, without the folder path.
            MessageBox.Show(message, System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName, MessageBoxButton.OK, flags);
        }
        public static void showError(string message)
        {
            showMessage(message, MessageBoxImage.Error);
        }
    }
}
