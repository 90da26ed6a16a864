using System;
using System.Xml;
using System.IO;
using System.Security;
using System.Threading;
using System.Timers;
using Garrirel.Integration.Framework.Functions;
namespace Garrirel.Integration.Framework.Storage
{
    public delegate void StorageEvent(object sender, EventArgs e);
    /// <summary>
    /// The lock is static, so every StorageFile instance in the process shares it. Reads, writes
    /// and change handling for different files never run at the same time. Monitor locks are
    /// reentrant, so members that call each other while holding it do not deadlock.
    /// </summary>
    public class StorageFile : IStorage
    {
        #region Members

        protected static string DebugCategory = "Storage File";
        //Lock access to the files
        protected static readonly object ACCESSLOCK = new object();


        protected string _name = null;
        /// <summary>
        /// The full location of the file
        /// </summary>
        protected string _filepath = null;
        /// <summary>
        /// Raw serialized content of the file.
        /// </summary>
        protected string _cache = null;

        /// <summary>
        /// The original content when the file was loaded.
        /// </summary>
        protected string _original = null;
        /// <summary>
        /// In case the file has been deserialized, it will be kept constructed here.
        /// </summary>
        protected object _constructed = null;
        /// <summary>
        /// Monitor the file for changes
        /// </summary>
        protected FileSystemWatcher _watcher = null;
        /// <summary>
        /// Last error message
        /// </summary>
        protected string _lastError = null;
        /// <summary>
        /// Type the file should be cast as.
        /// </summary>
        protected Type _type = null;

        /// <summary>
        /// This holds the pending 100 ms delay after a change event. It is null when no reload is
        /// waiting, and further change events are dropped while it is set.
        /// </summary>
        protected System.Timers.Timer _modifiedTimer = null;
        /// <summary>
        /// When writing to the file we will ignore the change events.
        /// </summary>
        protected System.Timers.Timer _ignoreEventsTimer = null;
        /// <summary>
        /// Should changes to the file be ignored by the file watcher?
        /// This allows us to determine which events should be ignored
        /// </summary>
        protected bool _ignoreEvents = false;
        #endregion

        #region Properties

        /// <summary>
        /// Fullpath of the file
        /// </summary>
        public string FilePath
        {
            get { lock (ACCESSLOCK) { return _filepath; } }
            set
            {
                lock (ACCESSLOCK)
                {
                    //Disable the old watcher
                    if (_filepath != null)
                    {
                        _watcher.EnableRaisingEvents = false;
                    }
                    // An empty path is stored as null, like an unset one.
                    if (value == String.Empty)
                        value = null;
                    // A relative path is stored in full, so a bare file name is in the current
                    // folder.
                    _filepath = value == null ? null : Path.GetFullPath(value);
                    // With no path the watcher stays disabled and the text cached from the
                    // previous file is kept.
                    if (_filepath != null)
                    {
                        // The object built from the previous file's text is dropped.
                        _constructed = null;
                        //Specify new file
                        _cacheFile();
                    }
                }
            }
        }
        public bool Exists
        {
            get
            {
                lock (ACCESSLOCK)
                {
                    if (_filepath != null)
                        return File.Exists(_filepath);
                    else
                        return false;
                }
            }
        }

