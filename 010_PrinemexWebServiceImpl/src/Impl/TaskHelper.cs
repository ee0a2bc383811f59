/*
 * Starts an action on a background task, capturing the caller's authentication context beforehand
 * and reinstalling it inside the task before the action runs.
 */
using System;
using System.Threading.Tasks;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;

namespace Prinemex.WebService.Impl
{
  public class TaskHelper
  {
    public static Task RunTask(Action action)
    {
      IAuthenticationContext currentContext = AuthenticationContext.Current;
      return Task.Factory.StartNew(() =>
      {
        AuthenticationContext.Current = currentContext;
        action();
      });
    }
  }
}
