/*
 * Records license acceptance in HKLM and a file, and decides whether the agreement still needs to
 * be shown. runOnceCheck reads the acceptance value under Resources.regPath. If that key cannot be
 * opened, it first creates a subkey under SOFTWARE and then reopens it. setRunOnce stores this
 * executable's full path under Resources.RunOnce. acceptLicense writes a timestamp file and then
 * sets the acceptance value to 1. Every key is opened for writing, so the process must be
 * elevated.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SLA_LicenseAgreement.Properties;

namespace SLA_LicenseAgreement {
    class Accept {
        private RegistryKey m_key;
        /// <summary>
        /// The folder must already exist, because File.Create does not create missing directories.
        /// </summary>
        private string path = @"C:\Program Files\MiveRel Software\MiveRel\SLA_Accepted";
        public int acceptLicense()
        {
            // The file is written before the registry value, so if the write throws, the value
            // stays unset and runOnceCheck keeps returning true.
            createFile();
            setRegVal();
            return 0;
        }
        public int setRunOnce()
        {
            RegistryKey runOnceKey = Registry.LocalMachine.OpenSubKey(Resources.runOncePath, true);
            runOnceKey.SetValue(Resources.RunOnce, System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            runOnceKey.Close();
            return 0;
        }
        public bool runOnceCheck()
        {
            bool status = false;
            try
            {
                m_key = Registry.LocalMachine.OpenSubKey(Resources.regPath, true);
                if (m_key == null)
                {
                    RegistryKey vendorKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE", true);
                    if (vendorKey == null)
                    {
                        return false;
                    }
                    vendorKey.CreateSubKey(@"MiveRel Software\License\MiveRelService");
                    vendorKey.Close();
                }
                m_key = Registry.LocalMachine.OpenSubKey(Resources.regPath, true);
                if (m_key == null)
                {
                    MessageBox.Show("Can't open or create MiveRel registry key!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                int val = 0;
                // A missing value means not yet accepted, which gives true. An existing value must
                // be a 32-bit integer, and only 1 gives false, so 0 or 2 still give true. A value
                // of another type fails the cast and reaches the catch with status still false.
                status = m_key.GetValue(Resources.registerKey) == null;
                if (status == false)
                {
                    val = (int)m_key.GetValue(Resources.registerKey);
                    if (1 == val)
                    {
                        status = false;
                    }
                    else
                    {
                        status = true;
                    }
                }
                m_key.Close();
            }
            catch(Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return status;
        }
        private int setRegVal()
        {
            m_key = Registry.LocalMachine.OpenSubKey(Resources.regPath, true);
            // An int is stored as a DWORD, which the int cast in runOnceCheck reads back as 1.
            m_key.SetValue(Resources.registerKey, 1);
            m_key.Close();
            return 0;
        }
        private int createFile()
        {
            // The current culture formats the timestamp. GetBytes returns the encoded text without
            // a byte order mark.
            String date = DateTime.Now.ToString();
            FileStream file = null;
            if(File.Exists(path))
            {
                file = File.Open(path, FileMode.Truncate);
            }
            else
            {
                file = File.Create(path);
            }
            byte[] bytes = new UTF8Encoding(true).GetBytes(date);
            file.Write(bytes, 0, bytes.Length);
            file.Close();
            return 0;
        }
    }
}
