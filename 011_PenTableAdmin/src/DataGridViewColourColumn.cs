/*
 * Grid column that uses DataGridViewColourCell as its cell template and hands an optional list of
 * ColourValue entries to the template cell for id lookups.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dbtAttrLib = weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewColourColumn : DataGridViewColumn
    {
        private List<dbtAttrLib.ColourValue>  m_colourTable;

        #region 
        public DataGridViewColourColumn()
            : base( new DataGridViewColourCell())
        { }

        public DataGridViewColourColumn( List<dbtAttrLib.ColourValue>  table) 
            : base( new DataGridViewColourCell( table))
        {
            m_colourTable = table;
        }

        public override DataGridViewCell  CellTemplate
        {
            get    {  return base.CellTemplate;  }
            set
           {
               // A template that is neither null nor of a type assignable from
               // DataGridViewColourCell is rejected with InvalidCastException. In that case the
               // column keeps its current template.
               if(   value != null && 
                  !( value.GetType().IsAssignableFrom( typeof(DataGridViewColourCell))))
                          throw new System.InvalidCastException("Must be a colour cell");
               else   
                     base.CellTemplate = value;
           }
        }
        #endregion
    }
}
