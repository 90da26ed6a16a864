/*
 * Base for upgrade steps, each fixing a source and target version and up to three SQL script byte
 * arrays run in pre, body and post phases. The three public execute methods share one private
 * helper. That helper either logs and skips a missing script or passes the bytes and database to
 * UpgradeSupport.ExecuteSql, returning its success flag. Step itself does not enforce the order of
 * the phases.
 */
using DBMaintain;

namespace CoTaxProMaintain
{
    public abstract class Step: IStep
    {
        private Version _SourceVersion;
        private Version _TargetVersion;
        private byte[] _Pre;
        private byte[] _Body;
        private byte[] _Post;

        public Version SourceVersion
        {
            get
            {
                return _SourceVersion;
            }
        }

        public Version TargetVersion
        {
            get
            {
                return _TargetVersion;
            }
        }

        protected Step(Version sourceVersion, Version targetVersion, byte[] pre, byte[] body, byte[] post)
        {
            _SourceVersion = sourceVersion;
            _TargetVersion = targetVersion;
            _Pre = pre;
            _Body = body;
            _Post = post;
        }

        private byte[] Pre
        {
            get
            {
                return _Pre;
            }
        }

        private byte[] Body
        {
            get
            {
                return _Body;
            }
        }

        private byte[] Post
        {
            get
            {
                return _Post;
            }
        }

        public bool ExecutePre(Database database, Log log)
        {
            // The label uses the runtime subclass name, so a V730ToV740 step logs as
            // CoTaxProMaintain.V730ToV740.ExecutePre.
            return Execute(database, log, $"{GetType().FullName}.ExecutePre", Pre);
        }

        public bool Execute(Database database, Log log)
        {
            return Execute(database, log, $"{GetType().FullName}.ExecuteBody", Body);
        }


        public bool ExecutePost(Database database, Log log)
        {
            return Execute(database, log, $"{GetType().FullName}.ExecutePost", Post);
        }

        /// <summary>
        /// A null script logs at debug level and counts as success, so a step with no pre script
        /// passes that phase. Otherwise the result is whatever ExecuteSql returns for the bytes.
        /// </summary>
        private bool Execute(Database database, Log log, string method, byte[] resource)
        {
            if (resource == null)
            {
                log.Log(Log.ELevel.Debug, method, "Nothing to do");
                return true;
            }
            else
            {
                log.Log(Log.ELevel.Debug, method, "Running script from resource");
                return UpgradeSupport.ExecuteSql(resource, database);
            }
        }
    }
}
