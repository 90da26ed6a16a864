/*
 * Exposes a row's UniqueTaxReference column as a string and reads a null cell as an empty string.
 */
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;

namespace Garrirel.Integration.Common.Xps.DomainModel.Tax
{
    public class TaxableEntity : EntityBase, ITaxableEntity
    {
        #region Constructors
        internal TaxableEntity(DataRow entityRow)
            : base(entityRow)
        {
            // Looks the column up once by name; the row's table must have a column with that name
            // for the property to work.
            UTRColumn = base.EntityRow.Table.Columns[UTRColumnName];
        }
        #endregion

        #region private interface
        internal const string UTRColumnName = "UniqueTaxReference";
        DataColumn UTRColumn;
        #endregion

        public virtual string UniqueTaxReference
        {
            get
            {
                // A null cell reads as an empty string, so callers can't tell a missing reference
                // from an empty one.
                return (!base.EntityRow.IsNull(this.UTRColumn)) ? (string)base.EntityRow[this.UTRColumn] : string.Empty;
            }
            set
            {
                base.EntityRow[this.UTRColumn] = value;
            }
        }
    }
}
