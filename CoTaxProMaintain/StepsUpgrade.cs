/*
 * Defines the upgrade steps for the CoTax SA database, plus a helper that runs a SQL script
 * resource batch by batch. Each step class passes DBMaintain.Step two versions built by the
 * maintain engine, the lower one first, then null and two script resources. The Engine constructor
 * finds these classes by reflection and adds one of each to its step list. Most steps end at the
 * version the next one starts from. Several steps share both scripts and end version and differ
 * only in the build of their starting version.
 */
using System;
using System.Linq;
using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    internal static class UpgradeSupport
    {
        /// <summary>
        /// Decodes the bytes as UTF-8, applies the engine's Replace to the text, splits it into
        /// batches and runs them in order. Returns false at the first batch that fails, and true
        /// once all batches succeed or when there are none.
        /// </summary>
        public static bool ExecuteSql(byte[] res, DBMaintain.Database database)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            string sql = encoding.GetString(res);
            sql = database.Server.Engine.Replace(sql);
            // Batches split only on the exact text GO followed by CRLF, so case and line ending
            // must match. RemoveEmptyEntries drops empty pieces, such as the one between two
            // separators in a row.
            string[] arraySql = sql.Split(new string[] { "GO\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            int total = arraySql.Count();
            // done counts the batch just finished and starts at 1, so with 4 batches the progress
            // reads 25, 50, 75 and then 100.
            int done = 1;
            foreach (string s in arraySql)
            {
                System.Data.DataSet o = null;
                // A failing batch ends the method at once. Batches already run are not undone
                // here, and progress keeps the last value it was set to.
                if (!database.ExecuteWithResults(s, ref o))
                {
                    return false;
                }
                // Convert.ToInt32 rounds to the nearest integer, with ties going to even. With 3
                // batches, 33.33 becomes 33, 66.67 becomes 67 and the last batch gives 100.
                database.SetProgress(Convert.ToInt32((double)done / (double)total * 100d), "");
                done += 1;
            }
            return true;
        }
    }

    // V000 To V509
    public class V000ToV509 : DBMaintain.Step
    {
        internal V000ToV509(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(0, 0, 0, 0, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(5, 0, 9, 509, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_101, Resources.SQLSCRIPT_102)
        {
        }
    }

    // V509 To V510
    public class V509ToV510 : DBMaintain.Step
    {
        /// <summary>
        /// Ends at build 861. V510ToV520 starts from build 861 and V510build862ToV520 from build
        /// 862.
        /// </summary>
        internal V509ToV510(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(5, 0, 9, 509, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(5, 1, 0, 861, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_160, Resources.SQLSCRIPT_161)
        {
        }
    }

    // V510 build 862 To V520
    public class V510build862ToV520 : DBMaintain.Step
    {
        internal V510build862ToV520(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(5, 1, 0, 862, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(5, 2, 0, 884, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_162, Resources.SQLSCRIPT_163)
        {
        }
    }

    // V510 To V520
    public class V510ToV520 : DBMaintain.Step
    {
        internal V510ToV520(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(5, 1, 0, 861, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(5, 2, 0, 884, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_162, Resources.SQLSCRIPT_163)
        {
        }
    }

    // V520 To V521
    public class V520ToV521 : DBMaintain.Step
    {
        internal V520ToV521(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(5, 2, 0, 884, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(5, 2, 1, 885, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_164, Resources.SQLSCRIPT_165)
        {
        }
    }

    // V521 To V600
    public class V521ToV600 : DBMaintain.Step
    {
        /// <summary>
        /// Crosses to major version 6, going from build 885 to build 918.
        /// </summary>
        internal V521ToV600(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(5, 2, 1, 885, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 0, 0, 918, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_166, Resources.SQLSCRIPT_167)
        {
        }
    }

    // V600 To V601
    public class V600ToV601 : DBMaintain.Step
    {
        internal V600ToV601(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 0, 0, 918, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 0, 1, 919, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_168, Resources.SQLSCRIPT_169)
        {
        }
    }

    // V601 To V610
    public class V601ToV610 : DBMaintain.Step
    {
        internal V601ToV610(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 0, 1, 919, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 1, 0, 944, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_170, Resources.SQLSCRIPT_171)
        {
        }
    }

    // V610 To V611
    public class V610ToV611 : DBMaintain.Step
    {
        /// <summary>
        /// Revision and build each rise by one, going to 6.1.1.945.
        /// </summary>
        internal V610ToV611(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 1, 0, 944, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 1, 1, 945, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_172, Resources.SQLSCRIPT_173)
        {
        }
    }

    // V611 To V612
    public class V611ToV612 : DBMaintain.Step
    {
        /// <summary>
        /// Revision and build each rise by one, going to 6.1.2.946.
        /// </summary>
        internal V611ToV612(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 1, 1, 945, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 1, 2, 946, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_174, Resources.SQLSCRIPT_175)
        {
        }
    }

    // V612 To V613
    public class V612ToV613 : DBMaintain.Step
    {
        internal V612ToV613(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 1, 2, 946, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 1, 3, 947, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_176, Resources.SQLSCRIPT_177)
        {
        }
    }

    // V613 To V620build990
    public class V613ToV620 : DBMaintain.Step
    {
        /// <summary>
        /// Ends at build 990, which is the start of V620ToV621, not of V620Build991ToV621.
        /// </summary>
        internal V613ToV620(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 1, 3, 947, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 2, 0, 990, engine.ProductInfo.Name),
                   null, Resources.SQLSCRIPT_178, Resources.SQLSCRIPT_179)
        {
        }
    }

    // V620build991 To V621
    public class V620Build991ToV621 : DBMaintain.Step
    {
        /// <summary>
        /// Runs the same scripts as V620ToV621 but starts at build 991 instead of 990, and both end
        /// at 6.2.1.992. From this step on, each step's resources are named after a version pair
        /// and come with a _Post companion, rather than being numbered SQLSCRIPT resources.
        /// </summary>
        internal V620Build991ToV621(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 2, 0, 991, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 2, 1, 992, engine.ProductInfo.Name),
                   null, Resources.V620ToV621, Resources.V620ToV621_Post)
        {
        }
    }

    // V620 To V621
    public class V620ToV621 : DBMaintain.Step
    {
        internal V620ToV621(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 2, 0, 990, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(6, 2, 1, 992, engine.ProductInfo.Name),
                   null, Resources.V620ToV621, Resources.V620ToV621_Post)
        {
        }
    }

    // V621 To V700
    public class V621ToV700 : DBMaintain.Step
    {
        /// <summary>
        /// Crosses to major version 7, going from build 992 to build 1043.
        /// </summary>
        internal V621ToV700(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(6, 2, 1, 992, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 0, 0, 1043, engine.ProductInfo.Name),
                   null, Resources.V621ToV700, Resources.V621ToV700_Post)
        {
        }
    }

    // V700Build1043 To V710
    public class V700Build1043ToV710 : DBMaintain.Step
    {
        /// <summary>
        /// Starts at build 1043, which is exactly where V621ToV700 ends.
        /// </summary>
        internal V700Build1043ToV710(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 0, 0, 1043, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 1, 0, 1057, engine.ProductInfo.Name),
                   null, Resources.V700ToV710, Resources.V700ToV710_Post)
        {
        }
    }

    // V700 To V710
    public class V700ToV710 : DBMaintain.Step
    {
        /// <summary>
        /// Shares its scripts and its end version 7.1.0.1057 with V700Build1043ToV710. It starts at
        /// build 1044 instead of 1043.
        /// </summary>
        internal V700ToV710(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 0, 0, 1044, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 1, 0, 1057, engine.ProductInfo.Name),
                   null, Resources.V700ToV710, Resources.V700ToV710_Post)
        {
        }
    }

    // V710Build1057 To V720
    public class V710Build1057ToV720 : DBMaintain.Step
    {
        /// <summary>
        /// This is the first of four steps into 7.2.0.1084 that all run the V710ToV720 scripts.
        /// They start at builds 1057, 1058, 1059 and 1060. This one starts at 1057, where both V710
        /// steps end.
        /// </summary>
        internal V710Build1057ToV720(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 1, 0, 1057, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 2, 0, 1084, engine.ProductInfo.Name),
                   null, Resources.V710ToV720, Resources.V710ToV720_Post)
        {
        }
    }

    // V710Build1058 To V720
    public class V710Build1058ToV720 : DBMaintain.Step
    {
        /// <summary>
        /// Same scripts and end as V710Build1057ToV720, but starting at build 1058.
        /// </summary>
        internal V710Build1058ToV720(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 1, 0, 1058, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 2, 0, 1084, engine.ProductInfo.Name),
                   null, Resources.V710ToV720, Resources.V710ToV720_Post)
        {
        }
    }

    // V710Build1059 To V720
    public class V710Build1059ToV720 : DBMaintain.Step
    {
        /// <summary>
        /// Same scripts and end as V710Build1057ToV720, but starting at build 1059.
        /// </summary>
        internal V710Build1059ToV720(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 1, 0, 1059, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 2, 0, 1084, engine.ProductInfo.Name),
                   null, Resources.V710ToV720, Resources.V710ToV720_Post)
        {
        }
    }

    // V710 To V720
    public class V710ToV720 : DBMaintain.Step
    {
        /// <summary>
        /// Same scripts and end as V710Build1057ToV720, but starting at build 1060.
        /// </summary>
        internal V710ToV720(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 1, 0, 1060, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 2, 0, 1084, engine.ProductInfo.Name),
                   null, Resources.V710ToV720, Resources.V710ToV720_Post)
        {
        }
    }

    // V720Build1085 To V730
    public class V720Build1085ToV730 : DBMaintain.Step
    {
        /// <summary>
        /// Starts at build 1085, one past the 1084 that V720ToV730 starts from. Both steps run the
        /// V720ToV730 scripts and end at 7.3.0.1099.
        /// </summary>
        internal V720Build1085ToV730(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 2, 0, 1085, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 3, 0, 1099, engine.ProductInfo.Name),
                   null, Resources.V720ToV730, Resources.V720ToV730_Post)
        {
        }
    }

    // V720 To V730
    public class V720ToV730 : DBMaintain.Step
    {
        /// <summary>
        /// Starts at 7.2.0.1084, the common end version of the four V710 steps.
        /// </summary>
        internal V720ToV730(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 2, 0, 1084, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 3, 0, 1099, engine.ProductInfo.Name),
                   null, Resources.V720ToV730, Resources.V720ToV730_Post)
        {
        }
    }

    // V740 To V741
    public class V740ToV741 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 7.4.0.1123 to 7.4.1.1128, which advances the build by five within a single
        /// step.
        /// </summary>
        internal V740ToV741(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 4, 0, 1123, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 4, 1, 1128, engine.ProductInfo.Name),
                   null, Resources.V740ToV741, Resources.V740ToV741_Post)
        {
        }
    }

    // V741 To V750
    public class V741ToV750 : DBMaintain.Step
    {
        /// <summary>
        /// Starts at 7.4.1.1128, where V740ToV741 ends, and goes to 7.5.0.1143.
        /// </summary>
        internal V741ToV750(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 4, 1, 1128, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 5, 0, 1143, engine.ProductInfo.Name),
                   null, Resources.V741ToV750, Resources.V741ToV750_Post)
        {
        }
    }

    // V750 To V760
    public class V750ToV760 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 7.5.0.1143 to 7.6.0.1174.
        /// </summary>
        internal V750ToV760(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 5, 0, 1143, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 6, 0, 1174, engine.ProductInfo.Name),
                   null, Resources.V750ToV760, Resources.V750ToV760_Post)
        {
        }
    }

    // V760 To V761
    public class V760ToV761 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 7.6.0.1174 to 7.6.1.1181, where V761ToV800 starts.
        /// </summary>
        internal V760ToV761(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 6, 0, 1174, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(7, 6, 1, 1181, engine.ProductInfo.Name),
                   null, Resources.V760ToV761, Resources.V760ToV761_Post)
        {
        }
    }

    // V761 To V800
    public class V761ToV800 : DBMaintain.Step
    {
        /// <summary>
        /// Crosses to major version 8, going from build 1181 to build 1229.
        /// </summary>
        internal V761ToV800(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(7, 6, 1, 1181, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 0, 0, 1229, engine.ProductInfo.Name),
                   null, Resources.V761ToV800, Resources.V761ToV800_Post)
        {
        }
    }

    // V800 To V810
    public class V800ToV810 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 8.0.0.1229 to 8.1.0.1262.
        /// </summary>
        internal V800ToV810(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 0, 0, 1229, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 1, 0, 1262, engine.ProductInfo.Name),
                   null, Resources.V800ToV810, Resources.V800ToV810_Post)
        {
        }
    }

    // V810 To V820
    public class V810ToV820 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 8.1.0.1262 to 8.2.0.1285.
        /// </summary>
        internal V810ToV820(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 1, 0, 1262, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 2, 0, 1285, engine.ProductInfo.Name),
                   null, Resources.V810ToV820, Resources.V810ToV820_Post)
        {
        }
    }

    // V820 To V830
    public class V820ToV830 : DBMaintain.Step
    {
        /// <summary>
        /// Goes from 8.2.0.1285 to 8.3.0.1312.
        /// </summary>
        internal V820ToV830(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 2, 0, 1285, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 3, 0, 1312, engine.ProductInfo.Name),
                   null, Resources.V820ToV830, Resources.V820ToV830_Post)
        {
        }
    }

    // V830 To V831
    public class V830ToV831 : DBMaintain.Step
    {
        /// <summary>
        /// Only revision and build change, going to 8.3.1.1314.
        /// </summary>
        internal V830ToV831(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 3, 0, 1312, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 3, 1, 1314, engine.ProductInfo.Name),
                   null, Resources.V830ToV831, Resources.V830ToV831_Post)
        {
        }
    }

    // V831 To V832
    public class V831ToV832 : DBMaintain.Step
    {
        /// <summary>
        /// Only revision and build change, going to 8.3.2.1318.
        /// </summary>
        internal V831ToV832(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 3, 1, 1314, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 3, 2, 1318, engine.ProductInfo.Name),
                   null, Resources.V831ToV832, Resources.V831ToV832_Post)
        {
        }
    }

    // V832 To V833
    public class V832ToV833 : DBMaintain.Step
    {
        /// <summary>
        /// Only revision and build change, going to 8.3.3.1319, where V833ToV1510 starts.
        /// </summary>
        internal V832ToV833(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 3, 2, 1318, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(8, 3, 3, 1319, engine.ProductInfo.Name),
                   null, Resources.V832ToV833, Resources.V832ToV833_Post)
        {
        }
    }

    // V833 To V1510
    public class V833ToV1510 : DBMaintain.Step
    {
        /// <summary>
        /// Jumps from 8.3.3.1319 to major version 15 at 15.1.0.1336. No step here starts at
        /// 15.1.0.1336, so this is the highest end version among these steps.
        /// </summary>
        internal V833ToV1510(DBMaintain.IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(8, 3, 3, 1319, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(15, 1, 0, 1336, engine.ProductInfo.Name),
                   null, Resources.V833ToV1510, Resources.V833ToV1510_Post)
        {
        }
    }
}
