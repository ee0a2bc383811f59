/*
 * Runs a fixed sequence of WCF calls against one base URL and prints one result line per step.
 * Each service gets its own client, built from Settings and given credentials by SignIn before its
 * first call. Steps share one timestamp, which names both the new directory and the uploaded
 * document, so the upload, listing and search find what the earlier steps created. Responses pass
 * through Check, which turns an error answer into an exception. Any exception ends the run and
 * reaches Main, which prints its type and message and returns exit code 1; a complete run returns
 * 0.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Directories;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.WCF.Clients.Authentication;
using Prinemex.WebService.WCF.Clients.Binary;
using Prinemex.WebService.WCF.Clients.Directories;
using Prinemex.WebService.WCF.Clients.Search;
using Prinemex.WebService.WCF.Clients.SystemDetails;
using Prinemex.WebService.WCF.Contracts;
using DownloadDocumentDTO = Prinemex.WebService.WCF.Contracts.Binary.DownloadDocumentDTO;
using UploadDocumentDTO = Prinemex.WebService.WCF.Contracts.Binary.UploadDocumentDTO;

namespace Prinemex.WebService.Examples.WcfClient
{
	/// <summary>
	/// Calls the /wcf site through the 005 client proxies: system details, a sign-in check, a directory created and
	/// browsed, a document uploaded and downloaded (streamed) and a search.
	/// Usage: mono WcfClientExample.exe [base URL, default http://127.0.0.1:8080/wcf/] [user] [password]
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			var baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/wcf/";
			if (!baseUrl.EndsWith("/"))
			{
				baseUrl += "/";
			}
			var userName = args.Length > 1 ? args[1] : "admin";
			var password = args.Length > 2 ? args[2] : "admin";

			try
			{
				Run(baseUrl, userName, password);
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("failed: " + ex.GetType().Name + ": " + ex.Message);
				return 1;
			}
		}

		private static void Run(string baseUrl, string userName, string password)
		{
			// 1. System details
			var systemDetailsClient = new SystemDetailsControllerClient(Settings(baseUrl, "SystemDetails.svc", false));
			SignIn(systemDetailsClient.ClientCredentials, userName, password);
			var systemDetails = systemDetailsClient.GetSystemDetails();
			Check(systemDetails);
			Console.WriteLine("System details: web service {0}, server time {1:u}, default domain '{2}'",
				systemDetails.SystemDetails.WebserviceVersion, systemDetails.SystemDetails.SystemDateTime,
				systemDetails.SystemDetails.DefaultDomain);

			// 2. Sign-in check, with the right and with a wrong password
			var authentication = new AuthenticationControllerClient(Settings(baseUrl, "Authentication.svc", false));
			SignIn(authentication.ClientCredentials, userName, password);
			var user = authentication.IsValidUser();
			Check(user);
			Console.WriteLine("Signed in as {0} ({1}), user id {2}", user.UserName, user.FullUserName, user.UserID);
			try
			{
				// A new client is built instead of changing the credentials on the first one,
				// because WCF makes a client's credentials read-only once it has been opened.
				authentication = new AuthenticationControllerClient(Settings(baseUrl, "Authentication.svc", false));
				SignIn(authentication.ClientCredentials, userName, password + "-wrong");
				authentication.IsValidUser();
				// Reached only if the call returns. Any exception other than a FaultException is
				// not caught here, so it ends the whole run through Main.
				Console.WriteLine("Wrong password: accepted (unexpected)");
			}
			catch (FaultException ex)
			{
				Console.WriteLine("Wrong password: refused ({0})", ex.Message);
			}

			// 3. A directory created and browsed
			var stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss");
			// The timestamp has one-second resolution, so runs started in different seconds create
			// differently named directories under "\".
			var directories = new DirectoriesControllerClient(Settings(baseUrl, "Directories.svc", false));
			SignIn(directories.ClientCredentials, userName, password);
			var directory = directories.Create(new CreateDirectoryDTO
			{
				Item = new NewDirectoryDTO { Location = "\\", Name = "WcfExample-" + stamp },
				CreateTree = false
			});
			Check(directory);
			Console.WriteLine("Created directory {0}\\{1} (id {2})", directory.Item.Location.TrimEnd('\\'), directory.Item.Name, directory.Item.Id);

			// 4. A document uploaded into it (streamed) and downloaded again
			var content = "Hello from the WCF client example, " + stamp + ".";
			var documentName = "hello-" + stamp + ".txt";
			var binary = new BinaryControllerClient(Settings(baseUrl, "Binary.svc", true));
			SignIn(binary.ClientCredentials, userName, password);
			// The upload location "\WcfExample-" plus the stamp is the created directory's
			// location "\" joined with its name. CreateObject asks the service to create the
			// document there.
			var uploaded = binary.Upload(new UploadDocumentDTO
			{
				Item = new IdLocationNameIdentityDTO { Location = "\\WcfExample-" + stamp, Name = documentName },
				Flags = UploadFlags.CreateObject,
				Stream = new MemoryStream(Encoding.UTF8.GetBytes(content))
			});
			// The result is checked inline rather than through Check, and its error message
			// becomes the exception text.
			if (uploaded.HasErrors)
			{
				throw new InvalidOperationException("upload: " + uploaded.Error.Message);
			}
			Console.WriteLine("Uploaded {0} ({1} bytes) as document id {2}", documentName, Encoding.UTF8.GetByteCount(content), uploaded.Item.Id);

			// Another new binary client is used, and the document is found by the id the upload
			// returned rather than by its name.
			binary = new BinaryControllerClient(Settings(baseUrl, "Binary.svc", true));
			SignIn(binary.ClientCredentials, userName, password);
			var downloaded = binary.Download(new DownloadDocumentDTO
			{
				Item = new IdLocationNameIdentityDTO { Id = uploaded.Item.Id },
				Flags = DownloadFlags.Default
			});
			if (downloaded.HasErrors)
			{
				throw new InvalidOperationException("download: " + downloaded.Error.Message);
			}
			string downloadedText;
			// The reader disposes the response stream. Comparing the text with the original shows
			// whether the round trip kept the content. For all-ASCII content the locally printed
			// byte count equals its character count.
			using (var reader = new StreamReader(downloaded.Stream, Encoding.UTF8))
			{
				downloadedText = reader.ReadToEnd();
			}
			// ContentLength is the length the download response reports, shown beside the byte
			// count computed before the upload.
			Console.WriteLine("Downloaded {0} ({1} bytes): \"{2}\" - {3}", downloaded.Item.Name, downloaded.ContentLength, downloadedText,
				downloadedText == content ? "same content" : "DIFFERENT content");

			// The directories client from step 3 is reused with the credentials it was given
			// there, and the directory is found by the id it was given at creation.
			var subObjects = directories.GetSubObjects(new GetSubObjectsDTO
			{
				Item = new IdLocationNameIdentityDTO { Id = directory.Item.Id },
				Entity = ItemEntityDTO.DocumentAndMap,
				Flags = SubObjectFlags.None
			});
			Console.WriteLine("Directory {0} holds {1} object(s):", directory.Item.Name, subObjects.Count);
			foreach (var subObject in subObjects)
			{
				// The first listed item that carries an error ends the run, so later items are not
				// printed.
				Check(subObject);
				Console.WriteLine("  {0} {1} (id {2})", subObject.Item.Entity, subObject.Item.Name, subObject.Item.Id);
			}

			// 5. A search for the uploaded document by its name
			var search = new SearchControllerClient(Settings(baseUrl, "Search.svc", false));
			SignIn(search.ClientCredentials, userName, password);
			// One synchronous condition matches documents whose column szLongName equals the
			// uploaded name. A null Result is counted as zero hits.
			var found = search.Search(new SearchDTO
			{
				Mode = SearchMode.Synchronous,
				Entity = Prinemex.WebService.Search.DTO.BaseEntityDTO.Document,
				Conditions = new Collection<SearchConditionDTO>
				{
					new SearchConditionDTO { Column = "szLongName", Value = documentName, SearchOperator = SearchOperator.Equal }
				}
			});
			Check(found);
			Console.WriteLine("Search for name = {0}: {1} hit(s)", documentName, found.Result == null ? 0 : found.Result.Count);
			if (found.Result != null)
			{
				foreach (var hit in found.Result)
				{
					Console.WriteLine("  {0}\\{1} (id {2})", hit.Location.TrimEnd('\\'), hit.Name, hit.Id);
				}
			}
		}

		/// <summary>
		/// The endpoint of one service: basicHttpBinding carrying the caller's user name and password as HTTP Basic
		/// credentials (the way Mono's WCF can carry them, see the README); the binary service is streamed.
		/// </summary>
		private static ServiceEndpointSettings Settings(string baseUrl, string service, bool streamed)
		{
			// TransportCredentialOnly sends the credentials over plain HTTP without TLS. The
			// int.MaxValue limit lifts the default 65536-byte cap on received messages, and only
			// the binary service streams bodies instead of buffering them whole.
			var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
			{
				MaxReceivedMessageSize = int.MaxValue,
				TransferMode = streamed ? TransferMode.Streamed : TransferMode.Buffered
			};
			// With Basic, the user name and password that SignIn sets go into the HTTP
			// Authorization header of each request.
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
			return new ServiceEndpointSettings(binding, new EndpointAddress(baseUrl + service));
		}

		/// <summary>
		/// Gives a client the caller's user name and password.
		/// </summary>
		private static void SignIn(ClientCredentials credentials, string userName, string password)
		{
			// These values must be set before the client's first call, because they become
			// read-only once the client opens.
			credentials.UserName.UserName = userName;
			credentials.UserName.Password = password;
		}

		private static void Check(ResponseContainerDTO response)
		{
			// Any response with errors fails the run, and a generic message is used when the
			// response carries no Error object.
			if (response.HasErrors)
			{
				throw new InvalidOperationException(response.Error != null ? response.Error.Message : "the service answered with errors");
			}
		}
	}
}
