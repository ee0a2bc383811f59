using System;
using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.ChoiceLists.DTO;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Describes one mask element
    /// </summary>
    [DataContract]
    public class IndexMaskElementDTO
    {
        /// <summary>
        /// Only Values gets a default here. Index, Position, Size, Styles, ScriptTrigger and
        /// ChoiceList stay null, and Index is marked Required, so producers must assign it before
        /// returning the element. Required strings such as Id, Title and Name are also null until
        /// set. TabPageId, TabOrder and AutofillBehavior default to zero, so an unset TabOrder
        /// cannot be told apart from an explicit 0.
        /// </summary>
        public IndexMaskElementDTO()
            : base()
        {
            // Values starts empty so radio button and dropdown options can be added without a null
            // check, and an element without options serializes an empty list, not null.
            // DataContractSerializer does not run constructors when it deserializes, so a payload
            // that omits Values leaves it null, and readers should still check for null.
            this.Values = new Collection<Object>();
        }

        /// <summary>
        /// Html-id and same as name[Elements]: [MaskPageName] [Id of the preceding HTML (paging) input (BR)]
        /// </summary>
        [DataMember]
        [Required()]
        public String Id { get; set; }

        /// <summary>
        /// Inverse labelRef - id of input field, use TabOrder instead
        /// </summary>
        [DataMember]
        public String LabelFor { get; set; }

        /// <summary>
        /// Label for another input element
        /// </summary>
        [DataMember]
        public String LabelRef { get; set; }
        
        /// <summary>
        /// Id
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 TabPageId { get; set; }

        /// <summary>
        /// Type stated in script element
        /// </summary>
        [DataMember]
        [Required()]
        public EElementTypesDTO Type { get; set; }

        /// <summary>
        /// index used to get the value using indexService.GetValue(..)
        /// </summary>
        [DataMember]
        [Required()]
        public IndexDTO Index { get; set; }

        /// <summary>
        /// Additional information displayed as tooltip, if set
        /// </summary>
        [DataMember]
        [Required()]
        public String Title { get; set; }

        /// <summary>
        /// Which trigger to be generated .js
        /// Not supported yet.
        /// </summary>
        [DataMember]
        public IndexMaskScriptTriggerDTO ScriptTrigger { get; set; }

        /// <summary>
        /// Optional additional info
        /// </summary>
        [DataMember]
        public Int32 TabOrder { get; set; }

        /// <summary>
        /// Prinemex attribute column name stated in the TAG element of hte indexmask html .xml files.
        /// </summary>
        /// <example>
        /// individual prinemex attribute path for an object type specific or even foreign key attribute column attribute column.
        /// An attribute 'only_syscore' 
        /// on objecttype 'documents'
        /// is created.
        /// the name will be: HTML name=index["variablename"] will be HTML name=index["only_syscore"].
        /// </example>
        [DataMember]
        [Required()]
        public String Name { get; set; }

        /// <summary>
        /// maybe obsolete - insert as styleproperty
        /// </summary>
        [DataMember]
        public Boolean IsReadOnly { get; set; }

        /// <summary>
        /// A value is required for the element
        /// </summary>
        [DataMember]
        public Boolean IsRequired { get; set; }

        /// <summary>
        /// (not supported yet - there is a conflict, the style tag is ignored when zindex is not set(?)
        /// </summary>
        [DataMember]
        public ElementPositionDTO Position { get; set; }

        /// <summary>
        /// Element size
        /// </summary>
        [DataMember]
        public ElementSizeDTO Size { get; set; }

        /// <summary>
        /// Styles to be set on the element, newline delimited styles, if defined in .xml
        /// </summary>
        [DataMember]
        public StylesDTO Styles { get; set; }

        /// <summary>
        /// Minimum allowed value for numeric fields
        /// </summary>
        [DataMember]
        public Single? Min { get; set; }

        /// <summary>
        /// Maximum allowed value for numeric fields
        /// </summary>
        [DataMember]
        public Single? Max { get; set; }

        /// <summary>
        /// string field length
        /// </summary>
        [DataMember]
        public Int32? MaxLength { get; set; }

        /// <summary>
        /// Radiobutton or dropdown mutually exclusive values
        /// </summary>
        [DataMember]
        public Collection<Object> Values { get; set; }

        /// <summary>
        /// Chioce list transferred to default<input/> or also supported as <select></select>-list.
        /// </summary>
        [DataMember]
        public ChoiceListDTO ChoiceList { get; set; }

        /// <summary>
        /// True hides the element
        /// </summary>
        [DataMember]
        public Boolean IsHidden { get; set; }

        /// <summary>
        /// Value for controls, e.g. checkbox values ('{0}', '{1}')
        /// </summary>
        [DataMember]
        public Object Value { get; set; }

        /// <summary>
        /// combobox or listview multiselection
        /// </summary>
        [DataMember]
        public Boolean MultiSelect { get; set; }
        
        /// <summary>
        /// transfer behaviour
        /// </summary>
        [DataMember]
        [Required()]
        public EAutofillBehaviorsDTO AutofillBehavior { get; set; }

    }
}
