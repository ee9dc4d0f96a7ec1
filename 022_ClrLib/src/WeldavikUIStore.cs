using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ClrLib
{
    /// <summary>
    /// Remembers where windows were and how wide their grid columns were, in WeldavikUIStore.ini
    /// in one folder. Each form has a section named after its Name; its grids are keyed by
    /// their Name, so a grid keeps its layout only under a fixed name.
    /// </summary>
    public class WeldavikUIStore : IWeldavikUIStore
    {
        private readonly IniFile m_ini;

        public WeldavikUIStore(string sFolder)
        {
            m_ini = new IniFile(new FileSystem(), Path.Combine(sFolder, "WeldavikUIStore.ini"));
        }

        /// <summary>
        /// Applies stored placement and column widths; a form never stored keeps its own. A
        /// placement that is on no screen any more is not applied.
        /// </summary>
        public void LoadFormData(Form form)
        {
            string section = form.Name;
            string bounds = m_ini.sGetValue(section, "Bounds", "");
            if (bounds != "")
            {
                int[] b = bounds.Split(',').Select(int.Parse).ToArray();
                var rectangle = new Rectangle(b[0], b[1], b[2], b[3]);
                if (Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(rectangle)))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = rectangle;
                }
            }
            form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), m_ini.sGetValue(section, "WindowState", form.WindowState.ToString()));
            foreach (DataGridView grid in grids(form))
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    string width = m_ini.sGetValue(section, grid.Name + "." + column.Name, "");
                    if (width != "")
                    {
                        column.Width = int.Parse(width);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the form's placement (its normal bounds when maximized or minimized) and column
        /// widths; Save writes them.
        /// </summary>
        public void SetFormData(Form form)
        {
            string section = form.Name;
            Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            m_ini.vWriteEntry(section, "Bounds", string.Join(",", r.X, r.Y, r.Width, r.Height));
            m_ini.vWriteEntry(section, "WindowState", form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal.ToString() : form.WindowState.ToString());
            foreach (DataGridView grid in grids(form))
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    m_ini.vWriteEntry(section, grid.Name + "." + column.Name, column.Width.ToString());
                }
            }
        }

        public void Save()
        {
            m_ini.vSave();
        }

        private static System.Collections.Generic.IEnumerable<DataGridView> grids(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is DataGridView grid)
                {
                    yield return grid;
                }
                foreach (DataGridView inner in grids(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
