/*
 * Holds six string fields and one date as a plain record with no behaviour of its own.
 */
using System;

namespace GarriZa
{
    class c_Files
    {
        public string SRC = string.Empty;
        public string DST = string.Empty;
        public string PATH = string.Empty;
        public string TYP = string.Empty;
        public string INFO = string.Empty;
        public string OPERATION = string.Empty;
        /// <summary>
        /// MinValue marks an unset date, because DateTime cannot be null.
        /// </summary>
        public DateTime DATE = DateTime.MinValue;
    }
}
