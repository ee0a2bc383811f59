/*
 * Enums for index masks: the autofill source, the kinds of element a mask can contain, and the
 * mode it runs in. Each enum is numbered implicitly from 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    [DataContract]
    public enum EAutofillBehaviorsDTO
    {
        [EnumMember]
        Undefined,
        [EnumMember]
        IndexValue,
        [EnumMember]
        ChoiceList,
        [EnumMember]
        UserInput
    }

    /// <summary>
    /// Numbered implicitly, so Undefined = 0 through DateTimePicker = 18; inserting a member in the
    /// middle shifts the numeric value of every later member.
    /// </summary>
    [DataContract]
    public enum EElementTypesDTO
    {
        [EnumMember]
        Undefined,
        [EnumMember]
        Image,
        [EnumMember]
        Label,
        [EnumMember]
        Frame,
        [EnumMember]
        TextBox,
        [EnumMember]
        TextArea,
        [EnumMember]
        Button,
        [EnumMember]
        CheckBox,
        [EnumMember]
        ListBox,
        [EnumMember]
        ComboBox,
        [EnumMember]
        DropDownList,
        [EnumMember]
        DatePicker,
        [EnumMember]
        Clipboard,
        [EnumMember]
        Option,
        [EnumMember]
        CheckBoxList,
        [EnumMember]
        List,
        [EnumMember]
        FlexGrid,
        [EnumMember]
        TimePicker,
        [EnumMember]
        DateTimePicker
    }

    /// <summary>
    /// Default = 0, so an unset mode reads as Default.
    /// </summary>
    [DataContract]
    public enum EIndexMaskModesDTO
    {
        [EnumMember]
        Default,
        [EnumMember]
        Indexing,
        [EnumMember]
        Searching
    }
}
