using System;
using System.ServiceModel;
using Prinemex.WebService.WCF.Clients.Authentication;
using Prinemex.WebService.WCF.Clients.SystemDetails;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.Examples.WcfClient
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			var baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/wcf/";
			var binding = new BasicHttpBinding();
			var sd = new SystemDetailsControllerClient(new ServiceEndpointSettings(binding, new EndpointAddress(baseUrl + "SystemDetails.svc")));
			var r = sd.GetSystemDetails();
			Console.WriteLine("HasErrors={0} {1}", r.HasErrors, r.Error == null ? "" : r.Error.Message);
			var auth = new AuthenticationControllerClient(new ServiceEndpointSettings(binding, new EndpointAddress(baseUrl + "Authentication.svc")));
			auth.ClientCredentials.UserName.UserName = "admin";
			auth.ClientCredentials.UserName.Password = "admin";
			var u = auth.IsValidUser();
			Console.WriteLine("HasErrors={0} {1}", u.HasErrors, u.Error == null ? "" : u.Error.Message);
			return 0;
		}
	}
}
