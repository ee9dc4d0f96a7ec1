/*
 * Writes a diagnostic HTML report to a fixed file in the user's temp folder and can hand that file
 * to the process starter to open it. The constructor fixes an ordered list of section objects;
 * create opens the writer, writes the head, a caption with creation time and a table of contents
 * linking to each section, then each section's body in the same order, and closes the file. Every
 * write goes through the one writer field, which is open only while create runs, so open and
 * getHtmlFile are only meaningful after create.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using ClrLib.Interfaces;
using weldavik.bridge;
using BriroBex.Impl.SysLog;
using BriroBex.Services.Intf;

namespace BriroBex.Services.Impl
{
    class WeldavikSystemLogService : IWeldavikSystemLogService
    {
        ClrLib.Interfaces.IProcessStarter processStarter = null;
        /// <summary>
        /// Static, so every instance writes to and opens the same path, and each create replaces
        /// the previous report.
        /// </summary>
        static string htmlLogFile = Path.Combine(Path.GetTempPath(), "WeldavikSysLog.htm");
        /// <summary>
        /// Set by create's using statement and disposed when it ends; the write helpers depend on
        /// it being open.
        /// </summary>
        StreamWriter htmlWriter;
        ILocalization m_localization = null;
        Encoding encodingForHtmlWriter = Encoding.UTF8;
        /// <summary>
        /// Order here sets the order of both the table of contents and the section bodies.
        /// </summary>
        IList<AbstractSection> sections = new List<AbstractSection>();

        internal WeldavikSystemLogService(IDirectories directories, ILocalization localization, ClrLib.Interfaces.IProcessStarter processStarter, ClrLib.OS.Intf.OSHelperInterface osHelper)
        {
            this.m_localization = localization;
            this.processStarter = processStarter;

            // Only the system section uses the registry locator.
            BriroBex.Intf.IRegistryLocator registryLocator = new BriroBex.Impl.RegistryLocator();

            sections.Add(new DrivesSection(m_localization));
            sections.Add(new ExeFilesSection(m_localization, directories));
            sections.Add(new DllFilesInExeFolderSection(m_localization, directories));
            sections.Add(new ArdFilesSection(m_localization, directories));
            sections.Add(new LibFilesSection(m_localization, directories));
            sections.Add(new UserFilesSection(m_localization, directories));
            sections.Add(new WeldavikMainIniSection(m_localization, directories));
            sections.Add(new WeldavikPmnIniSection(m_localization, directories));
            sections.Add(new WeldavikUsrIniSection(m_localization, directories));
            sections.Add(new DongleSection(m_localization, directories));
            sections.Add(new SystemSection(m_localization, registryLocator));
            sections.Add(new WindowsSection(m_localization, processStarter, osHelper));
            sections.Add(new SystemVariablesSection(m_localization));
            sections.Add(new RAMSection(m_localization));
            sections.Add(new DriversSection(m_localization, processStarter));
            sections.Add(new ServicesSection(m_localization,processStarter));
            sections.Add(new UpdateLogSection(m_localization, directories));
            sections.Add(new TerminalServerSection(m_localization, processStarter));
            sections.Add(new FilePermissionsSection(m_localization, directories, processStarter));
        }

        public void create()
        {
            // false means overwrite: an existing report at the path is truncated, not appended to.
            using (htmlWriter = new StreamWriter(htmlLogFile, false, encodingForHtmlWriter))
            {
                writeWeldavikSystemLog();
            }
        }

        void FileWriteLine(string line)
        {
            htmlWriter.WriteLine(line);
        }
        public void open()
        {
            // The process starter receives the report path itself; what opens it is up to the
            // starter.
            this.processStarter.Start(htmlLogFile, null, false);
        }

        void writeWeldavikSystemLog()
        {
            FileWriteLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" \"http://www.w3.org/TR/REC-html40/loose.dtd\">");
            FileWriteLine("<html>");
            writeHead();
            FileWriteLine("<body bgcolor=\"white\" text=\"black\" link=\"blue\" vlink=\"purple\" alink=\"red\">");
            writeCaptionAndCreationDate();
            writeListOfContent();
            // Two lines of twelve breaks each push the section bodies below the contents list.
            FileWriteLine("<br><br><br><br><br><br><br><br><br><br><br><br>");
            FileWriteLine("<br><br><br><br><br><br><br><br><br><br><br><br>");
            writeSectionContents();
            FileWriteLine("</font>");
            FileWriteLine("</body>");
            FileWriteLine("</html>");
        }

        internal void writeHead()
        {
            FileWriteLine("<head>");
            FileWriteLine("<meta http-equiv=\"content-type\" content=\"text/html; charset=iso-8859-1\">");
            FileWriteLine("<meta http-equiv=\"Content-Style-Type\" content=\"text/css\">");
            FileWriteLine(string.Format("<meta name=\"generator\" content=\"{0}\">", m_localization.localize("BriroBex", "Generator")));
            FileWriteLine(string.Format("<title>{0}</title>", m_localization.localize("BriroBex", "Title")));
            FileWriteLine("</head>");
        }

        /// <summary>
        /// Writes all breaks on a single line; count 3 gives three br tags together, and count 0 or
        /// less writes an empty line.
        /// </summary>
        internal void addLineBreaks(int count = 1)
        {
            var br = new StringBuilder();
            for (var i = 0; i < count; i++)
            {
                br.Append("<br />");
            }

            FileWriteLine(br.ToString());  
        }

        internal void writeCaptionAndCreationDate()
        {
            FileWriteLine("<p style=\"margin-top:0; margin-bottom:0;\">");
            addLineBreaks();
            // The TOP anchor is the target of the back link written after every section.
            writeAnchor("TOP");
            writeCaption();
            System.DateTime currentDate = System.DateTime.Now;
            // Day, month, hour and minute are written without zero padding, so a time of nine
            // hours and five minutes shows as 9:5.
            FileWriteLine("<font face=\"Verdana\" size=\"2\">" + m_localization.localize("BriroBex", "LogfileCreationDate") + " " +
                currentDate.Day.ToString() + "." + currentDate.Month.ToString() + "." + currentDate.Year.ToString() + "  " + m_localization.localize("BriroBex", "LogfileCreationTime") + ": "
                + currentDate.Hour.ToString() + ":" + currentDate.Minute.ToString() + "<br>");
            addLineBreaks(3);
            FileWriteLine("</font>");
        }

        /// <summary>
        /// With the default empty text the anchor is invisible and only serves as a link target.
        /// </summary>
        internal void writeAnchor(string anchorName, string anchorText = "")
        {
            FileWriteLine(string.Format(@"<a name=""{0}"">{1}</a>", anchorName, anchorText));
        }

        void writeCaption()
        {
            writeCaptionDelimeter();
            FileWriteLine("<font face=\"Verdana\" size=\"3\"><b>");
            FileWriteLine(m_localization.localize("BriroBex", "Caption"));
            addLineBreaks();
            FileWriteLine("</b></font>");
            writeCaptionDelimeter();
            addLineBreaks(2);
        }

        void writeCaptionDelimeter()
        {
            FileWriteLine("<font face=\"Verdana\" size=\"2\">==================================================================<br></font>");
        }

        internal void writeListOfContent()
        {
            FileWriteLine("<font face=\"Verdana\" size=\"3\">");
            FileWriteLine(string.Format("<u><b>{0}:</b></u><br><br>", m_localization.localize("BriroBex", "Contents")));
            FileWriteLine("</font>");
            FileWriteLine("<ul style=\"font: 10pt Verdana\">");
            foreach (var section in sections)
            {
                FileWriteLine("<li>");
                // LinkName is also the anchor name written before each body in addSectionContent,
                // which ties each entry to its section.
                addLinkTo(section.LinkName, section.SectionName);
                FileWriteLine("</li>");
            }
            FileWriteLine("</ul>");
        }

        internal void writeSectionContents()
        {
            // Walks the same list as the contents, so anchors and links stay in step.
            foreach (var section in sections)
            {
                addSectionContent(section);
            }
        }

        internal void addSectionContent(AbstractSection section)
        {
            writeAnchor(section.LinkName);
            addLineBreaks();
            addSectionCaption(section);
            FileWriteLine("<pre style=\"font: 9pt Courier New\">");
            // A section that throws keeps whatever it already wrote, gets an Error line with the
            // exception message after it, and the remaining sections are still written.
            try
            {
                // The section writes straight into the shared writer, inside the pre block opened
                // above.
                section.addContent(htmlWriter);
            }
            catch (System.Exception ex)
            {
                FileWriteLine("Error: " + ex.Message);
            }
            FileWriteLine("</pre>");

            FileWriteLine("<font face=\"Courier New\" size=\"2\">");
            addLinkTo("TOP", "--> " + m_localization.localize("BriroBex", "LinkToTop"));
            FileWriteLine("</font>");

            addLineBreaks(7);
        }

        internal void addSectionCaption(AbstractSection section)
        {
            FileWriteLine("<font face=\"Courier New\" size=\"2\">");
            FileWriteLine(string.Format("<b>{0}<br>", "------------------------------------------------------------------"));
            FileWriteLine(section.SectionName);
            FileWriteLine(string.Format("<br>{0}</b><br>", "------------------------------------------------------------------"));
            FileWriteLine("</font>");
        }

        internal void addLinkTo(string anchorName, string linkName)
        {
            FileWriteLine(string.Format("<a href=\"#{0}\">{1}</a>",anchorName, linkName));
        }

        public string getHtmlFile()
        {
            // Returns the path whether or not create has run yet.
            return htmlLogFile;
        }
    }
}
