using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Authentication.Impl
{
  /// <summary>
  /// Container object for a user. Includes details for a user and also an error container.
  /// </summary>
  public class UserDetailsResponseContainer2 : UserDetailsResponseContainer, IUserDetailsResponseContainer2
  {
    /// <summary>
    /// Gets or sets the domain the user is currently logged in.
    /// </summary>
    /// <value>
    /// The domain.
    /// </value>
    public string Domain { get; set; }
  }

  /// <summary>
  /// Container object for a user. Includes details for a user and also an error container.
  /// </summary>
  public class UserDetailsResponseContainer : ResponseContainer, IUserDetailsResponseContainer
  {
    /// <summary>
    /// Gets or sets the user ID.
    /// </summary>
    /// <value>
    /// The user ID.
    /// </value>
    public long UserID { get; set; }

    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    /// <value>
    /// The name of the user.
    /// </value>
    public string UserName { get; set; }

    /// <summary>
    /// Gets or sets the full name of the user.
    /// </summary>
    /// <value>
    /// The full name of the user.
    /// </value>
    public string FullUserName { get; set; }

    /// <summary>
    /// Gets or sets the is valid user.
    /// </summary>
    /// <value>
    /// The is valid user.
    /// </value>
    public bool IsValidUser { get; set; }
  }
}
