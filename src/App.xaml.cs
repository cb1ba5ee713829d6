using System.Windows;


namespace SLA_LicenseAgreement
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>

    public partial class App : Application
    {
    }
}
