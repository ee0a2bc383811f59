/*
 * Copies the Web API and WCF site folders into a temporary run directory and starts them with the
 * repository's start script on a fixed port. It exposes an HttpClient plus helpers that add Basic
 * credentials. The constructor first stops and deletes any run directory left from a previous run,
 * and Dispose stops the sites again. Run gives both scripts the same environment, so stop.sh
 * receives the same ports and folders start.sh was given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>
    /// Starts the program the way the README does (scripts/start.sh: nginx and fastcgi-mono-server4 hosting the
    /// Web API site at / and the WCF site at /wcf) on copies of both site folders and a port of its own, and stops it
    /// with scripts/stop.sh.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// The FastCGI server gets Port + 1000, which is 19950.
        /// </summary>
        public const int Port = 18950;

        private readonly string repo;
        private readonly string runDir;

        public SiteFixture()
        {
            repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until a folder holds the solution file; if none
            // does, Path.GetDirectoryName reaches null at the root and Path.Combine throws.
            while (!File.Exists(Path.Combine(repo, "Prinemex.WebService.slnx")))
            {
                repo = Path.GetDirectoryName(repo);
            }

            runDir = Path.Combine(Path.GetTempPath(), "prinemex-tests-" + Port);
            // A leftover run directory is stopped first and then deleted, so the copies go into
            // empty folders and File.Copy never meets an existing file.
            if (Directory.Exists(runDir))
            {
                Run("scripts/stop.sh");
                Directory.Delete(runDir, true);
            }

            CopySite(Path.Combine(repo, "009_WebAPI/src/WebAPI"), Path.Combine(runDir, "webapi"));
            CopySite(Path.Combine(repo, "007_PrinemexWebServiceWCFHostingIIS/src/site"), Path.Combine(runDir, "wcf"));
            // Output keeps what start.sh printed; a nonzero exit makes Run throw instead.
            Output = Run("scripts/start.sh");
            // Decompression is off, so tests see response bytes such as the zip and PNG bodies
            // exactly as the server sent them.
            Client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None })
            {
                BaseAddress = new Uri("http://127.0.0.1:" + Port + "/")
            };
        }

        public HttpClient Client { get; }

        public string Output { get; }

        /// <summary>
        /// Read on each access, so it returns the log as it stands at that moment.
        /// </summary>
        public string WebApiLog => File.ReadAllText(Path.Combine(runDir, "webapi/App_Data/Logs/webapi.log"));

        public HttpRequestMessage Request(HttpMethod method, string path, string user = null, string password = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (user != null)
            {
                // With a user but no password, the header encodes "user:", since concatenating
                // null gives an empty string.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            }

            return request;
        }

        public HttpResponseMessage Send(HttpRequestMessage request)
        {
            // Blocks on the send, so every test stays synchronous.
            return Client.SendAsync(request).Result;
        }

        public HttpResponseMessage Get(string path, string user = null, string password = null)
        {
            return Send(Request(HttpMethod.Get, path, user, password));
        }

        /// <summary>
        /// Unlike Get, posts default to admin/admin credentials.
        /// </summary>
        public HttpResponseMessage PostJson(string path, string json, string user = "admin", string password = "admin")
        {
            var request = Request(HttpMethod.Post, path, user, password);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            return Send(request);
        }

        public static string Body(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Client.Dispose();
            Run("scripts/stop.sh");
        }

        private string Run(string script)
        {
            var info = new ProcessStartInfo("bash", script)
            {
                WorkingDirectory = repo,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Start and stop both get these values, so stop.sh sees the same ports and folders
            // start.sh was given.
            info.EnvironmentVariables["PORT"] = Port.ToString();
            info.EnvironmentVariables["FASTCGI_PORT"] = (Port + 1000).ToString();
            info.EnvironmentVariables["RUN_DIR"] = Path.Combine(runDir, "run");
            info.EnvironmentVariables["WEBAPI_SITE"] = Path.Combine(runDir, "webapi");
            info.EnvironmentVariables["WCF_SITE"] = Path.Combine(runDir, "wcf");
            info.EnvironmentVariables["SKIP_BUILD"] = "1";
            info.EnvironmentVariables["WCF_CHECK_PATH"] = "/wcf/SystemDetails.svc";
            using (var process = Process.Start(info))
            {
                // Standard output is read to its end before standard error, and both go into the
                // exception message on failure.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(script + " failed:\n" + output);
                }

                return output;
            }
        }

        private static void CopySite(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // from.Length + 1 also drops the separator: with from ending in WebAPI, the file
                // WebAPI/bin/x.dll gives "bin/x.dll", which the next check skips.
                string relative = file.Substring(from.Length + 1);
                // The prefixes are matched with forward slashes only.
                if (relative.StartsWith("bin/") || relative.StartsWith("App_Data/Logs/") || relative.StartsWith("PreviewCache/"))
                {
                    continue;
                }

                string target = Path.Combine(to, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }

    /// <summary>
    /// Every class marked [Collection("site")] shares one started site, and xUnit doesn't run those
    /// classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
