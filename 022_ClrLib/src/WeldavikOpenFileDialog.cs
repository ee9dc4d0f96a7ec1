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
        /// Dispose(false) releases nothing, so the inner dialog is freed only by calling Dispose().
        /// </summary>
        ~WeldavikOpenFileDialog()
        {
            Dispose(false);
        }

        public virtual string DefaultExt
        {
            get
            {
                return m_sfd.DefaultExt;
            }
            set
            {
                m_sfd.DefaultExt = value;
            }
        }

        public virtual string Filter
        {
            get
            {
                return m_sfd.Filter;
            }
            set
            {
                m_sfd.Filter = value;
            }
        }

        public virtual string FileName 
        {
            get
            {
                return m_sfd.FileName;
            }
            set
            {
                m_sfd.FileName = value;
            }
        }
        public virtual IList<string> FileNames 
        {
            get
            {
                // Copies into a new list; changes to it do not reach the dialog. It holds several
                // names only when Multiselect is true.
                return m_sfd.FileNames.ToList();
            }
        }

        public virtual string InitialDirectory
        {
            get
            {
                return m_sfd.InitialDirectory;
            }
            set
            {
                m_sfd.InitialDirectory = value;
            }
        }

        public bool Multiselect 
        { 
            get => m_sfd.Multiselect;
            set 
            {
                m_sfd.Multiselect = value;
            }
        }

        public bool AddExtension 
        { 
            get => m_sfd.AddExtension;
            set 
            {
                m_sfd.AddExtension = value;
            }
        }

        public string Title 
        { 
            get => m_sfd.Title;
            set 
            {
                m_sfd.Title = value;
            }
        }

        /// <summary>
        /// Set to null by Dispose; any member used after that throws NullReferenceException.
        /// </summary>
        private OpenFileDialog m_sfd = new OpenFileDialog();

        public virtual DialogResult ShowDialog()
        {
            return m_sfd.ShowDialog();
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer has nothing left to do once the dialog is freed, so it is skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_sfd != null)
            {
                m_sfd.Dispose();
                m_sfd = null;
            }
        }
    }
}
