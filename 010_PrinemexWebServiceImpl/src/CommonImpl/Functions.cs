#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PRINEMEXLib;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Binary.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

#endregion

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Helper functions shared by the controllers: finding prinemex objects, reading the values of object
    /// collections blockwise, converting paths and filling web service objects, zipping documents and folders.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// The HRESULT the server reports when an object does not exist (0x80041595).
        /// </summary>
        private const int E_OBJECT_NOT_FOUND = -2147215979;

        /// <summary>
        /// The HRESULT the server reports when a collection has no (more) rows to return (0x8004159F).
        /// </summary>
        private const int E_NO_MORE_OBJECTS = -2147215969;

        /// <summary>
        /// The number of rows fetched at once by <see cref="GetValuesFromWMObjects"/>.
        /// </summary>
        private const int VALUES_BLOCK_SIZE = 10000;

        /// <summary>
        /// The name of the content stream of a document.
        /// </summary>
        private const string BINARY_STREAM_NAME = "BinaryObject";

        /// <summary>
        /// Gets the prinemex object of an identity: by id if one is given, otherwise by its complete path,
        /// otherwise (object types, users, groups) by its name.
        /// </summary>
        /// <param name="objectIdentity">The identity of the object.</param>
        /// <returns>The object, or null if the server does not know it.</returns>
        public static IWMObject7 GetObject(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException("objectIdentity");
            }

            using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
            {
                if (connection == null || connection.WMSession == null)
                {
                    Exceptions.ThrowSessionException("There is no prinemex session for the current request.");
                }

                WMEntity entity = Converter.ConvertEntity(objectIdentity.Entity);
                try
                {
                    if (objectIdentity.Id > 0)
                    {
                        return connection.WMSession.GetWMObjectByIdEx64(entity, objectIdentity.Id) as IWMObject7;
                    }

                    string path = objectIdentity.LocationComplete;
                    if (!string.IsNullOrEmpty(path) && entity != WMEntity.ObjectType)
                    {
                        return connection.WMSession.GetWMObjectByPath(entity, path) as IWMObject7;
                    }

                    if (!string.IsNullOrEmpty(objectIdentity.Name))
                    {
                        return connection.WMSession.GetWMObjectByName(entity, objectIdentity.Name) as IWMObject7;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.HResult != E_OBJECT_NOT_FOUND)
                    {
                        throw;
                    }
                    GlobalLog.Logger.Write(string.Format("Functions.GetObject: The object {0} was not found.", objectIdentity), LogLevel.Debug);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the directory with the given complete path.
        /// </summary>
        /// <param name="path">The complete path of the directory.</param>
        /// <returns>The directory, or null if it does not exist.</returns>
        public static IWMObject7 GetDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            IWSObjectIdentity identity = new WSObjectIdentity
            {
                Entity = Entity.Folder,
                LocationComplete = path
            };
            return GetObject(identity);
        }

        /// <summary>
        /// Splits a complete path into the names of its directories, from the root downwards.
        /// </summary>
        /// <param name="locationComplete">The complete path, e.g. \dir\sub\name.</param>
        /// <returns>The names of the path's parts.</returns>
        public static List<string> GetDirs(string locationComplete)
        {
            if (string.IsNullOrEmpty(locationComplete))
            {
                return new List<string>();
            }

            return locationComplete
                .Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Trim())
                .Where(part => part.Length > 0)
                .ToList();
        }

        /// <summary>
        /// Gets the location (the path of the parent) from the path of a prinemex object (aPath).
        /// </summary>
        /// <param name="aPath">The complete path of the object, e.g. \dir\sub\name.</param>
        /// <returns>The location, e.g. \dir\sub; \ for objects at the root.</returns>
        public static string LocationFromWMObjaPath(string aPath)
        {
            if (string.IsNullOrWhiteSpace(aPath))
            {
                return string.Empty;
            }

            string location = aPath;
            if (location.Length > 1 && location.EndsWith("\\"))
            {
                location = location.Substring(0, location.Length - 1);
            }

            int index = location.LastIndexOf('\\');
            if (index <= 0)
            {
                return "\\";
            }

            return location.Substring(0, index);
        }

        /// <summary>
        /// Reads the given columns of all objects of a collection, blockwise.
        /// </summary>
        /// <param name="wmObjects">The collection (WMObjects or IWMObjects5).</param>
        /// <param name="columns">The columns to read.</param>
        /// <returns>One two-dimensional array [column, row] per block of rows.</returns>
        public static IEnumerable<Array> GetValuesFromWMObjects(IWMObjects5 wmObjects, string[] columns)
        {
            if (wmObjects == null)
            {
                throw new ArgumentNullException("wmObjects");
            }
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }

            return GetValuesFromWMObjectsIterator(wmObjects, columns);
        }

        private static IEnumerable<Array> GetValuesFromWMObjectsIterator(IWMObjects5 wmObjects, string[] columns)
        {
            int count = wmObjects.Count;
            for (int offset = 0; offset < count; offset += VALUES_BLOCK_SIZE)
            {
                Array values;
                try
                {
                    values = wmObjects.GetValues(Math.Min(VALUES_BLOCK_SIZE, count - offset), offset, columns) as Array;
                }
                catch (Exception ex)
                {
                    if (ex.HResult == E_NO_MORE_OBJECTS)
                    {
                        yield break;
                    }
                    throw;
                }

                if (values == null)
                {
                    yield break;
                }

                yield return values;

                if (values.Rank == 2 && values.GetLength(1) < Math.Min(VALUES_BLOCK_SIZE, count - offset))
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Fills a web service object with the data of a prinemex object.
        /// </summary>
        /// <param name="item">The web service object to fill.</param>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <param name="returnBasicData">Sets id, name and location.</param>
        /// <param name="returnObjectType">Sets the object type.</param>
        /// <param name="returnContent">Sets the directory that contains the object (ParentPrinemexObject).</param>
        public static void SetObjectData(IWSObject item, IWMObject7 prinemexObject, bool returnBasicData, bool returnObjectType, bool returnContent)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            WMEntity entity = prinemexObject.aWMEntity;
            item.Entity = Converter.ConvertEntity(entity);

            bool hasPath = entity != WMEntity.ObjectType && entity != WMEntity.WMEntityAttribute;
            string path = hasPath ? prinemexObject.aPath : null;

            if (returnBasicData)
            {
                item.Id = prinemexObject.aIDEx64;
                item.Name = prinemexObject.aName;
                if (hasPath)
                {
                    item.Location = LocationFromWMObjaPath(path);
                }
            }

            if (returnObjectType && entity != WMEntity.ObjectType)
            {
                var objectType = prinemexObject.aObjectType as IWMObject7;
                if (objectType != null)
                {
                    item.ObjectType = Converter.ObjectIdentityFromObjecttype(objectType);
                }
            }

            if (returnContent && hasPath && !string.IsNullOrEmpty(path))
            {
                string parentPath = LocationFromWMObjaPath(path);
                if (parentPath.Length > 1)
                {
                    item.ParentPrinemexObject = new WSObjectIdentity
                    {
                        Entity = Entity.Folder,
                        LocationComplete = parentPath
                    };
                }
            }
        }

        /// <summary>
        /// Moves the versions of a document to the target location (the version that is the document itself
        /// goes to the target's complete path, the others keep their names).
        /// </summary>
        /// <param name="target">The target identity (Location = target directory).</param>
        /// <param name="prinemexObject">The document whose versions are moved.</param>
        /// <returns>One response container per moved version; failed ones hold the error.</returns>
        public static List<IItemResponseContainer> MoveVersions(IWSObjectIdentity target, IWMObject7 prinemexObject)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            var result = new List<IItemResponseContainer>();
            WMObjects versions = prinemexObject.aVersions;
            if (versions == null)
            {
                return result;
            }

            long documentId = prinemexObject.aIDEx64;
            foreach (IWMObject7 version in versions)
            {
                if (version == null)
                {
                    continue;
                }

                bool isDocument = version.aIDEx64 == documentId;
                bool locked = false;
                var container = new ItemResponseContainer();
                try
                {
                    string newPath = isDocument
                        ? target.LocationComplete
                        : string.Format("{0}\\{1}", (target.Location ?? string.Empty).TrimEnd('\\'), version.aName);

                    if (!isDocument)
                    {
                        locked = version.LockFor(1);
                    }

                    version.aPath = newPath;
                    version.Save();
                    container.Item = Converter.WMObjectToObject(version);
                }
                catch (Exception ex)
                {
                    GlobalLog.Logger.WriteError(ex);
                    container.Item = new WSObject(new WSObjectIdentity
                    {
                        Entity = Entity.Document,
                        Id = version.aIDEx64,
                        Name = version.aName,
                        Location = LocationFromWMObjaPath(version.aPath)
                    });
                    container.Error = Converter.ExceptionToError(ex);
                }
                finally
                {
                    if (locked)
                    {
                        try
                        {
                            version.unlock();
                        }
                        catch (Exception ex)
                        {
                            GlobalLog.Logger.WriteError(ex);
                        }
                    }
                }
                result.Add(container);
            }

            return result;
        }

        /// <summary>
        /// Reads an image file (the title of a bitmap element of an index mask) and returns it base64 encoded.
        /// </summary>
        /// <param name="imagePath">The path of the image, absolute or relative to the service root.</param>
        /// <returns>The base64 content of the image, or null if the file can not be read.</returns>
        public static string GetImageAsBase64(string imagePath)
        {
            if (string.IsNullOrWhiteSpace(imagePath))
            {
                return null;
            }

            try
            {
                string path = imagePath.Trim();
                if (!File.Exists(path) && !Path.IsPathRooted(path) && !string.IsNullOrEmpty(ServiceContext.ServiceRootPath))
                {
                    path = Path.Combine(ServiceContext.ServiceRootPath, path);
                }

                if (!File.Exists(path))
                {
                    GlobalLog.Logger.Write(string.Format("Functions.GetImageAsBase64: The image '{0}' does not exist.", imagePath), LogLevel.Debug);
                    return null;
                }

                return Convert.ToBase64String(File.ReadAllBytes(path));
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(string.Format("Functions.GetImageAsBase64: The image '{0}' can not be read: {1}", imagePath, ex.Message), LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Creates a zip archive of a document or a directory (with all its documents and subdirectories).
        /// </summary>
        /// <param name="item">The document or directory.</param>
        /// <param name="ignoreErrors">True: objects that can not be read are left out (and listed in Errors).</param>
        /// <returns>The response container holding the zip stream.</returns>
        public static IZipResponseContainer CreateZip(IWSObjectIdentity item, bool ignoreErrors)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return CreateZip(new Collection<IWSObjectIdentity> { item }, ignoreErrors);
        }

        /// <summary>
        /// Creates a zip archive of documents and directories (with all their documents and subdirectories).
        /// </summary>
        /// <param name="items">The documents and directories.</param>
        /// <param name="ignoreErrors">True: objects that can not be read are left out (and listed in Errors);
        /// false: the first error ends the operation and is returned without a stream.</param>
        /// <returns>The response container holding the zip stream.</returns>
        public static IZipResponseContainer CreateZip(Collection<IWSObjectIdentity> items, bool ignoreErrors)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            var result = new ZipResponseContainer { Errors = new List<IItemResponseContainer>() };
            Stream zipStream = CreateTemporaryStream();
            try
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true))
                {
                    foreach (IWSObjectIdentity item in items)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        IWMObject7 prinemexObject = null;
                        try
                        {
                            prinemexObject = GetObject(item);
                            if (prinemexObject == null)
                            {
                                Exceptions.ObjectNotFoundException(item);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (!AddZipError(result, item, ex, ignoreErrors))
                            {
                                archive.Dispose();
                                zipStream.Dispose();
                                return result;
                            }
                            continue;
                        }

                        if (!AddToZip(archive, prinemexObject, string.Empty, result, ignoreErrors))
                        {
                            archive.Dispose();
                            zipStream.Dispose();
                            return result;
                        }
                    }
                }

                zipStream.Position = 0;
                result.Stream = zipStream;
                result.ContentLength = zipStream.Length;
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.WriteError(ex);
                zipStream.Dispose();
                result.Stream = null;
                result.Error = Converter.ExceptionToError(ex);
            }

            if (result.Errors.Count == 0)
            {
                result.Errors = null;
            }
            return result;
        }

        /// <summary>
        /// Adds a document, or a directory with its content, to the archive.
        /// </summary>
        /// <returns>False if an error ends the operation.</returns>
        private static bool AddToZip(ZipArchive archive, IWMObject7 prinemexObject, string relativePath, ZipResponseContainer result, bool ignoreErrors)
        {
            try
            {
                Entity entity = Converter.ConvertEntity(prinemexObject.aWMEntity);
                string entryName = string.IsNullOrEmpty(relativePath)
                    ? prinemexObject.aName
                    : relativePath + "/" + prinemexObject.aName;

                if (entity == Entity.Folder)
                {
                    var subObjects = new List<IWMObject7>();
                    AddSubObjects(prinemexObject, WMEntity.Directory, subObjects);
                    AddSubObjects(prinemexObject, WMEntity.Document, subObjects);

                    if (subObjects.Count == 0)
                    {
                        archive.CreateEntry(entryName + "/");
                    }

                    foreach (IWMObject7 subObject in subObjects)
                    {
                        if (!AddToZip(archive, subObject, entryName, result, ignoreErrors))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                ZipArchiveEntry entry = archive.CreateEntry(entryName, CompressionLevel.Optimal);
                using (Stream entryStream = entry.Open())
                using (Stream content = new PrinemexStream(prinemexObject))
                {
                    content.CopyTo(entryStream, 81920);
                }
                return true;
            }
            catch (Exception ex)
            {
                return AddZipError(result, Converter.WMObjectToObjectIdentity(prinemexObject), ex, ignoreErrors);
            }
        }

        private static void AddSubObjects(IWMObject7 prinemexObject, WMEntity entity, List<IWMObject7> subObjects)
        {
            WMObjects objects;
            try
            {
                objects = prinemexObject.GetSubWMObjects(entity, null);
            }
            catch (Exception ex)
            {
                if (ex.HResult == E_NO_MORE_OBJECTS || ex.HResult == E_OBJECT_NOT_FOUND)
                {
                    return;
                }
                throw;
            }

            if (objects == null)
            {
                return;
            }

            for (int i = 0; i < objects.Count; i++)
            {
                var subObject = objects.Item(i) as IWMObject7;
                if (subObject != null && subObject.aWMEntity == entity)
                {
                    subObjects.Add(subObject);
                }
            }
        }

        /// <summary>
        /// Records the error of one object of a zip operation.
        /// </summary>
        /// <returns>True if the operation goes on (errors are ignored).</returns>
        private static bool AddZipError(ZipResponseContainer result, IWSObjectIdentity item, Exception exception, bool ignoreErrors)
        {
            GlobalLog.Logger.WriteError(exception);

            var error = Converter.ExceptionToError(exception);
            result.Errors.Add(new ItemResponseContainer
            {
                Item = new WSObject(item),
                Error = error
            });

            if (!ignoreErrors)
            {
                result.Error = error;
                result.Stream = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the stream the zip archive is written to: a temporary file that is deleted when the stream is closed.
        /// </summary>
        private static Stream CreateTemporaryStream()
        {
            try
            {
                string fileName = Path.Combine(Path.GetTempPath(), "prinemex-zip-" + Guid.NewGuid().ToString("N") + ".tmp");
                return new FileStream(fileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 81920, FileOptions.DeleteOnClose);
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write("Functions.CreateZip: No temporary file, the archive is built in memory: " + ex.Message, LogLevel.Warning);
                return new MemoryStream();
            }
        }
    }
}
