/*
 * Declares a store holding content as XML text and as an object of a settable type, with a
 * DataModified event.
 */
using System;
using System.Xml;

namespace Garrirel.Integration.Framework.Storage
{
    public interface IStorage : IDisposable
    {
        XmlDocument XmlContent { get; }
        String SerializedContent { get; set; }

        Type Type { get; set; }

        object Get();

        bool Set(object content);

        event StorageEvent DataModified;
    }
}
