/*
 * Wraps a WinForms OpenFileDialog behind IWeldavikOpenFileDialog, with each property reading or
 * writing the wrapped dialog directly. The caller sets properties, calls ShowDialog, then reads
 * FileName or FileNames. Dispose releases the wrapped dialog, and the wrapper is unusable after
 * that.
 */
using ClrLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClrLib
{
    public class WeldavikOpenFileDialog : IWeldavikOpenFileDialog, IDisposable
    {
        /// <summary>
        /// The finalizer passes false, and Dispose(false) touches nothing, so a finalizer run alone
        /// leaves the wrapped dialog as it is.
        /// </summary>
        ~WeldavikOpenFileDialog()
        {
            Dispose(false);
        }

        public virtual string DefaultExt
        {
            get
            {
                return m_ofd.DefaultExt;
            }
            set
            {
                m_ofd.DefaultExt = value;
            }
        }

        public virtual string Filter
        {
            get
            {
                return m_ofd.Filter;
            }
            set
            {
                m_ofd.Filter = value;
            }
        }

        public virtual string FileName 
        {
            get
            {
                return m_ofd.FileName;
            }
            set
            {
                m_ofd.FileName = value;
            }
        }
        /// <summary>
        /// Builds a new list from the dialog's array on each read, so changes to the list do not
        /// reach the dialog.
        /// </summary>
        public virtual IList<string> FileNames 
        {
            get
            {
                return m_ofd.FileNames.ToList();
            }
        }

        public virtual string InitialDirectory
        {
            get
            {
                return m_ofd.InitialDirectory;
            }
            set
            {
                m_ofd.InitialDirectory = value;
            }
        }

        public bool Multiselect 
        { 
            get => m_ofd.Multiselect;
            set 
            {
                m_ofd.Multiselect = value;
            }
        }

        public bool AddExtension 
        { 
            get => m_ofd.AddExtension;
            set 
            {
                m_ofd.AddExtension = value;
            }
        }

        public string Title 
        { 
            get => m_ofd.Title;
            set 
            {
                m_ofd.Title = value;
            }
        }

        private OpenFileDialog m_ofd = new OpenFileDialog();

        public virtual DialogResult ShowDialog()
        {
            return m_ofd.ShowDialog();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path frees and nulls the dialog. A second Dispose finds null and does
        /// nothing, but any property or ShowDialog call after it throws NullReferenceException.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_ofd != null)
            {
                m_ofd.Dispose();
                m_ofd = null;
            }
        }
    }
}
