/*
 * Wraps a WinForms SaveFileDialog behind IWeldavikSaveFileDialog and adds filters that carry an
 * id, so after ShowDialog the caller can ask which kind of file was chosen. Filters with ids need
 * InitFiltersWithId first, then one AddFilterWithId per filter, each of which rebuilds Filter.
 * Setting Filter directly afterwards leaves the id list out of step.
 */
using ClrLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ClrLib
{
    public class WeldavikSaveFileDialog : IWeldavikSaveFileDialog, IDisposable
    {
        ~WeldavikSaveFileDialog()
        {
            Dispose(false);
        }

        public bool AddExtension 
        {
            get
            {
                return m_sfd.AddExtension;
            }
            set
            {
                m_sfd.AddExtension = value;
            }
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

        public virtual int FilterIndex
        {
            get
            {
                return this.m_sfd.FilterIndex;
            }
            set
            {
                this.m_sfd.FilterIndex = value;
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

        private SaveFileDialog m_sfd = new SaveFileDialog();
        private List<Tuple<string, string>> m_filtersWithId;

        public string Title 
        { 
            get => m_sfd.Title;
            set 
            {
                m_sfd.Title = value;
            }
        }

        public void InitFiltersWithId()
        {
            m_filtersWithId = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Each filter text should be a description and a pattern joined by a bar, since all
        /// filters are joined with further bars into Filter. Without a prior InitFiltersWithId the
        /// list is null and this call throws.
        /// </summary>
        public void AddFilterWithId(string filter, string id)
        {
            m_filtersWithId.Add(new Tuple<string, string>(filter, id));
            this.Filter = String.Join("|", m_filtersWithId.Select(f => f.Item1));
        }

        /// <summary>
        /// FilterIndex counts from 1, so after adding ("Text|*.txt", "txt") and ("CSV|*.csv",
        /// "csv") and choosing the second, this returns "csv". An index outside the list, or no
        /// list at all, gives null.
        /// </summary>
        public virtual string FilterIndexId
        {
            get
            {
                try
                {
                    return m_filtersWithId[this.FilterIndex - 1].Item2;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        
        }

        public virtual DialogResult ShowDialog()
        {
            return m_sfd.ShowDialog();
        }

        #region IDisposable Lifecycle Management

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path frees and nulls the dialog. After that every property and
        /// ShowDialog call throws NullReferenceException, while a repeated Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_sfd != null)
            {
                m_sfd.Dispose();
                m_sfd = null;
            }
        }
        #endregion
    }
}
