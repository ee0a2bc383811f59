using Prinemex.WebService.Connection.Impl;
using System;
using System.Security.Principal;

namespace Prinemex.WebService.WebAPI
{
   public partial class UserInfo : System.Web.UI.Page
   {
      /// <summary>
      /// Handles the <see cref="E:Page_Load" /> event.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
      protected void Page_Load(object sender, EventArgs e)
      {
         // The page shows two identities that can differ: the user authenticated for the request
         // and the Windows account the code is running under.
         if (User.Identity != null)
         {
            var iisIdentity = User.Identity;
            iisAuthenticatedIdentityLabel.Text = string.Format(
               "Auth-Type:{0}; IsAuthenticated:{1}; Name:{2}",
               iisIdentity.AuthenticationType,
               iisIdentity.IsAuthenticated.ToString(),
               iisIdentity.Name);
         }

         // This is the identity of the current thread's token, or of the process when the thread
         // is not impersonating, independent of the request user above.
         var id = WindowsIdentity.GetCurrent();
         if (id != null)
         {
            windowsIdentityLabel.Text = string.Format(
               "Auth-Type:{0}; IsAuthenticated:{1}; Name:{2}",
               id.AuthenticationType,
               id.IsAuthenticated.ToString(),
               id.Name);
         }
      }
   }
}