        public XmlDocument XmlContent
        {
            get
            {
                lock (ACCESSLOCK)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // A new document is parsed on every access, so edits made to it are not
                        // stored. Null is returned and LastError set when the text does not parse.
                        doc.LoadXml(this._cache);
                        return doc;
                    }
                    catch (Exception e)
                    {
                        _lastError = e.Message;
                        return null;
                    }
                }
            }
        }

        public string SerializedContent
        {
            get { lock (ACCESSLOCK) { return _cache; } }
            set
            {
                lock (ACCESSLOCK)
                {
                    _cache = value;
                    // Assigning writes through to disk at once. The constructed object is not
                    // cleared here, so Get keeps returning it until Set or a reload replaces it.
                    _write();
                }
            }
        }

        public Type Type
        {
            get { lock (ACCESSLOCK) { return _type; } }
            set
            {
                lock (ACCESSLOCK)
                {
                    _type = value;
                    //Being written to, make obsolete
                    _constructed = null;
                }
            }
        }

        /// <summary>
        /// In case the content is invalid.
        /// </summary>
        public string LastError
        {
            // Reading clears the message, so a second read returns null until a new error occurs.
            get { lock (ACCESSLOCK) { string s = _lastError; _lastError = null; return s; } }
        }
        #endregion

        #region Event

        /// <summary>
        /// File has been modified
        /// </summary>
        public event StorageEvent DataModified;

        #endregion

        #region Construct
        public StorageFile()
        {
            _watcher = new FileSystemWatcher();
            // Only LastWrite changes raise events, and the watcher stays off until a path is
            // assigned.
            _watcher.NotifyFilter = NotifyFilters.LastWrite;
            _watcher.Changed += new FileSystemEventHandler(_fileModified);
        }
        public StorageFile(string filepath)
            : this()
        {
            FilePath = filepath;
        }

        public StorageFile(string filepath, Type type)
            : this(filepath)
        {
            // The path is assigned, and the file read or created, before Type is set.
            Type = type;
        }
        #endregion

        /// <summary>
        /// Established the content of a filepath
        /// </summary>
        protected virtual void _cacheFile()
        {

            // The folder must exist before _read, which creates an empty file when none is there.
            if (!Directory.Exists(Path.GetDirectoryName(FilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            }
            _cache = _read();
            // _original keeps the text as first loaded; later reads and writes only change _cache.
            _original = _cache;

            _watcher.Path = Path.GetDirectoryName(_filepath);
            _watcher.Filter = Path.GetFileName(_filepath);
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Read the content of the file as text.
        /// </summary>
        protected virtual string _read()
        {
            if (!this.Exists)
            {
                // A missing file is created empty through Set(null) so the open below can succeed.
                Set(null);
                // When it cannot be created, for example without write access, there is nothing
                // to read.
                if (!this.Exists)
                    return null;
            }

            //Handle file lock.
            while (true)
            {
                try
                {
                    using (StreamReader sr = File.OpenText(_filepath))
                    {
                        return sr.ReadToEnd();
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // An access refusal is not retried, and the content is taken as none.
                    _lastError = "User does not have access to read this file";
                    return null;
                }
                catch
                {
                    _lastError = "File being used by another process";
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Write the cached content to the file.
        /// </summary>
        protected virtual bool _write()
        {

            while (true)
            {
                //Turn off making changes
                _IgnoreChanges();

                try
                {
                    //if the data is utf-16 int name, in newer .net version, replace it with UTF-8, because it fails on older framework.
                    if (_cache != null && _cache != String.Empty && _cache.Length > 40)
                    {
                        // Index 30 is where the encoding value starts in <?xml version="1.0"
                        // encoding="utf-16"?>, and the length check keeps Substring(30, 6) in
                        // range.
                        if (_cache.Substring(30, 6) == "utf-16")
                        {
                            string temp = _cache.Replace("=\"utf-16\"", "=\"utf-8\"");
                            // Replacing utf-16 with utf-8 should shorten the text by exactly one
                            // character. Any other difference is recorded as an error, but the
                            // text is still written.
                            if (temp.Length != _cache.Length - 1)
                            {
                                _lastError = "Failed to correctly identify encoding";
                            }

                            _cache = temp;
                        }
                    }

                    // CreateText overwrites the file; null content leaves it empty.
                    using (StreamWriter sw = File.CreateText(_filepath))
                    {
                        sw.Write(_cache);
                    }

                }
                catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException)
                {
                    // A security or access refusal is not retried, and the method returns false.
                    _lastError = "User does not have access to write this file";
                    return false;
                }
                catch (Exception)
                {
                    // Any other failure is retried every 10 ms with no limit.
                    _lastError = "File being used by another process";
                    Thread.Sleep(10);
                    continue;
                }
                return true;
            }
        }

        /// <summary>
        /// This opens or extends a 250 ms window during which the watcher's change events are
        /// dropped.
        /// </summary>
        protected virtual void _IgnoreChanges()
        {
            lock (ACCESSLOCK)
            {
                if (_ignoreEventsTimer == null)
                {
                    _ignoreEvents = true;
                    _ignoreEventsTimer = new System.Timers.Timer(250);
                    _ignoreEventsTimer.Elapsed += new ElapsedEventHandler(_ignoreEventsTimer_Elapsed);
                    _ignoreEventsTimer.Enabled = true;
                }
                else
                {
                    //Just reset a new timer
                    _ignoreEventsTimer.Enabled = false;
                    // Turning the timer off and on restarts its full interval, so the window
                    // counts from the latest write.
                    _ignoreEventsTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Just a kind of delay the update process, so multiple changes are written once.
        /// </summary>
        protected virtual void _fileModified(object sender, FileSystemEventArgs e)
        {
            // Watcher callbacks arrive on pool threads, and one save can raise several Changed
            // events. Only the first one outside the ignore window starts the timer; later ones
            // fold into the same reload.
            lock (ACCESSLOCK)
            {
                if (_modifiedTimer == null)
                {
                    if (_ignoreEvents == false)
                    {
                        _modifiedTimer = new System.Timers.Timer(100);
                        _modifiedTimer.Enabled = true;
                        _modifiedTimer.Elapsed += new ElapsedEventHandler(_modifiedTimer_Elapsed);
                    }
                }
            }
        }

        /// <summary>
        /// After a delay, update the file and invalidate cache.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _modifiedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (ACCESSLOCK)
            {
                if (_modifiedTimer != null)
                {
                    // The timer would fire again on every interval, so it is disposed. Clearing it
                    // lets the next change start a new delay.
                    _modifiedTimer.Dispose();
                    _modifiedTimer = null;

                }

                _cache = _read();
                // The constructed object is dropped so the next Get deserializes the new text.
                _constructed = null;
                // Handlers run while the shared lock is held, so all other StorageFile access
                // waits until they return.
                if (DataModified != null)
                    DataModified(this, new EventArgs());
            }
        }

        protected virtual void _ignoreEventsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (ACCESSLOCK)
            {
                _ignoreEvents = false;
                if (_ignoreEventsTimer != null)
                {
                    // Disposing stops the repeating timer, and clearing it lets the next write
                    // open a fresh window.
                    _ignoreEventsTimer.Dispose();
                    _ignoreEventsTimer = null;
                }
            }
        }

        /// <summary>
        /// Deserialization is lazy and its result is cached. If it fails, null is returned and the
        /// next call tries again.
        /// </summary>
        public object Get()
        {
            lock (ACCESSLOCK)
            {
                //Construct a serialized file.
                if (_constructed == null)
                {
                    if (_cache != null && _cache != String.Empty)
                    {
                        _constructed = _deserialize(_type, _cache);
                    }
                    else
                    {
                        //We know the expected type, if the type is an array we can populate it with an empty array(avoid null ref exceptions later.)
                        try
                        {
                            // Empty content yields a default that Set also writes to disk: an
                            // empty string or int array, or a parameterless-constructed instance
                            // for other reference types. Value types stay null. Any failure here,
                            // including a null Type, is swallowed and null is returned.
                            if (_type == typeof(System.String[]))
                            {
                                Set(new String[0]);
                            }
                            else if (_type == typeof(System.Int32[]))
                            {
                                Set(new System.Int32[0]);
                            }
                            else if (!_type.IsValueType)
                            {
                                Set(System.Activator.CreateInstance(_type));
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                return _constructed;
            }
        }

        /// <summary>
        /// Content is serialized before anything is replaced. A null argument or a serialization
        /// failure clears the object, empties the file and returns false.
        /// </summary>
        public bool Set(object content)
        {
            lock (ACCESSLOCK)
            {
                //First check that the content is correct
                string serialized = content != null ? _serialize(content) : null;
                if (serialized != null)
                {
                    _constructed = content;
                    SerializedContent = serialized;
                    return true;
                }
                else
                {
                    _constructed = null;
                    SerializedContent = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Serialize an object to an xml string.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected string _serialize(object obj)
        {
            if (obj != null)
            {
                try
                {
                    return Serialization.Serialize(obj);
                }
                catch (Exception e)
                {
                    _lastError = e.Message;
                }
            }
            return null;
        }

        /// <summary>
        /// Null text or a failed deserialization returns null, with the message kept in LastError.
        /// </summary>
        protected object _deserialize(Type type, string xmlString)
        {
            if (xmlString != null)
            {
                try
                {
                    return Serialization.Deserialize(type, xmlString);
                }
                catch (Exception e)
                {
                    _lastError = e.Message;
                }
            }
            return null;
        }

        #region Dispose
        public void Dispose()
        {

            // The watcher is taken out under the lock but disposed after the lock is released, so
            // the shared lock is not held while the watcher shuts down.
            FileSystemWatcher tempWatcher = null;
            lock (ACCESSLOCK)
            {
                if (_watcher != null)
                {
                    tempWatcher = _watcher;
                    _watcher = null;
                }
                if (_ignoreEventsTimer != null)
                {
                    _ignoreEventsTimer.Dispose();
                    _ignoreEventsTimer = null;
                }
                if (_modifiedTimer != null)
                {
                    _modifiedTimer.Dispose();
                    _modifiedTimer = null;
                }
            }

            if (tempWatcher != null)
            {
                tempWatcher.Dispose();
            }
            GC.SuppressFinalize(this);

        }
        ~StorageFile()
        {
            Dispose();
        }

        #endregion
    }
}
