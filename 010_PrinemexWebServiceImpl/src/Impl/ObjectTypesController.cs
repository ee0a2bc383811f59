/*
 * Serves object-type metadata and index-mask layouts read from a PRINEMEX session. The static
 * ObjectTypes list is built by GetObjectTypesFromPrinemex and kept in the request cache for five
 * minutes. GetObjectType looks types up by name or id in that list. GetIndexMaskData fetches the
 * bulk description of one object type and turns its attribute-view table into tab pages holding
 * positioned, styled elements. It uses two instance dictionaries: tab pages keyed by view id, and
 * label elements keyed by tab page and label name. These must be filled before elements are
 * assigned to pages and labels are linked, so one controller instance should not serve two mask
 * requests at the same time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using PRINEMEXLib;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Integration;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.ObjectTypes.IndexMask;
using Prinemex.WebService.Objects;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Members;
using Prinemex.WebService.Members.Impl;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.ObjectTypes.IndexMask.Impl;

using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using System.Drawing;
using Prinemex.WebService.Context;
using Prinemex.WebService.ChoiceLists.Impl;



namespace Prinemex.WebService.ObjectTypes.Impl
{
	/// <summary>
	/// This controller provides access to object types.
	/// </summary>
	public class ObjectTypesController : BaseController, IObjectTypesController
	{
		/// <summary>
		/// Scans the cached type list and returns the first entry whose identity matches either the
		/// requested name or the requested id. Either match is enough, so a request whose name and
		/// id point at different types gets whichever comes first in the list. Returns null when
		/// the list is unavailable or nothing matches.
		/// </summary>
		public static IWSObjectI18N GetObjectType(IWSObjectIdentity objectTypeIdentity)
		{
			var objectTypes = ObjectTypes;
			if (objectTypes == null)
			{
				return null;
			}
			var retObject = objectTypes.FirstOrDefault(item => 
				item != null && 
					item.Item != null && 
					item.Item.ObjectType != null &&
					(item.Item.ObjectType.Name == objectTypeIdentity.Name || item.Item.ObjectType.Id == objectTypeIdentity.Id));					
			if (retObject == null)
			{
				return null;
			}
			return retObject.Item;
		}

		/// <summary>
		/// Key under which the full object-type collection is stored in the per-request cache.
		/// </summary>
		private const string CACHE_KEY_OBJECT_TYPES = "##ObjectTypes##";

		/// <summary>
		/// Tab pages of the mask being built, keyed by view id (column 11 of the view table).
		/// ProcessAttributeViewInfos looks elements' pages up here. It is cleared at the start of
		/// GetIndexMaskData, so pages left over from an earlier failed request are dropped.
		/// </summary>
		private Dictionary<int, IIndexMaskTabPage> _indexMaskTabPagesPool = new Dictionary<int, IIndexMaskTabPage>();

		/// <summary>
		/// Label elements per tab page: the outer key is the tab page view id, the inner key is the
		/// label's Name. An inner dictionary exists only for ids that were registered as tab pages,
		/// so labels on other views are not recorded. LinkLabels reads it to pair labels with
		/// controls.
		/// </summary>
		private readonly Dictionary<int, Dictionary<string, IIndexMaskElement>> _indexMaskLabelsDict = new Dictionary<int, Dictionary<string, IIndexMaskElement>>();

		/// <summary>
		/// Get all objecttypes from cache
		/// </summary>
		public static Collection<IItemResponseContainerI18N> ObjectTypes
		{
			get
			{
				// Result stays null when there is no usable cache, which forces a fresh load every
				// time.
				Collection<IItemResponseContainerI18N> retValue = null;

				Prinemex.WebService.Caching.IObjectCache cache = null;
				// Caching works only when the current request context implements IRequestContext3
				// and exposes a cache. Otherwise every access goes back to the server.
				var requestContext = RequestContext.Current as IRequestContext3;
				if (requestContext != null && requestContext.Cache != null)
				{
					cache = requestContext.Cache;

					retValue = (requestContext.Cache.Get(CACHE_KEY_OBJECT_TYPES, null) as
							   Collection<IItemResponseContainerI18N>);
				}

				if (retValue == null)
				{
					// No Item is set on this parameter, so GetObjectTypesFromPrinemex takes the
					// bulk path and loads every object type.
					retValue = GetObjectTypesFromPrinemex(new DetailObjectTypeParameter() { AttributeFlags = Prinemex.WebService.Attributes.WSAttributeFlags.ReadOnly | Prinemex.WebService.Attributes.WSAttributeFlags.Required });
					if(cache != null && retValue != null )
					{ 
					// The collection is stored with an absolute expiry five minutes from now.
					// Later reads within that window return the same collection instance.
					cache.Set(CACHE_KEY_OBJECT_TYPES, retValue, DateTimeOffset.UtcNow.AddMinutes(5));
				}
				}
				
				return retValue;
			}

		}

		#region IObjectTypesController Members



		/// <summary>
		/// Gets the index mask from prinemex, mapped into our indexmask datastructure
		/// </summary>
		/// <param name="parameter">The parameter that holds the name or the id of the object type to get the data from</param>
		/// <returns>The container that holds the index mask data</returns>
		public IIndexMaskDataResponseContainer GetIndexMaskData(IIndexMaskDataParameter parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			IIndexMaskDataResponseContainer retValue = new IndexMaskDataResponseContainer();

			try
			{
				// init objecttype specific variables
				_indexMaskTabPagesPool.Clear();

				// The connection is disposed at the end of the using block, including when a later
				// step throws.
				using (var connection = PrinemexConnectionManager.GetPrinemexConnection())
				{
					string objNameOrId = string.Empty;
					// A non-empty name takes precedence over the id. The bulk description call
					// needs a name, so an id-only request first resolves the name.
					if (!string.IsNullOrEmpty(parameter.Item.Name))
					{
						objNameOrId = parameter.Item.Name;
					}
					else if (parameter.Item.Id > 0)
					{
						// we must pass the name, so we have to do a cast to find the name for the id
						var wmObj = GetObject(parameter.Item);

						if (wmObj == null)
						{
							Exceptions.ObjectNotFoundException(parameter.Item);
						}

						objNameOrId = wmObj.aName;
					}

					// Neither a name nor a positive id could be resolved, so the request is
					// reported as an unknown object.
					if (string.IsNullOrEmpty(objNameOrId))
					{
						Exceptions.ObjectNotFoundException(parameter.Item);
					}

						// Returns a nested object array for the named type. Only element 12 (the
						// main tab page data) is used for the mask.
						var result = connection.WMSession.PerformAction("WMObjecttypeBulkDescription", 0, objNameOrId) as Array;

						if (result == null)
						{
							// A missing bulk result is returned as an error with code -1 instead
							// of an exception.
							retValue.Error = new Error("No index mask data were found!", -1, ErrorType.Default);
							return retValue;
						}

						ProcessObjectType(ref retValue, result, parameter, parameter.Item);
					
				}

				_indexMaskTabPagesPool.Clear();
			}
			catch (Exception exception)
			{
				// Every failure, including missing array entries and dictionary conflicts, is
				// logged and copied into the response's Error with the exception's HResult. The
				// caller therefore receives a container rather than an exception, and the tab
				// pages collected before the failure remain in it.
				GlobalLog.Logger.Write(exception.Message, LogLevel.Error);
				retValue.Error = new Error(exception.Message, exception.HResult, ErrorType.Default);
				ItemResponseContainerBase<ItemResponseContainer>.MakeErrorMessageReadable(retValue.Error);
			}

			return retValue;
		}

		private void ProcessObjectType(ref IIndexMaskDataResponseContainer ioResult, Array bulkResult, IIndexMaskDataParameter parameter, IWSObjectIdentity objectTypeIdentity)
		{
				// main tabpage
				ProcessMainTabPage(ref ioResult, bulkResult.GetValue(12) as Array, parameter, objectTypeIdentity);
		}

		private void ProcessMainTabPage(ref IIndexMaskDataResponseContainer ioResult, Array bulkResult, IIndexMaskDataParameter parameter, IWSObjectIdentity objectTypeIdentity)
		{
			// Cell (8,0) holds the attribute-view table. It is two-dimensional: the first index
			// selects a field and the second selects a view row.
			var attributeViewsBulk = bulkResult.GetValue(8, 0) as Array;

			if (attributeViewsBulk == null)
			{
				// no windows pages, add base page
				const string maintabPageName = "TabPage";
				ioResult.TabPages.Add(new IndexMaskTabPage() { Id = 0, Name = maintabPageName, Title = ArrayHelper.TryGetArrayValue<string>(ref bulkResult, 7, 0, maintabPageName), Styles = new Styles() });
				return;
			}

			// Order matters: pages must be in the pool before elements are assigned to them, and
			// labels are registered while elements are built, before LinkLabels pairs them.
			InitMaskTabPagePool(ref ioResult, attributeViewsBulk, parameter);
			ProcessAttributeViewInfos(ref ioResult, attributeViewsBulk, parameter, objectTypeIdentity);

			// link labels to elements
			LinkLabels(ref ioResult);
		}

		/// <summary>
		/// the labels need to be linked to it's respective control
		/// </summary>
		/// <param name="ioResult"></param>
		private void LinkLabels(ref IIndexMaskDataResponseContainer ioResult)
		{
			if(ioResult== null || ioResult.TabPages == null)
			{
				return;
			}

			IIndexMaskTabPage tabPage = null;
			IIndexMaskElement element = null;
			// For each non-label element whose Title equals a label's Name on the same page, the
			// element gets the label's Id and the label gets the element's Id. If several elements
			// share that title, each points at the label, but the label's LabelFor keeps only the
			// last element visited.
			for(int i = 0, tabpageCount = ioResult.TabPages.Count; i < tabpageCount; i++)
			{
				tabPage = ioResult.TabPages[i];
				for(int j = 0, elementCount = tabPage.Elements.Count; j < elementCount; j++)
				{
					element = tabPage.Elements[j];
					if( element.Type != EElementTypes.Label && _indexMaskLabelsDict.ContainsKey(tabPage.Id) && _indexMaskLabelsDict[tabPage.Id].ContainsKey(element.Title))
					{
						element.LabelRef = _indexMaskLabelsDict[tabPage.Id][element.Title].Id;
						_indexMaskLabelsDict[tabPage.Id][element.Title].LabelFor = element.Id;
					}
				}
			}
		}

		/// <summary>
		/// Initializes a pool with empty tabpages of the result, we need a datastructure for efficient fetching
		/// This function determines if there are multiple tabpages and saves the information about it to the pool
		/// </summary>
		/// <param name="ioResult"></param>
		/// <param name="attributeViewInfosBulkResult"></param>
		private void InitMaskTabPagePool(ref IIndexMaskDataResponseContainer ioResult, Array attributeViewInfosBulkResult, IIndexMaskDataParameter parameter)
		{
			if (attributeViewInfosBulkResult == null)
			{
				return;
			}

			// The number of view rows is the length of the second dimension. Each row is one view
			// entry.
			var length = attributeViewInfosBulkResult.GetLength(1);

			EElementTypes viewType;

			for (var collectionIndex = 0; collectionIndex < length; collectionIndex++)
			{
				viewType = ArrayHelper.TryGetArrayValue<EElementTypes>(ref attributeViewInfosBulkResult, 22, collectionIndex, default(EElementTypes));
				// A view type of 1000 marks a tab page row. All other rows are handled later by
				// ProcessAttributeViewInfos.
				if (viewType != default(EElementTypes) && (int)viewType == 1000) // tabpages type = 1000
				{
					var viewFlags = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 23, collectionIndex, 0);
					// Pages that do not fit the requested mask mode are skipped, so elements that
					// point at them are later dropped as well.
					if (!HasValidIndexMaskMode(viewFlags, parameter.IndexMaskMode))
					{
						continue;
					}

					IIndexMaskTabPage tabPage = GetTabPage(collectionIndex, attributeViewInfosBulkResult);
					ioResult.TabPages.Add(tabPage);
					// Dictionary.Add throws when two qualifying tab page rows carry the same view
					// id. GetIndexMaskData's catch then turns that into an error response.
					_indexMaskTabPagesPool.Add(tabPage.Id, tabPage);
				}
			}
		}

		/// <summary>
		/// This function determines if the viewflags correspond to the desired indexmask
		/// </summary>
		/// <param name="viewFlags"></param>
		/// <param name="desiredIndexMaskMode"></param>
		/// <returns></returns>
		private bool HasValidIndexMaskMode(int viewFlags, EIndexMaskModes desiredIndexMaskMode)
		{
			// Mode None accepts every view. Bit 16 marks a search view and bit 8 a WFC view. For
			// example, flags 0 always pass, flags 24 pass for Search and for WFC, and flags 8 fail
			// for Search.
			if (desiredIndexMaskMode == EIndexMaskModes.None)
			{
				return true;
			}

			bool isSearchMask = ((viewFlags & 16) == 16);
			bool isWFCMask = ((viewFlags & 8) == 8);

			// we have a fallback, so no view exists who's not wfc or search
			if (!isSearchMask && !isWFCMask)
			{
				return true;
			}

			// valid flag for the combination
			if (desiredIndexMaskMode == EIndexMaskModes.Search && isSearchMask)
			{
				return true;
			}
			if (desiredIndexMaskMode == EIndexMaskModes.WFC && isWFCMask)
			{
				return true;
			}

			return false;
		}

		
		private void ProcessAttributeViewInfos(ref IIndexMaskDataResponseContainer ioResult, Array attributeViewInfosBulkResult, IIndexMaskDataParameter parameter, IWSObjectIdentity objectTypeIdentity)
		{
			if (attributeViewInfosBulkResult == null)
			{
				return;
			}

			// Every view row is filtered by mask mode and element type. Rows with type 0 or a type
			// outside the two accepted ranges are skipped, which also excludes tab page rows.
			var length = attributeViewInfosBulkResult.GetLength(1);

			EElementTypes entity;

			for (var attributeViewInfoIndex = 0; attributeViewInfoIndex < length; attributeViewInfoIndex++)
			{

				var viewFlags = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 23, attributeViewInfoIndex, 0);
				if (!HasValidIndexMaskMode(viewFlags, parameter.IndexMaskMode))
				{
					continue;
				}


				entity = ArrayHelper.TryGetArrayValue<EElementTypes>(ref attributeViewInfosBulkResult, 22, attributeViewInfoIndex,
																	   default(EElementTypes));
				if (entity == default(EElementTypes))
				{
					continue;
				}

				if ((entity >= EElementTypes.Bitmap && entity <= EElementTypes.Radio) || (entity >= EElementTypes.PopUpLabel && entity <= EElementTypes.PopUpCalendar))
				{
					var attributeViewInfo = GetElement(entity, attributeViewInfoIndex, attributeViewInfosBulkResult, objectTypeIdentity);
					// Elements whose view id has no pooled tab page are built but then discarded.
					// A label among them may still be registered in the label dictionary.
					var tabPage = GetTabPage(attributeViewInfo.TabPageId);
					if (tabPage != null)
					{
						tabPage.Elements.Add(attributeViewInfo);
					}
				}
			}
		}

		private IIndexMaskScriptTrigger GetScriptTrigger(int row, Array attributeViewInfosBulkResult)
		{
			IIndexMaskScriptTrigger retValue = null;
			if (attributeViewInfosBulkResult != null)
			{
				// Column 10 is expected to look like "number?scriptId". Text without a '?' or with
				// more than one '?' yields no trigger. A non-numeric number part makes
				// Convert.ToInt32 throw, which ends the whole request with an error.
				var desc = ArrayHelper.TryGetArrayValue<string>
						(ref attributeViewInfosBulkResult, 10, row, string.Empty); // desc timestamp, hook?script name?
				if (!string.IsNullOrEmpty(desc) && desc.Contains("?"))
				{
					var descSplits = desc.Split('?');
					if (descSplits.Length == 2)
					{
						retValue = new IndexMaskScriptTrigger() { ScriptID = descSplits[1] };
						var trigger = (EScriptTriggers)Convert.ToInt32(descSplits[0]);
						// Each On* flag is true only when all bits of that EScriptTriggers value
						// are set in the parsed number, so one number can enable several triggers.
						retValue.OnClick = (((int)trigger & (int)EScriptTriggers.Click) == (int)EScriptTriggers.Click);
						retValue.OnFocus = (((int)trigger & (int)EScriptTriggers.Focus) == (int)EScriptTriggers.Focus);
						retValue.OnBlur = (((int)trigger & (int)EScriptTriggers.Blur) == (int)EScriptTriggers.Blur);
						retValue.OnChange = (((int)trigger & (int)EScriptTriggers.Change) == (int)EScriptTriggers.Change);
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Returns the pooled page for a view id, or null when InitMaskTabPagePool did not register
		/// that id.
		/// </summary>
		private IIndexMaskTabPage GetTabPage(int pageId)
		{
			if (!_indexMaskTabPagesPool.ContainsKey(pageId))
			{
				return null;
			}
			return _indexMaskTabPagesPool[pageId];
		}

		private IIndexMaskTabPage GetTabPage(int row, Array attributeViewInfosBulkResult)
		{
			// Builds a tab page from one view row: name from column 19, title from column 36, view
			// id from column 11.
			IIndexMaskTabPage tabpage = new IndexMaskTabPage
			                            	{
			                            		Name = ArrayHelper.TryGetArrayValue<string>(ref attributeViewInfosBulkResult, 19, row, string.Empty), // strName
			                            		Title = ArrayHelper.TryGetArrayValue<string>(ref attributeViewInfosBulkResult, 36, row, string.Empty), // strTitle
			                            		Id = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 11, row, 0), // nViewId
			                            	};
			// Creates the empty label bucket for this page so that GetElement can register labels
			// for it.
			if (!_indexMaskLabelsDict.ContainsKey(tabpage.Id))
			{
        _indexMaskLabelsDict.Add(tabpage.Id, new Dictionary<string, IIndexMaskElement>());
      }
      tabpage.ScriptTrigger = GetScriptTrigger(row, attributeViewInfosBulkResult);

			tabpage.Styles = new Styles();

			// Colors are read as integers, with -1 meaning unset. Color.FromArgb puts the lowest
			// byte into Blue, and the string is written blue, green, red. For example, 255 gives
			// "#FF0000", so the lowest byte becomes the first hex pair.
			var backgroundColor = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 27, row, -1);
			if (backgroundColor != -1)
			{
				Color color = Color.FromArgb(backgroundColor);
				tabpage.Styles.BackgroundColor = "#" + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
			}

			var textColor = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 26, row, -1);
			if (textColor != -1)
			{
				Color color = Color.FromArgb(textColor);
				tabpage.Styles.TextColor = "#" + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
			}

			return tabpage;
		}

		private IIndexMaskElement GetElement(EElementTypes entity, int row, Array attributeViewInfosBulkResult, IWSObjectIdentity objectTypeIdentity)
		{
			// A new GUID per call means element ids differ on every request. LinkLabels relies on
			// these ids to connect labels and controls within one response.
			IIndexMaskElement3 element = new IndexMaskElement3 { Id = System.Guid.NewGuid().ToString() };
			// GetIndex returns null for rows without attribute data, such as plain labels or
			// bitmaps. Index then stays unset.
			var index = GetIndex(row, attributeViewInfosBulkResult, objectTypeIdentity);
			element.Type = entity;
			if (index != null)
			{
				element.Index = index;
			}
			element.ViewInfoId = ArrayHelper.TryGetArrayValue<long>(ref attributeViewInfosBulkResult, 0, row, 0);
			element.Name = ArrayHelper.TryGetArrayValue<string>(ref attributeViewInfosBulkResult, 19, row, string.Empty); // strName
			element.Title = ArrayHelper.TryGetArrayValue<string>(ref attributeViewInfosBulkResult, 36, row, string.Empty); // strTitle
			element.ScriptTrigger = GetScriptTrigger(row, attributeViewInfosBulkResult);
			element.TabPageId = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 11, row, 0); // viewid
      // Only named labels are registered. The first label with a given name on a page wins, and
      // later duplicates are ignored.
      if (!string.IsNullOrEmpty(element.Name) && element.Type == EElementTypes.Label)
			{
        if (_indexMaskLabelsDict.ContainsKey(element.TabPageId) && !_indexMaskLabelsDict[element.TabPageId].ContainsKey(element.Name))
				{
          _indexMaskLabelsDict[element.TabPageId].Add(element.Name, element);
				}
      }

			// Bit 1 of the view flags enables multi-selection and bit 4 makes the element
			// read-only. For example, flags 5 set both.
			var viewFlags = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 23, row, 0);
			element.MultiSelect = ((viewFlags & 1) == 1);
			element.IsReadOnly = ((viewFlags & 4) == 4);

			element.Styles = new Styles();
			// For bitmap elements the Title is passed to GetImageAsBase64, and the result becomes
			// the background image if the call returns one.
			if (element.Type == EElementTypes.Bitmap && !string.IsNullOrEmpty(element.Title))
			{
				var image = Functions.GetImageAsBase64(element.Title);
				if (!string.IsNullOrEmpty(image))
				{
					element.Styles.BackgroundImage = image;
				}
			}

			var backgroundColor = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 27, row, -1);
			if (backgroundColor != -1)
			{
				Color color = Color.FromArgb(backgroundColor);
				element.Styles.BackgroundColor = "#" + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
			}

			var textColor = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 26, row, -1);
			if (textColor != -1)
			{
				Color color = Color.FromArgb(textColor);
				element.Styles.TextColor = "#" + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
			}

			// Window style and extended style values are passed through unchanged in RawStyle and
			// RawExStyle.
			element.RawStyle = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 16, row, 0);
			element.RawExStyle = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 17, row, 0);

			// Position comes from columns 12 and 13 and size from columns 14 and 15. Missing cells
			// give 0.
			var posX = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 12, row, 0);
			var posY = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 13, row, 0);
			element.Position = new ElementPosition() { X = posX, Y = posY };

			var sizeX = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 14, row, 0);
			var sizeY = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 15, row, 0);
			element.Size = new ElementSize() { Width = sizeX, Height = sizeY };

			element.TabOrder = ArrayHelper.TryGetArrayValue<int>(ref attributeViewInfosBulkResult, 18, row, 0);

			// get non index propertyvalues for choicelist (from mdstDataSet there's a value/calculated/default)
			var otsarvBulk = attributeViewInfosBulkResult.GetValue(35, row) as Array;
			if (otsarvBulk != null)
			{
				var attrValType = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref otsarvBulk, 5, 0,
																							WMObjectVariableValueType
																								.WMPROPERTYVALUE_TYPE_UNKNOWN);

				// An unknown value type means no choice list, and the element keeps empty Values.
				if (attrValType != WMObjectVariableValueType.WMPROPERTYVALUE_TYPE_UNKNOWN)
				{
					var choicelist = new ChoiceList()
					{
						Type = Converter.WMObjectVariableValueTypeToValueType(attrValType)
					};

					// read id & name
					var id = otsarvBulk.GetValue(0, 0);
					// The id is taken only when it is boxed as Int64, and the name only when it is
					// a string. Other boxed types leave the defaults.
					if ((id is Int64))
					{
						choicelist.Id = Convert.ToInt64(id);
					}
					var name = otsarvBulk.GetValue(4, 0);
					if ((name is string))
					{
						choicelist.Name = Convert.ToString(name);
					}


					var realType = Converter.GetTypeFromVariableValueType(attrValType);
					var otsarvValues = otsarvBulk.GetValue(8, 0) as Array;
					if (otsarvValues != null && otsarvValues.Length > 0)
					{
						var otsarvValueCount = otsarvValues.Length;
						object val;
						for (var valueIndex = 0; valueIndex < otsarvValueCount; valueIndex++)
						{
							// Each value is read as the CLR type that matches the value type.
							// Unreadable entries become null and are still added, so positions
							// stay aligned with the server list.
							val = ArrayHelper.TryGetArrayValue(realType, ref otsarvValues, valueIndex, null);

							// remove time part if we have a datetype
							if (val != null && choicelist.Type == WSValueType.DateTime)
							{
								if (val is DateTime)
								{
									// For date lists only the date part is kept, so a time
									// component does not make otherwise equal dates differ.
									val = DateTimeUtils.NormalizeDatePart((DateTime)val);
								}
							}

							// The same value is added to both the choice list items and the
							// element's own Values.
							choicelist.Items.Add(val);
							element.Values.Add(val);
						}
					}


					element.ChoiceList = choicelist;
				}
			}

			element.AutofillBehavior = ArrayHelper.TryGetArrayValue<EAutofillBehaviors>(ref attributeViewInfosBulkResult, 24, row, EAutofillBehaviors.None);

			return element;
		}

		private IIndex GetIndex(int row, Array attributeViewInfosBulkResult, IWSObjectIdentity objectTypeIdentity)
		{
			IIndex4 retValue = new Index4();
			
			// Column 34 holds the attribute table for this view row. Without it the element has no
			// index.
			var atArrBulk = attributeViewInfosBulkResult.GetValue(34, row) as Array;
			if (atArrBulk == null || atArrBulk.Length == 0)
			{
				return null;
			}

			var len = atArrBulk.GetLength(0);
			// The position of the type-specific name depends on the table's first dimension. With
			// more than 14 entries it is read from 15, with exactly 14 from index 14, and with
			// fewer it is left unset.
			if (len > 14)
			{
				retValue.ObjectTypeSpecificName = ArrayHelper.TryGetArrayValue<string>(ref atArrBulk, 15, 0, string.Empty); // global name
			}
			else if (len > 13)
			{
				retValue.ObjectTypeSpecificName = ArrayHelper.TryGetArrayValue<string>(ref atArrBulk, 14, 0, string.Empty); // global name
			}

			var defValue = ArrayHelper.TryGetArrayValue<object>(ref atArrBulk, 11, 0, null); // default value
			if (defValue != null)
			{
				retValue.DefaultValue = defValue;
			}

			// The flags at index 4 decide IsRequired, IsReadOnly and, further down, OnceEditable.
			var atAttributeFlags = ArrayHelper.TryGetArrayValue<WMTypeAttributeFlags>(ref atArrBulk, 4, 0, 0);
			retValue.IsRequired = atAttributeFlags.HasFlag(WMTypeAttributeFlags.WMTYPEATTRIBUTE_MANDATORY);
			retValue.IsReadOnly = atAttributeFlags.HasFlag(WMTypeAttributeFlags.WMTYPEATTRIBUTE_READONLY);

			// Index 12 holds the nested attribute info. If it is missing, null is returned and the
			// values gathered so far are discarded.
			var attributeNfo = atArrBulk.GetValue(12, 0) as Array;
			if (attributeNfo == null || attributeNfo.Length == 0)
			{
				return null;
			}
			retValue.AttributeId = ArrayHelper.TryGetArrayValue<long>(ref attributeNfo, 0, 0, 0); // AttributeID
			retValue.Column = ArrayHelper.TryGetArrayValue<string>(ref attributeNfo, 10, 0, string.Empty); // column
			retValue.GlobalName = ArrayHelper.TryGetArrayValue<string>(ref attributeNfo, 15, 0, string.Empty); // global name
			
			// Vector, size, digit and type details are copied from the attribute registered for
			// this column in the context of the given object type. If none is found, these details
			// keep their defaults.
			var at = AttributesController.GetAttributeByColumn(retValue.Column, objectTypeIdentity) as IWSAttribute3;
			if (at != null)
			{
				retValue.VectorDetails = at.VectorDetails;
				retValue.MaxSize = at.MaxSize;
				retValue.AlwaysModifiable = at.AlwaysModifiable;
				retValue.PreDigits = at.PreDigits;
				retValue.PostDigits = at.PostDigits;
				retValue.Type = at.Type;
				retValue.UnderlyingType = at.UnderlyingType;
			}
			
			retValue.TypeSpecificDetails = new TypeSpecificDetails2()
			                               	{
			                               		OnceEditable = atAttributeFlags.HasFlag(WMTypeAttributeFlags.WMTYPEATTRIBUTE_ONCE_EDITABLE),
			                               		AttributeId = ArrayHelper.TryGetArrayValue<long>(ref atArrBulk, 0, 0, 0), // atOTAId
			                               	};
			return retValue;
		}

		#endregion

		#region IObjectTypesController Members

		public IItemResponseContainerI18N GetObjectType(IDetailObjectTypeParameter parameter)
		{
			// Returns the first result, or null when the type could not be found, because
			// GetObjectTypesFromPrinemex then returns an empty collection.
			return GetObjectTypesFromPrinemex(parameter).FirstOrDefault();
		}

		public Collection<IItemResponseContainerI18N> GetObjectTypes()
		{
			// Served from the five-minute request cache when one is available.
			return ObjectTypes;
		}

		private static Collection<IItemResponseContainerI18N> GetObjectTypesFromPrinemex(IDetailObjectTypeParameter parameter)
		{
			var retValue = new Collection<IItemResponseContainerI18N>();
			using (var connection = PrinemexConnectionManager.GetPrinemexConnection())
			{
				var objectTypesData = new List<ObjectTypeData>();
				// With a specific Item only that type is loaded. Otherwise all object types are
				// loaded in bulk.
				if (parameter != null && parameter.Item != null)
				{
					var otd = GetObjectTypeData(connection.WMSession, parameter);
					if (otd != null)
					{
						objectTypesData = new List<ObjectTypeData>() { otd };
					}
				}
				else
				{
					objectTypesData = GetObjectTypesBulkData(connection.WMSession, parameter);
				}

				// create the response containers which will be returned
				ObjectType objectType;
				ObjectTypeResponseContainer responseContainer;
				foreach (var objectTypeData in objectTypesData)
				{
					objectType = new ObjectType();
					responseContainer = new ObjectTypeResponseContainer { Item = objectType };
					retValue.Add(responseContainer);

					objectType.Entity = objectTypeData.Entity;
					objectType.Id = objectTypeData.ObjectTypeID;
					objectType.Name = objectTypeData.ObjectTypeName;
					objectType.DisplayName = objectTypeData.DisplayName;
					objectType.Flags = objectTypeData.Flags;

					objectType.ObjectType = new WSObjectTypeIdentity()
					                        	{
					                        		Entity = Converter.ConvertToEnum(objectTypeData.ReferenceCatalogID, Objects.Entity.ObjectType),
					                        		Id = objectType.Id,
					                        		Name = objectType.Name,
					                        		DisplayName = objectType.DisplayName
					                        	};

					if (objectTypeData.MemberRights != null)
					{
						objectType.Rights = objectTypeData.MemberRights;
					}

					// Issues one bulk description call per object type, so loading all types costs
					// one server round trip for each type.
					var result = connection.WMSession.PerformAction("WMObjecttypeBulkDescription", 0, objectTypeData.ObjectTypeName) as Array;
					if (result != null)
					{
						var otAttsBulk = result.GetValue(13) as Array;

						if (otAttsBulk != null)
						{
							// Column count of element 13 is the number of attributes assigned to
							// the type. Cell (12, n) holds the nested attribute data for attribute
							// n.
							var attrCount = otAttsBulk.GetLength(1);
							for (var attrIndex = 0; attrIndex < attrCount; attrIndex++)
							{
								var atArrBulk = otAttsBulk.GetValue(12, attrIndex) as Array;
								if (atArrBulk != null)
								{
									var atColumn = ArrayHelper.TryGetArrayValue<string>(ref atArrBulk, 10, 0, string.Empty);

									// Attributes are looked up by column without an object type
									// context and then cloned, so setting a per-type display name
									// and flags does not change the shared attribute.
									var wsAttribute = AttributesController.GetAttributeByColumn(atColumn, null) as Prinemex.WebService.Attributes.Impl.WSAttribute3;
									if (wsAttribute != null)
									{
										var clone = wsAttribute.Clone() as Prinemex.WebService.Attributes.Impl.WSAttribute3;
										var atOTADisplayName = ArrayHelper.TryGetArrayValue<string>(ref otAttsBulk, 15, attrIndex, string.Empty);
										var atatTranslatedGlobalName = ArrayHelper.TryGetArrayValue<string>(ref atArrBulk, 15, 0, string.Empty);
										// Display name precedence, from lowest to highest: column
										// name, then translated global name, then the
										// type-specific display name from column 15. Each
										// non-empty value overrides the previous one.
										var displayName = atColumn;
										if (!string.IsNullOrEmpty(atatTranslatedGlobalName))
										{
											displayName = atatTranslatedGlobalName;
										}

										if(!string.IsNullOrEmpty(atOTADisplayName))
										{
											displayName = atOTADisplayName;
                    }

                    clone.DisplayName = displayName;

										var atOTAFlags = ArrayHelper.TryGetArrayValue<WMTypeAttributeFlags>(ref otAttsBulk, 4, attrIndex, 0);
										clone.TypeSpecificDetails = new TypeSpecificDetails()
										                                	{
										                                		OnceEditable = atOTAFlags.HasFlag(WMTypeAttributeFlags.WMTYPEATTRIBUTE_ONCE_EDITABLE),
										                                	};
										clone.AlwaysModifiable = atOTAFlags.HasFlag(WMTypeAttributeFlags.WMTYPEATTRIBUTE_ALWAYS_MODIFIABLE);

										objectType.Attributes.Add(clone);
									}
								}
							}
						}
					}
				}
			}

			return retValue;
		}

		private static ObjectTypeData GetObjectTypeData(IWMSession6 inSession, IDetailObjectTypeParameter parameter)
		{
			if (parameter == null || parameter.Item == null)
			{
				return null;
			}

			IWMObject7 otObj = null;
			if (!string.IsNullOrEmpty(parameter.Item.Name))
			{
				// A non-empty name is preferred. Otherwise any non-zero id is used for the lookup,
				// and with neither, null is returned.
				otObj = inSession.GetWMObjectByName(Converter.ConvertEntity(Objects.Entity.ObjectType), parameter.Item.Name) as IWMObject7;
			}
			else if (parameter.Item.Id != 0)
			{
				otObj = inSession.GetWMObjectByIdEx64(Converter.ConvertEntity(Objects.Entity.ObjectType), parameter.Item.Id) as IWMObject7;
			}

			if (otObj == null)
			{
				return null;
			}

			// The six requested properties come back in this order. The reads below depend on the
			// positions 0 to 5.
			object attributes = new string[] { "dwObjectTypeID", "szDocTypeName", "dwCatalogID", "dwReferenceCatalogID", "##NameTranslation##", "dwFlags" };

			var values = otObj.GetValues(attributes) as Array;
			if (values == null)
			{
				return null;
			}

			var retValue = new ObjectTypeData()
			               	{
                        ObjectTypeID = ArrayHelper.TryGetArrayValue<int>(ref values, 0, 0),
                        ObjectTypeName = ArrayHelper.TryGetArrayValue<string>(ref values, 1, string.Empty),
                        CatalogID = ArrayHelper.TryGetArrayValue(ref values, 2, 0),
                        ReferenceCatalogID = ArrayHelper.TryGetArrayValue(ref values, 3, 0),
                        DisplayName = ArrayHelper.TryGetArrayValue<string>(ref values, 4, string.Empty),
                        Flags = ArrayHelper.TryGetArrayValue<ObjectTypeFlags>(ref values, 5, ObjectTypeFlags.None)
			               	};
			

			// Types without a translated name fall back to their technical name.
			if (string.IsNullOrEmpty(retValue.DisplayName))
			{
				retValue.DisplayName = retValue.ObjectTypeName;
			}

			var detailParameter = parameter as IDetailObjectTypeParameter2;
			// Rights are computed only when the parameter implements IDetailObjectTypeParameter2
			// and requests Default rights. Otherwise MemberRights stays unset.
			if (detailParameter != null && detailParameter.RightsFlags.HasFlag(RightsFlags.Default))
			{
				// try to get the rights for current user
				WSAccessRights rightFlags;
				// Types without the Rechner_DL flag get fixed Read, Change and Destroy rights
				// without asking the server. Only flagged types query the actual access rights.
				if (!retValue.Flags.HasFlag(ObjectTypeFlags.Rechner_DL))
				{
					rightFlags = WSAccessRights.Read | WSAccessRights.Change | WSAccessRights.Destroy; // readall is only possible on folders
				}
				else
				{
					rightFlags = (WSAccessRights)otObj.GetAccessRights(0, null);
				}

					// The rights entry belongs to the session's current user.
					var ui = new UserIdentity() { Name = inSession.aUser.aName };
					var rightsEntry = new ObjectTypeMemberRights()
					                  	{
					                  		Member = new Member(MemberTypes.User, 0, ui.Domain, ui.Name),
					                  	};
					rightsEntry.SetRights(rightFlags);
					retValue.MemberRights = new Collection<ObjectTypeMemberRights>() { rightsEntry };
				
			}
		return retValue;
	}

	private static List<ObjectTypeData> GetObjectTypesBulkData(IWMSession6 inSession, IDetailObjectTypeParameter parameter)
	{
		// Results are keyed by object type id. Dictionary.Add throws if the server returns the
		// same id twice.
		var retValue = new Dictionary<int, ObjectTypeData>();

		// these are the requested values and their indices in the bulk result
		var valueIndices = new Dictionary<string, int>
			                   	{
			                   		{"dwObjectTypeID", 0},
			                   		{"szDocTypeName", 1},
			                   		{"dwCatalogID", 2},
			                   		{"dwReferenceCatalogID", 3},
			                   		{"##NameTranslation##", 4},
			                   		{"dwFlags", 5}
			                   	};

		var userName = inSession.aUser.aName;
		var ui = new UserIdentity() { Name = userName };
		var overFlaggedOt = new Dictionary<int, WMAccessRight>();
		WMObjects otCol = null;
	
		try
		{
    	otCol = inSession.GetAllObjects(WMEntity.ObjectType);
			if (otCol == null)
			{
				return retValue.Values.ToList();
			}

			// One bulk request fetches all six properties for every object type. The array's
			// second dimension runs over the types.
			var objectTypesBulkData = otCol.GetValues(otCol.Count, 0, valueIndices.Keys.ToArray()) as Array;
			if (objectTypesBulkData == null)
			{
				return retValue.Values.ToList();
			}

			var bulkCollectionIndex = objectTypesBulkData.GetLength(1);
			for (var bulkScollectionIndex = 0; bulkScollectionIndex < bulkCollectionIndex; bulkScollectionIndex++)
			{
				// fill data with received values from server
				var objectTypeData =
					 new ObjectTypeData()
					 {
						 ObjectTypeID = ArrayHelper.TryGetArrayValue<int>(ref objectTypesBulkData, valueIndices["dwObjectTypeID"], bulkScollectionIndex, 0), // dwObjectTypeID
						 ObjectTypeName = ArrayHelper.TryGetArrayValue<string>(ref objectTypesBulkData, valueIndices["szDocTypeName"], bulkScollectionIndex, string.Empty), // szDocTypeName
						 CatalogID = ArrayHelper.TryGetArrayValue<int>(ref objectTypesBulkData, valueIndices["dwCatalogID"], bulkScollectionIndex, 0), // dwCatalogID
						 ReferenceCatalogID = ArrayHelper.TryGetArrayValue<int>(ref objectTypesBulkData, valueIndices["dwReferenceCatalogID"], bulkScollectionIndex, 0), // dwReferenceCatalogID
						 DisplayName = ArrayHelper.TryGetArrayValue<string>(ref objectTypesBulkData, valueIndices["##NameTranslation##"], bulkScollectionIndex,  string.Empty), // szNameTranslation
						 Flags = ArrayHelper.TryGetArrayValue<ObjectTypeFlags>(ref objectTypesBulkData, 
																						valueIndices["dwFlags"],
																						bulkScollectionIndex,
																						ObjectTypeFlags.None), // dwFlags
						 
					 };

				// if no rights query is neccessary we fill the userrights to fullcontrol anyways!
				var rightsEntry = new ObjectTypeMemberRights()
				 {
					 Member = new Member(MemberTypes.User, 0, ui.Domain, ui.Name),
				 };
				// Every type starts with Read, Change and Destroy for the current user. Only
				// flagged types are corrected after the loop.
				rightsEntry.SetRights(WSAccessRights.Read | WSAccessRights.Change | WSAccessRights.Destroy);
				objectTypeData.MemberRights = new Collection<ObjectTypeMemberRights>() { rightsEntry };
				// do a rights check, because "Recheck DL" can take some time when user has no rights at all on files it takes some seconds,
				// only restrict when we don't have clear rights, the rights will be queried later in the mapscontroller.getindexmaskdata instead!
				if (objectTypeData.Flags.HasFlag(ObjectTypeFlags.Rechner_DL) && !overFlaggedOt.ContainsKey(objectTypeData.ObjectTypeID))
				{
					overFlaggedOt.Add(objectTypeData.ObjectTypeID, WMAccessRight.WMACCESS_NONE);
				}

				retValue.Add(objectTypeData.ObjectTypeID, objectTypeData);
			}
		}
		finally
		{
			var objects5 = otCol as IWMObjects5;
			if (objects5 != null)
			{
				// The object collection is cleared even when reading values throws, releasing the
				// bulk objects before the per-type rights queries.
				objects5.Clear();
			}
		}

		if (overFlaggedOt.Count > 0)
		{
			foreach (var otId in overFlaggedOt.Keys)
			{
				// For each collected id, the type is fetched individually and its actual access
				// rights replace the default rights on the first rights entry.
				if (retValue.ContainsKey(otId) && retValue[otId].MemberRights != null)
				{
					var wmObj = inSession.GetWMObjectById(WMEntity.ObjectType, otId) as IWMObject5;
					if (wmObj != null)
					{
						var accessRights = (WSAccessRights)wmObj.GetAccessRights(0, null);
						var rightFlags = retValue[otId].MemberRights.FirstOrDefault();
						if (rightFlags != null)
						{
							rightFlags.SetRights(accessRights);
						}
					}
				}
			}
		}

		return retValue.Values.ToList();
	}

		#endregion
	}
}
