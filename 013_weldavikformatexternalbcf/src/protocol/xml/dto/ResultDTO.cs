/*
 * Pairs a result value with an error list that stays null until the first add. HasError becomes
 * true after any AddError or AddErrors call, even when AddErrors gets an empty list.
 */
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class ResultDTO<T>
    {
        public T Result { get; set; }

        public IList<ErrorDTO> Error { get; private set; } = null;

        public Boolean HasError { get { return Error != null; } }

        public void AddError(ErrorDTO errorDTO)
        {
            if(this.Error == null)
            {
                this.Error = new List<ErrorDTO>();
            }
            this.Error.Add(errorDTO);

        }

        /// <summary>
        /// A null errorDTOs throws in the foreach, after the list has already been created.
        /// </summary>
        public void AddErrors(IList<ErrorDTO> errorDTOs)
        {
            if (this.Error == null)
            {
                this.Error = new List<ErrorDTO>();
            }
            foreach (var e in errorDTOs)
            {
                this.Error.Add(e);
            }

        }

    }
}
