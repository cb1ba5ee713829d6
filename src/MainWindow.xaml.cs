/*
 * Shows the license agreement and gates it on elevation and registration state. When the program
 * is not run as administrator, the constructor relaunches it elevated. An elevated instance asks
 * Accept whether acceptance is still pending. If it is not, the instance shuts down. Otherwise it
 * stores the executable path through setRunOnce and loads the agreement RTF from resources into
 * LicenseText. Closing the window repeats the setRunOnce step while acceptance is still pending.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace SLA_LicenseAgreement
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set only when checkUser confirms elevation. Window_Closing checks it so that an instance
        /// handing over to an elevated copy writes nothing to HKLM.
        /// </summary>
        private bool isAdmin;

        /// <summary>
        /// When checkUser returns false, an elevated copy has been started (or the user cancelled
        /// the elevation prompt) and this instance is shutting down, so nothing is loaded.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            if(checkUser())
            {
                // A shutdown requested inside regestrationCheck does not end this constructor, so
                // the agreement is still loaded.
                regestrationCheck();
                loadAgreement();
            }
        }

        /// <summary>
        /// Check if the user logged in as administrator.
        /// </summary>
        /// <returns>True if user is admin and False if it's not.</returns>
        private bool checkUser()
        {
            // HKLM and Program Files writes need elevation, so a non-admin instance relaunches
            // itself with the "runas" verb and exits. Cancelling the prompt throws, and it exits too.
            if(!IsAdministrator())
            {
                ProcessStartInfo proc = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName);
                proc.Verb = "runas";
                try
                {
                    Process.Start(proc);
                }
                catch(System.ComponentModel.Win32Exception)
                {
                }
                System.Windows.Application.Current.Shutdown();
                return false;
            }
            else
            {
                isAdmin = true;
                return true;
            }
        }


        private static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent())
                .IsInRole(WindowsBuiltInRole.Administrator);
        }
            
        private void regestrationCheck()
        {
            try
            {
                Accept acpt = new Accept();
                // False covers both an already accepted agreement and a registry key that could
                // not be opened.
                if (acpt.runOnceCheck() == false)
                {
                    System.Windows.Application.Current.Shutdown();
                }
                else
                {
                    acpt.setRunOnce();
                }
            }
            catch(Exception e)
            {
                Messages.showError(e.Message);
                System.Windows.Application.Current.Shutdown();
            }
        }
        private void loadAgreement()
        {
            String str = SLA_LicenseAgreement.Properties.Resources.MiveRel_SLA;
            // Matches HYPERLINK, whitespace, then one word character, ignoring case. Only the
            // number of matches is used; each match drives one pass of the position search below.
            String regxRtf = @"\b(HYPERLINK\s\w)";
            int indx = 0;
            // Adding missing symbols for hyperlink tags.
            foreach (Match match in Regex.Matches(str, regxRtf, RegexOptions.IgnoreCase))
            {
                try
                {
                    indx = str.IndexOf("HYPERLINK h", indx);
                    if (str.Substring(indx + 10, match.Length).Contains("\""))
                    {
                        continue;
                    }
                    str = str.Insert(indx + 10, "\"");

                    str = str.Insert(str.IndexOf("}", indx), "\"");

                }catch(Exception)
                {

                }
                
            }
 
            // The edited string is turned back into bytes with the system default encoding for the
            // RTF reader. An empty resource leaves the document blank.
            MemoryStream licenseText = new MemoryStream(System.Text.Encoding.Default.GetBytes(str));
           
            if (0 < licenseText.Length)
            {
                TextRange range = new TextRange(
                LicenseText.Document.ContentStart,
                LicenseText.Document.ContentEnd
                );
                range.Load(licenseText, DataFormats.Rtf);
                // setting text styles
                range.ApplyPropertyValue(TextBlock.FontFamilyProperty, new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/"), "fonts/#Raleway"));
                range.ApplyPropertyValue(Block.MarginProperty, new Thickness(10, 10, 0, 0));
                range.ApplyPropertyValue(Block.LineHeightProperty, 24.0);
                range.ApplyPropertyValue(TextBlock.FontSizeProperty, 14.0);
                range.ApplyPropertyValue(Paragraph.TextIndentProperty, 24.0);

                // Only hyperlinks that are direct inlines of top-level paragraphs turn blue. Links
                // nested in spans, lists or tables keep their color.
                foreach (Paragraph p in LicenseText.Document.Blocks.OfType<Paragraph>())
                {
                    foreach (Inline i in p.Inlines)
                    {
                        if (i is Hyperlink)
                        {
                            (i as Hyperlink).Foreground = System.Windows.Media.Brushes.Blue;
                        }
                    }
                }
            }
        }

        private void RoundedButton_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void LicenseText_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(isAdmin)
            {
                Accept acpt = new Accept();
                // Leaving without accepting stores the executable path again. Once the value is 1,
                // nothing is written.
                if (acpt.runOnceCheck() == true)
                {
                    acpt.setRunOnce();
                }
            }
        }

        private void Hyperlink_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            var link = (sender as Hyperlink);
            try
            {
                // Opens the link target with its default handler. A sender that is not a
                // Hyperlink, a missing URI or a launch failure is ignored.
                Process.Start(link.NavigateUri.ToString());
            }
            catch(Exception)
            {
            }
            
        }

        private void LicenseText_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
