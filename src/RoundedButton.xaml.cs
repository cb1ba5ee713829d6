/*
 * Accept and decline buttons for the agreement. Hovering over one button paints it in miverelColor
 * with white text and turns the other white with gray text. Both click handlers shut the
 * application down whether or not their Accept call succeeds, showing any error first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SLA_LicenseAgreement
{
    /// <summary>
    /// Interaction logic for RoundedButton.xaml
    /// </summary>
    public partial class RoundedButton : UserControl
    {
        public RoundedButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An ARGB hex string that BrushConverter parses on each hover.
        /// </summary>
        private const string miverelColor = "#FF0073C4";
        private void bn_decline_MouseEnter(object sender, MouseEventArgs e)
        {
            bn_accept.Background = System.Windows.Media.Brushes.White;
            bn_accept.Foreground = System.Windows.Media.Brushes.Gray;
            var bc = new BrushConverter();
            bn_decline.Background = (Brush)bc.ConvertFrom(miverelColor);
            bn_decline.Foreground = System.Windows.Media.Brushes.White;
        }

        private void bn_decline_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Accept acpt = new Accept();
                // Declining only stores the executable path. The acceptance value stays unset, so
                // runOnceCheck keeps returning true on the next start.
                acpt.setRunOnce();
                System.Windows.Application.Current.Shutdown();
            }
            catch(Exception ex)
            {
                Messages.showError(ex.Message);
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void bn_accept_MouseEnter(object sender, MouseEventArgs e)
        {
            bn_decline.Background = System.Windows.Media.Brushes.White;
            bn_decline.Foreground = System.Windows.Media.Brushes.Gray;
            var bc = new BrushConverter();
            bn_accept.Background = (Brush)bc.ConvertFrom(miverelColor);
            bn_accept.Foreground = System.Windows.Media.Brushes.White;
        }

        private void bn_accept_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Accept acpt = new Accept();
                // Writes the timestamp file and sets the acceptance value to 1. After that,
                // MainWindow shuts down at startup instead of showing the agreement.
                acpt.acceptLicense();
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                Messages.showError(ex.Message);
                System.Windows.Application.Current.Shutdown();
            }
        }
    }
}
