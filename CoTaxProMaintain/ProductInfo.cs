/*
 * Describes the product to DBMaintain with a fixed name, a minimum SQL Server version, and the
 * database's current version read from its Version table.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace CoTaxProMaintain
{
    public class ProductInfo : DBMaintain.IProductInfo
    {
        public ProductInfo()
        {
        }

        public string Name
        {
            get
            {
                return "CoTax SA";
            }
        }

        public short MinimumSQLServerVersion()
        {
            return 7;
        }

        /// <summary>
        /// Tries the four-column query first and falls back to the three-column query only if the
        /// first one fails to execute. In the fallback, revision stays 0, so a row (5,0,509) gives
        /// 5.0.0.509.
        /// </summary>
        public DBMaintain.Version Version(DBMaintain.Database oDatabase)
        {
            System.Data.DataSet ds = null;
            int major;
            int minor;
            int revision;
            int build;
            string sql;

            major = 0;
            minor = 0;
            revision = 0;
            build = 0;

            sql = "SELECT MajorVersion,MinorVersion,SpecialVersion,Build FROM Version";
            if (oDatabase.ExecuteWithResults(sql, ref ds))
            {
                // Anything other than exactly one table with one row is logged as fatal and leaves
                // all parts at 0. A wrong row count here does not fall back to the second query.
                if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                {
                    System.Data.DataRow row = ds.Tables[0].Rows[0];
                    major = Conversions.ToInteger(row[0]);
                    minor = Conversions.ToInteger(row[1]);
                    revision = Conversions.ToInteger(row[2]);
                    build = Conversions.ToInteger(row[3]);
                }
                else
                {
                    oDatabase.Server.Engine.Log.Log(DBMaintain.Log.ELevel.eFatal, this.GetType().FullName, "Table 'Version' doesn't contain one row");
                }
            }
            else
            {
                sql = "SELECT MajorVersion,MinorVersion,Build FROM Version";
                if (oDatabase.ExecuteWithResults(sql, ref ds))
                {
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                    {
                        System.Data.DataRow row = ds.Tables[0].Rows[0];
                        major = Conversions.ToInteger(row[0]);
                        minor = Conversions.ToInteger(row[1]);
                        build = Conversions.ToInteger(row[2]);
                    }
                    else
                    {
                        oDatabase.Server.Engine.Log.Log(DBMaintain.Log.ELevel.eFatal, this.GetType().FullName, "Table 'Version' doesn't contain one row");
                    }
                }
                else
                {
                    oDatabase.Server.Engine.Log.Log(DBMaintain.Log.ELevel.eFatal, this.GetType().FullName, "Version look-up failed, assuming version 0.0.0.0");
                }
            }
            // Name tags the version with the product, the same name every step passes to
            // CreateVersion, so a version read here can be compared with the steps' versions.
            return oDatabase.Server.Engine.CreateVersion(major, minor, revision, build, Name);
        }
    }
}
