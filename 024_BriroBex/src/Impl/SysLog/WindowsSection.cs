/*
 * Collects operating system and session facts for the report: OS details, computer name, IPv4
 * addresses, virtual screen size, current user with admin status, running tasks and uninstall
 * registry entries. addContent writes them in that order, with blank lines between groups. The
 * public getters also serve WindowsSectionInterface, so callers can read single values without
 * producing report text. Each value is gathered fresh on every call; nothing is cached between
 * calls.
 */
using ClrLib.Interfaces;
using ClrLib.OS.Intf;
using weldavik.bridge;
using BriroBex.Services.Intf.SysLog;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace BriroBex.Impl.SysLog
{
    internal class WindowsSection : AbstractSection, WindowsSectionInterface
    {
        private ILocalization m_localization;
        private IProcessStarter m_processStarter;
        private OSHelperInterface m_osHelper;

        internal WindowsSection(ILocalization localization, IProcessStarter processStarter, OSHelperInterface osHelper)
        {
            m_localization = localization;
            m_processStarter = processStarter;
            m_osHelper = osHelper;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "WindowsSection"); } }
        internal override string LinkName { get { return "Windows"; } }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            // The order here fixes the layout: one line per fact, then user, task list and
            // uninstall entries separated by blank lines.
            writeOSInformation(htmlWriter);
            addComputerName(htmlWriter);
            addLocalIPs(htmlWriter);
            addScreenResolution(htmlWriter);
            htmlWriter.WriteLine();
            addCurrentUser(htmlWriter);
            htmlWriter.WriteLine();
            htmlWriter.WriteLine();
            addTaskListOutput(htmlWriter);
            htmlWriter.WriteLine();
            htmlWriter.WriteLine();
            addUninstallEntriesInRegistry(htmlWriter);
        }

        internal void writeOSInformation(StreamWriter htmlWriter)
        {
            // The line reuses the section title as its label and joins name, bitness, install
            // language and build with " | ", giving the form "label = name | 64Bit | language |
            // Build=build".
            htmlWriter.WriteLine(String.Format("{0} = {1}  |  {2}Bit  |  {3}  |  Build={4}",
                m_localization.localize("BriroBex", "WindowsSection"), getOSName(),
                getOSBit(), getCurrentUILanguage(), getOSBuild()));
        }

        private string getOSName()
        {
            return m_osHelper.GetName();
        }

        private string getOSBit()
        {
            // Only "64" or "32" can come out; it is written in front of the literal "Bit".
            return m_osHelper.Is64Bit() ? "64" : "32";
        }

        private string getCurrentUILanguage()
        {
            return m_osHelper.GetInstallLanguage();
        }

        private string getOSBuild()
        {
            return m_osHelper.GetBuild();
        }

        internal void addComputerName(StreamWriter htmlWriter)
        {
            htmlWriter.WriteLine(String.Format("{0} = {1}", m_localization.localize("BriroBex", "Windows_Computer"),
                GetComputerName()));
        }

        public string GetComputerName()
        {
            return Environment.MachineName;
        }

        internal void addLocalIPs(StreamWriter htmlWriter)
        {
            // The builder starts with the localized label and " = ", and addresses are appended
            // after it.
            StringBuilder ips = new StringBuilder(String.Format("{0} = ", m_localization.localize("BriroBex", "Windows_IpAddress")));

            foreach(string ipAddress in GetAllLocalIpAddresses())
            {
                ips.Append(ipAddress).Append(" | ");
            }
            // Drops the trailing " | " of three characters, so "a | b | " becomes "a | b".
            ips.Remove(ips.Length - 3, 3);

            htmlWriter.WriteLine(ips.ToString());
        }

        public IList<string> GetAllLocalIpAddresses()
        {
            // Resolves this machine's own host name through DNS and keeps only IPv4 (InterNetwork)
            // addresses, so IPv6 addresses never appear.
            return Dns.GetHostEntry(Dns.GetHostName()).AddressList
                                                      .Where(ip => ip.AddressFamily == AddressFamily.InterNetwork)
                                                      .Select(ip => ip.ToString())
                                                      .ToList();
        }

        private void addScreenResolution(StreamWriter htmlWriter)
        {
            htmlWriter.WriteLine(m_localization.localize("BriroBex", "Windows_ScreenResolution") + " = " + GetScreenResolution());
        }

        public string GetScreenResolution()
        {
            // VirtualScreen spans all monitors together, so two 1920x1080 screens side by side
            // give "3840x1080".
            return String.Format("{0}x{1}", SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height);
        }

        public int GetScreenDPI()
        {
            // A Graphics for the null window handle measures the screen; the vertical DPI is
            // truncated to int, and the object is disposed by the using block.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)graphics.DpiY;
            }
        }

        private void addCurrentUser(StreamWriter htmlWriter)
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // Only the built-in Administrators role is checked; the two writers differ only in the
            // localized suffix after the user name.
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                addCurrentUserAsAdmin(htmlWriter);
            else
                addCurrentUserAsNonAdmin(htmlWriter);
        }

        internal void addCurrentUserAsAdmin(StreamWriter htmlWriter)
        {
            String userIsAdminText = m_localization.localize("BriroBex", "Windows_UserIsAdmin");
            htmlWriter.WriteLine(m_localization.localize("BriroBex", "Windows_User") + ": " + GetCurrentUser() + " " + userIsAdminText);
        }

        internal void addCurrentUserAsNonAdmin(StreamWriter htmlWriter)
        {
            String userIsAdminText = m_localization.localize("BriroBex", "Windows_UserIsNotAdmin");
            htmlWriter.WriteLine(m_localization.localize("BriroBex", "Windows_User") + ": " + GetCurrentUser() + " " + userIsAdminText);
        }

        /// <summary>
        /// Returns the Windows account name of the current process identity.
        /// </summary>
        public string GetCurrentUser()
        {
            return WindowsIdentity.GetCurrent().Name;
        }

        internal void addTaskListOutput(StreamWriter htmlWriter)
        {
            // Runs tasklist through cmd and copies its output verbatim. Splitting on
            // Environment.NewLine with RemoveEmptyEntries drops blank lines.
            string tasklistOutput = m_processStarter.StartAndReturnOutput("cmd.exe", "/c tasklist.exe");

            System.Collections.Generic.IEnumerable<string> lines = tasklistOutput.Split(new string[] { Environment.NewLine },
                                                                                        StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                htmlWriter.WriteLine(line);
            }
        }

        private void addUninstallEntriesInRegistry(StreamWriter htmlWriter)
        {
            // Each dictionary key is written on its own line, followed by its values indented and
            // tab separated as name, kind and value.
            IDictionary<string, IList<Tuple<string, string, string>>> swKeysAndValues = GetSoftwareUninstallRegistryKeys();

            foreach (string swKey in swKeysAndValues.Keys)
            {
                htmlWriter.WriteLine(swKey);
                foreach (Tuple<string, string, string> swKV in swKeysAndValues[swKey])
                {
                    htmlWriter.WriteLine("\t" + swKV.Item1 + "\t\t" + swKV.Item2 + "\t\t" + swKV.Item3);
                }
            }
        }

        public IDictionary<string, IList<Tuple<string, string, string>>> GetSoftwareUninstallRegistryKeys()
        {
            Dictionary<string, IList<Tuple<string, string, string>>> uninstallEntires = new Dictionary<string, IList<Tuple<string, string, string>>>();

            // Reads the machine-wide uninstall key; if it cannot be opened, the dictionary comes
            // back empty.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall"))
            {
                if (key != null)
                {
                    // Each subkey name is opened in turn. RegistryKey.ToString gives the full key
                    // path, which stays unique per subkey and so is safe as a dictionary key.
                    foreach (RegistryKey subKey in key.GetSubKeyNames().Select(name => key.OpenSubKey(name)))
                    {
                        List<Tuple<string, string, string>> edata = new List<Tuple<string, string, string>>();
                        foreach (string sname in subKey.GetValueNames())
                        {
                            // Each value becomes a (name, kind, text) triple; binary and
                            // multi-string values print their .NET type name, such as
                            // "System.Byte[]", instead of their content.
                            edata.Add(new Tuple<string, string, string>(sname, subKey.GetValueKind(sname).ToString(), subKey.GetValue(sname).ToString()));
                        }
                        uninstallEntires.Add(subKey.ToString(), edata);
                    }
                }
            }

            return uninstallEntires;
        }
    }
}
