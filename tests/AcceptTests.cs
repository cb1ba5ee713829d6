using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using SLA_LicenseAgreement.Properties;
using Xunit;

namespace SLA_LicenseAgreement.Tests
{
    /// <summary>
    /// Runs Accept against a registry folder of the tests' own (Mono reads HKLM from
    /// MONO_REGISTRY_PATH), starting each test with HKLM\SOFTWARE and RunOnce but no vendor key.
    /// </summary>
    public class AcceptTests
    {
        // The Windows path of Accept's file; on Linux it is a single file name in the working folder.
        private const string acceptedFile = @"C:\Program Files\MiveRel Software\MiveRel\SLA_Accepted";

        static AcceptTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "SLA_LicenseAgreement.Tests.registry"));
        }

        public AcceptTests()
        {
            Registry.LocalMachine.CreateSubKey(Resources.runOncePath).Close();
            Registry.LocalMachine.DeleteSubKeyTree(Resources.regPath, false);
        }

        [Fact]
        public void FirstRunCreatesVendorKeyAndIsPending()
        {
            Assert.True(new Accept().runOnceCheck());
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.regPath))
            {
                Assert.NotNull(key);
            }
        }

        [Fact]
        public void AcceptMarksAcceptedAndWritesDatedFile()
        {
            File.Delete(acceptedFile);
            Accept acpt = new Accept();
            acpt.runOnceCheck();
            acpt.acceptLicense();
            Assert.False(acpt.runOnceCheck());
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.regPath))
            {
                Assert.Equal(1, key.GetValue(Resources.registerKey));
            }
            DateTime.Parse(File.ReadAllText(acceptedFile));

            // Accepting again over a longer earlier date leaves only the new one.
            File.WriteAllText(acceptedFile, "Monday, December 14, 2026 11:59:59 PM");
            acpt.acceptLicense();
            DateTime.Parse(File.ReadAllText(acceptedFile));
        }

        [Fact]
        public void SetRunOnceStoresExecutablePath()
        {
            new Accept().setRunOnce();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.runOncePath))
            {
                Assert.Equal(Process.GetCurrentProcess().MainModule.FileName, key.GetValue(Resources.RunOnce));
            }
        }

        [Fact]
        public void StoredValueOtherThanOneIsPending()
        {
            Accept acpt = new Accept();
            acpt.runOnceCheck();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.regPath, true))
            {
                key.SetValue(Resources.registerKey, 0);
            }
            Assert.True(acpt.runOnceCheck());
        }
    }
}
