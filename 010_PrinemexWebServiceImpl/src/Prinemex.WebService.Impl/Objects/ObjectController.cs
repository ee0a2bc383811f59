/*
 * Creates, updates and deletes repository objects through the PRINEMEXLib session and turns each
 * outcome into an item response container. Create opens its own connection to make the object,
 * then applies the object type and converted attribute values, saves, and finally either deletes
 * the new object on failure or unlocks it. Update uses the request's connection and tries a fixed
 * sequence of lock modes. If none succeeds, it can fall back to session intermediate save when the
 * parameter allows it. Attribute values pass through FillListsWithAttributes and
 * TryConvertAttributeValue, which coerce each incoming value to the attribute's declared type
 * before SetValues. Exceptions from the work inside the try blocks are logged and converted to
 * failure responses through the error factory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Indexing;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Objects.Impl
{
  public class ObjectController : BaseController, IWSObjectController
  {
    #region Fields

    /// <summary>
    /// Turns caught exceptions into error objects for failure responses, and receives the exception
    /// in the object-level Delete.
    /// </summary>
    private readonly IWebServiceErrorFactory webServiceErrorFactory;

    /// <summary>
    /// Used only by Create, to attach indexing details to responses that support them.
    /// </summary>
    private readonly IIndexingController indexingController;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="ObjectController"/> class.</para>
    /// </summary>
    public ObjectController(IWebServiceErrorFactory webServiceErrorFactory, IIndexingController indexingController)
    {
      this.webServiceErrorFactory = webServiceErrorFactory ?? throw new ArgumentNullException(nameof(webServiceErrorFactory));
      this.indexingController = indexingController ?? throw new ArgumentNullException(nameof(indexingController));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// <para>Create</para>
    /// </summary>
    public IItemResponseContainer Create(ICreationParameter parameter)
    {
      if (parameter == null)
      {
        throw new ArgumentNullException(nameof(parameter)); 
      }

      // These checks run before any try block, so their exceptions reach the caller instead of
      // becoming a failure response.
      Checks.CheckParameter(parameter);
      Checks.CheckObjectIdentity(parameter.Item);
      Checks.CheckLocationFilled(parameter.Item);
      Checks.CheckObjectTypeAttributes(parameter.ObjectType, parameter.Attributes);

      // Stays null until a success or failure container is built; the finally block reads it to
      // choose between deleting and unlocking the new object.
      IItemResponseContainer response = null;
      var objectLocation = parameter.Item.LocationComplete;
      // Declared outside the try so the catch and finally blocks can pass it on or clean it up.
      PRINEMEXLib.IWMObject7 prinemexNewObject = null;
      try
      {
        // The connection is disposed as soon as the object has been created; type, attributes and
        // Save all run on the object after the using block ends.
        using (var connection = PrinemexConnectionManager.GetPrinemexConnection())
        {
          try
          {
            // The result is cast with 'as', so a returned object without the IWMObject7 interface
            // arrives here as null and is handled by the null check below.
            prinemexNewObject = connection.WMSession.GetNewWMObjectFS(parameter.Item.Entity.ConvertEntity(), objectLocation, 0) as PRINEMEXLib.IWMObject7;
          }
          catch (Exception ex)
          {
            // Only this HResult, with a message mentioning getobjectbypath in any letter case, is
            // logged as a missing target directory; every exception is rethrown either way and
            // ends in the outer catch.
            if (ex.HResult == HResultConstants.OBJECT_NOT_FOUND && ex.Message.ToLower().Contains("getobjectbypath"))
            {
              GlobalLog.Logger.Write(string.Format("The target directory '{0}' could not be found.", parameter.Item.Location), LogLevel.Error);
            }
            throw;
          }
        }

        if (prinemexNewObject == null)
        {
          // Becomes a failure response through the outer catch, like every other exception thrown
          // in this try.
          throw new WebServiceException(String.Format("The object '{0}' could not be created.", parameter.Item), ErrorCodes.ObjectNotCreated);
        }

        // The object type is applied only when one was requested and the new object reports that
        // its type can still be changed.
        if (parameter.ObjectType != null && prinemexNewObject.aTypeChangeable)
        {
          var prinemexObjectType = GetObject(parameter.ObjectType);
          if (prinemexObjectType == null)
            Exceptions.ObjectNotFoundException(parameter.ObjectType);

          var objectTypeStatus = (PRINEMEXLib.WMObjectStatus)prinemexObjectType.aWMObjectStatus;
          // The type is assigned only when its status lacks the TypeDeclared flag; otherwise the
          // request's type is left unapplied without an error.
          if (!objectTypeStatus.HasFlag(PRINEMEXLib.WMObjectStatus.WMObjectStatusTypeDeclared))
          {
            // Assigning the type requires the object to be editable in the type-editing mode, so a
            // failed check yields LockNotPossible instead of a COM error.
            if (!prinemexNewObject.IsEditableFor((int)PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheObjectType))
              throw new WebServiceException(String.Format("Lock({0}) not possible for the object '{1}'.", PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheObjectType, parameter.Item), ErrorCodes.LockNotPossible);
            prinemexNewObject.aObjectType = (PRINEMEXLib.WMObject)prinemexObjectType;
          }
        }

        // The two lists are filled in step, so the name at each index pairs with the value at the
        // same index. No object type is passed here, because Create handles it above.
        var attributeNamesList = new List<string>();
        var attributeValuesList = new List<object>();
        FillListsWithAttributes(attributeNamesList, attributeValuesList, prinemexNewObject, parameter.Attributes);
        if (attributeNamesList != null && attributeValuesList != null)
        {
          // With no attributes in the request, both arrays are empty.
          prinemexNewObject.SetValues(attributeNamesList.ToArray(), attributeValuesList.ToArray());
        }

        prinemexNewObject.Save();

        // The response reports the attributes as requested, together with the created object.
        response = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Item, prinemexNewObject, parameter.Attributes);
        if (response is IItemResponseContainer2 readyResponse)
        {
          // Only containers that implement IItemResponseContainer2 carry indexing details.
          readyResponse.IndexingDetails = indexingController.GetIndexingDetails(parameter.Item);

          // this additional opportunity is useful for object creation
          // where a lock is not necessary for setting attributes
          if (!prinemexNewObject.IsEditableFor(986))
          {
            // The flag is cleared only when this edit check fails; otherwise it keeps the value
            // that GetIndexingDetails returned.
            readyResponse.IndexingDetails.IndexEventRequired = false;
          }
        }
      }
      catch (Exception exception)
      {
        GlobalLog.Logger.WriteError(exception);
        // The error identity is copied from the request item rather than from the created object,
        // so it describes what the caller asked for even when nothing was created.
        var webServiceObjectIdentity = new WSObjectIdentity() { Entity = parameter.Item.Entity, Id = parameter.Item.Id, Location = parameter.Item.Location, Name = parameter.Item.Name };
        var webServiceError = webServiceErrorFactory.CreateWebServiceError(exception, webServiceObjectIdentity);
        var error = webServiceErrorFactory.Convert(webServiceError);
        // The object passed here is null when creation itself failed.
        response = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, prinemexNewObject, parameter.Attributes, error, null);
      }
      finally
      {
        // A response with errors removes the partly created object with DeleteEx. If the catch
        // block itself throws, response stays null and only the unlock branch can run.
        if (prinemexNewObject != null)
        {
          if (response != null && response.HasErrors)
            prinemexNewObject.DeleteEx(1);
          else if (prinemexNewObject.aLocked)
            prinemexNewObject.unlock();
        }
      }

      return response;
    }

    /// <summary>
    /// <para>Create</para>
    /// </summary>
    public Collection<IItemResponseContainer> Create(Collection<ICreationParameter> parameters)
    {
      // Runs the single-item Create once for each parameter through the base class helper.
      return ExecuteMethodForParameters<ICreationParameter, IItemResponseContainer>(parameters, Create);
    }

    /// <summary>
    /// <para>Delete</para>
    /// </summary>
    public IItemResponseContainer Delete(IDeleteParameter parameter)
    {
      if (parameter == null)
      {
        throw new ArgumentNullException(nameof(parameter));
      }

      Checks.CheckParameter(parameter);
      Checks.CheckObjectIdentity(parameter.Item);

      IItemResponseContainer response;
      PRINEMEXLib.IWMObject7 prinemexObject = null;
      try
      {
        // The lookup sits inside the try, so a missing or unreadable object becomes a failure
        // response here, unlike in Update.
        prinemexObject = GetObject(parameter.Item);
        if (prinemexObject == null)
          Exceptions.ObjectNotFoundException(parameter.Item);

        // The object-level overload reports problems by throwing, which lands in the catch below.
        Delete(prinemexObject);
        response = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Item, prinemexObject, null);
      }
      catch (Exception exception)
      {
        GlobalLog.Logger.WriteError(exception);
        var webServiceError = webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
        var error = webServiceErrorFactory.Convert(webServiceError);
        // The object may be null here if the lookup itself threw.
        response = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, prinemexObject, null, error, null);
      }

      return response;
    }

    /// <summary>
    /// <para>Delete</para>
    /// </summary>
    public void Delete(PRINEMEXLib.IWMObject7 prinemexObject)
    {
      // Unlike the parameter overload, this method does not build a response: callers receive
      // whatever the error factory raises for a failed delete.
      if (prinemexObject == null)
      {
        throw new ArgumentNullException(nameof(prinemexObject));
      }

      try
      {
        prinemexObject.Delete();
        if (prinemexObject.aLocked) // Only had an effect if the locking process fails
        {
          prinemexObject.unlock();
        }
      }
      catch (Exception exception)
      {
        // Logged before the exception is handed to the factory, so the failure is recorded even if
        // the caller ignores the result.
        GlobalLog.Logger.WriteError(exception);
        webServiceErrorFactory.ThrowWebServiceException(exception, prinemexObject);
      }
    }

    /// <summary>
    /// <para>Update</para>
    /// </summary>
    public IItemResponseContainer Update(IUpdateParameter parameter)
    {
      if (parameter == null)
      {
        throw new ArgumentNullException(nameof(parameter));
      }

      Checks.CheckParameter(parameter);
      Checks.CheckObjectIdentity(parameter.Item);

      // The lookup and the connection checks below run outside the try blocks, so their exceptions
      // reach the caller directly rather than becoming a failure response.
      var prinemexObject = GetObject(parameter.Item);
      if (prinemexObject == null)
      {
        Exceptions.ObjectNotFoundException(parameter.Item);
      }

      // Update relies on the connection already attached to the current request, whereas Create
      // opens its own.
      var connection = RequestContext.Current.RequestConnection;
      if (connection == null)
      {
        throw new WebServiceException("The prinemex connection is null.", ErrorCodes.ConnectionNotAvailable);
      }

      if (connection.WMSession == null)
      {
        Exceptions.ThrowSessionException("The prinemex session is null.");
      }

      // The default edit mode means that no lock was obtained; TryLockForAttributeEditing returns
      // it when every attempt fails.
      var lockModeUsed = default(PRINEMEXLib.WMObjectEditMode);
      var updateDocumentParameter2 = parameter as IUpdateDocumentParameter2;
      // Intermediate save is possible only when the parameter implements IUpdateDocumentParameter2
      // and sets AllowIntermediateSave.
      var allowIntermediateSave = updateDocumentParameter2 != null && updateDocumentParameter2.AllowIntermediateSave;
      try
      {
        var attributesLocked = false;
        try
        {
          // After this call there are three paths: a lock was obtained, so update and Save; no
          // lock and no intermediate save allowed, so fail; or no lock but intermediate save
          // allowed, so set values without an explicit Save.
          lockModeUsed = TryLockForAttributeEditing(prinemexObject);

          attributesLocked = lockModeUsed != default(PRINEMEXLib.WMObjectEditMode);
          if (attributesLocked)
          {
            // The requested object type travels with the attributes as a special name/value pair
            // built by FillListsWithAttributes.
            UpdateAttributesAndObjectType(prinemexObject, parameter.Item.Attributes, parameter.Item.ObjectType);
            prinemexObject.Save();
            // The response identity is read back from the saved object, so it carries the
            // repository's entity, id and path rather than the request's.
            var objectIdentity = new WSObjectIdentity()
            {
              Entity = prinemexObject.aWMEntity.ConvertEntity(),
              Id = prinemexObject.aIDEx64,
              LocationComplete = prinemexObject.aPath
            };
            return ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, objectIdentity, prinemexObject, parameter.Item.Attributes);
          }

          if (!allowIntermediateSave)
          {
            // The catch below rewrites exceptions when the used lock mode lacks EditTheIndex, so
            // this error can reach the caller reworded as EditAttributeNotAllowed.
            throw new WebServiceException(String.Format("The object '{0}' could not be locked for attributes editing.", parameter.Item), ErrorCodes.LockAttributeNotSuccessfull);
          }

          try
          {
            // The session action stands in for locking and Save on this path; SetValues is then
            // called on the unlocked object.
            ActivateIntermediateSave(connection.WMSession);
            UpdateAttributesAndObjectType(prinemexObject, parameter.Item.Attributes, parameter.Item.ObjectType);
            var objectIdentity = new WSObjectIdentity()
            {
              Entity = prinemexObject.aWMEntity.ConvertEntity(),
              Id = prinemexObject.aIDEx64,
              LocationComplete = prinemexObject.aPath
            };
            return ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, objectIdentity, prinemexObject, parameter.Item.Attributes);
          }
          catch (Exception ex)
          {
            // unsaved changes can't be updated with intermediate save
            if (ex.HResult == unchecked((int)0x8004158E))
            {
              // Only this HResult triggers one more pass through the same lock sequence; if a lock
              // is then obtained, the normal update-and-save path runs. Any other exception is
              // rethrown unchanged.
              lockModeUsed = TryLockForAttributeEditing(prinemexObject);

              attributesLocked = lockModeUsed != default(PRINEMEXLib.WMObjectEditMode);
              if (attributesLocked)
              {
                UpdateAttributesAndObjectType(prinemexObject, parameter.Item.Attributes, parameter.Item.ObjectType);
                prinemexObject.Save();
                var objectIdentity = new WSObjectIdentity()
                {
                  Entity = prinemexObject.aWMEntity.ConvertEntity(),
                  Id = prinemexObject.aIDEx64,
                  LocationComplete = prinemexObject.aPath
                };
                return ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, objectIdentity, prinemexObject, parameter.Item.Attributes);
              }

              throw new WebServiceException(String.Format("The object '{0}' could not be locked for attributes editing.", parameter.Item), ErrorCodes.LockAttributeNotSuccessfull);
            }

            throw;
          }
        }
        catch (Exception exception)
        {
          // When the lock mode used does not include EditTheIndex, including when no lock was
          // obtained, every exception is replaced by EditAttributeNotAllowed and the original is
          // not attached.
          if (!lockModeUsed.HasFlag(PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheIndex))
          {
            // The lazy group captures the text between the prefix and a literal '+?+'. For
            // example, 'External edit not allowed: Title+?+' yields "Edit 'Title' is not
            // allowed.".
            const string pattern = @"External edit not allowed: (.*?)\+\?\+";
            var attributeNamesExpr = new Regex(pattern, RegexOptions.IgnoreCase);
            var matchAttributes = attributeNamesExpr.Match(exception.Message);
            if (matchAttributes != null && matchAttributes.Success && matchAttributes.Groups != null && matchAttributes.Groups.Count > 1)
            {
              throw new WebServiceException(String.Format("Edit '{0}' is not allowed.", matchAttributes.Groups[1].Value), ErrorCodes.EditAttributeNotAllowed);
            }

            throw new WebServiceException("Edit attributes is not allowed.", ErrorCodes.EditAttributeNotAllowed);
          }

          // With an EditTheIndex lock, the original exception is passed on unchanged.
          throw;
        }
        finally
        {
          // This finally also runs after the successful returns above, so a lock obtained on any
          // path is released only when the object is still locked for that same mode.
          if (attributesLocked && prinemexObject.IsLockedFor(true, (int)lockModeUsed))
          {
            prinemexObject.unlock();
          }
        }
      }
      catch (Exception exception)
      {
        GlobalLog.Logger.WriteError(exception);

        // Entity, id and location come from the request, but the name is read from the repository
        // object.
        var readyObjectIdentity = new WSObjectIdentity()
        {
          Entity = parameter.Item.Entity,
          Id = parameter.Item.Id,
          Location = parameter.Item.Location,
          Name = prinemexObject.aName
        };
        var webServiceError = webServiceErrorFactory.CreateWebServiceError(exception, readyObjectIdentity);
        var error = webServiceErrorFactory.Convert(webServiceError);
        return ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, prinemexObject, parameter.Item.Attributes, error, null);
      }
    }

    /// <summary>
    /// <para>Update</para>
    /// </summary>
    public Collection<IItemResponseContainer> Update(Collection<IUpdateParameter> parameters)
    {
      // Runs the single-item Update once for each parameter through the base class helper.
      return ExecuteMethodForParameters<IUpdateParameter, IItemResponseContainer>(parameters, Update);
    }

    /// <summary>
    /// Returns null for a null input and unwraps a Json.NET JValue to its CLR value first. A value
    /// already of the target type passes through unchanged; otherwise Convert coerces it. For
    /// example, a JSON integer arrives as a long, so an Integer attribute with value 5 becomes
    /// Int32 5, while 3000000000 throws OverflowException. Convert.ToInt32(2.5) gives 2, and
    /// Convert.ToBoolean("1") throws FormatException. Those exceptions are turned into
    /// InvalidAttributeValue by FillListsWithAttributes. Types without a case here are returned
    /// unchanged.
    /// </summary>
    protected object TryConvertAttributeValue(PRINEMEXLib.WMObjectVariableValueType attributeValueType, object attributeValue)
    {
      if (attributeValue != null)
      {
        if (attributeValue is Newtonsoft.Json.Linq.JValue jValue)
        {
          attributeValue = jValue.Value;
        }
        var result = attributeValue;

        switch (attributeValueType)
        {
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeBool:
            if (!(attributeValue is Boolean))
            {
              result = Convert.ToBoolean(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeDate:
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeDateAndTime:
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeTime:
            if (!(attributeValue is DateTime))
            {
              // Date text is parsed with the server's current culture, so the same string can
              // yield different dates on differently configured hosts.
              result = Convert.ToDateTime(attributeValue, System.Globalization.CultureInfo.CurrentCulture);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeFloat:
            if (!(attributeValue is decimal))
            {
              result = Convert.ToDecimal(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeMonetary:
            // Monetary values are always passed through Convert.ToDecimal, even when they are
            // already decimal.
            result = Convert.ToDecimal(attributeValue);
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeDouble:
            if (!(attributeValue is Double))
            {
              result = Convert.ToDouble(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeLong:
            if (!(attributeValue is Int64))
            {
              result = Convert.ToInt64(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeInteger:
            if (!(attributeValue is Int32))
            {
              result = Convert.ToInt32(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeString:
            if (!(attributeValue is String))
            {
              result = Convert.ToString(attributeValue);
            }
            break;
          case PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeListMask:
            break;
          default:
            // For a list type, the mask is stripped and each element is converted as the scalar
            // type. An empty sequence becomes null, and a single non-sequence value is converted
            // as a scalar without being wrapped in an array.
            if (attributeValueType.HasFlag(PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeListMask))
            {
              // A string is not an IEnumerable<object>, because char is a value type, so text
              // takes the scalar branch. A Json.NET JArray does match, and its JValue elements are
              // unwrapped by the recursive call.
              if (attributeValue is IEnumerable<object>)
              {
                var arr = ((IEnumerable<object>)attributeValue).Cast<object>().ToArray();
                if (arr.Length == 0)
                {
                  result = null;
                }
                else
                {
                  for (var i = 0; i < arr.Length; i++)
                  {
                    arr[i] = TryConvertAttributeValue(attributeValueType & ~PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeListMask, arr[i]);
                  }
                  result = arr;
                }
              }
              else
              {
                result = TryConvertAttributeValue(attributeValueType & ~PRINEMEXLib.WMObjectVariableValueType.WMObjectVariableTypeListMask, attributeValue);
              }
            }

            break;
        }

        return result;
      }
      
      return null;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Performs the named session action with a zero and a null argument; Update calls it instead
    /// of locking before it sets values.
    /// </summary>
    private void ActivateIntermediateSave(PRINEMEXLib.IWMSession6 prinemexSession)
    {
      if (prinemexSession == null)
      {
        throw new ArgumentNullException(nameof(prinemexSession));
      }

      prinemexSession.PerformAction("WMExtendedIntermediateSave", 0, null);
    }

    /// <summary>
    /// Shared by every Update path; unlike Create, it passes the object type so that a type change
    /// is sent through SetValues.
    /// </summary>
    private void UpdateAttributesAndObjectType(PRINEMEXLib.IWMObject7 prinemexObject, Collection<IWSAttribute> attributes, IWSObjectIdentity objectType = null)
    {
      var attributeNamesList = new List<string>();
      var attributeValuesList = new List<object>();
      FillListsWithAttributes(attributeNamesList, attributeValuesList, prinemexObject, attributes, objectType);
      prinemexObject.SetValues(attributeNamesList.ToArray(), attributeValuesList.ToArray());
    }

    /// <summary>
    /// <para>FillListsWithAttributes</para>
    /// <para>Fill the lists of the attributes names and values.</para>
    /// </summary>
    private void FillListsWithAttributes(IList<string> attributeNamesList, IList<object> attributeValuesList,
      PRINEMEXLib.IWMObject7 prinemexObject, ICollection<IWSAttribute> attributes, IWSObjectIdentity objectType = null)
    {
      if (prinemexObject == null)
      {
        throw new ArgumentNullException(nameof(prinemexObject));
      }
      if (attributeNamesList == null)
      {
        throw new ArgumentNullException(nameof(attributeNamesList));
      }
      if (attributeValuesList == null)
      {
        throw new ArgumentNullException(nameof(attributeValuesList));
      }
      // Both lists are cleared first, so any earlier content is dropped.
      attributeNamesList.Clear();
      attributeValuesList.Clear();
      if (attributes == null)
      {
        // With null attributes, the method returns before the object type is handled, so a
        // requested type is not applied either.
        return;
      }

      if (objectType != null)
      {
        var prinemexObjectType = GetObject(objectType);
        if (prinemexObjectType == null)
          Exceptions.ObjectNotFoundException(objectType);

        // Types are compared by name. The type ID pair is added first, and only when the type
        // differs; a differing type on an object whose type cannot change fails with
        // ObjectTypeViolated.
        if (prinemexObject.aObjectType == null || (prinemexObject.aObjectType as PRINEMEXLib.IWMObject).aName != prinemexObjectType.aName)
        {
          if (prinemexObject.aTypeChangeable)
          {
            attributeNamesList.Add("##ObjectTypeID##");
            attributeValuesList.Add(prinemexObjectType.aIDEx64);
          }
          else
          {
            throw new WebServiceException(String.Format("The object '{0}' has an object type already set.", prinemexObject.aName), ErrorCodes.ObjectTypeViolated);
          }
        }
      }
    
      foreach (var attribute in attributes)
      {
        if (attribute == null)
        {
          continue;
        }

        // The attribute definition is looked up by column name to find its declared value type.
        var attributeToProcess = AttributesController.GetAttributeByColumn(attribute.Name, null);
        if (attributeToProcess == null)
        {
          // Unknown attribute names are logged as warnings and dropped rather than failing the
          // request.
          GlobalLog.Logger.Write(String.Format("Index '{0}' not found, therefore skip it.", attribute.Name), LogLevel.Warning);
          continue;
        }

        try
        {
          var wmAttributeType = attributeToProcess.Type.ValueTypeToWMObjectVariableValueType();
          // An IWSAttribute2 definition refines the type with its underlying type, which matters
          // for list attributes.
          if (attributeToProcess is IWSAttribute2 attribute2)
            wmAttributeType = attribute2.Type.ValueTypeToWMObjectVariableValueType(attribute2.UnderlyingType);
          var tryConvertAttributeValueResult = TryConvertAttributeValue(wmAttributeType, attribute.Value);
          // The name is added only after the conversion succeeds, so the two lists stay aligned.
          attributeNamesList.Add(attribute.Name);
          attributeValuesList.Add(tryConvertAttributeValueResult);
        }
        catch (Exception conversionException)
        {
          var message = String.Format("The attribute '{0}' has the invalid value '{1}'", attribute.Name, attribute.Value);
          GlobalLog.Logger.Write(message, LogLevel.Error);
          throw new WebServiceException(message, ErrorCodes.InvalidAttributeValue, conversionException);
        }
      }
    }

    /// <summary>
    /// Tries the lock modes in a fixed order (RevisionSave, TheIndex, TheFile, Normal,
    /// TheAbsolutelyNothing) and stops at the first success. The order matters because Update's
    /// error rewriting depends on whether the returned mode carries the EditTheIndex flag.
    /// </summary>
    private PRINEMEXLib.WMObjectEditMode TryLockForAttributeEditing(PRINEMEXLib.IWMObject7 prinemexObject)
    {
      if (prinemexObject == null)
      {
        throw new ArgumentNullException(nameof(prinemexObject));
      }

      var editModeUsed = default(PRINEMEXLib.WMObjectEditMode);

      if (Lock(prinemexObject, PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditRevisionSave)) editModeUsed = PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditRevisionSave;
      else if (Lock(prinemexObject, PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheIndex)) editModeUsed = PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheIndex;
      else if (Lock(prinemexObject, PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheFile)) editModeUsed = PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheFile;
      else if (Lock(prinemexObject, PRINEMEXLib.WMObjectEditMode.WMObjectEditModeNormal)) editModeUsed = PRINEMEXLib.WMObjectEditMode.WMObjectEditModeNormal;
      else if (Lock(prinemexObject, PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheAbsolutelyNothing)) editModeUsed = PRINEMEXLib.WMObjectEditMode.WMObjectEditModeEditTheAbsolutelyNothing;

      return editModeUsed;
    }

    private bool Lock(PRINEMEXLib.IWMObject7 prinemexObject, PRINEMEXLib.WMObjectEditMode editMode)
    {
      if (prinemexObject == null)
      {
        throw new ArgumentNullException(nameof(prinemexObject));
      }

      try
      {
        // Any exception from LockFor counts as a failed attempt, so the caller moves on to the
        // next mode.
        return prinemexObject.LockFor((int)editMode);
      }
      catch (Exception)
      {
        return false;
      }
    }

    #endregion
  }
}
