using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
    /// <summary>
    /// Message containing a list of entities to be transfered by the ProviderConnector.
    /// </summary>
    public class EntityUpliftMessage : EntityUpliftMessageBase
    {
        /// <summary>
        /// A data table with the entities that should be transfered from local application.
        /// </summary>
        /// <remarks>
        /// 	<para>The table's columns define the local ID and client code, and its row entries are filled out by the
        /// local broker with entities with that client code. It does not define an entity hierarchy, but serves as
        /// the base for the tables being transfered. The interface providers can overlay hierarchic datatables
        /// of the same classes as their tables point to.</para>
        /// </remarks>
        [XmlIgnore()]
        public override DataTable EntityTransferList
        {
            get
            {
                object value = Get("EntityTransferList");
                if (value == null)
                {
                    // The default is an empty five-column table inside a DataSet named Wrapper.
                    // The DataSet, not the table, is what gets stored.
                    DataSet dataSet = new DataSet("Wrapper");
                    DataTable list = new DataTable("Local Application");

                    dataSet.Tables.Add(list);

                    list.Columns.Add(new DataColumn("LocalID", typeof(string)));
                    list.Columns.Add(new DataColumn("Name", typeof(string)));
                    list.Columns.Add(new DataColumn("ClientCode", typeof(string)));
                    list.Columns.Add(new DataColumn("Status", typeof(string)));
                    list.Columns.Add(new DataColumn("Type", typeof(EntityType)));

                    value = dataSet;
                    Set("EntityTransferList", value);
                }
                return ((DataSet)value).Tables[0];
            }
            set
            {
                DataSet dataSet = new DataSet("Wrapper");
                // A DataTable can belong to only one DataSet, and adding it while it is still
                // attached throws ArgumentException. It is detached first, which also removes it
                // from the caller's DataSet.
                if (value.DataSet != null)
                    value.DataSet.Tables.Remove(value.TableName);

                // The assigned table's columns are kept as they are and are not checked against
                // the default layout.
                dataSet.Tables.Add(value);
                Set("EntityTransferList", dataSet);
            }
        }
    }
}
