using System.Runtime.Serialization;

namespace Prinemex.WebService.Authentication.Impl
{
  /// <summary>
  /// <copydoc cref="IUserIdentity"/>
  /// </summary>
  [DataContract]
  public class UserIdentity : IUserIdentity
  {
    private string _name;

    /// <summary>
    /// <copydoc cref="IUserIdentity.Domain"/>
    /// </summary>
    [DataMember]
    public string Domain { get; set; }

    /// <summary>
    /// <copydoc cref="IUserIdentity.Name" />
    /// </summary>
    /// <value>
    /// <copydoc cref="IUserIdentity.Name" />
    /// </value>
    [DataMember]
    public string Name
    {
      get { return _name; }
      // Stores the raw value, lets ExtractDomain rewrite it, then turns an empty Domain into null.
      set
      {
        _name = value;
        ExtractDomain();
        if (Domain == string.Empty)
        {
          Domain = null;
        }
      }
    }

    /// <summary>
    /// Extracts the domain.
    /// </summary>
    private void ExtractDomain()
    {
      if (string.IsNullOrEmpty(Name))
      {
        return;
      }

      var splitString = @"\";
      var index = Name.IndexOf(splitString);
      // The name contains "\"
      if (index > -1)
      {
        if (string.IsNullOrEmpty(Domain))
        {
          Domain = Name.Substring(0, index);
        }
        _name = Name.Substring(index + splitString.Length, Name.Length - index - splitString.Length);
        return;
      }

      splitString = "@";
      // Splits at the first @: "user1@dom" gives name "user1" and Domain "dom".
      index = Name.IndexOf(splitString);
      // The name contains "@"
      if (index > -1)
      {
        if (string.IsNullOrEmpty(Domain))
        {
          Domain = Name.Substring(index + splitString.Length);
        }
        _name = Name.Substring(0, index);
        return;
      }
    }
  }
}
