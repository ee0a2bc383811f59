/*
 * Holds an object's identity and keeps its path parts consistent. LocationComplete joins Location
 * and Name with a backslash when read and splits a full path into the two when written.
 * ExtractNameFromLocation moves the last segment of Location into Name.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Prinemex.WebService.Objects.Impl
{
  /// <summary>
  /// <para>Provides a base of the web service object.</para>
  /// </summary>
  [DataContract]
  public class WSObjectIdentity : IWSObjectIdentity
  {
    [DataMember]
    public long Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Location { get; set; }

    [DataMember]
    public Entity Entity { get; set; }

    /// <summary>
    /// The Id appears only when it is positive. FullName is used when both Location and Name are
    /// set, otherwise Name alone. For example, Id 7, Location "\a" and Name "b" give "[Entity: …;
    /// Id: 7; FullName: \a\b]".
    /// </summary>
    public override string ToString()
    {
      var sb = new StringBuilder(string.Empty);
      if (Id > 0)
      {
        sb.Append("Id: " + Id);
      }
      if (!string.IsNullOrEmpty(Location) && !string.IsNullOrEmpty(Name))
      {
        sb.Append(sb.Length > 0 ? "; FullName: " + LocationComplete : "FullName: " + LocationComplete);
      }
      else if (!string.IsNullOrEmpty(Name))
      {
        sb.Append(sb.Length > 0 ? "; Name: " + Name : "Name: " + Name);
      }
      return string.Format("[Entity: {0}; {1}]", Entity, sb);
    }

    [DataMember]
    public string LocationComplete
    {
      // With Location "\a" and Name "b" the result is "\a\b"; with Location "\" it is "\b". The
      // root "\" with no name returns "\", and a missing Location or Name gives an empty string.
      get
      {
        if (!string.IsNullOrEmpty(Location))
        {
          if (string.IsNullOrEmpty(Name) && Location.Equals(@"\"))
          {
            return Location;
          }
          if (!string.IsNullOrEmpty(Name))
          {
            return Location.EndsWith(@"\") ? Location + Name : Location + @"\" + Name;
          }
        }
        return string.Empty;
      }
      // A path must start with a backslash, otherwise both parts are cleared. "\b" sets Location
      // "\" and Name "b", while "\a\b" sets Location "\a" and Name "b".
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          Location = string.Empty;
          Name = string.Empty;
          return;
        }

        if (value == "\\")
        {
          Location = @"\";
          Name = string.Empty;
          return;
        }

        var firstIndex = value.IndexOf(@"\");
        var lastIndex = value.LastIndexOf(@"\");

        if (firstIndex != 0 || lastIndex == value.Length) // Missing \ beginning or ending
        {
          Location = string.Empty;
          Name = string.Empty;
          return;
        }

        if (firstIndex == lastIndex)
        {
          Location = value.Substring(0, firstIndex + 1);
          Name = value.Substring(firstIndex + 1, value.Length - (firstIndex + 1));
          return;
        }

        if (firstIndex != lastIndex)
        {
          Location = value.Substring(0, lastIndex);
          Name = value.Substring(lastIndex + 1, value.Length - (lastIndex + 1));
          return;
        }
      }
    }


    /// <summary>
    /// <para>ExtractNameFromLocation</para>
    /// <para>Extract Name from Location, Location located to its parent.</para>
    /// </summary>
    /// <remarks>
    /// Location = r:\objname
    /// Name = objname
    /// Location = r:
    /// </remarks>
    public void ExtractNameFromLocation()
    {
      // A trailing backslash is dropped first, so "\a\b\" gives Name "b" and Location "\a". An
      // emptied location becomes the root "\". For "\a", this gives Name "a" and Location "\".
      // Text without any backslash is copied into Name, and Location keeps it as well.
      if(string.IsNullOrWhiteSpace(Location))
      {
        Name = string.Empty;
        Location = string.Empty;
        return;
      }

      var index = Location.LastIndexOf('\\');
      if (Location.EndsWith("\\"))
      {
        Location = Location.Remove(index);
        index = Location.LastIndexOf('\\');
      }

      Name = Location.Substring(index + 1);
      if (index != -1)
      {
        Location = Location.Substring(0, index);
      }

      if (Location == String.Empty)
      {
        Location = "\\";
      }
    }
  }
}
