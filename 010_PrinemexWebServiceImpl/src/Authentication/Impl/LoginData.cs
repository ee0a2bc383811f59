using System.Runtime.Serialization;

namespace Prinemex.WebService.Authentication.Impl
{
  /// <summary>
  /// <copydoc cref="ILoginData"/>
  /// </summary>
  [DataContract]
  public class LoginData : UserIdentity, ILoginData
  {
    /// <summary>
    /// <copydoc cref="ILoginData.Password"/>
    /// </summary>
    [DataMember]
    public string Password { get; set; }

    /// <summary>
    /// <copydoc cref="IConnectionKey.WMServer"/>
    /// </summary>
    [DataMember]
    public string WMServer { get; set; }

    /// <summary>
    /// Gets the user principal name (user@domain).
    /// </summary>
    public string GetUserPrincipalName()
    {
      return string.IsNullOrEmpty(Domain) ? Name : Name + "@" + Domain;
    }

    /// <summary>
    /// Gets the down-level logon name (domain\user).
    /// </summary>
    public string GetDownLevelLogonName()
    {
      return string.IsNullOrEmpty(Domain) ? Name : Domain + @"\" + Name;
    }

    /// <summary>
    /// Login data with the same server, domain, user and password are equal; the connection pool keys on them.
    /// </summary>
    public override bool Equals(object obj)
    {
      var other = obj as LoginData;
      return other != null && string.Equals(WMServer, other.WMServer) && string.Equals(Domain, other.Domain)
        && string.Equals(Name, other.Name) && string.Equals(Password, other.Password);
    }

    /// <summary>
    /// Hash of server, domain, user and password.
    /// </summary>
    public override int GetHashCode()
    {
      return string.Join("\n", WMServer, Domain, Name, Password).GetHashCode();
    }
  }
}
