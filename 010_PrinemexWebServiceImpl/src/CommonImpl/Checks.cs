using System;
using System.IO;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Documents.HtmlPreview;
using Prinemex.WebService.Documents.Thumbnail;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// basic checks for filldness
    /// </summary>
    public class Checks
    {
        /// <summary>
        /// check prinemex connection and properties for not null
        /// </summary>
        /// <param name="connection">IPrinemexConnection</param>
        /// <example>Checks.CheckSession(prinemexConnection);</example>
        public static void CheckSession(IPrinemexConnection prinemexConnection)
        {
            if (prinemexConnection == null)
            {
                throw new System.ArgumentNullException("prinemexConnection");
            }

            if (prinemexConnection.WMSession == null)
            {
                Exceptions.ThrowSessionException("The prinemex session is null.");
            }
        }

        /// <summary>
        /// check objectIdentity for filled Id or Path are filled
        /// </summary>
        /// <param name="objectIdentity">IWSObjectIdentity</param>
        /// <example>Checks.CheckObjectIdentity(obj);</example>
        public static void CheckObjectIdentity(IWSObjectIdentity objectIdentity)
        {
            // A plain Exception is thrown here, not ArgumentNullException, so callers cannot tell
            // a missing identity apart by exception type.
            if (objectIdentity == null)
            {
                throw new Exception("ObjectIdentity can not be null!");
            }else{

                // Valid means either Id > 0, or both Name and Location are non-empty. Example: Id
                // 0 with only Name set fails.
                if (objectIdentity.Id <= 0 && (string.IsNullOrEmpty(objectIdentity.Name) || string.IsNullOrEmpty(objectIdentity.Location)))
                {
                    throw new Exception(string.Format("Id or Location and Name must be filled ({0}).", objectIdentity));
                }
            }
        }

        /// <summary>
        /// check objectIdentity for filled Id or Path are filled and attributes-collection for not empty if objecktidentity is null
        /// </summary>
        /// <param name="objectIdentity">IWSObjectIdentity</param>
        /// <param name="attributes">attribte-collection must be empty if objecktidentity is null</param>
        /// <example>Checks.CheckObjectTypeAttributes(obj);</example>
        public static void CheckObjectTypeAttributes(IWSObjectIdentity objectIdentity, System.Collections.ObjectModel.Collection<IWSAttribute> attributes)
        {
            // A null identity passes as long as no attributes are given. Null attributes and an
            // empty collection are both accepted.
            if (objectIdentity == null
                && attributes != null && attributes.Count > 0)
            {
                throw new Exception("Objecttype must be filled to set Attributes!");
            }
        }

        /// <summary>
        /// check object identity for filled location
        /// </summary>
        /// <param name="obj">IWSObjectIdentity</param>
        /// <example>Checks.CheckLocationFilled(obj);</example>
        public static void CheckLocationFilled(IWSObjectIdentity obj)
        {
            // LocationComplete is read without a null check on obj, and obj.ToString() is used
            // only in the message.
            CheckLocationFilled(obj.LocationComplete, obj.ToString());
        }

        /// <summary>
        /// check location string for filled location
        /// </summary>
        /// <param name="location">the location</param>
        public static void CheckLocationFilled(string location)
        {
            // An empty description leaves out the " for ..." suffix of the message.
            CheckLocationFilled(location, string.Empty);
        }

        /// <summary>
        /// check string and object description for filled location
        /// </summary>
        /// <param name="location">the location</param>
        /// <param name="forObj">info abaout object only for exception</param>
        private static void CheckLocationFilled(string location, string forObj)
        {
            if (string.IsNullOrEmpty(location))
            {
                string forObjAppendix = string.Empty;
                if (!string.IsNullOrEmpty(forObj))
                {
                    forObjAppendix = string.Format(" for {0}", forObj);
                }
                throw new System.Exception(string.Format("Location not filled{0}!", forObjAppendix));
            }
        }


        /// <summary>
        /// check, if a parameter is set 
        /// </summary>
        /// <param name="parameter">the parameter</param>
        public static void CheckParameter(object parameter)
        {
            if (parameter == null)
            {
                throw new System.Exception("Checks.CheckParameter(): Parameter can not be null!");
            }
        }

        /// <summary>
        /// check, if a HtmlPreviewParameter has the correct settings
        /// </summary>
        /// <param name="parameter"></param>
        public static void CheckHtmlPreviewParameter(IHtmlPreviewParameter param)
        {
            CheckParameter(param);
            CheckObjectIdentity(param.Item);
            // Checks run in this order: cache directory given and existing, URL prefix given,
            // template path given and the file existing. The first failure is thrown.
            if (string.IsNullOrEmpty(param.AbsoluteCacheDir))
            {
                throw new System.ArgumentException("The required parameter 'AbsoluteCacheDir' was not given!");
            }
            if (!Directory.Exists(param.AbsoluteCacheDir))
            {
                throw new System.IO.DirectoryNotFoundException("The directory of 'AbsoluteCacheDir' was not found!");
            }
            // The URL prefix is checked only for being non-empty, not for its format.
            if (string.IsNullOrEmpty(param.HttpUrlPrefix))
            {
                throw new System.ArgumentException("The required parameter 'HttpUrlPrefix' was not given!");
            }
            if (string.IsNullOrEmpty(param.AbsoluteTemplatePath))
            {
                throw new System.ArgumentException("The required parameter 'AbsoluteTemplatePath' was not given!");
            }
            if (!File.Exists(param.AbsoluteTemplatePath))
            {
                // A missing template file throws DirectoryNotFoundException, not
                // FileNotFoundException, so handlers must catch that type.
                throw new System.IO.DirectoryNotFoundException("The file of 'AbsoluteTemplatePath' was not found!");
            }
        }

        /// <summary>
        /// check, if thumbnail parameter is correct
        /// </summary>
        /// <param name="param"></param>
        public static void CheckThumbnailParameter(IThumbnailParameter param)
        {
            // The item must satisfy CheckObjectIdentity, and no further fields are checked.
            CheckParameter(param);
            CheckObjectIdentity(param.Item);
        }

    }
}
